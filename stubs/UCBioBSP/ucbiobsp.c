/* Stands in for the UCBioBSP SDK (UCBioBSP.dll: UCBioAPI_* fingerprint and SC_* RF-card calls that 048_ExtentionLib's
   BioSDK.Wrapper makes). The attached readers are the lines of the file named by UCBIOBSP_DEVICES, read on each call:
     DEVICE_ID|NAME|CARD SERIAL HEX|FINGER PRINT     (DEVICE_ID as in C: 0x16; no card / no finger: empty)
   A text FIR is the hex of the enrolled prints, one a line; Enroll adds the print on the sensor to the stored ones.
   Reads wait up to the timeout (10 s unless SetInitInfo says otherwise) for a card or a finger. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum { NONE = 0, INVALID_HANDLE = 1, INVALID_POINTER = 2, STRUCTTYPE_NOT_MATCHED = 5, UNKNOWN_FORMAT = 13,
       FUNCTION_NOT_SUPPORTED = 22, INIT_MAXFINGERSFORENROLL = 0x101, DEVICE_OPEN_FAIL = 0x201,
       DEVICE_ALREADY_OPENED = 0x204, DEVICE_NOT_OPENED = 0x205, CAPTURE_TIMEOUT = 0x303, SC_FUNCTION_FAILED = 0x601 };
#define AUTO 0xFF

typedef struct { uint16_t id, instance, name[64], description[256], dll[64], sys[64]; uint32_t brightness, contrast, gain, reserved[8]; } DeviceInfoEx;
typedef struct { uint32_t type, maxFingers, necessary, samples, timeout, secEnroll, secVerify, secIdentify, format, live, r1, r2; } InitInfo0;
typedef struct { int32_t isWide; char *text; } TextFir;
typedef struct { uint8_t form; TextFir *text; } InputFir;
typedef struct { int used, opened; uint32_t timeout, maxFingers; uint16_t *ids; DeviceInfoEx *infos; } Handle;

static Handle handles[64];
static char *firs[256];

static Handle *get(uint32_t h) { return h >= 1 && h <= 64 && handles[h - 1].used ? &handles[h - 1] : NULL; }

/* Field f (0 id, 1 name, 2 card, 3 print) of the device with this id (AUTO: the first); 0 when not attached. */
static int field(int id, int f, char *out, size_t size)
{
    FILE *file = getenv("UCBIOBSP_DEVICES") ? fopen(getenv("UCBIOBSP_DEVICES"), "r") : NULL;
    char line[1024];
    int found = 0;
    while (file && !found && fgets(line, sizeof line, file)) {
        char *p = line, *end;
        line[strcspn(line, "\r\n")] = 0;
        if (!*line) continue;
        if (id != AUTO && strtol(line, NULL, 0) != id) continue;
        for (int i = 0; i < f && p; i++) p = strchr(p, '|') ? strchr(p, '|') + 1 : NULL;
        found = 1;
        if (!p) p = "";
        end = strchr(p, '|');
        snprintf(out, size, "%.*s", end ? (int)(end - p) : (int)strlen(p), p);
    }
    if (file) fclose(file);
    return found;
}

/* Waits up to the handle's timeout for the opened device's field f to hold something. */
static int await(Handle *h, int f, char *out, size_t size)
{
    for (uint32_t waited = 0;; waited += 100) {
        if (field(h->opened, f, out, size) && *out) return 1;
        if (waited >= h->timeout) return 0;
        usleep(100000);
    }
}

uint32_t UCBioAPI_Init(uint32_t *h)
{
    for (int i = 0; i < 64; i++)
        if (!handles[i].used) {
            memset(&handles[i], 0, sizeof(Handle));
            handles[i].used = 1; handles[i].timeout = 10000; handles[i].maxFingers = 10;
            *h = i + 1;
            return NONE;
        }
    return INVALID_HANDLE;
}

uint32_t UCBioAPI_Terminate(uint32_t hh)
{
    Handle *h = get(hh);
    if (!h) return INVALID_HANDLE;
    free(h->ids); free(h->infos);
    h->used = 0;
    return NONE;
}

uint32_t UCBioAPI_SetInitInfo(uint32_t hh, uint8_t type, InitInfo0 *info)
{
    Handle *h = get(hh);
    if (!h) return INVALID_HANDLE;
    if (type != 0 || info->type != 0) return STRUCTTYPE_NOT_MATCHED;
    if (info->maxFingers < 1 || info->maxFingers > 10) return INIT_MAXFINGERSFORENROLL;
    h->maxFingers = info->maxFingers; h->timeout = info->timeout;
    return NONE;
}

