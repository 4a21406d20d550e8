/*
 * Tracks single API requests by sequence number. APICall stores the start tick when a request is
 * sent, APICallback looks the same sequence up when the response arrives and stores end tick,
 * elapsed time and server call info, and CreateAPICallChart folds every record into per-name
 * summaries. Records are never removed, so the dictionary grows with each distinct sequence.
 */
using System;
using System.Collections.Generic;


namespace NetworkCoreWS
{
	public class APICallInfo
	{
		public APICallInfo()
		{
		}
		public APICallInfo(int size)
		{
			Size = size;
		}
		public int Size{ get; set; }
		public int ControllerTime{ get; set; }
		public int DatabaseTime{ get; set; }
		public override string ToString()
		{
			return string.Format("Size:{0} Controller:{1}ms DB:{2}ms", Size, ControllerTime, DatabaseTime);
		}
	}
	
	public class APIRecord
	{
		public APIRecord()
		{
		}
		public APIRecord(UInt64 sequence, string name)
		{
			Sequence = sequence;
			Name = name;
		}
		public UInt64 Sequence{ get; set; }
		public string Name{ get; set; }
		public APICallInfo CallInfo{ get; set; }
		public int StartTick{ get; set; }
		public int EndTick{ get; set; }
		public int ElapsedTicks{ get; set; }
		public void Call(int currentTick)
		{
			StartTick = currentTick;
		}
		public void Callback(int currentTick, APICallInfo callInfo)
		{
			EndTick = currentTick;
			// Elapsed time is the plain difference of the two ticks passed in; a second Callback
			// overwrites the earlier result.
			ElapsedTicks = EndTick - StartTick;
			CallInfo = callInfo;
		}

		public override string ToString()
		{
			System.Text.StringBuilder		builder = new System.Text.StringBuilder();
			builder.AppendFormat("Seq.{0} {1}", Sequence, Name);
			// ElapsedTicks stays 0 until Callback, so a pending record still prints TTL:0ms; only
			// a negative difference is left out.
			if(0 <= ElapsedTicks)
			{
				builder.AppendFormat(" TTL:{0}ms", ElapsedTicks);
			}
			if(null != CallInfo)
			{
				builder.AppendFormat(" ({0})", CallInfo.ToString());
			}
			return builder.ToString();
		}

	}
	
	public class APIStatistic
	{
		public APIStatistic()
		{
			Records = new Dictionary<UInt64, APIRecord>();
		}
		public Dictionary<UInt64, APIRecord> Records{ get; set; }
		public int Count
		{
			get{ return Records.Count; }
		}
		public APIRecord APICall(UInt64 sequence, string api, int currentTick)
		{
			// A sequence already present returns null and the first record, with its start tick,
			// is kept.
			if(Records.ContainsKey(sequence))
			{
				return null;
			}
			
			APIRecord	record = new APIRecord(sequence, api);
			record.Call(currentTick);
			Records[sequence] = record;
			return record;
		}
		public APIRecord APICallback(UInt64 sequence, APICallInfo callInfo, int currentTick)
		{
			// Unknown sequences return null without creating a record.
			if(Records.ContainsKey(sequence))
			{
				APIRecord	record = Records[sequence];
				record.Callback(currentTick, callInfo);
				return record;
			}
			return null;
		}
		public APICallChart CreateAPICallChart()
		{
			APICallChart	chart = new APICallChart();

			foreach(var record in Records)
			{
				// Records are grouped by the Name given at APICall.
				chart.GetRecord(record.Value.Name).Update(record.Value);
			}

			return chart;
		}
	}

}
