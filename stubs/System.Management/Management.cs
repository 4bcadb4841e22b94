// Stand-in for WMI's System.Management, which Mono cannot query: only the members that
// ExtensionMethods.GetOwner binds to. It answers "Select * From Win32_Process Where ProcessID = N"
// from /proc/N and /etc/passwd. Copied beside Profiler.exe on Linux only, where Mono loads it in
// place of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
	public class ManagementBaseObject : IDisposable
	{
		public void Dispose()
		{
		}
	}

	public class ManagementObject : ManagementBaseObject
	{
		private readonly string processDir;

		internal ManagementObject(string processDir)
		{
			this.processDir = processDir;
		}

		/// <summary>
		/// Win32_Process.GetOwner: args[0] gets the user name of the process's real uid, args[1]
		/// the machine's name; returns 0, or 8 once the process has gone.
		/// </summary>
		public object InvokeMethod(string methodName, object[] args)
		{
			if (methodName != "GetOwner")
			{
				throw new NotSupportedException(methodName);
			}
			string uid;
			try
			{
				uid = File.ReadLines(Path.Combine(processDir, "status"))
					.First(line => line.StartsWith("Uid:"))
					.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
			}
			catch (IOException)
			{
				// The process has exited: WMI's "unknown failure".
				return 8u;
			}
			args[0] = File.ReadLines("/etc/passwd")
				.Select(line => line.Split(':'))
				.Where(fields => fields.Length > 2 && fields[2] == uid)
				.Select(fields => fields[0])
				.DefaultIfEmpty(uid)
				.First();
			args[1] = Environment.MachineName;
			return 0u;
		}
	}

	public class ManagementObjectCollection : IDisposable
	{
		private readonly List<ManagementBaseObject> objects;

		internal ManagementObjectCollection(List<ManagementBaseObject> objects)
		{
			this.objects = objects;
		}

		public void Dispose()
		{
		}

		public ManagementObjectEnumerator GetEnumerator()
		{
			return new ManagementObjectEnumerator(objects.GetEnumerator());
		}

		public class ManagementObjectEnumerator : IEnumerator, IDisposable
		{
			private List<ManagementBaseObject>.Enumerator inner;

			internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator inner)
			{
				this.inner = inner;
			}

			public ManagementBaseObject Current
			{
				get { return inner.Current; }
			}

			object IEnumerator.Current
			{
				get { return inner.Current; }
			}

			public bool MoveNext()
			{
				return inner.MoveNext();
			}

			public void Reset()
			{
				throw new NotSupportedException();
			}

			public void Dispose()
			{
				inner.Dispose();
			}
		}
	}

	public class ManagementObjectSearcher : IDisposable
	{
		private readonly string query;

		public ManagementObjectSearcher(string queryString)
		{
			query = queryString;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Answers "Select * From Win32_Process Where ProcessID = N": one object where /proc/N
		/// exists, none where it does not.
		/// </summary>
		public ManagementObjectCollection Get()
		{
			const string prefix = "Select * From Win32_Process Where ProcessID = ";
			if (!query.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
			{
				throw new NotSupportedException(query);
			}
			string processDir = "/proc/" + int.Parse(query.Substring(prefix.Length));
			List<ManagementBaseObject> objects = new List<ManagementBaseObject>();
			if (Directory.Exists(processDir))
			{
				objects.Add(new ManagementObject(processDir));
			}
			return new ManagementObjectCollection(objects);
		}
	}
}
