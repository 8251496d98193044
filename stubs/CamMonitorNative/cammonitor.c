/* Stands in for the platform's native video monitor library (CamMonitorNative_x86.dll / CamMonitorNative_x64.dll)
   that 019_CamMonitorNativeLibrary loads: the stable CamMonitor_* exports and CamMonitor_get_SDK, which fills the
   function table (versions 1..3, chosen by the table's size; $CAMMONITOR_SDK_VERSION, default 3, is the newest
   this build offers). Built twice by CamMonitorNative.csproj: libCamMonitorNative.so and, without the table,
   libCamMonitorNativeV0.so (an older library). Strings are UTF-16, handles 64-bit.
   Each monitor keeps its settings, options, server connection (any non-empty address connects), cameras and
   parameters. set_OnLoad (ready state 4), Connect/Disconnect, ShowCam/RemoveAllCams (camera list, layout, and the
   shown camera's info message CAM|id|INFO|compress<c>), SendRawMessage (echoed by the server while connected) and
   DoReactMonitor (reported as received) raise the callbacks registered for them. GetCurrentFrame writes the
   camera's frame (PGM, SetCamParams' width) into the export folder and gives its path.
   What a user does on the monitor window, and what the tests ask of the monitor, goes through
   CamMonitorStandIn(line), which answers in text (first monitor):
     dblclick|mousedown|mouseup|mousemove BUTTON SHIFT X Y   event TYPE P1 P2   time CAM OLEDATE
     setup CAM (answers the canSetup flag the handlers leave)   frame (one frame for every shown camera whose
     SetCallBackOptions asked for them: 1 OnVideoFrame, 2 OnVideoFrameEx)   param NAME   size   monitors
     caminfo CAM (the OnGotCamInfo/OnChangeCamInfo answer and the camera's info message) */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/time.h>

typedef uint16_t W;
typedef long long L;
typedef struct { int refs, n; W *type, *id, *action, *name[32], *val[32]; } Msg;
typedef struct { int id, shown, compress, w, h, width, fps, opts, frames, answer, proc[8]; Msg *info; } Cam;
typedef struct {
    int used, loaded, modal, connected, opt[7], cx, cy, ncam, nparam;
    L uid;
    W *ip, *login, *exportDir, *pname[32], *pval[32];
    Cam cam[64];
    void (*ready)(L, int), (*conn)(L, int), (*msg)(L, const W *), (*layout)(L, const W *), (*camlist)(L, int, int);
    void (*dbl)(L, int, int, int, int), (*down)(L, int, int, int, int), (*up)(L, int, int, int, int),
        (*move)(L, int, int, int, int), (*event)(L, int, int, int), (*time)(L, int, double), (*setup)(L, int, int *);
    void (*frame)(L, int, double, int, const void *, int);
    void (*frameEx)(L, int, double, int, int, const W *, int, int, const W *, const void *, int);
    int (*gotInfo)(L, L), (*changeInfo)(L, L);
} Mon;
static Mon mons[16];
static const W empty[1];

static Mon *M(L h) { return h >= 1 && h <= 16 && mons[h - 1].used ? &mons[h - 1] : NULL; }
static int wlen(const W *s) { int n = 0; while (s && s[n]) n++; return n; }
static W *wcut(const W *s, int n) { W *r = malloc(2 * n + 2); if (n) memcpy(r, s, 2 * n); r[n] = 0; return r; }
static void wset(W **d, const W *s) { free(*d); *d = wcut(s, wlen(s)); }
static W *widen(const char *s) { int i, n = strlen(s); W *r = malloc(2 * n + 2); for (i = 0; i <= n; i++) r[i] = (unsigned char)s[i]; return r; }
static char *narrow(char *d, const W *s, int max) { int i; for (i = 0; s && s[i] && i < max - 1; i++) d[i] = s[i] < 128 ? s[i] : '?'; d[i] = 0; return d; }
/* The Safe calls: the caller's buffer gets the text when size holds it; the answer is the size needed. */
static int wout(const W *s, W *buf, int size) { int n = wlen(s); if (buf && size > n) { if (n) memcpy(buf, s, 2 * n); buf[n] = 0; } return n + 1; }
static const W *wfind(const W *s, W c) { while (*s && *s != c) s++; return s; }
static double oleNow(int *usec) { struct timeval t; gettimeofday(&t, NULL); *usec = t.tv_usec; return t.tv_sec / 86400.0 + 25569; }