uint32_t UCBioAPI_OpenDevice(uint32_t hh, uint16_t id)
{
    Handle *h = get(hh);
    char s[32];
    if (!h) return INVALID_HANDLE;
    if (h->opened) return DEVICE_ALREADY_OPENED;
    if (!field(id, 0, s, sizeof s)) return DEVICE_OPEN_FAIL;
    h->opened = (int)strtol(s, NULL, 0);
    return NONE;
}

uint32_t UCBioAPI_CloseDevice(uint32_t hh, uint16_t id)
{
    Handle *h = get(hh);
    if (!h) return INVALID_HANDLE;
    if (!h->opened || (id != AUTO && id != h->opened)) return DEVICE_NOT_OPENED;
    h->opened = 0;
    return NONE;
}

uint32_t UCBioAPI_EnumerateDeviceEx(uint32_t hh, uint32_t *count, uint16_t **ids, DeviceInfoEx **infos, uint32_t r, void *pr)
{
    Handle *h = get(hh);
    FILE *file = getenv("UCBIOBSP_DEVICES") ? fopen(getenv("UCBIOBSP_DEVICES"), "r") : NULL;
    char line[1024];
    if (!h) return INVALID_HANDLE;
    free(h->ids); free(h->infos);
    h->ids = NULL; h->infos = NULL; *count = 0;
    while (file && fgets(line, sizeof line, file)) {
        char *name = strchr(line, '|');
        if (!name) continue;
        h->ids = realloc(h->ids, (*count + 1) * sizeof(uint16_t));
        h->infos = realloc(h->infos, (*count + 1) * sizeof(DeviceInfoEx));
        DeviceInfoEx *d = &h->infos[*count];
        memset(d, 0, sizeof *d);
        d->id = h->ids[*count] = (uint16_t)strtol(line, NULL, 0);
        for (uint32_t i = 0; i < *count; i++) d->instance += h->ids[i] == d->id;
        for (int i = 0; i < 63 && name[i + 1] && name[i + 1] != '|' && name[i + 1] != '\n'; i++) d->name[i] = (uint8_t)name[i + 1];
        (*count)++;
    }
    if (file) fclose(file);
    *ids = h->ids; *infos = h->infos;
    return NONE;
}

static char *hex(const char *s)
{
    char *out = malloc(strlen(s) * 2 + 1);
    for (size_t i = 0; s[i]; i++) sprintf(out + i * 2, "%02X", (unsigned char)s[i]);
    out[strlen(s) * 2] = 0;
    return out;
}

uint32_t UCBioAPI_Enroll(uint32_t hh, InputFir *stored, uint32_t *fir, void *payload, int32_t timeout, void *audit, void *window)
{
    Handle *h = get(hh);
    char print[512], *prints, *p;
    size_t n = 0;
    uint32_t fingers = 1, saved;
    if (!h) return INVALID_HANDLE;
    if (!h->opened) return DEVICE_NOT_OPENED;
    if (!fir) return INVALID_POINTER;
    if (stored && stored->form != 4) return FUNCTION_NOT_SUPPORTED;
    const char *text = stored ? stored->text->text : "";
    if (strlen(text) % 2) return UNKNOWN_FORMAT;
    prints = malloc(strlen(text) / 2 + sizeof print + 2);
    for (; text[n * 2]; n++) {
        unsigned int b;
        if (sscanf(text + n * 2, "%2X", &b) != 1 || !b) { free(prints); return UNKNOWN_FORMAT; }
        prints[n] = (char)b;
    }
    prints[n] = 0;
    if (n && prints[n - 1] != '\n') { free(prints); return UNKNOWN_FORMAT; }
    saved = h->timeout;
    if (timeout >= 0) h->timeout = (uint32_t)timeout;
    int placed = await(h, 3, print, sizeof print);
    h->timeout = saved;
    if (!placed) { free(prints); return CAPTURE_TIMEOUT; }
    /* The same finger again replaces nothing; a new one is added, up to MaxFingersForEnroll. */
    for (p = prints; *p; p = strchr(p, '\n') + 1, fingers++)
        if (!strncmp(p, print, strlen(print)) && p[strlen(print)] == '\n') { fingers = 0; break; }
    if (fingers > h->maxFingers) { free(prints); return INIT_MAXFINGERSFORENROLL; }
    if (fingers) strcat(strcat(prints, print), "\n");
    for (int i = 0; i < 256; i++)
        if (!firs[i]) { firs[i] = hex(prints); *fir = i + 1; free(prints); return NONE; }
    free(prints);
    return INVALID_HANDLE;
}

uint32_t UCBioAPI_GetTextFIRFromHandle(uint32_t fir, TextFir *out, int32_t wide)
{
    if (fir < 1 || fir > 256 || !firs[fir - 1]) return INVALID_HANDLE;
    if (wide) return FUNCTION_NOT_SUPPORTED;
    out->isWide = 0; out->text = strdup(firs[fir - 1]);
    return NONE;
}

