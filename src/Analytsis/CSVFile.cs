/*
 * Writes statistics records to comma-separated files for spreadsheets. Each Create overload writes
 * one header row, which GetFieldNames builds from the record type's properties. It then writes one
 * row per record, which GetFieldValues builds from that instance's fields. Both helpers flatten
 * nested class members recursively, so header and value columns line up only when both walks visit
 * members in matching order and count. Every overload overwrites the target file and reports any
 * exception as false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;


namespace NetworkCoreWS
{

	//SpreadSheet 용 CSV파일 생성.
	public class CSVFile
	{
		public CSVFile()
		{
		}

		public static bool Create(string filename, APIStatistic stats)
		{
			try
			{
				
				// Passing false for append truncates an existing file, and UTF8Encoding(false)
				// writes no byte-order mark.
				using(var sw = new StreamWriter(filename, false, new System.Text.UTF8Encoding(false)))
				{
					var fieldNames = GetFieldNames(typeof(APIRecord));
					sw.WriteLine(string.Join(",", fieldNames));
					
					// Records is enumerated by entry, and only each entry's Value becomes a row.
					foreach(var stat in stats.Records)
					{
						var	values = GetFieldValues(stat.Value);
						sw.WriteLine(string.Join(",", values));
					}
				}
			}
			catch
			{	return false;	}
			
			return true;
		}
		
		public static bool Create(string filename, APICallChart chart)
		{
			try
			{
				
				using(var sw = new StreamWriter(filename, false, new System.Text.UTF8Encoding(false)))
				{
					var fieldNames = GetFieldNames(typeof(APICallChartRecord));
					sw.WriteLine(string.Join(",", fieldNames));
					
					foreach(var stat in chart.Records)
					{
						var	values = GetFieldValues(stat.Value);
						sw.WriteLine(string.Join(",", values));
					}
				}
			}
			catch
			{	return false;	}

			return true;
		}

		public static bool Create(string filename, TimeoutStatistic stats)
		{
			try
			{
				
				using(var sw = new StreamWriter(filename, false, new System.Text.UTF8Encoding(false)))
				{
					var fieldNames = GetFieldNames(typeof(TimeoutRecord));
					sw.WriteLine(string.Join(",", fieldNames));
					
					// The explicit loop variable type casts each element of Records to
					// TimeoutRecord.
					foreach(TimeoutRecord stat in stats.Records)
					{
						var	values = GetFieldValues(stat);
						sw.WriteLine(string.Join(",", values));
					}
				}
			}
			catch
			{	return false;	}

			return true;
		}

		/// <summary>
		/// Skips List&lt;&gt; properties and read-only ones. A value-type or string property gives
		/// one column name. A class-typed property expands into its own members, prefixed with the
		/// parent name and a dot: a property Latency with Min and Max gives "Latency.Min" and
		/// "Latency.Max". A null prefix formats as empty.
		/// </summary>
		protected static string[] GetFieldNames(Type type, string prefix = null)
		{
			List<string>	final = new List<string>();
			var fields = type.GetProperties();
			foreach(var field in fields)
			{
				if(true == field.PropertyType.IsGenericType && field.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
					continue;
					
				if(false == field.CanWrite)
					continue;
				
				if(true == field.PropertyType.IsValueType || field.PropertyType == typeof(string))
				{
					final.Add(string.Format("{0}{1}", prefix, field.Name));
				}
				else if(field.PropertyType.IsClass)
				{
					final.AddRange(GetFieldNames(field.PropertyType, string.Format("{0}{1}.", prefix, field.Name)));
				}
			}
			return final.ToArray();
		}

		/// <summary>
		/// A value type or string yields its ToString. A class yields the flattened values of all
		/// its instance fields, public and non-public alike.
		/// </summary>
		protected static string[] GetFieldValues(object source)
		{
			if(null == source)
				return null;
			
			List<string>	final = new List<string>();
			
			var type = source.GetType();
			if(true == type.IsValueType || type == typeof(string))
			{
				final.Add(source.ToString());
			}
			else if(type.IsClass)
			{
				var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				foreach(var field in fields)
				{
					object value = field.GetValue(source);
					if(null != value)
					{
						final.AddRange(GetFieldValues(value));
					}
					else
					{
						// A null field still fills its columns with blanks so later values stay
						// aligned. That is one blank for a value type or string, none for a
						// List<>, and as many as GetFieldNames counts for any other class.
						var ft = field.FieldType;
						int count = (ft.IsValueType || ft == typeof(string)) ? 1
							: (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) ? 0
							: GetFieldNames(ft).Length;
						for(int i = 0; i < count; ++i)
							final.Add(string.Empty);
					}
				}
			}
			return final.ToArray();
		}
	}
}
