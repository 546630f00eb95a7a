using System;
using System.Diagnostics;

internal static class Program
{
	private static int Main(string[] args)
	{
		Trace.Listeners.Add(new ConsoleTraceListener(true));
		string command = args.Length == 1 ? args[0] : null;
		if (command == "stop")
		{
			ServiceHelper.StopService();
			ServiceManager.StopService();
		}
		else if (command == "start")
		{
			ServiceHelper.StartService();
			ServiceManager.StartService();
		}
		else
		{
			Console.Error.WriteLine("usage: ServiceControl stop|start");
			return 1;
		}
		return 0;
	}
}
