/* Stands in for the PC/SC smart-card service (winscard.dll, Windows ABI: 32-bit DWORD/LONG) and for the
   KERNEL32.DLL calls that look up its exported protocol headers (LoadLibrary, GetProcAddress, FreeLibrary).
   Readers and cards: the lines of the file named by PCSC_READERS (default ./readers.txt), read on each call:
     reader name|card ATR hex|card UID hex        (no ATR: the reader is empty)
   A card answers GET DATA (FF CA 00 00 Le) with its UID; it works in T=1 when its ATR offers it, else T=0.
   No readers file: the service is not running. WinSCard.csproj builds it (cc, -ldl) and ships it beside the
   program; Mono maps KERNEL32.DLL to the process (/etc/mono/config), where these functions are then found. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <link.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef int32_t LONG;
typedef uint32_t DWORD;
typedef uintptr_t HND;
typedef struct { DWORD dwProtocol, cbPciLength; } SCARD_IO_REQUEST;
SCARD_IO_REQUEST g_rgSCardT0Pci = {1, 8}, g_rgSCardT1Pci = {2, 8}, g_rgSCardTrawPci = {0x10000, 8};

#define AUTOALLOCATE ((DWORD)-1)
#define E_INVALID_HANDLE ((LONG)0x80100003)
#define E_INVALID_PARAMETER ((LONG)0x80100004)
#define E_NO_MEMORY ((LONG)0x80100006)
#define E_INSUFFICIENT_BUFFER ((LONG)0x80100008)
#define E_UNKNOWN_READER ((LONG)0x80100009)
#define E_NO_SMARTCARD ((LONG)0x8010000C)
#define E_PROTO_MISMATCH ((LONG)0x8010000F)
#define E_INVALID_VALUE ((LONG)0x80100011)
#define E_NO_SERVICE ((LONG)0x8010001D)
#define E_UNSUPPORTED_FEATURE ((LONG)0x80100022)
#define E_NO_READERS_AVAILABLE ((LONG)0x8010002E)

typedef struct { int used; DWORD proto; int atrLen, uidLen; unsigned char atr[33], uid[16]; } Card;
static char contexts[64];
static Card cards[1024];

static int ctxOk(HND h) { return h >= 1 && h <= 64 && contexts[h - 1]; }
static Card *card(HND h) { return h >= 1 && h <= 1024 && cards[h - 1].used ? &cards[h - 1] : NULL; }

static int hex(const char *s, unsigned char *out, int max)
{
    int n = 0;
    unsigned v;
    for (; *s && n < max; s++)
        if (strchr("0123456789abcdefABCDEF", *s) && s[1] && sscanf(s, "%2x", &v) == 1) out[n++] = (unsigned char)v, s++;
    return n;
}

/* Appends every reader name to names (when given); fills c for the reader called want. -1: no service. */
static int scan(const char *want, char *names, size_t *len, Card *c)
{
    const char *p = getenv("PCSC_READERS");
    FILE *f = fopen(p && *p ? p : "readers.txt", "r");
    char line[512];
    int found = 0;
    if (!f) return -1;
    while (fgets(line, sizeof line, f)) {
        char *atr = strchr(line, '|'), *uid;
        line[strcspn(line, "\r\n")] = 0;
        if (!*line) continue;
        if (atr) *atr++ = 0;
        uid = atr ? strchr(atr, '|') : NULL;
        if (uid) *uid++ = 0;
        if (names && *len + strlen(line) + 2 < 4096) { strcpy(names + *len, line); *len += strlen(line) + 1; }
        if (want && !found && !strcmp(want, line)) {
            found = 1;
            c->atrLen = atr ? hex(atr, c->atr, sizeof c->atr) : 0;
            c->uidLen = uid ? hex(uid, c->uid, sizeof c->uid) : 0;
        }
    }
    fclose(f);
    return found;
}

/* Hands n bytes out: into the caller's buffer, or (length SCARD_AUTOALLOCATE) into one freed by SCardFreeMemory. */
static LONG put(const void *d, DWORD n, void *out, DWORD *len)
{
    if (*len == AUTOALLOCATE) {
        void *m = malloc(n);
        memcpy(m, d, n);
        *(void **)out = m;
    } else if (out) {
        if (*len < n) { *len = n; return E_INSUFFICIENT_BUFFER; }
        memcpy(out, d, n);
    }
    *len = n;
    return 0;
}

LONG SCardEstablishContext(DWORD scope, void *r1, void *r2, HND *ph)
{
    int i;
    if (scope > 2) return E_INVALID_VALUE;
    if (scan(NULL, NULL, NULL, NULL) < 0) return E_NO_SERVICE;
    for (i = 0; i < 64 && contexts[i]; i++);
    if (i == 64) return E_NO_MEMORY;
    contexts[i] = 1;
    *ph = i + 1;
    return 0;
}

LONG SCardReleaseContext(HND h)
{
    if (!ctxOk(h)) return E_INVALID_HANDLE;
    contexts[h - 1] = 0;
    return 0;
}

LONG SCardFreeMemory(HND h, void *mem)
{
    if (!ctxOk(h)) return E_INVALID_HANDLE;
    free(mem);
    return 0;
}

