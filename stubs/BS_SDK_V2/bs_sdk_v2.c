/* Stands in for the access terminals' native device SDK (BS_SDK_V2, the BS2_* functions 012_BS2Net imports), with the
   struct layouts the wrapper declares (packed to 1 byte). The SDK keeps, per connected terminal, what a terminal keeps:
   users with their cards, schedules, holiday groups, access levels and groups, operators, auth settings, scheduled
   lock/unlock zones, door states and an event log; each call checks its input against that data as a terminal does.
   A terminal that connects again (the same id) finds them again, all but its door states.
   The terminal itself is reached over TCP (127.0.0.1 in runs and tests): on connect it sends one line
     id=<n> type=<n> doors=<a,b> readers=<a,b> slaves=<a,b> support=<hex> pin=1 card=1 finger=1 face=1 [log=<n>]
   (log: where its event ids stand, which it keeps across the SDK's processes; the SDK numbers on from there and sends
   it "log <id>" for each event it logs), then may send at any time: "card <hex> [temperature]" (a card held to it),
   "door <id> open|close|held".
   To scan, the SDK sends it "scan card|finger|face" and waits (10 s) for "card <hex>", "finger <w> <h> <hex pixels>"
   or "face <hex image>". BS_SDK_V2.csproj builds libBS_SDK_V2.so (cc) and ships it beside the programs. */
#include <arpa/inet.h>
#include <ctype.h>
#include <errno.h>
#include <poll.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

enum { OK = 1, E_CONNECT = -102, E_READ = -105, E_NOT_CONNECTED = -107, E_PARAM = -200, E_DEVICE_ID = -202,
       E_VERIFY = -301, E_FINGER_TIMEOUT = -305, E_LOW_QUALITY = -308, E_NO_FACE = -314, E_FACE_TIMEOUT = -316,
       E_NORMALIZE = -322, E_DUP_ID = -705, E_USER_FULL = -706, E_DUP_CARD = -709, E_CARD_FULL = -710,
       E_NO_USER = -713, E_USER_ID = -715, E_IMAGE_TOO_BIG = -719, E_OPERATOR_FULL = -741, E_NO_DOOR = -1000,
       E_NO_GROUP = -1105, E_NO_LEVEL = -1106, E_NO_SCHEDULE = -1107, E_NO_HOLIDAY = -1108, E_CARD_TIMEOUT = -1306,
       E_NULL = -10000, E_UNINIT = -10001, E_SCHEDULE_ID = -10010, E_FILE_LOG = -10200 };

#pragma pack(push, 1)
typedef struct { uint32_t id, dateTime, deviceID; uint8_t data[32]; uint16_t code; uint8_t param, image; } BS2Event;
typedef struct { uint32_t time, deviceId; uint8_t subCode, mainCode, reserved[2]; } ExtInfo;
typedef struct { uint16_t mask; uint32_t id; ExtInfo info; uint8_t data[32]; uint8_t tnaKey; uint32_t jobCode; uint16_t imageSize;
                 void *imageObj; uint8_t reserved; uint32_t temperature; } SmallBlobEx;
typedef struct { uint8_t type, size, data[32]; } CSNCard;
typedef struct { uint8_t isSmartCard; CSNCard card; } Card;
typedef struct { uint8_t index, flag, reserved[2], data[2][384]; } Fingerprint;
typedef struct { uint8_t index, numOfTemplate, flag, reserved; uint16_t imageLen; uint8_t reserved2[2], image[16384], templates[30][552]; } Face;
typedef struct { uint8_t data[552], isIR, reserved[3]; } TemplateEx;
typedef struct { uint8_t index, numOfTemplate, flag, reserved; uint32_t imageLen; uint16_t irImageLen; uint8_t reserved2[6],
                 image[40960], irImage[10240]; TemplateEx templates[10]; } FaceEx;
typedef struct { char userID[32]; uint8_t formatVersion, flag; uint16_t version; uint8_t numCards, numFingers, numFaces, reserved;
                 uint32_t authGroupID, faceChecksum; } User;
typedef struct { User user; uint8_t setting[12], name[192], photo[16388], pin[32]; CSNCard *cards; void *fingers, *faces;
                 uint8_t job[836], phrase[128]; uint32_t groups[16]; } UserBlobEx;
typedef struct { User user; uint8_t setting[12], name[192]; void *photo; uint8_t pin[32]; CSNCard *cards; void *fingers, *faces;
                 uint8_t job[836], phrase[128]; uint32_t groups[16]; uint8_t settingEx[32]; void *faceEx; } UserFaceExBlob;
typedef struct { uint32_t id; uint8_t name[144], numHolidays, reserved[3], holidays[128 * 8]; } HolidayGroup;
typedef struct { uint32_t id; uint8_t name[144], isDaily, numHolidaySchedules, rest[2432 - 150]; } Schedule;
typedef struct { uint32_t door, schedule; } DoorSchedule;
typedef struct { uint32_t id; uint8_t name[144], num, reserved[3]; DoorSchedule doorSchedules[128]; } AccessLevel;
typedef struct { uint32_t id; uint8_t name[144], num, reserved[3]; uint32_t levels[128]; } AccessGroup;
typedef struct { uint32_t id; uint8_t name[144]; uint32_t lockSchedule, unlockSchedule; uint8_t numDoors, rest[360 - 157];
                 uint32_t doors[32]; uint8_t rest2[620 - 488]; } Zone;
typedef struct { char userID[32]; uint8_t level, reserved[3]; } Operator;
typedef struct { uint8_t bytes[416]; } AuthConfig;
typedef struct { uint32_t id; uint16_t type; uint8_t connectionMode; uint32_t ip; uint16_t port; uint32_t maxUsers;
                 uint8_t userName, userPhoto, pin, card, finger, face, more[3], wiegand, more2[4], rs485Mode, more3[4];
                 uint32_t connectedIP; uint8_t more4[4]; } SimpleDeviceInfo;
