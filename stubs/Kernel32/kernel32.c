/* Stands in for KERNEL32.DLL's SetDllDirectory, AddDllDirectory, SetDefaultDllDirectories (047_QuadeDor, 005_Torlarel
   map kernel32.dll here in their exe .config).
   It keeps the directory (UTF-16, '\' read as '/') and answers whether it exists; on Linux the libraries a
   program loads are found beside it, so the directory is only recorded (GetDllDirectory-style, for tracing). */
#include <stddef.h>
#include <stdint.h>
#include <sys/stat.h>

static char dllDirectory[4096];

int SetDllDirectory(const uint16_t *path)
{
    struct stat st;
    size_t n = 0;
    if (!path) { dllDirectory[0] = 0; return 1; }
    for (; path[n] && n < sizeof dllDirectory - 1; n++) dllDirectory[n] = path[n] == '\\' ? '/' : (char)path[n];
    dllDirectory[n] = 0;
    return stat(dllDirectory, &st) == 0 && S_ISDIR(st.st_mode);
}

/* The search flags are only kept; an added directory counts (non-zero cookie) when it exists. */
static int defaultDllDirectories;
static char addedDirectories[8][4096];

int SetDefaultDllDirectories(int flags) { defaultDllDirectories = flags; return flags != 0; }

void *AddDllDirectory(const uint16_t *path)
{
    static int n;
    struct stat st;
    size_t i = 0;
    char *dir = addedDirectories[n % 8];
    if (!path) return 0;
    for (; path[i] && i < sizeof addedDirectories[0] - 1; i++) dir[i] = path[i] == '\\' ? '/' : (char)path[i];
    dir[i] = 0;
    if (stat(dir, &st) != 0 || !S_ISDIR(st.st_mode)) return 0;
    return addedDirectories[n++ % 8];
}
