/* Stands in for the PC/SC smart-card service (winscard.dll, Windows ABI: 32-bit DWORD/LONG) and for the
   KERNEL32.DLL calls that look up its exported protocol headers (LoadLibrary, GetProcAddress, FreeLibrary).
   Readers and cards: the lines of the file named by PCSC_READERS (default ./readers.txt), read on each call:
     reader name|card ATR hex|card UID hex[|key=hex][|blockN=hex]...[|jpnN=hex]...   (no ATR: the reader is empty)
   A card answers GET DATA (FF CA 00 00 Le) with its UID; it works in T=1 when its ATR offers it, else T=0.
   Mifare: LOAD KEYS (FF 82, key number 0-1) then GENERAL AUTHENTICATE (FF 86) with a loaded key equal to the card's
   key (key=, for A and B; none given: FFFFFFFFFFFF) opens the block's sector; READ BINARY (FF B0) of a block there
   gives blockN= (16 bytes; not given: zeros).
   MyKad: a card with jpnN= fields holds the JPN application (SELECT 00 A4 04 00 by AID A0000000744A504E0010);
   SET LENGTH (C8 32), SELECT INFO (CC 00: file number, offset) and READ INFO (CC 06 Le) read file N's bytes
   (past the given ones: 00; a file not given: 6A82).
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

typedef struct {
    int used; DWORD proto; int atrLen, uidLen; unsigned char atr[33], uid[16];
    char reader[256]; unsigned char keys[2][6]; int keyMask, sector, app, file, offset;
} Card;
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

/* Appends every reader name to names (when given); fills c (when given) for the reader called want, and puts that
   reader's field tag=hex (when tag is given) into data, at most max bytes, *got its length (-1: no such field).
   -1: no service. */
static int scan(const char *want, char *names, size_t *len, Card *c, const char *tag, unsigned char *data, int max, int *got)
{
    const char *p = getenv("PCSC_READERS");
    FILE *f = fopen(p && *p ? p : "readers.txt", "r");
    char *line = NULL, *atr, *uid, *more, *next;
    size_t cap = 0;
    int found = 0;
    if (!f) return -1;
    if (got) *got = -1;
    while (getline(&line, &cap, f) >= 0) {
        line[strcspn(line, "\r\n")] = 0;
        if (!*line) continue;
        if ((atr = strchr(line, '|'))) *atr++ = 0;
        if ((uid = atr ? strchr(atr, '|') : NULL)) *uid++ = 0;
        if ((more = uid ? strchr(uid, '|') : NULL)) *more++ = 0;
        if (names && *len + strlen(line) + 2 < 4096) { strcpy(names + *len, line); *len += strlen(line) + 1; }
        if (want && !found && !strcmp(want, line)) {
            found = 1;
            if (c) c->atrLen = atr ? hex(atr, c->atr, sizeof c->atr) : 0;
            if (c) c->uidLen = uid ? hex(uid, c->uid, sizeof c->uid) : 0;
            for (; tag && more; more = next) {
                if ((next = strchr(more, '|'))) *next++ = 0;
                if (!strncmp(more, tag, strlen(tag)) && more[strlen(tag)] == '=') *got = hex(more + strlen(tag) + 1, data, max);
            }
        }
    }
    free(line);
    fclose(f);
    return found;
}

/* The card's field tag (tag printed from fmt and n) into data; its length, -1 when the card has none. */
static int field(Card *c, const char *fmt, int n, unsigned char *data, int max)
{
    char tag[32];
    int got;
    snprintf(tag, sizeof tag, fmt, n);
    return scan(c->reader, NULL, NULL, NULL, tag, data, max, &got) > 0 ? got : -1;
}