typedef struct { uint32_t supported; uint8_t reserved[4]; } SimpleDeviceInfoEx;
typedef struct { uint32_t id; uint16_t type; uint8_t enableOSDP, connected; } Slave;
typedef struct { uint32_t doorID; uint8_t name[144]; uint32_t entryDeviceID; uint8_t rest[1488 - 152]; } Door;
typedef struct { uint32_t id; uint8_t opened, unlocked, heldOpened, unlockFlags, lockFlags, alarmFlags, reserved[2]; uint32_t lastOpenTime; } DoorStatus;
#pragma pack(pop)
_Static_assert(sizeof(UserBlobEx) == 17700 + 3 * sizeof(void *), "BS2UserBlobEx");
_Static_assert(sizeof(Schedule) == 2432 && sizeof(Zone) == 620 && sizeof(Door) == 1488 && sizeof(SimpleDeviceInfo) == 44, "layouts");

typedef void (*DeviceCb)(uint32_t);
typedef void (*LogCb)(uint32_t, const BS2Event *);
typedef void (*LogExCb)(uint32_t, const BS2Event *, uint32_t);

#define MAXU 1000
#define MAXN 256
typedef struct { char id[32]; uint8_t numCards; CSNCard cards[8]; uint32_t groups[16]; } DevUser;
typedef struct { BS2Event ev; uint16_t mask; uint32_t temperature; } LogEntry;
typedef struct { uint32_t id, ids[128]; int n; } Set;   /* an id with the ids it refers to */

typedef struct Device {
    struct Context *ctx;
    uint32_t id, ip; uint16_t port, type; int sock, connected; pthread_t reader;
    uint32_t support; int pin, card, finger, face, keepsIds;
    uint32_t doors[32], readers[32], slaves[32]; int ndoors, nreaders, nslaves;
    DoorStatus status[32];
    DevUser *users; int nusers;                  /* from here to timeOffset: what it keeps across its connections */
    Set schedules[MAXN], holidays[MAXN], levels[MAXN], groups[MAXN], zones[MAXN]; int nsch, nhol, nlev, ngrp, nzone;
    Operator ops[MAXN]; int nops; AuthConfig auth;
    LogEntry *log; int nlog; uint32_t lastId; long timeOffset;
    LogCb logCb; LogExCb logExCb;
    char want[8], reply[262144]; int replied;   /* scan in progress: what is asked for, the terminal's answer */
    char in[4096]; int inPos, inLen;             /* what the terminal sent, not yet read as lines */
    int finished;                                /* its reader has ended: the memory may be reused */
    uint8_t lastImage[65536]; uint32_t lastW, lastH;
} Device;

#define MAXD 64   /* connections of a context; a closed one's slot is kept for its terminal, another takes it only when all are used */
typedef struct Context { int initialized, keepAlive, ndev; DeviceCb found, accepted, connected, disconnected; Device *devices[MAXD]; } Context;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
static FILE *debugLog;

static void trace(const char *what, uint32_t id, int rc)
{
    if (debugLog) { fprintf(debugLog, "%ld %s device=%u rc=%d\n", (long)time(NULL), what, id, rc); fflush(debugLog); }
}

void *BS2_AllocateContext(void) { return calloc(1, sizeof(Context)); }
int BS2_Initialize(Context *c) { if (!c) return E_NULL; c->initialized = 1; return OK; }
int BS2_SetKeepAliveTimeout(Context *c, int ms) { if (!c) return E_NULL; c->keepAlive = ms; return OK; }
void BS2_ReleaseObject(void *p) { free(p); }

int BS2_SetDebugFileLog(uint32_t level, uint32_t module, const char *path)
{
    char file[4096];
    mkdir(path, 0777);
    snprintf(file, sizeof file, "%s/BS2SDK.log", path);
    if (debugLog) fclose(debugLog);
    if (!(debugLog = fopen(file, "a"))) return E_FILE_LOG;
    fprintf(debugLog, "debug log level=0x%x module=0x%x\n", level, module);
    fflush(debugLog);
    return OK;
}

int BS2_SetDeviceEventListener(Context *c, DeviceCb found, DeviceCb accepted, DeviceCb connected, DeviceCb disconnected)
{
    if (!c) return E_NULL;
    c->found = found; c->accepted = accepted; c->connected = connected; c->disconnected = disconnected;
    return OK;
}

static uint32_t now(Device *d) { return (uint32_t)(time(NULL) + d->timeOffset); }

/* Appends an event to the terminal's log (called with mu held); returns it for the monitoring callbacks. */
static LogEntry logEvent(Device *d, uint8_t main, uint8_t sub, uint16_t mask, const void *data, size_t len, uint32_t temperature)
{
    LogEntry e = { { ++d->lastId, now(d), d->id, {0}, (uint16_t)(main << 8 | sub), 0, 0 }, (uint16_t)(mask | 1), temperature };
    if (data) memcpy(e.ev.data, data, len > 32 ? 32 : len);
    d->log = realloc(d->log, (d->nlog + 1) * sizeof(LogEntry));
    d->log[d->nlog++] = e;
    if (d->keepsIds) { char t[16]; send(d->sock, t, snprintf(t, sizeof t, "log %u\n", d->lastId), MSG_NOSIGNAL); }
    return e;
}

/* Unlocks mu, then hands the events to the monitoring callbacks the terminal had while mu was held. */
static void unlockAndNotify(Device *d, LogEntry *e, int n)
{
    uint32_t id = d->id; LogCb cb = d->logCb; LogExCb cbEx = d->logExCb;
    pthread_mutex_unlock(&mu);
    for (int i = 0; i < n; i++) {
        if (cb) cb(id, &e[i].ev);
        if (cbEx) cbEx(id, &e[i].ev, e[i].temperature);
    }
}

static Device *device(Context *c, uint32_t id, int *rc)
{
    *rc = !c ? E_NULL : !c->initialized ? E_UNINIT : E_NOT_CONNECTED;
    if (c && c->initialized)
        for (int i = 0; i < c->ndev; i++)
            if (c->devices[i]->id == id && c->devices[i]->connected) { *rc = OK; return c->devices[i]; }
    return NULL;
}

#define DEVICE(c, id) int rc; Device *d; pthread_mutex_lock(&mu); if (!(d = device(c, id, &rc))) { pthread_mutex_unlock(&mu); return rc; }
#define DONE(rc_) do { rc = (rc_); pthread_mutex_unlock(&mu); return rc; } while (0)

