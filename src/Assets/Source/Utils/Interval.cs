/*
 * Times overlapping operations keyed by a sequence number. Start hands out the next number and
 * stores its start tick. End turns the elapsed milliseconds into Last, Min, Max and Average and
 * drops the entry. Unknown or already ended numbers are ignored.
 */
using System;
using System.Linq;
using System.Collections.Generic;


public class Interval
{
	private Dictionary<uint, int> pendings; 
	private uint seq;

	public Interval()
	{
		this.pendings = new Dictionary<uint, int>();
		this.seq = 0;
		this.Min = int.MaxValue;
		this.Max = int.MinValue;
		this.Average = 0;
		this.Last = 0;
	}

	public int PendingCnt { get { return pendings.Count; } }
	public int Min { get; private set; }
	public int Max { get; private set; }
	public int Average { get; private set; }
	public int Last { get; private set; }

	public void Start(out uint seq)
	{
		// Post-increment makes the first number 0, and Reset leaves the counter running.
		seq = this.seq++;
		pendings.Add(seq, Environment.TickCount);
	}

	public void End(uint seq)
	{
		int tickcount;
		if(pendings.TryGetValue(seq, out tickcount))
		{
			this.Last = Environment.TickCount - tickcount;

			if(this.Min > this.Last)
				this.Min = this.Last;
			if(this.Max < this.Last)
				this.Max = this.Last;
			if(this.Average == 0)
				this.Average = this.Last;
			else
				this.Average = (this.Average + this.Last) / 2;

			pendings.Remove(seq);
		}
	}

	public void Reset()
	{
		this.pendings.Clear();
		this.Min = int.MaxValue;
		this.Max = int.MinValue;
		this.Average = 0;
		this.Last = 0;
	}

	public bool IsValid()
	{
		// True after at least one End with a nonzero elapsed time.
		if(this.Average != 0)
			return true;

		return false;
	}

	public int GetFirstPendingInterval()
	{
		if(pendings.Count > 0)
		{
			// Numbers rise with each Start, so the smallest key is the oldest pending start.
			var key = pendings.Keys.Min();
			return Environment.TickCount - pendings[key];
		}

		return 0;
	}
}
