/*
 * Adds Process helpers that report whether a process has loaded a module whose name starts with
 * "mscor", report its bitness through Win32, and find its owning account with a WMI Win32_Process
 * query on the process id.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Management;

namespace Profiler
{
	public static class ExtensionMethods  
	{
		public static bool IsManaged(this Process process)
		{
			// Any exception while enumerating the modules gives false instead of propagating.
			try
			{
				return process.Modules.Cast<ProcessModule>().Any(module => module.ModuleName.StartsWith("mscor", StringComparison.InvariantCultureIgnoreCase));
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool Is64bit(this Process process)
		{
			return Win32.Is64BitProcess(process);
		}

		public static string GetOwner(this Process process)
		{
			string wmiQuery = string.Concat("Select * From Win32_Process Where ProcessID = ", process.Id);
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery))
			using (ManagementObjectCollection result = searcher.Get())
			{
				foreach (ManagementObject obj in result)
				{
					using (obj)
					{
						string[] args = new string[] { string.Empty, string.Empty };
						int returnVal = Convert.ToInt32(obj.InvokeMethod("GetOwner", args));
						if (returnVal == 0)
						{
							return args[1] + "\\" + args[0];
						}
					}
				}
			}
			// Returned when no row matches the id or no GetOwner call succeeds.
			return "NO OWNER";
		}
	}
}