static int hexBytes(const char *s, uint8_t *out, int max)
{
    int n = 0; unsigned v;
    while (n < max && isxdigit((unsigned char)s[0]) && isxdigit((unsigned char)s[1]) && sscanf(s, "%2x", &v) == 1) { out[n++] = (uint8_t)v; s += 2; }
    return n;
}

static int parseIds(const char *s, uint32_t *out)
{
    int n = 0;
    for (char *end; n < 32 && *s && *s != ' '; s = *end == ',' ? end + 1 : end) {
        out[n++] = (uint32_t)strtoul(s, &end, 10);
        if (end == s) break;
    }
    return n;
}

static int doorIndex(Device *d, uint32_t id) { for (int i = 0; i < d->ndoors; i++) if (d->doors[i] == id) return i; return -1; }
static int userIndex(Device *d, const char *id) { for (int i = 0; i < d->nusers; i++) if (!strncmp(d->users[i].id, id, 32)) return i; return -1; }
static Set *findSet(Set *s, int n, uint32_t id) { for (int i = 0; i < n; i++) if (s[i].id == id) return &s[i]; return NULL; }

static void putSet(Set *s, int *n, uint32_t id, const uint32_t *ids, int count)
{
    Set *x = findSet(s, *n, id);
    if (!x) { if (*n >= MAXN) return; x = &s[(*n)++]; }
    x->id = id; x->n = count > 128 ? 128 : count;
    if (ids) memcpy(x->ids, ids, x->n * 4);
}

static int dropSet(Set *s, int *n, uint32_t id)
{
    Set *x = findSet(s, *n, id);
    if (!x) return 0;
    *x = s[--*n];
    return 1;
}

/* Reads a line from the terminal into line (without its end); 0 once the connection is closed or the read timed out.
   A read a signal interrupts is done again. */
static int readLine(Device *d, char *line, size_t size)
{
    size_t n = 0;
    for (;;) {
        if (d->inPos == d->inLen) {
            ssize_t r = recv(d->sock, d->in, sizeof d->in, 0);
            if (r < 0 && errno == EINTR) continue;
            if (r <= 0) return 0;
            d->inPos = 0; d->inLen = (int)r;
        }
        char ch = d->in[d->inPos++];
        if (ch == '\n') break;
        if (ch != '\r' && n + 1 < size) line[n++] = ch;
    }
    line[n] = 0;
    return 1;
}

/* The terminal's side of the line: scan answers, cards held to it, door sensors. */
static void *readLoop(void *arg)
{
    Device *d = arg;
    char *line = malloc(sizeof d->reply + 64);
    while (readLine(d, line, sizeof d->reply + 64)) {
        LogEntry ev[2]; int nev = 0;
        pthread_mutex_lock(&mu);
        size_t w = strlen(d->want);
        if (w && !strncmp(line, d->want, w) && line[w] == ' ') {
            snprintf(d->reply, sizeof d->reply, "%s", line + w + 1);
            d->replied = 1; d->want[0] = 0;
            pthread_cond_broadcast(&cv);
        } else if (!strncmp(line, "card ", 5)) {
            uint8_t csn[32]; char *temp = strchr(line + 5, ' ');
            int n = hexBytes(line + 5, csn, 32), owner = -1;
            uint32_t t = temp ? (uint32_t)atoi(temp) : 0;
            for (int i = 0; i < d->nusers && owner < 0; i++)
                for (int k = 0; k < d->users[i].numCards; k++)
                    if (d->users[i].cards[k].size == n && !memcmp(d->users[i].cards[k].data, csn, n)) owner = i;
            uint16_t tmask = temp ? 0x0200 : 0;
            ev[nev++] = owner >= 0 ? logEvent(d, 0x10, 6, 0x0002 | tmask, d->users[owner].id, 32, t)  /* VERIFY_SUCCESS, card */
                                   : logEvent(d, 0x11, 2, 0x0004 | tmask, csn, n, t);                   /* VERIFY_FAIL, card */
        } else if (!strncmp(line, "door ", 5)) {
            char what[8] = ""; uint32_t id = 0; int i;
            if (sscanf(line + 5, "%u %7s", &id, what) == 2 && (i = doorIndex(d, id)) >= 0) {
                DoorStatus *s = &d->status[i];
                if (!strcmp(what, "open")) {
                    s->opened = 1; s->lastOpenTime = now(d);
                    ev[nev++] = logEvent(d, 0x52, 0, 0x0008, &id, 4, 0);                       /* DOOR_OPENED */
                    if (!s->unlocked) { s->alarmFlags |= 1; ev[nev++] = logEvent(d, 0x54, 0, 0x0008, &id, 4, 0); } /* FORCED_OPEN */
                } else if (!strcmp(what, "close")) {
                    s->opened = s->heldOpened = 0;
                    ev[nev++] = logEvent(d, 0x53, 0, 0x0008, &id, 4, 0);                       /* DOOR_CLOSED */
                } else if (!strcmp(what, "held") && s->opened) {
                    s->heldOpened = 1; s->alarmFlags |= 2;
                    ev[nev++] = logEvent(d, 0x55, 0, 0x0008, &id, 4, 0);                       /* DOOR_HELD_OPEN */
                }
            }
        }
        unlockAndNotify(d, ev, nev);
    }
    free(line);
    pthread_mutex_lock(&mu);
    uint32_t id = d->id;
    d->connected = 0;
    close(d->sock);
    pthread_cond_broadcast(&cv);
    DeviceCb cb = d->ctx->disconnected;
    pthread_mutex_unlock(&mu);
    trace("disconnected", id, OK);
    if (cb) cb(id);
    pthread_mutex_lock(&mu);   /* from here on the terminal's memory may be reused */
    d->finished = 1;
    pthread_cond_broadcast(&cv);
    pthread_mutex_unlock(&mu);
    return NULL;
}

static void waitFinished(Device *d);