static Cam *cam(Mon *m, int id)
{
    int i;
    for (i = 0; i < m->ncam; i++) if (m->cam[i].id == id) return &m->cam[i];
    if (m->ncam == 64) return NULL;
    memset(&m->cam[i], 0, sizeof(Cam));
    m->cam[i].id = id, m->cam[i].width = 64;
    return &m->cam[m->ncam++];
}

static char *layoutText(Mon *m, char *s, int size)
{
    int i;
    for (*s = 0, i = 0; i < m->ncam; i++)
        if (m->cam[i].shown) snprintf(s + strlen(s), size - strlen(s), "%s%d", *s ? "," : "", m->cam[i].id);
    return s;
}

static void layout(L h, Mon *m)
{
    char s[1024];
    W *w;
    if (m->layout) w = widen(layoutText(m, s, sizeof s)), m->layout(h, w), free(w);
}

/* The camera's frame as a binary PGM: width from SetCamParams, 3:4, grey ramps moving with each frame. */
static unsigned char *frame(Cam *c, int quality, int *len)
{
    int w = c->width > 0 && c->width <= 4096 ? c->width : 64, h = w * 3 / 4, x, y, n;
    unsigned char *b = malloc(64 + w * h);
    n = sprintf((char *)b, "P5\n# quality %d\n%d %d\n255\n", quality, w, h);
    for (y = 0; y < h; y++) for (x = 0; x < w; x++) b[n++] = (unsigned char)(x + y + c->frames * 8);
    *len = n;
    return b;
}

/* msg4c: messages TYPE|ID|ACTION|name<value>,name<value> with reference counts. */
#define MSG(h) ((Msg *)(intptr_t)(h))
static void msgClear(Msg *m) { while (m->n) { m->n--; free(m->name[m->n]); free(m->val[m->n]); } }
L msg4c_CreateMessageW(int objType, const W *type, const W *id, const W *action)
{
    Msg *m = calloc(1, sizeof(Msg));
    m->refs = 1, wset(&m->type, type), wset(&m->id, id), wset(&m->action, action);
    return (L)(intptr_t)m;
}
int msg4c_AddRef(L h) { if (!h) return -1; MSG(h)->refs++; return 0; }
int msg4c_DecRef(L h)
{
    Msg *m = MSG(h);
    if (!m) return -1;
    if (--m->refs == 0) { msgClear(m); free(m->type); free(m->id); free(m->action); free(m); }
    return 0;
}
int msg4c_GetSourceType_SafeW(L h, W *b, unsigned n) { return wout(MSG(h)->type, b, n); }
int msg4c_GetSourceId_SafeW(L h, W *b, unsigned n) { return wout(MSG(h)->id, b, n); }
int msg4c_GetAction_SafeW(L h, W *b, unsigned n) { return wout(MSG(h)->action, b, n); }
int msg4c_SetSourceTypeW(L h, const W *v) { wset(&MSG(h)->type, v); return 0; }
int msg4c_SetSourceIdW(L h, const W *v) { wset(&MSG(h)->id, v); return 0; }
int msg4c_SetActionW(L h, const W *v) { wset(&MSG(h)->action, v); return 0; }
static int param(Msg *m, const W *name)
{
    int i, k = wlen(name);
    for (i = 0; i < m->n; i++) if (wlen(m->name[i]) == k && !memcmp(m->name[i], name, 2 * k)) return i;
    return -1;
}
int msg4c_GetParam_SafeW(L h, const W *name, W *b, unsigned n) { int i = param(MSG(h), name); return wout(i < 0 ? empty : MSG(h)->val[i], b, n); }
int msg4c_SetParamW(L h, const W *name, const W *v)
{
    Msg *m = MSG(h);
    int i = param(m, name);
    if (i < 0) { if (m->n == 32) return -1; i = m->n++; m->name[i] = NULL, m->val[i] = NULL; wset(&m->name[i], name); }
    wset(&m->val[i], v);
    return 0;
}
int msg4c_StringToMsgW(L h, const W *s)
{
    Msg *m = MSG(h);
    W **part[3] = {&m->type, &m->id, &m->action}, *name;
    const W *e;
    int i;
    msgClear(m);
    for (i = 0; i < 3; i++, s = *e ? e + 1 : e) { e = wfind(s, '|'); free(*part[i]); *part[i] = wcut(s, e - s); }
    while (*(e = wfind(s, '<'))) {
        name = wcut(s, e - s);
        s = wfind(e + 1, '>');
        msg4c_SetParamW(h, name, e = wcut(e + 1, s - e - 1));
        free(name), free((W *)e);
        s += *s ? 1 : 0;
        s += *s == ',' ? 1 : 0;
    }
    return 0;
}
static int add(W *b, int n, const W *s, W sep) { int k = wlen(s); if (n + k + 2 < 8192) { if (k) memcpy(b + n, s, 2 * k); n += k; if (sep) b[n++] = sep; } b[n] = 0; return n; }
static W *msgText(Msg *m)
{
    static W b[8192];
    int i, n = add(b, add(b, add(b, 0, m->type, '|'), m->id, '|'), m->action, '|');
    for (i = 0; i < m->n; i++) n = add(b, add(b, add(b, n, m->name[i], '<'), m->val[i], '>'), empty, i + 1 < m->n ? ',' : 0);
    return b;
}
int msg4c_MsgToString_SafeW(L h, W *b, unsigned n) { return wout(msgText(MSG(h)), b, n); }

