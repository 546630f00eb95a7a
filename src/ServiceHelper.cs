using System;
using System.ServiceProcess;
using System.Diagnostics;

internal static class ServiceHelper
{
	public static void StopService()
	{
		try
		{
			//check and stop the service
			ServiceController service =
				new ServiceController(Literals.CMC_SERVICENAME);

			if (service.Status == ServiceControllerStatus.Running)
			{
				//stop the service
				service.Stop();

				//wait 20 seconds
				try
				{
					service.WaitForStatus(ServiceControllerStatus.Stopped,
						new TimeSpan(0, 0, 20));
				}
				catch (System.ServiceProcess.TimeoutException)
				{
					service.Refresh();
				}

				//bad case: the service still running (might be hanged
				//or something like that)
				//resolve by killing the service process
				if (service.Status == ServiceControllerStatus.Running ||
					service.Status == ServiceControllerStatus.StopPending)
				{
					Process[] processes =
						Process.GetProcessesByName(Literals.CMC_SERVICEPROCESSNAME);
					foreach (Process process in processes)
					{
						process.Kill();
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
			//check and start the service
			ServiceController service =
				new ServiceController(Literals.CMC_SERVICENAME);

			if (service.Status != ServiceControllerStatus.Running)
			{
				service.Start();
			}
		}
		catch (Exception ex)
		{
			Trace.WriteLine(ex.ToString());
		}
	}
}