int BS2_ConnectDeviceViaIP(Context *c, const char *address, uint16_t port, uint32_t *deviceId)
{
    if (!c || !address || !deviceId) return E_NULL;
    if (!c->initialized) return E_UNINIT;
    struct sockaddr_in sa = { .sin_family = AF_INET, .sin_port = htons(port) };
    if (inet_pton(AF_INET, address, &sa.sin_addr) != 1) return E_PARAM;
    int s = socket(AF_INET, SOCK_STREAM, 0);
    int r = s < 0 ? -1 : connect(s, (struct sockaddr *)&sa, sizeof sa);
    if (r < 0 && s >= 0 && errno == EINTR) {   /* interrupted by a signal: the connection goes on, wait for its outcome */
        struct pollfd p = { s, POLLOUT, 0 };
        int err = 0; socklen_t len = sizeof err;
        while (poll(&p, 1, 5000) < 0 && errno == EINTR) { }
        getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &len);
        r = err ? -1 : 0;
    }
    if (r < 0) { if (s >= 0) close(s); trace("connect failed", 0, E_CONNECT); return E_CONNECT; }
    struct timeval tv = { 5, 0 };
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    char hello[1024] = "";
    Device *d = calloc(1, sizeof(Device));
    d->ctx = c; d->sock = s; d->ip = sa.sin_addr.s_addr; d->port = port;
    readLine(d, hello, sizeof hello);
    tv.tv_sec = 0;
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    d->users = calloc(MAXU, sizeof(DevUser));
    for (char *t = strtok(hello, " "); t; t = strtok(NULL, " ")) {
        char *v = strchr(t, '=');
        if (!v) continue;
        *v++ = 0;
        if (!strcmp(t, "id")) d->id = (uint32_t)strtoul(v, NULL, 10);
        else if (!strcmp(t, "type")) d->type = (uint16_t)atoi(v);
        else if (!strcmp(t, "support")) d->support = (uint32_t)strtoul(v, NULL, 16);
        else if (!strcmp(t, "doors")) d->ndoors = parseIds(v, d->doors);
        else if (!strcmp(t, "readers")) d->nreaders = parseIds(v, d->readers);
        else if (!strcmp(t, "slaves")) d->nslaves = parseIds(v, d->slaves);
        else if (!strcmp(t, "pin")) d->pin = atoi(v);
        else if (!strcmp(t, "card")) d->card = atoi(v);
        else if (!strcmp(t, "finger")) d->finger = atoi(v);
        else if (!strcmp(t, "face")) d->face = atoi(v);
        else if (!strcmp(t, "log")) { d->lastId = (uint32_t)strtoul(v, NULL, 10); d->keepsIds = 1; }
    }
    int rc, added = 0, known, slot = 0;
    pthread_mutex_lock(&mu);
    known = device(c, d->id, &rc) != NULL;   /* already connected: the same terminal */
    while (slot < c->ndev && (c->devices[slot]->connected || c->devices[slot]->id != d->id)) slot++;   /* the terminal's closed connection, */
    if (slot == MAXD) for (slot = 0; slot < c->ndev && !c->devices[slot]->finished; slot++) { }    /* or a new one, or another's closed one */
    rc = !d->id ? E_READ : known ? OK : slot >= MAXD ? E_NOT_CONNECTED : OK;
    if (rc == OK && !known) {
        for (int i = 0; i < d->ndoors; i++) d->status[i].id = d->doors[i];
        if (slot < c->ndev) {
            Device *old = c->devices[slot];
            waitFinished(old);
            if (old->id == d->id) { free(d->users); memcpy(&d->users, &old->users, offsetof(Device, logCb) - offsetof(Device, users)); }   /* it keeps its users, settings, log and clock */
            else { free(old->users); free(old->log); }
            free(old);
        } else c->ndev++;
        c->devices[slot] = d;
        d->connected = added = 1;
        logEvent(d, 0x3B, 0, 0, NULL, 0, 0);   /* DEV_TCP_CONNECTED */
        pthread_create(&d->reader, NULL, readLoop, d);
        pthread_detach(d->reader);
    }
    *deviceId = d->id;
    DeviceCb cb = c->connected;
    pthread_mutex_unlock(&mu);
    if (!added) { close(s); free(d->users); free(d->log); free(d); }
    trace("connect", *deviceId, rc);
    if (added && cb) cb(*deviceId);
    return rc;
}

/* Waits (with mu held) until the terminal's reader has ended, for up to 5 s. */
static void waitFinished(Device *d)
{
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += 5;
    while (!d->finished && pthread_cond_timedwait(&cv, &mu, &until) != ETIMEDOUT) { }
}

int BS2_DisconnectDevice(Context *c, uint32_t id)
{
    DEVICE(c, id)
    shutdown(d->sock, SHUT_RDWR);
    waitFinished(d);   /* the reader reports the disconnection before this returns */
    DONE(OK);
}

void BS2_ReleaseContext(Context *c)
{
    if (!c) return;
    pthread_mutex_lock(&mu);
    for (int i = 0; i < c->ndev; i++) if (c->devices[i]->connected) shutdown(c->devices[i]->sock, SHUT_RDWR);
    for (int i = 0; i < c->ndev; i++) {
        Device *d = c->devices[i];
        waitFinished(d);
        free(d->users); free(d->log); free(d);
    }
    pthread_mutex_unlock(&mu);
    free(c);
}

int BS2_StartMonitoringLog(Context *c, uint32_t id, LogCb cb) { DEVICE(c, id) d->logCb = cb; DONE(OK); }
int BS2_StartMonitoringLogEx(Context *c, uint32_t id, LogExCb cb) { DEVICE(c, id) d->logExCb = cb; DONE(OK); }
int BS2_StopMonitoringLog(Context *c, uint32_t id) { DEVICE(c, id) d->logCb = NULL; d->logExCb = NULL; DONE(OK); }

int BS2_GetLogSmallBlobEx(Context *c, uint32_t id, uint16_t mask, uint32_t eventId, uint32_t amount, SmallBlobEx **logs, uint32_t *num)
{
    DEVICE(c, id)
    SmallBlobEx *out = calloc(d->nlog + 1, sizeof(SmallBlobEx));
    uint32_t n = 0;
    for (int i = 0; i < d->nlog && (!amount || n < amount); i++) {
        LogEntry *e = &d->log[i];
        if (e->ev.id <= eventId) continue;
        SmallBlobEx *b = &out[n++];
        b->mask = e->mask & mask; b->id = e->ev.id;
        b->info.time = e->ev.dateTime; b->info.deviceId = d->id;
        b->info.subCode = (uint8_t)e->ev.code; b->info.mainCode = (uint8_t)(e->ev.code >> 8);
        memcpy(b->data, e->ev.data, 32);
        b->temperature = e->temperature;
    }
    *logs = out; *num = n;
    DONE(OK);
}

