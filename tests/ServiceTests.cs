using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// SERVICES_DIR is read by every controller, so these tests share one class and run one at a time.
public class ServiceTests : IDisposable
{
	private readonly string dir = Directory.CreateTempSubdirectory().FullName;
	private readonly string services;

	public ServiceTests()
	{
		services = Directory.CreateDirectory(Path.Combine(dir, "services")).FullName;
		Directory.CreateDirectory(Path.Combine(dir, "bin"));
		Environment.SetEnvironmentVariable("SERVICES_DIR", services);
	}

	public void Dispose()
	{
		foreach (string pidFile in Directory.GetFiles(services, "*.pid"))
		{
			try { Process.GetProcessById(int.Parse(File.ReadAllText(pidFile))).Kill(); }
			catch (ArgumentException) { }
		}
		Directory.Delete(dir, true);
	}

	// Installs a service whose process is a copy of sleep under the process name.
	private void Install(string serviceName, string processName, bool hung)
	{
		string program = Path.Combine(dir, "bin", processName);
		File.Copy("/bin/sleep", program);
		File.WriteAllText(Path.Combine(services, serviceName), (hung ? "trap '' TERM; " : "") + "exec " + program + " 600");
	}

	// Counts the processes of a name, once the shell has had time to exec them and a kill to end them.
	private static int Running(string processName)
	{
		Thread.Sleep(500);
		return Process.GetProcessesByName(processName).Length;
	}

	// A hung service ignores SIGTERM, so stop kills its process after the 20 s wait.
	[Theory]
	[InlineData(true, false)]
	[InlineData(false, false)]
	[InlineData(true, true)]
	[InlineData(false, true)]
	public void StartTwiceRunsOneProcessAndStopEndsIt(bool helper, bool hung)
	{
		string processName = helper ? Literals.CMC_SERVICEPROCESSNAME : "CmcControlIDLicense";
		Install(helper ? Literals.CMC_SERVICENAME : "CmcControlIDLicense", processName, hung);
		Action start = helper ? ServiceHelper.StartService : ServiceManager.StartService;
		Action stop = helper ? ServiceHelper.StopService : ServiceManager.StopService;
		start();
		start();
		Assert.Equal(1, Running(processName));
		stop();
		Assert.Equal(0, Running(processName));
	}

	[Fact]
	public void ServiceNotInstalledStartsNothing()
	{
		ServiceHelper.StartService();
		ServiceManager.StartService();
		ServiceHelper.StopService();
		ServiceManager.StopService();
		Assert.Empty(Directory.GetFileSystemEntries(services));
	}
}
