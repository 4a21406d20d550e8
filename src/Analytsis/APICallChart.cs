/*
 * Aggregates per-request APIRecord entries into one summary row per API name. Each row holds a
 * call count and the min, max and running average of round-trip time, response size, and
 * server-reported controller and database times. APICallChart creates rows lazily on lookup, and
 * each row's Update folds in one APIRecord.
 */
using System;
using System.Collections.Generic;


namespace NetworkCoreWS
{
	public class APICallChart
	{
		public APICallChart()
		{
			Records = new Dictionary<string, APICallChartRecord>();
		}
		public Dictionary<string, APICallChartRecord> Records{ get; set; }
		/// <summary>
		/// Returns the stored record for the name, or creates, stores and returns a new one, so
		/// lookups for the same name share one record.
		/// </summary>
		public APICallChartRecord GetRecord(string api)
		{
			if(Records.ContainsKey(api))
				return Records[api];
			
			var record = new APICallChartRecord(api);
			Records[api] = record;
			return record;
		}
	}
	
	public class APICallChartRecord
	{
		public class Time
		{
			public Time()
			{
				// Min and Max start at opposite extremes so the first Update overwrites both.
				Min = int.MaxValue;
				Max = int.MinValue;
				Avg = 0;
			}
			public int Min{ get; set; }
			public int Max{ get; set; }
			public int Avg{ get; set; }
			public void Update( int value )
			{
				if(Min > value)
					Min = value;
				if(Max < value)
					Max = value;
				// Avg 0 means no sample yet, so the first value is taken as-is. Later values are
				// averaged pairwise with integer division, which weights recent samples more:
				// samples 10, 20, 40 give 10, 15, 27.
				if(Avg == 0)
					Avg = value;
				else
					Avg = (Avg + value) / 2;
			}
			public override string ToString()
			{
				return string.Format("Arg.{0} Min.{1} Max.{2}", Avg, Min, Max);
			}
		}
		public APICallChartRecord()
		{
			TTL = new Time();
			Size = new Time();
			Controller = new Time();
			Database = new Time();
		}
		public APICallChartRecord(string name)
		{
			Name = name;
			TTL = new Time();
			Size = new Time();
			Controller = new Time();
			Database = new Time();
		}
		public string Name{ get; set; }
		public int Call{ get; set; }
		public Time TTL{ get; set; }
		public Time Size{ get; set; }
		public Time Controller{ get; set; }
		public Time Database{ get; set; }
		public bool	IsUseCallTime
		{
			// True unless both averages are 0; ToString uses it to decide whether to print
			// server-side timings.
			get { return 0 == Controller.Avg && 0 == Database.Avg? false: true; }
		}

		public void Update(APIRecord record)
		{
			// Records never called back still add their ElapsedTicks, which is 0 until Callback
			// sets it.
			TTL.Update(record.ElapsedTicks);
			if(null != record.CallInfo)
			{
				Size.Update(record.CallInfo.Size);
				Controller.Update(record.CallInfo.ControllerTime);
				Database.Update(record.CallInfo.DatabaseTime);
			}
			// Counts every record, including those with null CallInfo that only contributed TTL.
			Call ++;
		}

		public override string ToString()
		{
			if(true == IsUseCallTime)
			{
				return string.Format("{0} {1}Byte Call:{2} TTL:{3} Controller:{4} Database:{5}",
					Name, Size, Call, TTL, Controller, Database);
			}
			else
			{
				return string.Format("{0} {1}Byte Call:{2} TTL:{3}", Name, Size, Call, TTL);
			}
		}

	}
}
