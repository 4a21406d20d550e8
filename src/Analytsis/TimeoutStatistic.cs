/*
 * Keeps an append-only log of request timeouts, each stamped with local wall-clock time to the
 * millisecond, the request URL and the request's async state text at the moment of timeout.
 */
using System;
using System.Collections.Generic;


namespace NetworkCoreWS
{
	public class TimeoutRecord
	{
		public TimeoutRecord()
		{
		}
		public TimeoutRecord(string timeStamp, string queryUrl, string asyncState)
		{
			TimeStamp = timeStamp;
			QueryUrl = queryUrl;
			AsyncState = asyncState;
		}
		public string TimeStamp{ get; set; }
		public string QueryUrl{ get; set; }
		public string AsyncState{ get; set; }
		public override string ToString()
		{
			return string.Format("{0} Timeout {1} [{2}]", TimeStamp, QueryUrl, AsyncState);
		}
		
	}
	
	public class TimeoutStatistic
	{
		public TimeoutStatistic()
		{
			Records = new List<TimeoutRecord>();
		}
		public List<TimeoutRecord> Records{ get; set; }
		public int Count
		{
			get{ return Records.Count; }
		}

		public TimeoutRecord Timeout(HTTPRequest request)
		{
			// The stamp carries no date, e.g. "14:03:07.125", so entries from different days
			// cannot be told apart by it.
			TimeoutRecord	record = new TimeoutRecord(System.DateTime.Now.ToString("HH:mm:ss.fff"), request.QueryUrl, request.CurrentAsyncStateText);
			Records.Add(record);
			return record;
		}
	}
}
