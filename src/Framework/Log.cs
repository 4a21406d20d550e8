/*
 * One shared Log hands each line to WriteLineConsole, which is the console unless replaced.
 */
using System;

public class Log
{
	private static Log sInstance = new Log();

	public Action<string> WriteLineConsole = (message) => Console.WriteLine(message);

	public static Log Get()
	{
		return sInstance;
	}

	public static void Write(string message)
	{
		sInstance.WriteLine(message);
	}

	public void WriteLine(string format, params object[] args)
	{
		// With no args no formatting runs, so braces in a Write message stay as written.
		WriteLineConsole(args.Length == 0 ? format : string.Format(format, args));
	}
}