void CamMonitor_InitLibrary(void) {}
static L create(L uid, int modal)
{
    int i;
    for (i = 0; i < 16 && mons[i].used; i++);
    if (i == 16) return 0;
    memset(&mons[i], 0, sizeof(Mon));
    mons[i].used = 1, mons[i].uid = uid, mons[i].modal = modal;
    return i + 1;
}
L CamMonitor_ctor(L uid) { return create(uid, 1); }
void CamMonitor_dtor(L h)
{
    Mon *m = M(h);
    int i;
    if (!m) return;
    for (i = 0; i < m->ncam; i++) if (m->cam[i].info) msg4c_DecRef((L)(intptr_t)m->cam[i].info);
    for (i = 0; i < m->nparam; i++) free(m->pname[i]), free(m->pval[i]);
    free(m->ip), free(m->login), free(m->exportDir);
    m->used = 0;
}
void CamMonitor_set_OnLoad(L h, void *hwnd) { Mon *m = M(h); if (m) { m->loaded = 1; if (m->ready) m->ready(h, 4); } }
#define OPT(T, N, i) T CamMonitor_get_##N(L h) { Mon *m = M(h); return m ? (T)m->opt[i] : 0; } \
    void CamMonitor_set_##N(L h, T v) { Mon *m = M(h); if (m) m->opt[i] = (int)v; }
OPT(int, OverlayMode, 0) OPT(int, CamMenuOptions, 1) OPT(int, CamButtonsOptions, 2) OPT(int, MainPanelOptions, 3)
OPT(int, CamMenuProcessingOptions, 4) OPT(unsigned, RestoreModeTimeout, 5) OPT(int, KeysOptions, 6)

void CamMonitor_Connect(L h, const W *ip, const W *login, const W *password, const W *archPassword, int param)
{
    Mon *m = M(h);
    if (!m) return;
    wset(&m->ip, ip), wset(&m->login, login);
    m->connected = wlen(ip) > 0;
    if (m->conn) m->conn(h, m->connected);
}
int CamMonitor_IsConnected(L h) { Mon *m = M(h); return m ? m->connected : 0; }
int CamMonitor_Disconnect(L h)
{
    Mon *m = M(h);
    if (!m || !m->connected) return -1;
    m->connected = 0;
    if (m->conn) m->conn(h, 0);
    return 0;
}
int CamMonitor_GetCurIpSafe(L h, W *b, int n) { Mon *m = M(h); return wout(m ? m->ip : NULL, b, n); }
int CamMonitor_SendRawMessage(L h, const W *text)
{
    Mon *m = M(h);
    if (!m || !m->connected) return -1;
    if (m->msg) m->msg(h, text);
    return 0;
}
int CamMonitor_DoReactMonitor(L h, const W *text) { Mon *m = M(h); if (!m) return -1; if (m->msg) m->msg(h, text); return 0; }

