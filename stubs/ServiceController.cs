// Stand-in for System.ServiceProcess.ServiceController, whose host, the Windows Service Control
// Manager, is not on Linux. A service is installed as a file named after it in the folder that
// SERVICES_DIR names ("services" when unset), holding the shell command line of its process;
// the id of the process it started is kept beside it in NAME.pid.
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus { Stopped, StopPending, Running }

	public class TimeoutException : SystemException
	{
		public TimeoutException(string message) : base(message) { }
	}

	public class ServiceController
	{
		private readonly string file;
		private bool stopRequested;

		public ServiceController(string name)
		{
			file = Path.Combine(Environment.GetEnvironmentVariable("SERVICES_DIR") ?? "services", name);
		}

		public ServiceControllerStatus Status
		{
			get
			{
				if (!File.Exists(file))
					throw new InvalidOperationException("Service " + Path.GetFileName(file) + " is not installed in " + Path.GetDirectoryName(file) + ".");
				if (!IsAlive())
					return ServiceControllerStatus.Stopped;
				return stopRequested ? ServiceControllerStatus.StopPending : ServiceControllerStatus.Running;
			}
		}

		public void Start()
		{
			Process process = Process.Start("/bin/sh", new[] { "-c", File.ReadAllText(file) });
			File.WriteAllText(file + ".pid", process.Id.ToString());
		}

		public void Stop()
		{
			kill(int.Parse(File.ReadAllText(file + ".pid")), 15); // SIGTERM
			stopRequested = true;
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (Status != desiredStatus)
			{
				if (watch.Elapsed > timeout)
					throw new TimeoutException("Service " + Path.GetFileName(file) + " is not " + desiredStatus + " after " + timeout + ".");
				Thread.Sleep(100);
			}
		}

		// Status is read afresh every time.
		public void Refresh() { }

		// Alive while /proc has the recorded process and it is not a zombie (state Z after its name).
		private bool IsAlive()
		{
			try
			{
				string stat = File.ReadAllText("/proc/" + File.ReadAllText(file + ".pid").Trim() + "/stat");
				return stat[stat.LastIndexOf(')') + 2] != 'Z';
			}
			catch (IOException)
			{
				return false;
			}
		}

		[DllImport("libc")]
		private static extern int kill(int pid, int signal);
	}
}
