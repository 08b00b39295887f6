/* Stand-in for kernel32.dll's OpenProcess, ReadProcessMemory and CloseHandle, which the Windows API
   gives and Linux does not. Mono finds it through the dllmap in the program's config (src/App.config).
   A handle is the process id; memory is read with process_vm_readv. */
#define _GNU_SOURCE
#include <signal.h>
#include <stdint.h>
#include <sys/types.h>
#include <sys/uio.h>

intptr_t OpenProcess(int dwDesiredAccess, int bInheritHandle, int dwProcessId)
{
    return kill(dwProcessId, 0) == 0 ? dwProcessId : 0;
}

int ReadProcessMemory(int hProcess, int lpBaseAddress, void *lpBuffer, int dwSize, int *lpNumberOfBytesRead)
{
    struct iovec local = { lpBuffer, dwSize };
    struct iovec remote = { (void *)(uintptr_t)(uint32_t)lpBaseAddress, dwSize };
    ssize_t read = process_vm_readv(hProcess, &local, 1, &remote, 1, 0);
    *lpNumberOfBytesRead = read < 0 ? 0 : (int)read;
    return read == dwSize;
}

int CloseHandle(intptr_t handle)
{
    return 1;
}