int CamMonitor_ShowCam(L h, int id, int compress, int show)
{
    Mon *m = M(h);
    Cam *c = m && m->connected ? cam(m, id) : NULL;
    char s[64];
    W *w;
    if (!c) return -1;
    if (!show == !c->shown) return 0;
    c->shown = !!show, c->compress = compress;
    if (m->camlist) m->camlist(h, id, c->shown);
    if (c->shown) {
        if (!c->info) c->info = MSG(msg4c_CreateMessageW(0, empty, empty, empty));
        snprintf(s, sizeof s, "CAM|%d|INFO|compress<%d>", id, compress);
        msg4c_StringToMsgW((L)(intptr_t)c->info, w = widen(s));
        free(w);
        if (m->gotInfo) c->answer = m->gotInfo(h, (L)(intptr_t)c->info);
    }
    layout(h, m);
    return 0;
}
int CamMonitor_RemoveAllCams(L h)
{
    Mon *m = M(h);
    int i;
    if (!m) return -1;
    for (i = 0; i < m->ncam; i++)
        if (m->cam[i].shown) { m->cam[i].shown = 0; if (m->camlist) m->camlist(h, m->cam[i].id, 0); }
    layout(h, m);
    return 0;
}
int CamMonitor_GetLayoutSafe(L h, W *b, int n)
{
    Mon *m = M(h);
    char s[1024] = "";
    W *w = widen(m ? layoutText(m, s, sizeof s) : s);
    int r = wout(w, b, n);
    free(w);
    return r;
}
void CamMonitor_SetCallBackOptions(L h, int id, int options) { Mon *m = M(h); Cam *c = m ? cam(m, id) : NULL; if (c) c->opts = options; }
int CamMonitor_GetCamProcessing(L h, int id, int property, int value)
{
    Mon *m = M(h);
    Cam *c = m ? cam(m, id) : NULL;
    return c && property >= 0 && property < 8 ? c->proc[property] : -1;
}
int CamMonitor_SetCamProcessing(L h, int id, int property, int value)
{
    Mon *m = M(h);
    Cam *c = m ? cam(m, id) : NULL;
    if (!c || property < 0 || property >= 8) return -1;
    c->proc[property] = value;
    return 0;
}
int CamMonitor_SetCamSize(L h, int id, int w, int ht) { Mon *m = M(h); Cam *c = m ? cam(m, id) : NULL; if (!c) return -1; c->w = w, c->h = ht; return 0; }
void CamMonitor_SetCamParams(L h, int id, int width, int fps) { Mon *m = M(h); Cam *c = m ? cam(m, id) : NULL; if (c) c->width = width, c->fps = fps; }
void CamMonitor_SetExportDir(L h, const W *path) { Mon *m = M(h); if (m) wset(&m->exportDir, path); }
int CamMonitor_GetExportDirSafe(L h, W *b, int n) { Mon *m = M(h); return wout(m ? m->exportDir : NULL, b, n); }
int CamMonitor_GetCurrentFrameSafe(L h, int id, int quality, W *b, int n)
{
    Mon *m = M(h);
    Cam *c = m ? cam(m, id) : NULL;
    char path[4096];
    unsigned char *data;
    int len, r;
    FILE *f;
    W *w;
    if (!c || !c->shown || !wlen(m->exportDir)) return wout(NULL, b, n);
    narrow(path, m->exportDir, 3000);
    snprintf(path + strlen(path), 1000, "/cam%d_%d.pgm", id, c->frames + 1);
    r = wout(w = widen(path), b, n);
    if (b && n >= r && (f = fopen(path, "wb"))) {   /* written when the path is handed over */
        c->frames++;
        data = frame(c, quality, &len);
        fwrite(data, 1, len, f);
        fclose(f), free(data);
    }
    free(w);
    return r;
}
void CamMonitor_SetParam(L h, const W *name, const W *value)
{
    Mon *m = M(h);
    int i, k = wlen(name);
    if (!m) return;
    for (i = 0; i < m->nparam && (wlen(m->pname[i]) != k || memcmp(m->pname[i], name, 2 * k)); i++);
    if (i == 32) return;
    if (i == m->nparam) m->pname[i] = m->pval[i] = NULL, wset(&m->pname[m->nparam++], name);
    wset(&m->pval[i], value);
}
void CamMonitor_OnSize(L h, int cx, int cy) { Mon *m = M(h); if (m) m->cx = cx, m->cy = cy; }
int CamMonitor_ReadString(const W *s, W *b, int n) { return wout(s, b, n); }

