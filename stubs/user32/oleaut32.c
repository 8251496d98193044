/* Stands in for the 32-bit Windows host's BSTR allocator (oleaut32.dll): Mono takes its BSTRs from here when run
   with MONO_COM=MS (it then asks liboleaut32.so for these functions, with 4-byte characters). The strings live in
   the lowest 2 GB, as in the 32-bit host, so a BSTR address that a plug-in answers as an int stays whole.
   The SafeArray functions only have to exist for Mono to take the library: nothing here uses them. */
#define _GNU_SOURCE
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>
#include <wchar.h>

wchar_t *SysAllocStringLen(const wchar_t *s, uint32_t len)
{
    uint32_t *p = mmap(NULL, 4 + (len + 1) * 4, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
    if (p == MAP_FAILED) return NULL;
    *p = len * 4;
    wchar_t *b = (wchar_t *)(p + 1);
    if (s) memcpy(b, s, len * 4);
    b[len] = 0;
    return b;
}

uint32_t SysStringLen(const wchar_t *b) { return b ? ((const uint32_t *)b)[-1] / 4 : 0; }

void SysFreeString(wchar_t *b)
{
    if (b) munmap((uint32_t *)b - 1, 4 + ((uint32_t *)b)[-1] + 4);
}

#define NOT_IMPLEMENTED(f) int32_t f() { return (int32_t)0x80004001; }
NOT_IMPLEMENTED(SafeArrayGetDim) NOT_IMPLEMENTED(SafeArrayGetLBound) NOT_IMPLEMENTED(SafeArrayGetUBound)
NOT_IMPLEMENTED(SafeArrayPtrOfIndex) NOT_IMPLEMENTED(SafeArrayDestroy) NOT_IMPLEMENTED(SafeArrayPutElement)
NOT_IMPLEMENTED(SafeArrayCreate)