uint32_t UCBioAPI_FreeFIRHandle(uint32_t fir)
{
    if (fir < 1 || fir > 256 || !firs[fir - 1]) return INVALID_HANDLE;
    free(firs[fir - 1]); firs[fir - 1] = NULL;
    return NONE;
}

uint32_t UCBioAPI_FreeTextFIR(TextFir *t) { if (!t) return INVALID_POINTER; free(t->text); t->text = NULL; return NONE; }

uint32_t UCBioAPI_SC_ReadSerial(uint32_t hh, uint8_t *buf, uint16_t *len, uint16_t led)
{
    Handle *h = get(hh);
    char card[64];
    unsigned int b;
    uint16_t n = 0;
    if (!h) return INVALID_HANDLE;
    if (!h->opened) return DEVICE_NOT_OPENED;
    if (!await(h, 2, card, sizeof card)) return SC_FUNCTION_FAILED;
    for (; card[n * 2] && n < *len; n++) {
        if (sscanf(card + n * 2, "%2X", &b) != 1) return SC_FUNCTION_FAILED;
        buf[n] = (uint8_t)b;
    }
    *len = n;
    return NONE;
}

/* Matching and the fast-search DB (047_QuadeDor's UCBioBSPData). A print is compared as text: the captured print
   (hex of its bytes) against the lines of a text FIR. Returns UNKNOWN_FORMAT for bad hex, FS_NOT_FOUND when
   IdentifyUser finds nobody. */
enum { FS_NOT_FOUND = 0x0502 };
static struct { uint32_t user; char *print; } *fsdb;
static size_t fscount;

static char *unhex(const char *s)
{
    size_t n = s ? strlen(s) / 2 : 0;
    char *out = malloc(n + 1);
    unsigned int b;
    for (size_t i = 0; i < n; i++) {
        if (sscanf(s + i * 2, "%2X", &b) != 1) { free(out); return NULL; }
        out[i] = (char)b;
    }
    out[n] = 0;
    return out;
}

uint32_t UCBioAPI_VerifyMatch(uint32_t hh, const char *printHex, const char *textFir, int32_t *result)
{
    char *print = unhex(printHex), *prints = unhex(textFir), *p;
    *result = 0;
    if (!get(hh)) { free(print); free(prints); return INVALID_HANDLE; }
    if (!print || !prints) { free(print); free(prints); return UNKNOWN_FORMAT; }
    for (p = prints; *p && !*result; p = strchr(p, '\n') ? strchr(p, '\n') + 1 : p + strlen(p))
        *result = *print && !strncmp(p, print, strlen(print)) && (p[strlen(print)] == '\n' || !p[strlen(print)]);
    free(print); free(prints);
    return NONE;
}

uint32_t UCBioAPI_FastSearch_RemoveUser(uint32_t hh, uint32_t user)
{
    size_t j = 0;
    if (!get(hh)) return INVALID_HANDLE;
    for (size_t i = 0; i < fscount; i++)
        if (fsdb[i].user == user) free(fsdb[i].print); else fsdb[j++] = fsdb[i];
    fscount = j;
    return NONE;
}

uint32_t UCBioAPI_FastSearch_AddFIR(uint32_t hh, const char *textFir, uint32_t user)
{
    char *prints = unhex(textFir), *p, *end;
    if (!get(hh)) { free(prints); return INVALID_HANDLE; }
    if (!prints) return UNKNOWN_FORMAT;
    for (p = prints; *p; p = end + 1) {
        if (!(end = strchr(p, '\n'))) end = p + strlen(p);
        fsdb = realloc(fsdb, (fscount + 1) * sizeof *fsdb);
        fsdb[fscount].user = user;
        fsdb[fscount++].print = strndup(p, (size_t)(end - p));
        if (!*end) break;
    }
    free(prints);
    return NONE;
}

uint32_t UCBioAPI_FastSearch_ClearDB(uint32_t hh)
{
    if (!get(hh)) return INVALID_HANDLE;
    for (size_t i = 0; i < fscount; i++) free(fsdb[i].print);
    fscount = 0;
    return NONE;
}

uint32_t UCBioAPI_FastSearch_GetFpCount(uint32_t hh, uint32_t *count)
{
    if (!get(hh)) return INVALID_HANDLE;
    *count = (uint32_t)fscount;
    return NONE;
}

uint32_t UCBioAPI_FastSearch_IdentifyUser(uint32_t hh, const char *printHex, uint32_t securityLevel, uint32_t *user)
{
    char *print = unhex(printHex);
    *user = 0;
    if (!get(hh)) { free(print); return INVALID_HANDLE; }
    if (!print) return UNKNOWN_FORMAT;
    for (size_t i = 0; i < fscount && !*user; i++)
        if (*print && !strcmp(fsdb[i].print, print)) *user = fsdb[i].user;
    free(print);
    return *user ? NONE : FS_NOT_FOUND;
}