#define REG(N, f) void CamMonitor_##N(L h, void *cb) { Mon *m = M(h); if (m) m->f = cb; }
REG(RegisterReadyStateChangeHandler, ready) REG(RegisterOnMsgReceiveHandlerSafe, msg)
REG(RegisterOnCamListChangeHandler, camlist) REG(RegisterOnConnectStateChangedHandler, conn)
REG(RegisterDblClickHandler, dbl) REG(RegisterMouseDownHandler, down) REG(RegisterMouseUpHandler, up)
REG(RegisterMouseMoveHandler, move) REG(RegisterOnMonitorEventHandler, event) REG(RegisterOnVideoFrameHandler, frame)
REG(RegisterOnVideoFrameExHandlerSafe, frameEx) REG(RegisterOnUserTimeEnterHandler, time)
REG(RegisterOnCameraSetupHandler, setup) REG(RegisterOnLayoutSwitchedSafe, layout) REG(RegisterOnAddCamInfo, gotInfo)
int CamMonitor_RegisterOnChangeCamInfo(L h, void *cb) { Mon *m = M(h); if (!m) return -1; m->changeInfo = cb; return 0; }
/* Asks the consumer for changes to every shown camera's info; the answer is kept with the camera. */
int CamMonitor_NeedChangeCamInfo(L h)
{
    Mon *m = M(h);
    int i, n = 0;
    if (!m || !m->changeInfo) return 0;
    for (i = 0; i < m->ncam; i++)
        if (m->cam[i].shown && m->cam[i].info) m->cam[i].answer = m->changeInfo(h, (L)(intptr_t)m->cam[i].info), n++;
    return n;
}

#ifndef NO_SDK_TABLE
static L ctorEx(L uid, const void *settings, unsigned long long size) { return create(uid, size >= 4 ? *(const int *)settings : 1); }
/* Bound by the wrapper into its table, never called by it. */
static L unsupported(void) { return -1; }
static void *const table[] = {
    ctorEx, CamMonitor_dtor, CamMonitor_set_OnLoad, NULL, NULL,
    CamMonitor_get_OverlayMode, CamMonitor_set_OverlayMode, CamMonitor_get_CamMenuOptions, CamMonitor_set_CamMenuOptions,
    CamMonitor_get_CamButtonsOptions, CamMonitor_set_CamButtonsOptions, CamMonitor_get_MainPanelOptions,
    CamMonitor_set_MainPanelOptions, CamMonitor_get_CamMenuProcessingOptions, CamMonitor_set_CamMenuProcessingOptions,
    CamMonitor_get_RestoreModeTimeout, CamMonitor_set_RestoreModeTimeout, CamMonitor_get_KeysOptions, CamMonitor_set_KeysOptions,
    CamMonitor_Connect, CamMonitor_IsConnected, CamMonitor_SendRawMessage, NULL, CamMonitor_DoReactMonitor, CamMonitor_ShowCam,
    CamMonitor_Disconnect, CamMonitor_RemoveAllCams, CamMonitor_GetCurIpSafe, CamMonitor_SetCallBackOptions,
    CamMonitor_GetCamProcessing, CamMonitor_SetCamProcessing, CamMonitor_SetCamSize, CamMonitor_GetCurrentFrameSafe,
    CamMonitor_GetLayoutSafe, CamMonitor_SetCamParams, CamMonitor_SetExportDir, CamMonitor_GetExportDirSafe, CamMonitor_SetParam,
    CamMonitor_OnSize, CamMonitor_RegisterReadyStateChangeHandler, CamMonitor_RegisterOnMsgReceiveHandlerSafe,
    CamMonitor_RegisterOnCamListChangeHandler, CamMonitor_RegisterOnConnectStateChangedHandler, CamMonitor_RegisterDblClickHandler,
    CamMonitor_RegisterMouseDownHandler, CamMonitor_RegisterMouseUpHandler, CamMonitor_RegisterMouseMoveHandler,
    CamMonitor_RegisterOnMonitorEventHandler, NULL, CamMonitor_RegisterOnVideoFrameExHandlerSafe,
    CamMonitor_RegisterOnVideoFrameHandler, CamMonitor_RegisterOnUserTimeEnterHandler, CamMonitor_RegisterOnCameraSetupHandler,
    CamMonitor_RegisterOnLayoutSwitchedSafe, CamMonitor_ReadString, NULL, NULL,
    /* version 2 */
    CamMonitor_RegisterOnAddCamInfo, msg4c_CreateMessageW, unsupported, msg4c_DecRef, unsupported, unsupported,
    msg4c_MsgToString_SafeW, unsupported, msg4c_GetSourceType_SafeW, msg4c_SetSourceTypeW, msg4c_GetSourceId_SafeW,
    msg4c_SetSourceIdW, msg4c_GetAction_SafeW, msg4c_SetActionW, msg4c_GetParam_SafeW, msg4c_SetParamW, msg4c_StringToMsgW,
    unsupported, unsupported, unsupported, unsupported, msg4c_AddRef, unsupported,
    /* version 3 */
    CamMonitor_RegisterOnChangeCamInfo, CamMonitor_NeedChangeCamInfo};