int BS2_ClearLog(Context *c, uint32_t id)
{
    DEVICE(c, id)
    d->nlog = 0;
    LogEntry e = logEvent(d, 0x42, 0, 0, NULL, 0, 0);   /* DEV_EVENT_LOG_CLEARED */
    unlockAndNotify(d, &e, 1);
    return OK;
}

int BS2_SetDeviceTime(Context *c, uint32_t id, uint32_t t)
{
    DEVICE(c, id)
    d->timeOffset = (long)t - (long)time(NULL);
    LogEntry e = logEvent(d, 0x32, 0, 0, NULL, 0, 0);   /* DEV_TIME_SET */
    unlockAndNotify(d, &e, 1);
    return OK;
}

int BS2_GetDeviceInfoEx(Context *c, uint32_t id, SimpleDeviceInfo *info, SimpleDeviceInfoEx *ex)
{
    DEVICE(c, id)
    memset(info, 0, sizeof *info);
    info->id = d->id; info->type = d->type; info->ip = info->connectedIP = d->ip; info->port = d->port; info->maxUsers = MAXU;
    info->userName = info->userPhoto = 1;
    info->pin = d->pin; info->card = d->card; info->finger = d->finger; info->face = d->face;
    info->wiegand = d->nreaders > 0; info->rs485Mode = d->nslaves ? 1 : 3;
    ex->supported = d->support; memset(ex->reserved, 0, 4);
    DONE(OK);
}

int BS2_GetWiegandDevices(Context *c, uint32_t id, uint32_t **ids, uint32_t *n)
{
    DEVICE(c, id)
    *ids = calloc(d->nreaders + 1, 4); memcpy(*ids, d->readers, d->nreaders * 4); *n = d->nreaders;
    DONE(OK);
}

int BS2_GetSlaveDevice(Context *c, uint32_t id, Slave **slaves, uint32_t *n)
{
    DEVICE(c, id)
    *slaves = calloc(d->nslaves + 1, sizeof(Slave));
    for (int i = 0; i < d->nslaves; i++) { (*slaves)[i].id = d->slaves[i]; (*slaves)[i].connected = 1; }
    *n = d->nslaves;
    DONE(OK);
}

int BS2_GetAllDoor(Context *c, uint32_t id, Door **doors, uint32_t *n)
{
    DEVICE(c, id)
    *doors = calloc(d->ndoors + 1, sizeof(Door));
    for (int i = 0; i < d->ndoors; i++) { (*doors)[i].doorID = d->doors[i]; (*doors)[i].entryDeviceID = d->id; }
    *n = d->ndoors;
    DONE(OK);
}

int BS2_GetAllDoorStatus(Context *c, uint32_t id, DoorStatus **status, uint32_t *n)
{
    DEVICE(c, id)
    *status = calloc(d->ndoors + 1, sizeof(DoorStatus));
    memcpy(*status, d->status, d->ndoors * sizeof(DoorStatus));
    *n = d->ndoors;
    DONE(OK);
}

/* Holidays, schedules, access levels and groups: each reference must name something the terminal holds
   (schedule 0 = never and 1 = always are built in). The whole list is checked before anything is stored. */
static int knownSchedule(Device *d, uint32_t id) { return id <= 1 || findSet(d->schedules, d->nsch, id); }

int BS2_SetHolidayGroup(Context *c, uint32_t id, HolidayGroup *g, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) if (!g[i].id || g[i].numHolidays > 128) DONE(E_PARAM);
    for (uint32_t i = 0; i < n; i++) putSet(d->holidays, &d->nhol, g[i].id, NULL, 0);
    DONE(OK);
}

int BS2_RemoveAllHolidayGroup(Context *c, uint32_t id) { DEVICE(c, id) d->nhol = 0; DONE(OK); }

int BS2_SetAccessSchedule(Context *c, uint32_t id, Schedule *s, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) {
        if (s[i].id <= 1) DONE(E_SCHEDULE_ID);
        for (int k = 0; k < s[i].numHolidaySchedules && k < 4; k++) {
            uint32_t hol;
            memcpy(&hol, (uint8_t *)&s[i] + 2320 + k * 28, 4);
            if (!findSet(d->holidays, d->nhol, hol)) DONE(E_NO_HOLIDAY);
        }
    }
    for (uint32_t i = 0; i < n; i++) putSet(d->schedules, &d->nsch, s[i].id, NULL, 0);
    DONE(OK);
}

int BS2_RemoveAccessSchedule(Context *c, uint32_t id, uint32_t *ids, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) if (!findSet(d->schedules, d->nsch, ids[i])) DONE(E_NO_SCHEDULE);
    for (uint32_t i = 0; i < n; i++) dropSet(d->schedules, &d->nsch, ids[i]);
    DONE(OK);
}

int BS2_RemoveAllAccessSchedule(Context *c, uint32_t id) { DEVICE(c, id) d->nsch = 0; DONE(OK); }

int BS2_SetAccessLevel(Context *c, uint32_t id, AccessLevel *l, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++)
        for (int k = 0; k < l[i].num && k < 128; k++) {
            if (doorIndex(d, l[i].doorSchedules[k].door) < 0) DONE(E_NO_DOOR);
            if (!knownSchedule(d, l[i].doorSchedules[k].schedule)) DONE(E_NO_SCHEDULE);
        }
    for (uint32_t i = 0; i < n; i++) putSet(d->levels, &d->nlev, l[i].id, NULL, 0);
    DONE(OK);
}

int BS2_RemoveAccessLevel(Context *c, uint32_t id, uint32_t *ids, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) if (!findSet(d->levels, d->nlev, ids[i])) DONE(E_NO_LEVEL);
    for (uint32_t i = 0; i < n; i++) dropSet(d->levels, &d->nlev, ids[i]);
    DONE(OK);
}