LONG SCardListReadersA(HND h, const char *groups, void *out, DWORD *len)
{
    char names[4096];
    size_t n = 0;
    if (!ctxOk(h)) return E_INVALID_HANDLE;
    if (scan(NULL, names, &n, NULL) < 0) return E_NO_SERVICE;
    if (!n) return E_NO_READERS_AVAILABLE;
    names[n++] = 0;
    return put(names, n, out, len);
}

LONG SCardConnect(HND h, const char *reader, DWORD share, DWORD preferred, HND *ph, DWORD *active)
{
    Card c = {1};
    int i, r, pos = 1, offered = 0;
    if (!ctxOk(h)) return E_INVALID_HANDLE;
    if (!reader) return E_INVALID_PARAMETER;
    r = scan(reader, NULL, NULL, &c);
    if (r < 0) return E_NO_SERVICE;
    if (!r) return E_UNKNOWN_READER;
    if (c.atrLen < 2) return E_NO_SMARTCARD;
    /* TD1, TD2, ... of the ATR name the protocols the card offers; none: T=0 */
    while (pos < c.atrLen && (c.atr[pos] & 0x80)) {
        pos += __builtin_popcount(c.atr[pos] & 0xF0);
        if (pos < c.atrLen) offered |= 1 << (c.atr[pos] & 0x0F);
    }
    offered = (offered & 3 ? offered : 1) & preferred & 3;
    if (!offered) return E_PROTO_MISMATCH;
    c.proto = offered & 2 ? 2 : 1;
    for (i = 0; i < 1024 && cards[i].used; i++);
    if (i == 1024) return E_NO_MEMORY;
    cards[i] = c;
    *ph = i + 1;
    *active = c.proto;
    return 0;
}

LONG SCardDisconnect(HND h, DWORD disposition)
{
    Card *c = card(h);
    if (!c) return E_INVALID_HANDLE;
    c->used = 0;
    return 0;
}

LONG SCardTransmit(HND h, const SCARD_IO_REQUEST *send, const unsigned char *in, DWORD inLen,
                   SCARD_IO_REQUEST *recv, void *out, DWORD *outLen)
{
    Card *c = card(h);
    unsigned char r[18] = {0x6D, 0x00};
    DWORD n = 2;
    if (!c) return E_INVALID_HANDLE;
    if (!send || !in || inLen < 4 || !outLen) return E_INVALID_PARAMETER;
    if (send->dwProtocol != c->proto) return E_PROTO_MISMATCH;
    if (in[0] == 0xFF && in[1] == 0xCA && in[2] == 0 && in[3] == 0) {
        DWORD le = inLen > 4 ? in[4] : 0;
        if (le && le < (DWORD)c->uidLen) r[0] = 0x6C, r[1] = (unsigned char)c->uidLen;
        else memcpy(r, c->uid, c->uidLen), r[c->uidLen] = 0x90, r[c->uidLen + 1] = 0, n = c->uidLen + 2;
    }
    return put(r, n, out, outLen);
}

LONG SCardGetAttrib(HND h, DWORD attr, void *out, DWORD *len)
{
    Card *c = card(h);
    if (!c) return E_INVALID_HANDLE;
    if (attr != (9 << 16 | 0x0303)) return E_UNSUPPORTED_FEATURE; /* SCARD_ATTR_ATR_STRING */
    return put(c->atr, c->atrLen, out, len);
}

/* KERNEL32.DLL */
void *LoadLibrary(const char *name)
{
    Dl_info self;
    if (!strcasecmp(name, "winscard.dll") && dladdr((void *)LoadLibrary, &self)) name = self.dli_fname;
    return dlopen(name, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name) { return dlsym(module, name); }

int FreeLibrary(void *module) { return dlclose(module) == 0; }

/* KERNEL32.DLL calls of 019_CamMonitorNativeLibrary (its assembly's .config maps KERNEL32.DLL to this library).
   LoadLibraryEx: a path that does not open as written is tried again with '\' read as the separator. */
void *LoadLibraryEx(const char *name, void *file, DWORD flags)
{
    char p[4096], *c;
    void *h = LoadLibrary(name);
    if (h || !strchr(name, '\\') || strlen(name) >= sizeof p) return h;
    for (c = strcpy(p, name); *c; c++) if (*c == '\\') *c = '/';
    return dlopen(p, RTLD_NOW);
}

typedef struct { const char *name, *path; } Find;

static int findModule(struct dl_phdr_info *info, size_t n, void *data)
{
    Find *f = data;
    const char *base = strrchr(info->dlpi_name, '/');
    if (strcasecmp(base ? base + 1 : info->dlpi_name, f->name)) return 0;
    f->path = info->dlpi_name;
    return 1;
}

/* A loaded module by its file name, without taking a reference (as on Windows). */
void *GetModuleHandle(const char *name)
{
    Find f = {name, NULL};
    void *h;
    if (!name) return dlopen(NULL, RTLD_NOW);
    if (!dl_iterate_phdr(findModule, &f)) return NULL;
    if ((h = dlopen(f.path, RTLD_NOW | RTLD_NOLOAD))) dlclose(h);
    return h;
}

DWORD GetModuleFileName(void *module, char *buf, DWORD size)
{
    struct link_map *l;
    if (!size || dlinfo(module, RTLD_DI_LINKMAP, &l)) return 0;
    snprintf(buf, size, "%s", l->l_name);
    return strlen(buf);
}
