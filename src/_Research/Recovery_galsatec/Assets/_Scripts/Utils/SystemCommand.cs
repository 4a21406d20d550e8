/*
 * Starts an external program with the given file name and arguments without waiting for it; if
 * starting fails, it logs the exception and returns false.
 */
using System;
using System.Diagnostics;

namespace Utils
{
	/// <summary>
	/// Run(). Utility functions
	/// </summary>
	public class SystemCommand
	{
		public static bool Run(
			string filename, 
			string arguments)
		{
			try
			{
				using(Process p = new Process())
				{
					p.StartInfo.FileName = filename;
					p.StartInfo.Arguments = arguments;
					p.Start();
				}
			}
			catch (Exception e)
			{
				Log.Write(e.ToString());
				return false;
			}
			
			return true;
		}
	}
}