int BS2_RemoveAllAccessLevel(Context *c, uint32_t id) { DEVICE(c, id) d->nlev = 0; DONE(OK); }

int BS2_SetAccessGroup(Context *c, uint32_t id, AccessGroup *g, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++)
        for (int k = 0; k < g[i].num && k < 128; k++)
            if (!findSet(d->levels, d->nlev, g[i].levels[k])) DONE(E_NO_LEVEL);
    for (uint32_t i = 0; i < n; i++) putSet(d->groups, &d->ngrp, g[i].id, g[i].levels, g[i].num);
    DONE(OK);
}

int BS2_RemoveAccessGroup(Context *c, uint32_t id, uint32_t *ids, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) if (!findSet(d->groups, d->ngrp, ids[i])) DONE(E_NO_GROUP);
    for (uint32_t i = 0; i < n; i++) dropSet(d->groups, &d->ngrp, ids[i]);
    DONE(OK);
}

int BS2_RemoveAllAccessGroup(Context *c, uint32_t id) { DEVICE(c, id) d->ngrp = 0; DONE(OK); }

/* Checks one user (header, cards, access groups) against the terminal and the users before it in the same call. */
static int checkUser(Device *d, User *u, CSNCard *cards, uint32_t *groups, int overwrite)
{
    if (!u->userID[0]) return E_USER_ID;
    int at = userIndex(d, u->userID);
    if (at >= 0 && !overwrite) return E_DUP_ID;
    if (at < 0 && d->nusers >= MAXU) return E_USER_FULL;
    if (u->numCards > 8) return E_CARD_FULL;
    for (int k = 0; k < 16; k++) if (groups[k] > 1 && !findSet(d->groups, d->ngrp, groups[k])) return E_NO_GROUP;
    for (int k = 0; k < u->numCards; k++)
        for (int i = 0; i < d->nusers; i++)
            for (int j = 0; j < d->users[i].numCards; j++)
                if (i != at && d->users[i].cards[j].size == cards[k].size && !memcmp(d->users[i].cards[j].data, cards[k].data, cards[k].size))
                    return E_DUP_CARD;
    return OK;
}

static LogEntry storeUser(Device *d, User *u, CSNCard *cards, uint32_t *groups)
{
    int at = userIndex(d, u->userID), isNew = at < 0;
    DevUser *x = &d->users[isNew ? d->nusers++ : at];
    memset(x, 0, sizeof *x);
    memcpy(x->id, u->userID, 32); x->id[31] = 0;
    x->numCards = u->numCards;
    memcpy(x->cards, cards, u->numCards * sizeof(CSNCard));
    memcpy(x->groups, groups, sizeof x->groups);
    return logEvent(d, isNew ? 0x20 : 0x22, 0, 0x0002, x->id, 32, 0);   /* USER_ENROLL / USER_UPDATE_SUCCESS */
}

#define ENROL \
    DEVICE(c, id) \
    LogEntry *ev = calloc(n + 1, sizeof(LogEntry)); \
    for (uint32_t i = 0; i < n; i++) { \
        int r = checkUser(d, &u[i].user, u[i].cards, u[i].groups, overwrite); \
        if (r != OK) { free(ev); DONE(r); } \
    } \
    for (uint32_t i = 0; i < n; i++) ev[i] = storeUser(d, &u[i].user, u[i].cards, u[i].groups); \
    unlockAndNotify(d, ev, n); free(ev); return OK;

int BS2_EnrolUserEx(Context *c, uint32_t id, UserBlobEx *u, uint32_t n, uint8_t overwrite) { ENROL }
int BS2_EnrolUserFaceEx(Context *c, uint32_t id, UserFaceExBlob *u, uint32_t n, uint8_t overwrite) { ENROL }

int BS2_RemoveUser(Context *c, uint32_t id, const char *uids, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) if (userIndex(d, uids + i * 32) < 0) DONE(E_NO_USER);
    LogEntry *ev = calloc(n + 1, sizeof(LogEntry));
    for (uint32_t i = 0; i < n; i++) {
        int at = userIndex(d, uids + i * 32);
        ev[i] = logEvent(d, 0x24, 0, 0x0002, d->users[at].id, 32, 0);   /* USER_DELETE_SUCCESS */
        d->users[at] = d->users[--d->nusers];
    }
    unlockAndNotify(d, ev, n); free(ev);
    return OK;
}

int BS2_RemoveAllUser(Context *c, uint32_t id)
{
    DEVICE(c, id)
    d->nusers = 0;
    LogEntry e = logEvent(d, 0x26, 0, 0, NULL, 0, 0);   /* USER_DELETE_ALL_SUCCESS */
    unlockAndNotify(d, &e, 1);
    return OK;
}

/* Doors: the door or zone ids must all be the terminal's doors. Lock/unlock set the flag that holds the door,
   release drops it again; SetDoorAlarm leaves only the given alarm flags. */
static int doorCommand(Context *c, uint32_t id, int op, uint8_t flag, uint32_t *ids, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) if (doorIndex(d, ids[i]) < 0) DONE(E_NO_DOOR);
    LogEntry *ev = calloc(3 * n + 1, sizeof(LogEntry)); int nev = 0;
    for (uint32_t i = 0; i < n; i++) {
        DoorStatus *s = &d->status[doorIndex(d, ids[i])];
        switch (op) {
        case 0: s->unlocked = 0; s->unlockFlags = 0; s->lockFlags |= flag; ev[nev++] = logEvent(d, 0x51, flag, 0x0008, &ids[i], 4, 0); break;
        case 1: s->unlocked = 1; s->lockFlags = 0; s->unlockFlags |= flag; ev[nev++] = logEvent(d, 0x50, flag, 0x0008, &ids[i], 4, 0); break;
        case 2:
            s->lockFlags &= ~flag; s->unlockFlags &= ~flag;
            if (!s->unlockFlags) s->unlocked = 0;
            ev[nev++] = logEvent(d, 0x5C, flag, 0x0008, &ids[i], 4, 0); break;
        default:
            for (int b = 0; b < 3; b++)   /* FORCED_OPEN / HELD_OPEN / APB alarm cleared */
                if ((s->alarmFlags & ~flag) & (1 << b)) ev[nev++] = logEvent(d, b == 0 ? 0x57 : b == 1 ? 0x59 : 0x5B, 0, 0x0008, &ids[i], 4, 0);
            s->alarmFlags = flag;
        }
    }
    unlockAndNotify(d, ev, nev); free(ev);
    return OK;
}

