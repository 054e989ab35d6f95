/* Stand-in for the Windows host's shell32.dll: ShellExecuteEx only says the verb, the file and
   its size in bytes. The struct is Win32's SHELLEXECUTEINFO, as src/SHELLEXECUTEINFO.cs marshals
   it (strings as UTF-8 char* under Mono on Linux). */
#include <stdio.h>
#include <sys/stat.h>

typedef struct {
    int cbSize;
    unsigned int fMask;
    void *hwnd;
    const char *lpVerb;
    const char *lpFile;
    const char *lpParameters;
    const char *lpDirectory;
    int nShow;
    void *hInstApp;
    void *lpIDList;
    const char *lpClass;
    void *hkeyClass;
    unsigned int dwHotKey;
    void *hIcon;
    void *hProcess;
} SHELLEXECUTEINFO;

int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
    struct stat st;
    if (info->cbSize != (int)sizeof *info) {
        printf("ShellExecuteEx: bad cbSize %d\n", info->cbSize);
        fflush(stdout);
        return 0;
    }
    printf("ShellExecuteEx: %s %s %lld bytes\n", info->lpVerb, info->lpFile,
           stat(info->lpFile, &st) == 0 ? (long long)st.st_size : -1LL);
    fflush(stdout);
    return 1;
}