_Static_assert(sizeof table / sizeof *table == 82, "57 + 23 + 2 entries");

/* Fills the caller's table for the version its size names: -2 no version of that size here, -1 outside min..max. */
L CamMonitor_get_SDK(void *sdk, L size, L vmin, L vmax)
{
    const char *e = getenv("CAMMONITOR_SDK_VERSION");
    int built = e && *e ? atoi(e) : 3, n[] = {0, 57, 80, 82}, v = 1;
    while (v <= 3 && size != 8 + n[v] * (L)sizeof(void *)) v++;
    if (v > 3 || v > built) return -2;
    if (v < vmin || v > vmax) return -1;
    *(int64_t *)sdk = v;
    memcpy((int64_t *)sdk + 1, table, n[v] * sizeof(void *));
    return 0;
}
#endif

/* The user at the monitor window, and the tests' questions. */
const char *CamMonitorStandIn(const char *line)
{
    static char out[8192];
    char word[16] = "", name[256] = "";
    int a = 0, b = 0, c = 0, d = 0, i, k, usec, flag, len;
    double date = 0;
    Mon *first = NULL;
    *out = 0;
    sscanf(line, "%15s %255s", word, name);
    sscanf(line, "%*s %d %d %d %d", &a, &b, &c, &d);
    sscanf(line, "%*s %*d %lf", &date);
    for (i = 0; i < 16; i++) {
        Mon *m = &mons[i];
        L h = i + 1;
        if (!m->used) continue;
        if (!first) first = m;
        if (!m->loaded) continue;
        if (!strcmp(word, "dblclick") && m->dbl) m->dbl(h, a, b, c, d);
        if (!strcmp(word, "mousedown") && m->down) m->down(h, a, b, c, d);
        if (!strcmp(word, "mouseup") && m->up) m->up(h, a, b, c, d);
        if (!strcmp(word, "mousemove") && m->move) m->move(h, a, b, c, d);
        if (!strcmp(word, "event") && m->event) m->event(h, a, b, c);
        if (!strcmp(word, "time") && m->time) m->time(h, a, date);
        if (!strcmp(word, "setup") && m->setup) { flag = 1; m->setup(h, a, &flag); snprintf(out, sizeof out, "%d", flag); }
        if (!strcmp(word, "frame"))
            for (k = 0; k < m->ncam; k++) {
                Cam *cm = &m->cam[k];
                unsigned char *data;
                if (!cm->shown || !(cm->opts & 3)) continue;
                cm->frames++, date = oleNow(&usec), data = frame(cm, 100, &len);
                if (cm->opts & 1 && m->frame) m->frame(h, cm->id, date, usec, data, len);
                if (cm->opts & 2 && m->frameEx) m->frameEx(h, cm->id, date, usec, usec / 1000, empty, cm->frames, 0, empty, data, len);
                free(data);
            }
    }
    if (!strcmp(word, "monitors")) { for (k = i = 0; i < 16; i++) k += mons[i].used; sprintf(out, "%d", k); }
    if (!first) return out;
    if (!strcmp(word, "size")) snprintf(out, sizeof out, "%dx%d", first->cx, first->cy);
    if (!strcmp(word, "param")) {
        for (i = 0; i < first->nparam && strcmp(narrow(out, first->pname[i], 256), name); i++);
        narrow(out, i < first->nparam ? first->pval[i] : NULL, sizeof out);
    }
    if (!strcmp(word, "caminfo"))
        for (i = 0; i < first->ncam; i++)
            if (first->cam[i].id == a && first->cam[i].info)
                narrow(out + sprintf(out, "%d ", first->cam[i].answer), msgText(first->cam[i].info), sizeof out - 16);
    return out;
}