int BS2_LockDoor(Context *c, uint32_t id, uint8_t flag, uint32_t *ids, uint32_t n) { return doorCommand(c, id, 0, flag, ids, n); }
int BS2_UnlockDoor(Context *c, uint32_t id, uint8_t flag, uint32_t *ids, uint32_t n) { return doorCommand(c, id, 1, flag, ids, n); }
int BS2_ReleaseDoor(Context *c, uint32_t id, uint8_t flag, uint32_t *ids, uint32_t n) { return doorCommand(c, id, 2, flag, ids, n); }
int BS2_SetDoorAlarm(Context *c, uint32_t id, uint8_t flag, uint32_t *ids, uint32_t n) { return doorCommand(c, id, 3, flag, ids, n); }

int BS2_SetAuthOperatorLevelEx(Context *c, uint32_t id, Operator *ops, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) {
        if (userIndex(d, ops[i].userID) < 0) DONE(E_NO_USER);
        if (ops[i].level < 1 || ops[i].level > 3) DONE(E_PARAM);
    }
    if (d->nops + n > MAXN) DONE(E_OPERATOR_FULL);
    for (uint32_t i = 0; i < n; i++) {
        int k = 0;
        while (k < d->nops && strncmp(d->ops[k].userID, ops[i].userID, 32)) k++;
        d->ops[k] = ops[i];
        if (k == d->nops) d->nops++;
    }
    DONE(OK);
}

int BS2_RemoveAllAuthOperatorLevelEx(Context *c, uint32_t id) { DEVICE(c, id) d->nops = 0; DONE(OK); }
int BS2_GetAuthConfig(Context *c, uint32_t id, AuthConfig *cfg) { DEVICE(c, id) *cfg = d->auth; DONE(OK); }

int BS2_SetAuthConfig(Context *c, uint32_t id, AuthConfig *cfg)
{
    DEVICE(c, id)
    if (cfg->bytes[53] > 10) DONE(E_PARAM);   /* numOperators */
    d->auth = *cfg;
    DONE(OK);
}

int BS2_SetScheduledLockUnlockZone(Context *c, uint32_t id, Zone *z, uint32_t n)
{
    DEVICE(c, id)
    for (uint32_t i = 0; i < n; i++) {
        if (!z[i].id || z[i].numDoors > 32) DONE(E_PARAM);
        if (!knownSchedule(d, z[i].lockSchedule) || !knownSchedule(d, z[i].unlockSchedule)) DONE(E_NO_SCHEDULE);
        for (int k = 0; k < z[i].numDoors; k++) if (doorIndex(d, z[i].doors[k]) < 0) DONE(E_NO_DOOR);
    }
    for (uint32_t i = 0; i < n; i++) putSet(d->zones, &d->nzone, z[i].id, z[i].doors, z[i].numDoors);
    DONE(OK);
}

int BS2_RemoveAllScheduledLockUnlockZone(Context *c, uint32_t id) { DEVICE(c, id) d->nzone = 0; DONE(OK); }

/* Asks the terminal (or its reader `reader`) to scan and waits for its answer; called with mu held. */
static int scan(Device *d, const char *what, uint32_t reader, int timeoutRc)
{
    char cmd[64];
    int n = reader == d->id ? snprintf(cmd, sizeof cmd, "scan %s\n", what) : snprintf(cmd, sizeof cmd, "scan %s %u\n", what, reader);
    snprintf(d->want, sizeof d->want, "%s", what);
    d->replied = 0;
    ssize_t sent;
    while ((sent = send(d->sock, cmd, n, MSG_NOSIGNAL)) < 0 && errno == EINTR) { }
    if (sent != n) { d->want[0] = 0; return E_NOT_CONNECTED; }
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += 10;
    while (!d->replied && d->connected)
        if (pthread_cond_timedwait(&cv, &mu, &until) == ETIMEDOUT) break;
    d->want[0] = 0;
    return d->replied ? OK : d->connected ? timeoutRc : E_NOT_CONNECTED;
}

/* A template of len bytes from an image: the mean of each of len equal runs of its bytes. */
static void extract(const uint8_t *img, uint32_t n, uint8_t *out, int len)
{
    for (int i = 0; i < len; i++) {
        uint32_t a = (uint32_t)((uint64_t)i * n / len), b = (uint32_t)((uint64_t)(i + 1) * n / len), sum = 0;
        if (b <= a) b = a + 1;
        for (uint32_t k = a; k < b && k < n; k++) sum += img[k];
        out[i] = n ? (uint8_t)(sum / (b - a)) : 0;
    }
}

int BS2_ScanCard(Context *c, uint32_t id, Card *card)
{
    int rc, i;
    Device *dev = NULL;
    pthread_mutex_lock(&mu);
    if (!c) { pthread_mutex_unlock(&mu); return E_NULL; }
    for (i = 0; i < c->ndev && !dev; i++) {   /* the terminal itself, or the one its reader or slave belongs to */
        Device *d = c->devices[i];
        if (!d->connected) continue;
        if (d->id == id) dev = d;
        for (int k = 0; k < d->nreaders; k++) if (d->readers[k] == id) dev = d;
        for (int k = 0; k < d->nslaves; k++) if (d->slaves[k] == id) dev = d;
    }
    if (!dev) { pthread_mutex_unlock(&mu); return c->initialized ? E_DEVICE_ID : E_UNINIT; }
    if ((rc = scan(dev, "card", id, E_CARD_TIMEOUT)) == OK) {
        memset(card, 0, sizeof *card);
        card->card.type = 1;   /* CSN */
        card->card.size = (uint8_t)hexBytes(dev->reply, card->card.data, 32);
    }
    pthread_mutex_unlock(&mu);
    return rc;
}

