/* Stands in for KERNEL32.DLL's SetDllDirectory (047_QuadeDor maps kernel32.dll here in its exe .config).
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
