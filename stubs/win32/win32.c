/*
 * Stand-in for the few Win32 calls (user32, kernel32) that the editor's libraries make.
 * There is no Win32 here: each call does the least that lets the calling code run.
 * Built by 005's project into libwin32stub.so; the <dllmap> of each calling assembly's
 * .dll.config points user32.dll and kernel32.dll at it.
 */
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

static int32_t next_hook = 0;

/* user32 */
int32_t MessageBeep(uint32_t type) { (void)type; return 1; }

/* No window system to ask: an empty rectangle and failure. */
int32_t GetWindowRect(void *hwnd, RECT *rect)
{
	(void)hwnd;
	memset(rect, 0, sizeof(*rect));
	return 0;
}

/* A handle that is never 0, but no hook is installed: there are no Win32 messages to watch. */
int32_t SetWindowsHookExW(int32_t id, void *proc, void *module, int32_t thread)
{
	(void)id; (void)proc; (void)module; (void)thread;
	return ++next_hook;
}
int32_t SetWindowsHookEx(int32_t id, void *proc, void *module, int32_t thread) { return SetWindowsHookExW(id, proc, module, thread); }
int32_t UnhookWindowsHookEx(int32_t hook) { (void)hook; return 1; }
int32_t CallNextHookEx(int32_t hook, int32_t code, void *wparam, void *lparam)
{
	(void)hook; (void)code; (void)wparam; (void)lparam;
	return 0;
}

/* kernel32 */
uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }

/* A Windows module can't be mapped here: a token for a file that exists, 0 for one that doesn't. */
uint32_t LoadLibraryExA(const char *path, uint32_t file, uint32_t flags)
{
	(void)file; (void)flags;
	return access(path, F_OK) == 0 ? 1 : 0;
}
int32_t FreeLibrary(uint32_t module) { return module != 0; }