/* The finger on the sensor: its image is kept for GetLastFingerprintImage; quality is its contrast (0-100). */
static int scanFinger(Device *d, uint8_t *tmpl, uint32_t *quality)
{
    int rc = scan(d, "finger", d->id, E_FINGER_TIMEOUT), off = 0;
    unsigned w = 0, h = 0, lo = 255, hi = 0;
    if (rc != OK) return rc;
    if (sscanf(d->reply, "%u %u %n", &w, &h, &off) != 2 || !w || !h || w * h > sizeof d->lastImage) return E_PARAM;
    memset(d->lastImage, 0, w * h);
    hexBytes(d->reply + off, d->lastImage, (int)(w * h));
    d->lastW = w; d->lastH = h;
    for (unsigned i = 0; i < w * h; i++) { if (d->lastImage[i] < lo) lo = d->lastImage[i]; if (d->lastImage[i] > hi) hi = d->lastImage[i]; }
    *quality = hi > lo ? (hi - lo) * 100 / 255 : 0;
    extract(d->lastImage, w * h, tmpl, 384);
    return OK;
}

int BS2_ScanFingerprintEx(Context *c, uint32_t id, Fingerprint *f, uint32_t index, uint32_t quality, uint8_t format, uint32_t *outQuality)
{
    DEVICE(c, id)
    if (index > 1 || quality > 100) DONE(E_PARAM);
    uint8_t t[384];
    if ((rc = scanFinger(d, t, outQuality)) == OK && *outQuality < quality) rc = E_LOW_QUALITY;
    if (rc == OK) memcpy(f->data[index], t, 384);
    DONE(rc);
}

int BS2_GetLastFingerprintImage(Context *c, uint32_t id, uint8_t **image, uint32_t *w, uint32_t *h)
{
    DEVICE(c, id)
    *image = malloc(d->lastW * d->lastH + 1);
    memcpy(*image, d->lastImage, d->lastW * d->lastH);
    *w = d->lastW; *h = d->lastH;
    DONE(OK);
}

int BS2_VerifyFingerprint(Context *c, uint32_t id, Fingerprint *f)
{
    DEVICE(c, id)
    uint8_t t[384]; uint32_t q;
    if ((rc = scanFinger(d, t, &q)) == OK && memcmp(t, f->data[0], 384) && memcmp(t, f->data[1], 384)) rc = E_VERIFY;
    DONE(rc);
}

static int scanFace(Device *d, uint8_t *img, uint32_t *len, uint32_t max)
{
    int rc = scan(d, "face", d->id, E_FACE_TIMEOUT);
    if (rc != OK) return rc;
    *len = (uint32_t)hexBytes(d->reply, img, (int)max);
    return *len ? OK : E_NO_FACE;
}

int BS2_ScanFace(Context *c, uint32_t id, Face *f, uint8_t threshold)
{
    DEVICE(c, id)
    uint32_t len;
    if (threshold > 9) DONE(E_PARAM);
    memset(f, 0, sizeof *f);
    if ((rc = scanFace(d, f->image, &len, sizeof f->image)) == OK) {
        f->imageLen = (uint16_t)len; f->numOfTemplate = 1;
        extract(f->image, len, f->templates[0], 552);
    }
    DONE(rc);
}

int BS2_ScanFaceEx(Context *c, uint32_t id, FaceEx *f, uint8_t threshold)
{
    DEVICE(c, id)
    if (threshold > 9) DONE(E_PARAM);
    memset(f, 0, sizeof *f);
    if ((rc = scanFace(d, f->image, &f->imageLen, sizeof f->image)) == OK) {
        f->numOfTemplate = 1; f->flag = 1;
        extract(f->image, f->imageLen, f->templates[0].data, 552);
    }
    DONE(rc);
}

/* A photo must be a whole JPEG (SOI ... EOI) that fits the warped image area; it is kept as the warped image. */
int BS2_GetNormalizedImageFaceEx(Context *c, uint32_t id, const uint8_t *img, uint32_t len, uint8_t *out, uint32_t *outLen)
{
    DEVICE(c, id)
    *outLen = 0;
    if (len < 4 || img[0] != 0xFF || img[1] != 0xD8 || img[len - 2] != 0xFF || img[len - 1] != 0xD9) DONE(E_NORMALIZE);
    if (len > 40960) DONE(E_IMAGE_TOO_BIG);
    memcpy(out, img, len); *outLen = len;
    DONE(OK);
}

int BS2_ExtractTemplateFaceEx(Context *c, uint32_t id, const uint8_t *img, uint32_t len, uint8_t isWarped, TemplateEx *t)
{
    DEVICE(c, id)
    memset(t, 0, sizeof *t);
    if (!len) DONE(E_NO_FACE);
    extract(img, len, t->data, 552);
    DONE(OK);
}

/* The PIN code a terminal keeps: 32 bytes hashed from the 4 to 16 digits. */
int BS2_MakePinCode(Context *c, const char *pin, uint8_t *code)
{
    size_t n = pin ? strlen(pin) : 0;
    if (!c || !pin || !code) return E_NULL;
    if (!c->initialized) return E_UNINIT;
    if (n < 4 || n > 16 || strspn(pin, "0123456789") != n) return E_PARAM;
    for (int block = 0; block < 4; block++) {
        uint64_t h = 1469598103934665603ULL ^ (uint64_t)block;
        for (size_t i = 0; i < n; i++) h = (h ^ (uint8_t)pin[i]) * 1099511628211ULL;
        memcpy(code + block * 8, &h, 8);
    }
    return OK;
}

/* A QR code is read as a card whose data is its text (printable, 1 to 32 characters). */
int BS2_WriteQRCode(const char *text, CSNCard *card)
{
    size_t n = text ? strlen(text) : 0;
    if (!text || !card) return E_NULL;
    if (!n || n > 32) return E_PARAM;
    for (size_t i = 0; i < n; i++) if (text[i] < 0x20 || text[i] > 0x7E) return E_PARAM;
    memset(card, 0, sizeof *card);
    card->type = 6; card->size = (uint8_t)n;   /* QR */
    memcpy(card->data, text, n);
    return OK;
}