/* Mifare Classic: four blocks a sector, sixteen from block 128 on (4K). */
static int sector(int block) { return block < 128 ? block / 4 : 32 + (block - 128) / 16; }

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
    if (scan(NULL, NULL, NULL, NULL, NULL, NULL, 0, NULL) < 0) return E_NO_SERVICE;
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
    if (scan(NULL, names, &n, NULL, NULL, NULL, 0, NULL) < 0) return E_NO_SERVICE;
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
    r = scan(reader, NULL, NULL, &c, NULL, NULL, 0, NULL);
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
    c.sector = -1;
    snprintf(c.reader, sizeof c.reader, "%s", reader);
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
    static const unsigned char jpn[] = {0xA0, 0, 0, 0, 0x74, 0x4A, 0x50, 0x4E, 0, 0x10};
    unsigned char r[258] = {0x6D, 0x00}, key[6] = {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF}, file[8192];
    DWORD n = 2;
    int i;
    if (!c) return E_INVALID_HANDLE;
    if (!send || !in || inLen < 4 || !outLen || *outLen == AUTOALLOCATE) return E_INVALID_PARAMETER; /* SCardTransmit allocates no buffer */
    if (send->dwProtocol != c->proto) return E_PROTO_MISMATCH;
    if (in[0] == 0xFF && in[1] == 0xCA && in[2] == 0 && in[3] == 0) {
        DWORD le = inLen > 4 ? in[4] : 0;
        if (le && le < (DWORD)c->uidLen) r[0] = 0x6C, r[1] = (unsigned char)c->uidLen;
        else memcpy(r, c->uid, c->uidLen), r[c->uidLen] = 0x90, r[c->uidLen + 1] = 0, n = c->uidLen + 2;
    } else if (in[0] == 0xFF && in[1] == 0x82 && inLen >= 11 && in[4] == 6 && in[3] < 2) { /* LOAD KEYS: P2 key number */
        memcpy(c->keys[in[3]], in + 5, 6), c->keyMask |= 1 << in[3], r[0] = 0x90;
    } else if (in[0] == 0xFF && in[1] == 0x86 && inLen >= 10 && in[4] == 5) { /* GENERAL AUTHENTICATE: 01 00 block type key */
        field(c, "key", 0, key, 6);
        c->sector = in[9] < 2 && c->keyMask >> in[9] & 1 && !memcmp(c->keys[in[9]], key, 6) ? sector(in[7]) : -1;
        r[0] = c->sector < 0 ? 0x63 : 0x90;
    } else if (in[0] == 0xFF && in[1] == 0xB0 && inLen >= 5) { /* READ BINARY: P2 block, Le */
        if (c->sector != sector(in[3])) r[0] = 0x69, r[1] = 0x82;
        else n = in[4] && in[4] < 16 ? in[4] : 16, r[0] = 0, field(c, "block%d", in[3], r, 16), r[n] = 0x90, r[n + 1] = 0, n += 2;
    } else if (in[0] == 0x00 && in[1] == 0xA4 && inLen >= 5 && inLen >= 5u + in[4]) { /* SELECT by AID */
        for (i = 1, c->app = 0; in[2] == 4 && in[4] == sizeof jpn && !memcmp(in + 5, jpn, sizeof jpn) && i < 10 && !c->app; i++)
            c->app = field(c, "jpn%d", i, file, 1) >= 0;
        r[0] = c->app ? 0x90 : 0x6A, r[1] = c->app ? 0 : 0x82;
    } else if (in[0] == 0xC8 && in[1] == 0x32) { /* SET LENGTH */
        r[0] = c->app ? 0x90 : 0x69, r[1] = c->app ? 0 : 0x85;
    } else if (in[0] == 0xCC && in[1] == 0x00 && inLen >= 13 && in[4] == 8) { /* SELECT INFO: 01 00 file offset length (LE) */
        c->file = in[7] | in[8] << 8, c->offset = in[9] | in[10] << 8;
        if (!c->app) r[0] = 0x69, r[1] = 0x85;
        else r[0] = field(c, "jpn%d", c->file, file, 1) < 0 ? 0x6A : 0x90, r[1] = r[0] == 0x6A ? 0x82 : 0;
    } else if (in[0] == 0xCC && in[1] == 0x06 && inLen >= 5 && c->app) { /* READ INFO: Le bytes of the file from the offset */
        memset(file, 0, sizeof file);
        if (field(c, "jpn%d", c->file, file, sizeof file) < 0) r[0] = 0x6A, r[1] = 0x82;
        else {
            for (n = in[4] ? in[4] : 256, i = 0; i < (int)n; i++) r[i] = c->offset + i < (int)sizeof file ? file[c->offset + i] : 0;
            r[n] = 0x90, r[n + 1] = 0, n += 2;
        }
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
