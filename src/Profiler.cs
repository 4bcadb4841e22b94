/*
 * Runs the Visual Studio command-line profiling tools as hidden child processes and can log each
 * command line and its output to a file. Each tool is looked up under the current directory in a
 * per-version folder, with an x64 subfolder for 64-bit. Two static values are shared by all
 * callers: LogFile turns logging on, and IsManagedEnabled stops the CLR environment switches from
 * being sent twice. ExitManaged does nothing unless InitManaged ran first.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Management;

namespace Profiler
{
	public static class Profiler
	{
		public enum ProfilerVersion
		{
			vs2010,
			vs2012,
			vs2013,
			vs2015,
		}

		public enum SampleMethod
		{
			Trace,
			Sample,
			Coverage
		}

		public static void Init(ProfilerVersion version, bool Is64bit)
		{
		}

		/// <summary>
		/// Set by InitManaged and cleared by ExitManaged, so every trace in the process shares one
		/// on/off state.
		/// </summary>
		public static bool IsManagedEnabled = false;

		public static string LogFile = null;

		/// <summary>
		/// A null, empty or whitespace path turns logging off, because both log writers check
		/// LogFile for null.
		/// </summary>
		public static void EnableLogging(string logFile)
		{
			if ( string.IsNullOrWhiteSpace(logFile))
			{
				LogFile = null;
			}
			else
			{
				LogFile = logFile;
			}
		}

		public static void InitManaged(ProfilerVersion version, bool Is64bit)
		{
			if (IsManagedEnabled)
			{
				return;
			}
			
			// must enable .Net sampling first
			Profiler.StartVsPerfCLREnvCmd(version, Is64bit, "/sampleon");
			Profiler.StartVsPerfCLREnvCmd(version, Is64bit, "/traceon");

			IsManagedEnabled = true;
		}

		public static void ExitManaged(ProfilerVersion version, bool Is64bit)
		{
			if (!IsManagedEnabled)
			{
				return;
			}

			// Sends the off switches in the same order that InitManaged sent the on switches.
			Profiler.StartVsPerfCLREnvCmd(version, Is64bit, "/sampleoff");
			Profiler.StartVsPerfCLREnvCmd(version, Is64bit, "/traceoff");

			IsManagedEnabled = false;
		}

		public static void StartVSPerfCmd(ProfilerVersion version, bool Is64bit, string parameters)
		{
			StartPerfCmd("VSPerfCmd.exe", version, Is64bit, parameters);
		}

		public static void StartVSPerf(ProfilerVersion version, bool Is64bit, string parameters)
		{
			// Passes false for the bitness, so VSPerf.exe always comes from the version folder
			// itself and never from its x64 subfolder.
			StartPerfCmd("VSPerf.exe", version, false, parameters);
		}

		public static void StartVsPerfCLREnvCmd(ProfilerVersion version, bool Is64bit, string parameters)
		{
			StartPerfCmd("VsPerfCLREnv.exe", version, Is64bit, parameters);
		}

        private static string GetPerfDir(ProfilerVersion version, bool Is64bit)
        {
            // Tools resolve against the current working directory, so changing it moves them; for
            // example, vs2013 with 64-bit gives "Performance Tools vs2013\x64" under that
            // directory.
            string perfDir = System.Environment.CurrentDirectory;
            switch (version)
            {
                case ProfilerVersion.vs2010: perfDir = Path.Combine(perfDir, "Performance Tools vs2010"); break;
                case ProfilerVersion.vs2012: perfDir = Path.Combine(perfDir, "Performance Tools vs2012"); break;
                case ProfilerVersion.vs2013: perfDir = Path.Combine(perfDir, "Performance Tools vs2013"); break;
                case ProfilerVersion.vs2015: perfDir = Path.Combine(perfDir, "Performance Tools vs2015"); break;
                // An enum value outside the four listed versions throws ArgumentException.
                default: throw new ArgumentException();
            }

			if (Is64bit)
			{
				perfDir = Path.Combine(perfDir, "x64");
			}
            
			return perfDir;
        }

		private static void StartPerfCmd(string prog, ProfilerVersion version, bool Is64bit, string parameters)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			startInfo.CreateNoWindow = true;

			startInfo.WorkingDirectory = GetPerfDir(version, Is64bit);
			startInfo.FileName = Path.Combine(startInfo.WorkingDirectory, prog);
			// Callers build arguments with leading spaces, which the trim removes.
			startInfo.Arguments = parameters.Trim();

			string header = string.Format("COMMAND: {0} {1}\r\n", startInfo.FileName, startInfo.Arguments);


			if ( LogFile != null)
			{
				lock (lockLogFile)
				{
					File.AppendAllText(LogFile, header);
				}
			}

			Process process = new Process();
			
			process.StartInfo = startInfo;
			// Redirection needs UseShellExecute off, and both streams use the same handler, so
			// stderr lines are also logged as OUTPUT.
			process.StartInfo.UseShellExecute = false;

			process.StartInfo.RedirectStandardOutput = true;
			process.StartInfo.RedirectStandardError = true;
			process.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
			process.ErrorDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);


			process.Start();
			// The asynchronous reads can only begin after Start, and they are what raise the
			// handlers.
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			// Waits at most three seconds; a tool still running after that keeps running and this
			// method returns without error.
			process.WaitForExit(3000);

		}

		/// <summary>
		/// Serialises appends from the calling thread and from the asynchronous output callbacks.
		/// </summary>
		private static object lockLogFile = new object();

		private static void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			// Null Data marks the end of a stream, and blank lines are dropped too.
			if (string.IsNullOrWhiteSpace(e.Data))
			{
				return;
			}

			string header = string.Format("OUTPUT: {0}\r\n", e.Data);

			if (LogFile != null)
			{
				lock (lockLogFile)
				{
					File.AppendAllText(LogFile, header);
				}
			}
		}
	}
}
