/* Stand-in for the Windows API (kernel32, advapi32, user32) that src/Win32.cs imports, for running
 * under Mono on Linux: only the imported functions. Window, process and token handles are plain
 * non-zero values; CreateProcessWithTokenW really starts the program. Built by gcc into
 * libwin32stub.so, which Profiler.exe.config maps the three DLLs to. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <errno.h>
#include <fcntl.h>
#include <sys/wait.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef void *HANDLE;
typedef struct { HANDLE hProcess, hThread; DWORD dwProcessId, dwThreadId; } PROCESS_INFORMATION;

HANDLE GetShellWindow(void) { return (HANDLE)1; }

DWORD GetWindowThreadProcessId(HANDLE window, DWORD *processId)
{
	*processId = (DWORD)getppid();
	return 1;
}

HANDLE OpenProcess(DWORD access, BOOL inherit, DWORD processId) { return (HANDLE)1; }

BOOL OpenProcessToken(HANDLE process, DWORD access, HANDLE *token)
{
	*token = (HANDLE)1;
	return 1;
}

BOOL DuplicateTokenEx(HANDLE token, DWORD access, void *attributes, int level, int type, HANDLE *newToken)
{
	*newToken = (HANDLE)1;
	return 1;
}

BOOL CloseHandle(HANDLE handle) { return 1; }

/* No process on Linux runs under WOW64. */
BOOL IsWow64Process(HANDLE process, BOOL *wow64)
{
	*wow64 = 0;
	return 1;
}

/* UTF-16 to a new UTF-8 string. */
static char *utf8(const uint16_t *s)
{
	size_t n = 0;
	while (s[n])
		n++;
	char *out = malloc(3 * n + 1), *p = out;
	for (; *s; s++) {
		if (*s < 0x80) {
			*p++ = (char)*s;
		} else if (*s < 0x800) {
			*p++ = (char)(0xC0 | *s >> 6);
			*p++ = (char)(0x80 | (*s & 0x3F));
		} else {
			*p++ = (char)(0xE0 | *s >> 12);
			*p++ = (char)(0x80 | (*s >> 6 & 0x3F));
			*p++ = (char)(0x80 | (*s & 0x3F));
		}
	}
	*p = 0;
	return out;
}

/* Splits the command line at spaces outside double quotes, and returns only once the child has
 * executed the application, so that the pid is the program's own; fails where it cannot be run. */
BOOL CreateProcessWithTokenW(HANDLE token, DWORD logonFlags, const uint16_t *applicationName,
	uint16_t *commandLine, DWORD creationFlags, void *environment, const uint16_t *currentDirectory,
	void *startupInfo, PROCESS_INFORMATION *processInformation)
{
	char *application = utf8(applicationName), *line = utf8(commandLine), *out = line, *in = line;
	char **argv = calloc(strlen(line) + 1, sizeof(char *));
	int argc = 0, quoted = 0;
	while (*in) {
		while (*in == ' ' || *in == '\t')
			in++;
		if (!*in)
			break;
		argv[argc++] = out;
		for (; *in && (quoted || (*in != ' ' && *in != '\t')); in++) {
			if (*in == '"')
				quoted = !quoted;
			else
				*out++ = *in;
		}
		if (*in)
			in++;
		*out++ = 0;
	}
	int status[2], error = 0;
	pid_t pid = -1;
	if (pipe2(status, O_CLOEXEC) == 0) {
		pid = fork();
		if (pid == 0) {
			execv(application, argv);
			error = errno;
			write(status[1], &error, sizeof error);
			_exit(127);
		}
		close(status[1]);
		if (pid > 0 && read(status[0], &error, sizeof error) > 0) {
			waitpid(pid, NULL, 0);
			pid = -1;
		}
		close(status[0]);
	}
	free(application);
	free(line);
	free(argv);
	if (pid < 0)
		return 0;
	processInformation->hProcess = processInformation->hThread = (HANDLE)1;
	processInformation->dwProcessId = (DWORD)pid;
	processInformation->dwThreadId = (DWORD)pid;
	return 1;
}
