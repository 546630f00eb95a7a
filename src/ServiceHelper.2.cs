using System;
using System.ServiceProcess;
using System.Diagnostics;

internal static class ServiceHelper
{
	public static void StopService()
	{
		try
		{
			ServiceController sc = new ServiceController("PridelioTelepracticeService");

			if (sc.Status == ServiceControllerStatus.Running)
			{
				sc.Stop();
				sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 20));

				if (sc.Status == ServiceControllerStatus.Running ||
					sc.Status == ServiceControllerStatus.StopPending)
				{
					Process[] pcs = Process.GetProcessesByName("PridelioLM.TelePracticeService");
					foreach (var p in pcs)
					{
						p.Kill();
					}
				}
			}
		}
		catch (Exception ex)
		{
			Trace.WriteLine(ex.ToString());
		}
	}

	public static void StartService()
	{
		try
		{
			ServiceController sc = new ServiceController("PridelioTelepracticeService");

			if (sc.Status != ServiceControllerStatus.Running)
			{
				sc.Start();
			}
		}
		catch (Exception ex)
		{
			Trace.WriteLine(ex.ToString());
		}
	}
}
