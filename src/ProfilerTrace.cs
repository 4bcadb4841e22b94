/*
 * Wraps one target process and runs a profiling session on it through the static Profiler helpers.
 * When the OS version is 6.2 or above, CPU sampling uses VSPerf.exe with /attach and /file.
 * Otherwise VSPerfCmd.exe gets /start, /attach, an optional /CS and /output, and managed targets
 * get the CLR environment switches first. Pause, Resume and Stop repeat the same UseVsPerf test as
 * Start, so each goes to the same tool.
 */
using System;
using System.Diagnostics;

namespace Profiler
{
	public class ProfilerTrace
	{
		public Profiler.SampleMethod SampleMethod { get; set; }
		public Profiler.ProfilerVersion ProfilerVersion { get; set; }

		public bool Is64bit { get; protected set; }
		public bool IsManaged { get; protected set; }
		public Process Process { get; protected set; }
		public bool IsCrossSession
		{
			get
			{
				// True when the target runs in a different Windows session from this process,
				// which adds /CS to the VSPerfCmd start line.
				return Process.SessionId != Process.GetCurrentProcess().SessionId;
			}
		}
		public string Path { get; protected set; }
		public string DebugFile { get; set; }

		/// <summary>
		/// Read once from the OS version when the type initialises, not on each call.
		/// </summary>
		static bool UseVsPerfForCPUSampling = Environment.OSVersion.Version >= new Version(6, 2, 0, 0);

		private bool UseVsPerf
		{
			get
			{
				// Only CPU sampling goes to VSPerf; trace and coverage stay on VSPerfCmd.
				return this.SampleMethod == Profiler.SampleMethod.Sample && UseVsPerfForCPUSampling;
			}
		}

		public ProfilerTrace(Process process, string path)
		{
			this.SampleMethod = Profiler.SampleMethod.Sample;
			this.ProfilerVersion = Profiler.ProfilerVersion.vs2013;

			this.Process = process;

			// Bitness comes from the operating system, not the target process, and picks the x64
			// tool folder on the VSPerfCmd path.
			this.Is64bit = Environment.Is64BitOperatingSystem;
			// Stored once here, while Start and Stop query the live process again.
			this.IsManaged = process.IsManaged();

			this.Path = path;
		}

		public void Start()
		{
			if (this.UseVsPerf)
			{
				Profiler.Init(ProfilerVersion, false);

				if (this.DebugFile != null)
				{
					Profiler.EnableLogging(this.DebugFile);
				}

				string options = "";

				if (this.SampleMethod != Profiler.SampleMethod.Sample)
				{
					throw new ArgumentException();
				}

				options += string.Format(" /attach:{0}", Process.Id);


				if (string.IsNullOrWhiteSpace(this.Path))
				{
					throw new ArgumentException();
				}

				// For example, Id 1234 and Path out.vspx give /attach:1234 /file:"out.vspx" once
				// the arguments are trimmed.
				options += string.Format(" /file:\"{0}\"", this.Path);

				this.StartVSPerf(options);

				return;
			}


			Profiler.Init(ProfilerVersion, Is64bit);

			if (this.DebugFile != null)
			{
				Profiler.EnableLogging(this.DebugFile);
			}

			// Turns on CLR sampling and tracing before attaching, or does nothing if they are
			// already on.
			if (this.Process.IsManaged())
			{
				Profiler.InitManaged(ProfilerVersion, Is64bit);
			}

			string parameters = "";

			switch (this.SampleMethod)
			{
				case Profiler.SampleMethod.Sample: parameters += "/start:SAMPLE"; break;
				case Profiler.SampleMethod.Trace: parameters += "/start:TRACE"; break;
				case Profiler.SampleMethod.Coverage: parameters += "/start:COVERAGE"; break;
				default: throw new ArgumentException();
			}

			parameters += string.Format(" /attach:{0}", Process.Id);

			if (this.IsCrossSession)
			{
				parameters += " /CS";
			}

			// A missing path throws only after the managed environment may already have been
			// switched on.
			if (string.IsNullOrWhiteSpace(this.Path))
			{
				throw new ArgumentException();
			}

			parameters += string.Format(" /output:\"{0}\"", Path);

			this.StartVSPerfCmd(parameters);
		}

		public void Stop()
		{
			if (this.UseVsPerf)
			{
				this.StartVSPerf("/detach");
				return;
			}

			this.StartVSPerfCmd(string.Format("/detach:{0}", Process.Id));
			// Detaches first, then shuts the monitor down, and only then turns the CLR switches
			// off.
			this.StartVSPerfCmd("/shutdown");

			if (this.Process.IsManaged())
			{
				Profiler.ExitManaged(ProfilerVersion, Is64bit);
			}
		}

		public void Pause()
		{
			if (this.UseVsPerf)
			{
				this.StartVSPerf("/pause");
				return;
			}

			// Stops collection for this process id without detaching, and Resume turns it back on
			// with processon.
			this.StartVSPerfCmd(string.Format("/processoff:{0}", Process.Id));
		}

		public void Resume()
		{
			if (this.UseVsPerf)
			{
				this.StartVSPerf("/resume");
				return;
			}

			this.StartVSPerfCmd(string.Format("/processon:{0}", Process.Id));
		}

		private void StartVSPerf(string parameters)
		{
			Profiler.StartVSPerf(this.ProfilerVersion, this.Is64bit, parameters);
		}

		private void StartVSPerfCmd(string parameters)
		{
			Profiler.StartVSPerfCmd(this.ProfilerVersion, this.Is64bit, parameters);
		}
	}
}
