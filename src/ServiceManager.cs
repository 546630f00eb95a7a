using System;
using System.ServiceProcess;
using System.Diagnostics;

internal static class ServiceManager
{
    public static void StopService()
    {
        try
        {
            ServiceController sc = new ServiceController("CmcControlIDLicense");

            if (sc.Status == ServiceControllerStatus.Running)
            {
                sc.Stop();
                try
                {
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(20));
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    sc.Refresh();
                }

                // Stop Timeout
                if (sc.Status == ServiceControllerStatus.Running || sc.Status == ServiceControllerStatus.StopPending)
                {
                    Process[] processes = Process.GetProcessesByName("CmcControlIDLicense");
                    foreach (Process process in processes)
                    {
                        process.Kill();
                    }
                }
            }
        }
        catch(Exception e)
        {
            Trace.WriteLine(e.ToString());
        }
    }


    public static void StartService()
    {
        try
        {
            ServiceController sc = new ServiceController("CmcControlIDLicense");

            if (sc.Status != ServiceControllerStatus.Running)
            {
                sc.Start();
            }
        }
        catch(Exception e)
        {
            Trace.WriteLine(e.ToString());
        }


    }

}
