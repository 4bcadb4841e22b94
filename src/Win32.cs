/*
 * Wraps Windows calls for two jobs: telling whether a process is 64-bit, and starting a program
 * under the token of the desktop shell's process. CreateUnElevatedProcess goes from the shell
 * window to its process id, then to a query handle on that process, its token, and a primary
 * duplicate of that token, and launches the program with the duplicate. Each handle it opens is
 * closed in its finally block, on success and on every early return.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Profiler
{
	public static class Win32
	{
		private const uint PROCESS_QUERY_INFORMATION = 0x0400;
		private const uint TOKEN_DUPLICATE = 0x0002;
		// TOKEN_ASSIGN_PRIMARY | TOKEN_DUPLICATE | TOKEN_QUERY | TOKEN_ADJUST_DEFAULT | TOKEN_ADJUST_SESSIONID
		private const uint TOKEN_PRIMARY_ACCESS = 0x0001 | 0x0002 | 0x0008 | 0x0080 | 0x0100;
		private const int SecurityImpersonation = 2;
		private const int TokenPrimary = 1;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct STARTUPINFO
		{
			public int cb;
			public string lpReserved;
			public string lpDesktop;
			public string lpTitle;
			public int dwX;
			public int dwY;
			public int dwXSize;
			public int dwYSize;
			public int dwXCountChars;
			public int dwYCountChars;
			public int dwFillAttribute;
			public int dwFlags;
			public short wShowWindow;
			public short cbReserved2;
			public IntPtr lpReserved2;
			public IntPtr hStdInput;
			public IntPtr hStdOutput;
			public IntPtr hStdError;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct PROCESS_INFORMATION
		{
			public IntPtr hProcess;
			public IntPtr hThread;
			public int dwProcessId;
			public int dwThreadId;
		}

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool IsWow64Process(IntPtr hProcess, out bool wow64Process);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, uint dwProcessId);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr hObject);

		[DllImport("user32.dll")]
		private static extern IntPtr GetShellWindow();

		[DllImport("user32.dll", SetLastError = true)]
		private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool DuplicateTokenEx(IntPtr hExistingToken, uint dwDesiredAccess, IntPtr lpTokenAttributes,
			int impersonationLevel, int tokenType, out IntPtr phNewToken);

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern bool CreateProcessWithTokenW(IntPtr hToken, int dwLogonFlags, string lpApplicationName,
			string lpCommandLine, int dwCreationFlags, IntPtr lpEnvironment, string lpCurrentDirectory,
			ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);

		/// <summary>
		/// True for a process on a 64-bit OS that does not run under WOW64.
		/// </summary>
		public static bool Is64BitProcess(Process process)
		{
			bool isWow64;
			// On a 32-bit OS this returns false without calling IsWow64Process, and a failed call
			// also gives false. For example, a 32-bit process on a 64-bit OS sets isWow64 to true,
			// so the result is false.
			return Environment.Is64BitOperatingSystem && IsWow64Process(process.Handle, out isWow64) && !isWow64;
		}

		/// <summary>
		/// Starts the program with the token of the desktop's shell process, so it runs unelevated
		/// even when this program is elevated. Returns the new process id, or 0 when any step fails.
		/// </summary>
		public static int CreateUnElevatedProcess(string path, string arguments)
		{
			IntPtr shellProcess = IntPtr.Zero;
			IntPtr shellToken = IntPtr.Zero;
			IntPtr primaryToken = IntPtr.Zero;
			try
			{
				IntPtr shellWindow = GetShellWindow();
				if (shellWindow == IntPtr.Zero)
				{
					return 0;
				}

				uint shellProcessId;
				// The return value, a thread id, is not needed; only the process id that owns the
				// shell window is.
				GetWindowThreadProcessId(shellWindow, out shellProcessId);
				if (shellProcessId == 0)
				{
					return 0;
				}

				shellProcess = OpenProcess(PROCESS_QUERY_INFORMATION, false, shellProcessId);
				// Short-circuit order matters: the token is opened only once a process handle
				// exists, and it is duplicated only once it is open. CreateProcessWithTokenW needs
				// a primary token, so the shell token, opened only for duplication, is copied as
				// TokenPrimary with the rights in TOKEN_PRIMARY_ACCESS.
				if (shellProcess == IntPtr.Zero
					|| !OpenProcessToken(shellProcess, TOKEN_DUPLICATE, out shellToken)
					|| !DuplicateTokenEx(shellToken, TOKEN_PRIMARY_ACCESS, IntPtr.Zero, SecurityImpersonation, TokenPrimary, out primaryToken))
				{
					return 0;
				}

				STARTUPINFO startupInfo = new STARTUPINFO();
				// The API expects cb to hold the structure's size; every other field stays zero or
				// null.
				startupInfo.cb = Marshal.SizeOf(typeof(STARTUPINFO));
				PROCESS_INFORMATION processInfo;
				// The path is quoted so that a path with spaces stays one argument. For example,
				// C:\My Tools\app.exe with arguments -x gives "C:\My Tools\app.exe" -x.
				string commandLine = string.Format("\"{0}\" {1}", path, arguments);
				if (!CreateProcessWithTokenW(primaryToken, 0, path, commandLine, 0, IntPtr.Zero, null, ref startupInfo, out processInfo))
				{
					return 0;
				}

				// The caller gets only the id, so the thread and process handles returned by the
				// call are closed here; they are not in the finally list.
				CloseHandle(processInfo.hThread);
				CloseHandle(processInfo.hProcess);
				return processInfo.dwProcessId;
			}
			finally
			{
				// Handles still at zero were never opened and are skipped. This runs on each
				// return path, including the early returns of 0.
				foreach (IntPtr handle in new IntPtr[] { primaryToken, shellToken, shellProcess })
				{
					if (handle != IntPtr.Zero)
					{
						CloseHandle(handle);
					}
				}
			}
		}
	}
}
