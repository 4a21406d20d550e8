/*
 * Data object for an administrative message: an AdminMessageType, a value, a color string and
 * three message text variants.
 */
using System;
using System.Collections.Generic; // List

namespace SimpleMQ.protocols
{
	public class AdminMessage
	{
		public AdminMessageType Type { get; set; }

		public string Value { get; set; }

		public string MessageColor { get; set; }

		public string Message
		{
			get; set;
		}
		public string Message_ko
		{
			get; set;
		}
		public string Message_en
		{
			get; set;
		}
	}
}
