/*
 * Drives the public ProfilerTrace and Profiler calls against the Performance Tools folders beside
 * the build and checks the commands written to the debug file. Each test gets a fresh output
 * folder with a space in its name, a native sleep process, and the current managed process.
 * Dispose kills sleep, resets logging and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Profiler.Tests
{
	/// <summary>
	/// The public calls, on the Performance Tools stand-in laid beside the build.
	/// </summary>
	public class CallTests : IDisposable
	{
		// A space in the folder, as in a user's documents folder: the tools must get the report path whole.
		private readonly string output = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "profiler output " + Guid.NewGuid())).FullName;
		/// <summary>
		/// A native process to attach to; it runs long enough to outlive each test and is killed in
		/// Dispose.
		/// </summary>
		private readonly Process sleep = Process.Start("/bin/sleep", "60");
		private readonly Process self = Process.GetCurrentProcess();

		public void Dispose()
		{
			sleep.Kill();
			// Logging is set through a static call, so it is reset here, before the folder holding
			// the log file is deleted.
			Profiler.EnableLogging(null);
			Directory.Delete(output, true);
		}

		private string Tool(string version, string folder, string tool)
		{
			// Builds the prefix of a logged command line. For example, ("vs2013", "x64",
			// "VSPerfCmd.exe") gives "COMMAND: <current dir>/Performance Tools
			// vs2013/x64/VSPerfCmd.exe ", and an empty folder drops out of Path.Combine.
			return "COMMAND: " + Path.Combine(Environment.CurrentDirectory, "Performance Tools " + version, folder, tool) + " ";
		}

		private static string[] Commands(string log)
		{
			// Log lines end in CRLF. Only COMMAND lines are kept, so the order of launched tools
			// can be compared without the OUTPUT lines between them.
			return log.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Where(line => line.StartsWith("COMMAND: ")).ToArray();
		}

		private ProfilerTrace Trace(Process process, Profiler.SampleMethod method)
		{
			return new ProfilerTrace(process, Path.Combine(output, "trace.vsp")) { SampleMethod = method, DebugFile = Path.Combine(output, "trace.txt") };
		}

		[Fact]
		public void SampleStartWritesReportAndStopDetaches()
		{
			ProfilerTrace trace = Trace(sleep, Profiler.SampleMethod.Sample);
			trace.Start();
			// The report file is expected to carry the attach argument with the sleep process's
			// id.
			Assert.Contains("/attach:" + sleep.Id, File.ReadAllText(trace.Path));
			trace.Stop();
			// Tool output is logged asynchronously, so the check waits for the detach output line
			// before reading the log.
			Assert.Contains("/detach", FormTests.Log(trace.DebugFile, "OUTPUT: VSPerf.exe /detach"));
		}

		[Theory]
		[InlineData(Profiler.SampleMethod.Trace, "TRACE")]
		[InlineData(Profiler.SampleMethod.Coverage, "COVERAGE")]
		public void TraceAndCoverageOfManagedProcessRunThroughVSPerfCmd(Profiler.SampleMethod method, string mode)
		{
			ProfilerTrace trace = Trace(self, method);
			trace.Start();
			trace.Stop();
			// Waits for the output of the last expected command. The whole ordered list must then
			// match exactly: CLR environment on, start with attach and a quoted output path (the
			// folder has a space), detach, shutdown, then environment off.
			string log = FormTests.Log(trace.DebugFile, "OUTPUT: VsPerfCLREnv.exe /traceoff");
			string[] commands = {
				Tool("vs2013", "x64", "VsPerfCLREnv.exe") + "/sampleon",
				Tool("vs2013", "x64", "VsPerfCLREnv.exe") + "/traceon",
				Tool("vs2013", "x64", "VSPerfCmd.exe") + "/start:" + mode + " /attach:" + self.Id + " /output:\"" + trace.Path + "\"",
				Tool("vs2013", "x64", "VSPerfCmd.exe") + "/detach:" + self.Id,
				Tool("vs2013", "x64", "VSPerfCmd.exe") + "/shutdown",
				Tool("vs2013", "x64", "VsPerfCLREnv.exe") + "/sampleoff",
				Tool("vs2013", "x64", "VsPerfCLREnv.exe") + "/traceoff" };
			Assert.Equal(commands, Commands(log));
			Assert.True(File.Exists(trace.Path));
		}

		[Fact]
		public void PauseAndResumeToggleTheProcess()
		{
			ProfilerTrace trace = Trace(sleep, Profiler.SampleMethod.Trace);
			trace.Start();
			trace.Pause();
			trace.Resume();
			trace.Stop();
			string log = FormTests.Log(trace.DebugFile, "OUTPUT: VSPerfCmd.exe /shutdown");
			// Only the presence of both toggles with the sleep id is asserted, not their order.
			Assert.Contains("/processoff:" + sleep.Id, log);
			Assert.Contains("/processon:" + sleep.Id, log);
		}

		[Fact]
		public void IsManagedTellsMonoFromNative()
		{
			Assert.True(self.IsManaged());
			Assert.False(sleep.IsManaged());
		}

		[Fact]
		public void Is64bitFollowsTheSystemOutsideWow64()
		{
			// sleep is not under WOW64, so the answer is expected to match the OS bitness.
			Assert.Equal(Environment.Is64BitOperatingSystem, sleep.Is64bit());
		}

		[Fact]
		public void GetOwnerNamesDomainAndUserOrNoOwner()
		{
			Assert.Equal(Environment.MachineName + "\\" + Environment.UserName, sleep.GetOwner());
			Process gone = Process.Start("/bin/true");
			gone.WaitForExit();
			// A process that has already exited has no owner to report.
			Assert.Equal("NO OWNER", gone.GetOwner());
		}

		[Fact]
		public void ToolsRunFromVersionFolderAndLogCommandAndOutput()
		{
			string log = Path.Combine(output, "log.txt");
			Profiler.EnableLogging(log);
			// The leading and trailing spaces in " /status " are expected to be dropped: the
			// logged line must read the tool path, one space, then /status and CRLF.
			Profiler.StartVSPerfCmd(Profiler.ProfilerVersion.vs2012, true, " /status ");
			Profiler.StartVSPerf(Profiler.ProfilerVersion.vs2015, true, "/status");
			Profiler.StartVsPerfCLREnvCmd(Profiler.ProfilerVersion.vs2010, false, "/status");
			// Waits in turn for each tool's output line and keeps the text from the last wait,
			// which holds all three runs. The asserts show that only VSPerfCmd with the flag set
			// uses the x64 folder.
			string text = new[] { "VSPerfCmd.exe", "VSPerf.exe", "VsPerfCLREnv.exe" }.Select(tool => FormTests.Log(log, "OUTPUT: " + tool + " /status")).Last();
			Assert.Contains(Tool("vs2012", "x64", "VSPerfCmd.exe") + "/status\r\n", text);
			Assert.Contains(Tool("vs2015", "", "VSPerf.exe") + "/status\r\n", text);
			Assert.Contains(Tool("vs2010", "", "VsPerfCLREnv.exe") + "/status\r\n", text);

			// A blank log path must stop logging: the file's text has to stay the same after one
			// more tool run.
			Profiler.EnableLogging(" ");
			Profiler.StartVSPerfCmd(Profiler.ProfilerVersion.vs2012, true, "/status");
			Assert.Equal(text, File.ReadAllText(log));
		}

		[Fact]
		public void InitManagedRunsOnceUntilExitManaged()
		{
			string log = Path.Combine(output, "log.txt");
			Profiler.EnableLogging(log);
			// The repeated Init and Exit calls must add nothing, since the exact list holds one on
			// pair and one off pair.
			Profiler.InitManaged(Profiler.ProfilerVersion.vs2013, false);
			Profiler.InitManaged(Profiler.ProfilerVersion.vs2013, false);
			Profiler.ExitManaged(Profiler.ProfilerVersion.vs2013, false);
			Profiler.ExitManaged(Profiler.ProfilerVersion.vs2013, false);
			string[] commands = {
				Tool("vs2013", "", "VsPerfCLREnv.exe") + "/sampleon",
				Tool("vs2013", "", "VsPerfCLREnv.exe") + "/traceon",
				Tool("vs2013", "", "VsPerfCLREnv.exe") + "/sampleoff",
				Tool("vs2013", "", "VsPerfCLREnv.exe") + "/traceoff" };
			Assert.Equal(commands, Commands(FormTests.Log(log, "OUTPUT: VsPerfCLREnv.exe /traceoff")));
		}
	}
}
