/*
 * Tracks round-trip times per integer command id, in milliseconds from Environment.TickCount. Send
 * stamps a pending send on that id's Command and creates the Command on first use. Recv acts only
 * on ids already sent: it records the overall last-receive time and lets the Command turn its
 * pending send into Last, Min, Max and Average. The IntervalSec overloads report whole seconds
 * since the last receive or since a command's pending send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CommandStats
{
	public CommandStats()
	{
		this.Commands = new Dictionary<int, Command>();
		this.LastRecvTickCnt = 0;
	}

	public Dictionary<int, Command> Commands { get; private set; }
	public int LastRecvTickCnt { get; private set; }

	public void Reset()
	{
		this.Commands.Clear();
		this.LastRecvTickCnt = 0;
	}

	public void Send(int command)
	{
		Command cmd;
		if(Commands.TryGetValue(command, out cmd))
		{
			cmd.Send(Environment.TickCount);
		}
		else
		{
			cmd = new Command();
			cmd.Send(Environment.TickCount);
			Commands.Add(command, cmd);
		}
	}

	public void Recv(int command)
	{
		Command cmd;
		if(Commands.TryGetValue(command, out cmd))
		{
			// This is set even when the Command has no pending send, so a stray reply still counts
			// as recent traffic.
			LastRecvTickCnt = Environment.TickCount;
			cmd.Recv(LastRecvTickCnt);
		}
	}

	public bool IntervalSec(out int interval)
	{
		// Zero means no Recv was recorded since construction or Reset.
		if(LastRecvTickCnt == 0)
		{
			interval = 0;
			return false;
		}

		// Integer division truncates, so 2500 ms elapsed gives 2.
		interval = (Environment.TickCount - LastRecvTickCnt)/1000;
		return true;
	}

	public bool IntervalSec(int command, out int interval)
	{
		Command cmd;
		int tickcount;
		if(Commands.TryGetValue(command, out cmd) && cmd.Peek(out tickcount))
		{
			interval = (Environment.TickCount - tickcount)/1000;
			return true;
		}

		interval = 0;
		return false;

	}

	public bool GetCommand(int command, out Command value)
	{
		return Commands.TryGetValue(command, out value);
	}

	public class Command
	{
		public Command()
		{
			this.SendTickCount = 0;
			this.CallCnt = 0;
			// Extreme starting values let the first sample set both Min and Max.
			this.Min = int.MaxValue;
			this.Max = int.MinValue;
			this.Average = 0;
			this.Last = 0;
		}

		public int SendTickCount { get; private set; }
		public int CallCnt { get; private set; }
		public int Min { get; private set; }
		public int Max { get; private set; }
		public int Average { get; private set; }
		public int Last { get; private set; }


		public void Send(int tickcount)
		{
			this.CallCnt += 1;
			this.SendTickCount = tickcount;
		}

		public void Recv(int tickcount)
		{
			// A Recv with no pending Send is ignored, so a duplicate reply is not counted twice.
			if(this.SendTickCount == 0)
			{
				return;
			}

			this.Last = tickcount - this.SendTickCount;
			if(this.Min > this.Last)
			{
				this.Min = this.Last;
			}
			if(this.Max < this.Last)
			{
				this.Max = this.Last;
			}
			if(this.Average == 0)
			{
				this.Average = this.Last;
			}
			else
			{
				// This is a halving blend, not a true mean: average 100 and sample 300 give 200,
				// then a sample of 100 gives 150.
				this.Average = (this.Average + this.Last) / 2;
			}

			// Clearing the send marks nothing pending, so Peek returns false until the next Send.
			this.SendTickCount = 0;
		}

		public bool Peek(out int tickcount)
		{
			if(this.SendTickCount != 0)
			{
				tickcount = SendTickCount;
				return true;
			}

			tickcount = 0;
			return false;
		}
	}
}
