/* Stands in for the terminal SDK devicesdk5.dll and the matcher libraries palmveinsdk5.dll,
   palmveinsdk6.dll, facebsmathsdk.dll (005_Torlarel), the calls the driver makes only.
   A terminal is reached over TCP at the address the driver gives; the wire is text lines:
   terminal -> SDK: "HELLO <serial> <firmware>" on connect, "LOG <event> <user> <card>", "CARD <code>", "BIO <quality> <hex template>";
   SDK -> terminal: "TIME ...", "RELAY <n> ON|OFF", "INIT", "RESET", "USER ADD|DEL <uid>", "SCAN CARD", "SCAN BIO <finger id>", "IDENT CARD <card>", "PASS <mode>".
   Users, parameters, IO config and schedules are kept per device as the driver writes them.
   Face photos (RGB24 images the driver hands over) are read from their pixels: see facesdk5_math_detect_face. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <time.h>
#include <poll.h>
#include <errno.h>
#include <math.h>
#include <arpa/inet.h>
#include <sys/socket.h>

enum { OK = 0, E_TIMEOUT = 1, E_ARG = 4, E_NOTFOUND = 7, E_NOTCONN = 8, E_CONN = 13 };
#define MAXDEV 16
#define MAXLIB 64
#define MAXUSR 4096
#define MAXPAR 255
typedef struct { uint32_t id, value; } SysParam;
typedef struct { uint32_t device; uint16_t out_code, event_code, start_value, period, count; } IoEvent;
typedef struct { uint32_t serial, user; uint16_t event_code, year; uint8_t month, day, hour, minute, second; double temperature; uint64_t card; } LogRec;
typedef struct { int used, type, fd, relay, identServer; uint32_t serial; uint16_t port, identPort;
  char addr[16], identAddr[16], fw[255], buf[4096]; size_t blen;
  uint32_t users[MAXUSR]; int nusers, ntempl; SysParam par[MAXPAR]; int npar; IoEvent io[MAXPAR]; int nio; } Dev;
typedef struct { int alive; Dev d[MAXDEV]; } Lib;
static Lib libs[MAXLIB]; /* handles stay valid memory: a released or unknown handle is refused, never freed twice */
static Lib *lib(void *h) { Lib *l = h; return (l >= libs && l < libs + MAXLIB && l->alive) ? l : NULL; }

static Dev *dev(void *h, uint32_t id) { Lib *l = lib(h); return (l && id >= 1 && id <= MAXDEV && l->d[id - 1].used) ? &l->d[id - 1] : NULL; }
static int say(Dev *d, const char *line) {
  if (d->fd < 0) return E_NOTCONN;
  if (send(d->fd, line, strlen(line), MSG_NOSIGNAL) < 0) { close(d->fd); d->fd = -1; return E_NOTCONN; }
  return OK;
}
/* Reads what the terminal sent within ms; returns one whole line in out (or 0 when none). */
static int line(Dev *d, char *out, size_t n, int ms) {
  for (;;) {
    char *nl = memchr(d->buf, '\n', d->blen);
    if (nl) { size_t k = nl - d->buf; if (k >= n) k = n - 1; memcpy(out, d->buf, k); out[k] = 0;
      if (k && out[k - 1] == '\r') out[k - 1] = 0;
      d->blen -= nl + 1 - d->buf; memmove(d->buf, nl + 1, d->blen); return 1; }
    if (d->fd < 0) return -1;
    struct pollfd p = { d->fd, POLLIN, 0 };
    if (poll(&p, 1, ms) <= 0) return 0;
    ssize_t r = recv(d->fd, d->buf + d->blen, sizeof d->buf - d->blen - 1, 0);
    if (r <= 0) { close(d->fd); d->fd = -1; return -1; }
    d->blen += r;
  }
}

void *dsdk_create(void) { for (int i = 0; i < MAXLIB; i++) if (__sync_bool_compare_and_swap(&libs[i].alive, 0, 2)) { memset(libs[i].d, 0, sizeof libs[i].d); libs[i].alive = 1; return &libs[i]; } return NULL; }
void dsdk_release(void **h) { Lib *l = lib(*h); *h = NULL; if (!l || !__sync_bool_compare_and_swap(&l->alive, 1, 0)) return; for (int i = 0; i < MAXDEV; i++) if (l->d[i].used && l->d[i].fd >= 0) close(l->d[i].fd); }
int dsdk_get_type(void *h, uint32_t id) { Dev *d = dev(h, id); return d ? d->type : 0; }
int dsdk_search_devices(void *h, void *devices, int *count) { (void)devices; if (!lib(h)) return E_ARG; *count = 0; return OK; } /* no terminals on the stand-in LAN */
int dsdk_search_child(void *h, uint32_t id, void *devices, int *count) { (void)devices; if (!dev(h, id)) return E_NOTFOUND; *count = 0; return OK; }
uint32_t dsdk_add_device(void *h, int type, uint32_t serial) {
  Lib *l = lib(h); if (!l) return 0;
  for (int i = 0; i < MAXDEV; i++) if (!l->d[i].used) { memset(&l->d[i], 0, sizeof(Dev)); l->d[i].used = 1; l->d[i].fd = -1; l->d[i].type = type; l->d[i].serial = serial; return i + 1; }
  return 0;
}
int dsdk_remove_device(void *h, uint32_t id) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd >= 0) close(d->fd); d->used = 0; return OK; }
int dsdk_connect(void *h, uint32_t id, const char *addr, uint16_t port, uint16_t timeout) {
  Dev *d = dev(h, id); struct sockaddr_in sa = { 0 }; char l[512], fw[255] = "";
  if (!d || !addr) return E_ARG;
  if (d->fd >= 0) { close(d->fd); d->fd = -1; }
  sa.sin_family = AF_INET; sa.sin_port = htons(port);
  if (inet_pton(AF_INET, addr, &sa.sin_addr) != 1) return E_ARG;
  d->fd = socket(AF_INET, SOCK_STREAM, 0); d->blen = 0;
  if (connect(d->fd, (struct sockaddr *)&sa, sizeof sa) < 0) { close(d->fd); d->fd = -1; return E_CONN; }
  if (line(d, l, sizeof l, (timeout ? timeout : 5) * 1000) != 1 || sscanf(l, "HELLO %u %254s", &d->serial, fw) < 1) { if (d->fd >= 0) close(d->fd); d->fd = -1; return E_TIMEOUT; }
  strcpy(d->fw, fw); snprintf(d->addr, sizeof d->addr, "%s", addr); d->port = port;
  return OK;
}
int dsdk_disconnect(void *h, uint32_t id) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd >= 0) close(d->fd); d->fd = -1; return OK; }
int dsdk_init_device(void *h, uint32_t id) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; int r = say(d, "INIT\n"); if (!r) d->nusers = d->ntempl = 0; return r; }
int dsdk_get_firmware_version(void *h, uint32_t id, char *v) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN; memcpy(v, d->fw, 255); return OK; }
int dsdk_get_serial(void *h, uint32_t id, uint32_t *s) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; *s = d->serial; return OK; }
int dsdk_get_network_config_full(void *h, uint32_t id, char *addr, uint16_t *port, char *mask, char *gate, uint8_t *mac) {
  Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN;
  memcpy(addr, d->addr, 16); *port = d->port; strcpy(mask, "255.255.255.0"); strcpy(gate, "0.0.0.0"); memset(mac, 0, 6); return OK;
}
int dsdk_get_network_config(void *h, uint32_t id, char *addr, uint16_t *port) { char m[16], g[16]; uint8_t mac[6]; return dsdk_get_network_config_full(h, id, addr, port, m, g, mac); }
int dsdk_set_network_config_full(void *h, uint32_t id, const char *addr, uint16_t port, const char *mask, const char *gate, const char *mac) {
  Dev *d = dev(h, id); char l[160]; (void)mac; if (!d) return E_NOTFOUND;
  snprintf(l, sizeof l, "NET %s %u %s %s\n", addr, port, mask ? mask : "", gate ? gate : ""); return say(d, l);
}
int dsdk_set_time(void *h, uint32_t id, const uint8_t *t) {
  Dev *d = dev(h, id); char l[64]; uint16_t y; if (!d) return E_NOTFOUND; memcpy(&y, t, 2);
  snprintf(l, sizeof l, "TIME %04u-%02u-%02u %02u:%02u:%02u\n", y, t[2], t[3], t[4], t[5], t[6]); return say(d, l);
}
int dsdk_get_system_parameters(void *h, uint32_t id, SysParam *p, int *count) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN; memcpy(p, d->par, d->npar * sizeof *p); *count = d->npar; return OK; }
int dsdk_set_system_parameters(void *h, uint32_t id, const SysParam *p, int count) {
  Dev *d = dev(h, id); if (!d || count < 0) return E_ARG; if (d->fd < 0) return E_NOTCONN;
  for (int i = 0; i < count; i++) { int j = 0; while (j < d->npar && d->par[j].id != p[i].id) j++; if (j == MAXPAR) return E_ARG; d->par[j] = p[i]; if (j == d->npar) d->npar++; }
  return OK;
}
int dsdk_get_io_config(void *h, uint32_t id, IoEvent *e, int *count) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN; memcpy(e, d->io, d->nio * sizeof *e); *count = d->nio; return OK; }
int dsdk_set_io_config(void *h, uint32_t id, const IoEvent *e, int count) { Dev *d = dev(h, id); if (!d || count < 0 || count > MAXPAR) return E_ARG; if (d->fd < 0) return E_NOTCONN; memcpy(d->io, e, count * sizeof *e); d->nio = count; return OK; }
static int logs(Dev *d, int max, LogRec *out, int *count) {
  char l[512]; int r; *count = 0;
  while (*count < max && (r = line(d, l, sizeof l, 0)) == 1) {
    unsigned ev, user; unsigned long long card = 0; time_t now = time(NULL); struct tm tm; localtime_r(&now, &tm);
    if (sscanf(l, "LOG %u %u %llu", &ev, &user, &card) < 2) continue;
    LogRec *o = &out[(*count)++]; memset(o, 0, sizeof *o);
    o->serial = d->serial; o->user = user; o->event_code = ev; o->card = card;
    o->year = tm.tm_year + 1900; o->month = tm.tm_mon + 1; o->day = tm.tm_mday; o->hour = tm.tm_hour; o->minute = tm.tm_min; o->second = tm.tm_sec;
  }
  return d->fd < 0 ? E_NOTCONN : OK;
}
int dsdk_get_logs(void *h, uint32_t id, int max, LogRec *out, int *count) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; return logs(d, max, out, count); }
int dsdk_get_log_cache(void *h, uint32_t id, int max, LogRec *out, int *count, int *st) {
  Dev *d = dev(h, id); if (!d) return E_NOTFOUND;
  st[0] = 0; for (int i = 0; i < 6; i++) { st[1 + i] = i == 0 ? (d->relay ? 2 : 1) : 0; st[7 + i] = st[13 + i] = 0; }
  return logs(d, max, out, count);
}
int dsdk_add_schedule(void *h, uint32_t id, const void *s) { Dev *d = dev(h, id); (void)s; if (!d) return E_NOTFOUND; return d->fd < 0 ? E_NOTCONN : OK; }
int dsdk_remove_schedule(void *h, uint32_t id, const void *s) { return dsdk_add_schedule(h, id, s); }
int dsdk_get_user_count(void *h, uint32_t id, uint32_t *users, uint32_t *bio) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN; *users = d->nusers; *bio = d->ntempl; return OK; }
int dsdk_add_user(void *h, uint32_t id, const uint32_t *user, int tcount, const void *t, int acount, const void *a) {
  Dev *d = dev(h, id); char l[64]; int i = 0; (void)t; (void)acount; (void)a; if (!d) return E_NOTFOUND;
  snprintf(l, sizeof l, "USER ADD %u\n", *user); int r = say(d, l); if (r) return r;
  while (i < d->nusers && d->users[i] != *user) i++;
  if (i == d->nusers) { if (i == MAXUSR) return E_ARG; d->users[d->nusers++] = *user; }
  d->ntempl += tcount; return OK;
}
int dsdk_remove_user(void *h, uint32_t id, const uint32_t *user) {
  Dev *d = dev(h, id); char l[64]; if (!d) return E_NOTFOUND;
  snprintf(l, sizeof l, "USER DEL %u\n", *user); int r = say(d, l); if (r) return r;
  for (int i = 0; i < d->nusers; i++) if (d->users[i] == *user) { d->users[i] = d->users[--d->nusers]; break; }
  return OK;
}
int dsdk_block_user(void *h, uint32_t id, const uint32_t *user) { Dev *d = dev(h, id); char l[64]; if (!d) return E_NOTFOUND; snprintf(l, sizeof l, "USER LOCK %u\n", *user); return say(d, l); }
int dsdk_unblock_user(void *h, uint32_t id, const uint32_t *user) { Dev *d = dev(h, id); char l[64]; if (!d) return E_NOTFOUND; snprintf(l, sizeof l, "USER UNLOCK %u\n", *user); return say(d, l); }
int dsdk_open_relay(void *h, uint32_t id) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; int r = say(d, "RELAY 1 ON\n"); if (!r) d->relay = 1; return r; }
int dsdk_close_relay(void *h, uint32_t id) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; int r = say(d, "RELAY 1 OFF\n"); if (!r) d->relay = 0; return r; }
int dsdk_scan_card(void *h, uint32_t id, uint64_t *card) {
  Dev *d = dev(h, id); char l[128]; unsigned long long c; if (!d) return E_NOTFOUND;
  int r = say(d, "SCAN CARD\n"); if (r) return r;
  for (int i = 0; i < 100; i++) { int k = line(d, l, sizeof l, 100); if (k < 0) return E_NOTCONN; if (k && sscanf(l, "CARD %llu", &c) == 1) { *card = c; return OK; } }
  return E_TIMEOUT;
}
int dsdk_connect_opt(void *h, uint32_t id, const char *addr, uint16_t port, const uint16_t *opt) { return dsdk_connect(h, id, addr, port, opt[0] / 1000); }
int dsdk_reset_device(void *h, uint32_t id) { Dev *d = dev(h, id); if (!d) return E_NOTFOUND; return say(d, "RESET\n"); }
int dsdk_set_network_config(void *h, uint32_t id, const char *addr, uint16_t port) { return dsdk_set_network_config_full(h, id, addr, port, NULL, NULL, NULL); }
int dsdk_set_pass_mode(void *h, uint32_t id, int mode) { Dev *d = dev(h, id); char l[32]; if (!d) return E_NOTFOUND; snprintf(l, sizeof l, "PASS %d\n", mode); return say(d, l); }
int dsdk_identify_card(void *h, uint32_t id, uint64_t card) { Dev *d = dev(h, id); char l[64]; if (!d) return E_NOTFOUND; snprintf(l, sizeof l, "IDENT CARD %llu\n", (unsigned long long)card); return say(d, l); }
/* Biometric capture on the terminal: "SCAN BIO <finger id>" out, "BIO <quality> <hex template>" back. */
typedef struct { int size; uint8_t *data; int finger_id, format, id, quality; } UTempl;
int dsdk_scan_biometric(void *h, uint32_t id, const int *set, UTempl *out, int count, int *read) {
  Dev *d = dev(h, id); static char l[8192]; char cmd[32]; int q, n; *read = 0; if (!d) return E_NOTFOUND; if (count < 1) return E_ARG;
  snprintf(cmd, sizeof cmd, "SCAN BIO %d\n", set[0]); int r = say(d, cmd); if (r) return r;
  for (int i = 0; i < 100; i++) {
    int k = line(d, l, sizeof l, 100); if (k < 0) return E_NOTCONN;
    if (!k || sscanf(l, "BIO %d %n", &q, &n) < 1) continue;
    char *x = l + n; int sz = strlen(x) / 2; if (!sz) return E_TIMEOUT;
    memset(out, 0, sizeof *out); out->data = malloc(sz); out->size = sz; out->finger_id = set[0]; out->quality = q;
    for (int j = 0; j < sz; j++) sscanf(x + 2 * j, "%2hhx", &out->data[j]);
    *read = 1; return OK;
  }
  return E_TIMEOUT;
}
int dsdk_free_biometric(UTempl *t, int count) { for (int i = 0; i < count; i++) { free(t[i].data); t[i].data = NULL; } return OK; }
int dsdk_get_identification_mode(void *h, uint32_t id, int *server, char *addr, int len, uint16_t *port) {
  Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN;
  *server = d->identServer; snprintf(addr, len, "%s", d->identAddr); *port = d->identPort; return OK;
}
int dsdk_set_identification_mode(void *h, uint32_t id, const char *addr, uint16_t port) {
  Dev *d = dev(h, id); if (!d) return E_NOTFOUND; if (d->fd < 0) return E_NOTCONN;
  d->identServer = addr != NULL; snprintf(d->identAddr, sizeof d->identAddr, "%s", addr ? addr : ""); d->identPort = addr ? port : 0; return OK;
}

/* Matchers: a template is compared byte by byte; the distance is the number of differing bytes
   (plus the length difference); the matching level set by the driver is the allowed distance in
   percent steps of 5 (level 0: identical only). */
typedef struct { int level, antifake, algo; } Matcher;
typedef struct { uint32_t id, user_id; int32_t size, quality; uint8_t *data; } PalmTempl;
typedef struct { int index, distance; } Candidate;
static int distance(const uint8_t *a, int na, const uint8_t *b, int nb) { int n = na < nb ? na : nb, d = abs(na - nb); for (int i = 0; i < n; i++) d += a[i] != b[i]; return d; }
static int candidates(int level, const PalmTempl *t, const PalmTempl *all, int n, Candidate *out, int max, int *count) {
  *count = 0;
  for (int i = 0; i < n; i++) {
    int d = distance(t->data, t->size, all[i].data, all[i].size), j;
    if (d * 100 > t->size * level * 5) continue;
    for (j = *count; j > 0 && out[j - 1].distance > d; j--) if (j < max) out[j] = out[j - 1];
    if (j < max) { out[j].index = i; out[j].distance = d; if (*count < max) (*count)++; }
  }
  return OK;
}
int pbpvssdk5_init_library(void **h) { *h = calloc(1, sizeof(Matcher)); return *h ? OK : 7; }
int pbpvssdk5_uninit(void **h) { free(*h); *h = NULL; return OK; }
int pbpvssdk5_template_size(void) { return 1024; }
int pbpvssdk5_enroll_palm(void *h, PalmTempl *t) { (void)h; (void)t; return 4; } /* no palm scanner attached */
int pbpvssdk5_set_parameter(void *h, int id, const int *v) {
  Matcher *m = h; if (!m || !v) return 12;
  if (id == 1 << 1) m->level = *v; else if (id == 1 << 5) m->antifake = *v; return OK;
}
int pbpvssdk5_identify_candidates(void *h, const PalmTempl *t, const PalmTempl *all, int n, Candidate *out, int max, int *count) {
  Matcher *m = h; if (!m || !t) return 12; return candidates(m->level, t, all, n, out, max, count);
}
int pvsdk6_init_library(void **h) { *h = calloc(1, sizeof(Matcher)); return *h ? OK : 7; }
int pvsdk6_uninit_library(void *h) { free(h); return OK; }
int pvsdk6_set_matching_level(void *h, int level) { Matcher *m = h; if (!m) return 12; m->level = level; return OK; }
typedef struct { uint8_t *data; int size; } P6Templ;
typedef struct { int index; float score; } P6Cand;
int pvsdk6_get_matching_level(void *h, int *level) { Matcher *m = h; if (!m) return 12; *level = m->level; return OK; }
int pvsdk6_set_extractor_algo(void *h, int algo) { Matcher *m = h; if (!m) return 12; m->algo = algo; return OK; }
int pvsdk6_get_extractor_algo(void *h, int *algo) { Matcher *m = h; if (!m) return 12; *algo = m->algo; return OK; }
/* score: share of equal bytes; a match is within the level's allowed distance, as above */
static float score(const P6Templ *a, const P6Templ *b) { int n = a->size > b->size ? a->size : b->size; return n ? 1.0f - (float)distance(a->data, a->size, b->data, b->size) / n : 0; }
int pvsdk6_compare_templates(void *h, P6Templ a, P6Templ b, int *res) {
  Matcher *m = h; if (!m) return 12; float s = score(&a, &b); res[0] = (1 - s) * 100 <= m->level * 5; memcpy(&res[1], &s, 4); return OK;
}
int pvsdk6_identify_candidates(void *h, const P6Templ *t, const P6Templ *all, int n, P6Cand *out, int max, int *count) {
  Matcher *m = h; if (!m || !t) return 12; *count = 0;
  for (int i = 0; i < n; i++) {
    float s = score(t, &all[i]); int j;
    if ((1 - s) * 100 > m->level * 5) continue;
    for (j = *count; j > 0 && out[j - 1].score < s; j--) if (j < max) out[j] = out[j - 1];
    if (j < max) { out[j].index = i; out[j].score = s; if (*count < max) (*count)++; }
  }
  return OK;
}
int facesdk5_math_identify_candidates(void *h, const PalmTempl *t, const PalmTempl *all, int n, Candidate *out, int max, int *count) {
  Matcher *m = h; if (!m || !t) return 12; return candidates(m->level, t, all, n, out, max, count);
}
int facesdk5_math_get_matching_level(void *h, int *level) { Matcher *m = h; if (!m) return 12; *level = m->level; return OK; }
int facesdk5_math_get_extractor_algo(void *h, int *algo) { Matcher *m = h; if (!m) return 12; *algo = m->algo; return OK; }
int facesdk5_math_init_library(void **h, const char *path, int role) { (void)path; (void)role; *h = calloc(1, sizeof(Matcher)); return *h ? OK : 7; }
int facesdk5_math_uninit_library(void *h) { free(h); return OK; }
int facesdk5_math_set_extractor_algo(void *h, int algo) { Matcher *m = h; if (!m) return 12; m->algo = algo; return OK; }
int facesdk5_math_set_matching_level(void *h, int level) { Matcher *m = h; if (!m) return 12; m->level = level; return OK; }

/* Face calls on a photo (RGB24, rows bytesPerLine apart). A face is a blob of skin-coloured 8x8 cells
   (more than half of a cell's pixels skin-coloured) of at least 4x4 cells; its box is the blob's, at least
   5/4 as tall as wide. Head pose from where the skin lies in the box, quality from the box's pixels, a mask
   from skin missing in the box's lower third; the template is the box's brightness on a 16x16 grid. */
typedef struct { int32_t width, height, bytesPerLine, format; uint8_t *data; } FImage;
typedef struct { int32_t x, y, width, height, landmark_count, landmarks[136]; } FDetection;
typedef struct { float colorless, blurriness, blockiness, illumination; } FQuality;
typedef struct { float pitch, yaw, roll; } FPose;
typedef struct { int32_t present; float score; } FMask;
#define CELL 8
#define PX(im, px, py) ((im)->data + (size_t)(py) * (im)->bytesPerLine + (size_t)(px) * 3)
static int skin(const uint8_t *p) {
  int r = p[0], g = p[1], b = p[2], mx = r > g ? (r > b ? r : b) : (g > b ? g : b), mn = r < g ? (r < b ? r : b) : (g < b ? g : b);
  return r > 95 && g > 40 && b > 20 && mx - mn > 15 && abs(r - g) > 15 && r > g && r > b;
}
static int luma(const uint8_t *p) { return (p[0] * 77 + p[1] * 150 + p[2] * 29) >> 8; }
static int image_ok(const FImage *im) { return im && im->data && im->format == 1 && im->width > 0 && im->height > 0 && im->bytesPerLine >= im->width * 3; }
static int box_ok(const FImage *im, const FDetection *d) {
  return image_ok(im) && d && d->x >= 0 && d->y >= 0 && d->width >= 16 && d->height >= 16 && d->x + d->width <= im->width && d->y + d->height <= im->height;
}
int facesdk5_math_detect_face(void *h, const FImage *im, FDetection *out, int max, int *count) {
  if (!h || !image_ok(im) || !out || max < 0 || !count) return 12;
  int gw = im->width / CELL, gh = im->height / CELL, n = gw * gh; *count = 0;
  uint8_t *cell = calloc(n ? n : 1, 1); int *stack = malloc((n ? n : 1) * sizeof(int));
  for (int i = 0; i < n; i++) {
    int k = 0, cx = i % gw * CELL, cy = i / gw * CELL;
    for (int y = 0; y < CELL; y++) for (int x = 0; x < CELL; x++) k += skin(PX(im, cx + x, cy + y));
    cell[i] = k * 2 > CELL * CELL;
  }
  for (int i = 0; i < n; i++) {
    if (cell[i] != 1) continue;
    int top = 0, cells = 0, x0 = gw, y0 = gh, x1 = -1, y1 = -1; stack[top++] = i; cell[i] = 2;
    while (top) { /* flood fill over the 4 neighbours */
      int c = stack[--top], cx = c % gw, cy = c / gw; cells++;
      x0 = cx < x0 ? cx : x0; x1 = cx > x1 ? cx : x1; y0 = cy < y0 ? cy : y0; y1 = cy > y1 ? cy : y1;
      int nb[4] = { cx > 0 ? c - 1 : -1, cx < gw - 1 ? c + 1 : -1, cy > 0 ? c - gw : -1, cy < gh - 1 ? c + gw : -1 };
      for (int j = 0; j < 4; j++) if (nb[j] >= 0 && cell[nb[j]] == 1) { cell[nb[j]] = 2; stack[top++] = nb[j]; }
    }
    if (cells < 16 || *count >= max) continue;
    FDetection *d = &out[(*count)++]; memset(d, 0, sizeof *d);
    d->x = x0 * CELL; d->y = y0 * CELL; d->width = (x1 - x0 + 1) * CELL; d->height = (y1 - y0 + 1) * CELL;
    if (d->height < d->width * 5 / 4) d->height = d->width * 5 / 4;
    if (d->y + d->height > im->height) d->height = im->height - d->y;
  }
  free(cell); free(stack); return OK;
}
int facesdk5_math_estimate_head_pose(void *h, const FImage *im, const FDetection *d, FPose *pose) {
  if (!h || !box_ok(im, d) || !pose) return 12;
  double n = 0, sx = 0, sy = 0, sxx = 0, syy = 0, sxy = 0;
  for (int y = 0; y < d->height; y++) for (int x = 0; x < d->width; x++)
    if (skin(PX(im, d->x + x, d->y + y))) { n++; sx += x; sy += y; sxx += (double)x * x; syy += (double)y * y; sxy += (double)x * y; }
  if (n == 0) return 12;
  double cx = sx / n, cy = sy / n, mu20 = sxx / n - cx * cx, mu02 = syy / n - cy * cy, mu11 = sxy / n - cx * cy;
  pose->yaw = (float)((cx - d->width / 2.0) / (d->width / 2.0) * 90);   /* skin off the box's middle: head turned */
  pose->pitch = (float)((cy - d->height / 2.0) / (d->height / 2.0) * 90);
  pose->roll = (float)(0.5 * atan2(2 * mu11, mu02 - mu20) * 180 / M_PI); /* the blob's long axis against the vertical */
  return OK;
}
int facesdk5_math_estimate_quality(void *h, const FImage *im, const FDetection *d, FQuality *q) {
  if (!h || !box_ok(im, d) || !q) return 12;
  double n = 0, grey = 0, lum = 0, grad = 0, edge = 0, ne = 0;
  for (int y = 0; y < d->height - 1; y++) for (int x = 0; x < d->width - 1; x++) {
    const uint8_t *p = PX(im, d->x + x, d->y + y); int l = luma(p), gx = abs(luma(PX(im, d->x + x + 1, d->y + y)) - l);
    int mx = p[0] > p[1] ? (p[0] > p[2] ? p[0] : p[2]) : (p[1] > p[2] ? p[1] : p[2]), mn = p[0] < p[1] ? (p[0] < p[2] ? p[0] : p[2]) : (p[1] < p[2] ? p[1] : p[2]);
    n++; lum += l; grey += mx - mn < 16; grad += gx + abs(luma(PX(im, d->x + x, d->y + y + 1)) - l);
    if ((d->x + x) % 8 == 7) { edge += gx; ne++; }
  }
  double g = grad / n, b = ne ? (edge / ne) / (grad / n / 2 + 1e-6) - 1 : 0;
  q->illumination = (float)(lum / n / 255); q->colorless = (float)(grey / n);
  q->blurriness = (float)(g / (g + 2));   /* sharpness: 0 flat or smeared, towards 1 sharp */
  q->blockiness = (float)(b < 0 ? 0 : b > 1 ? 1 : b);
  return OK;
}
int facesdk5_math_estimate_mask_present(void *h, const FImage *im, const FDetection *d, FMask *m) {
  if (!h || !box_ok(im, d) || !m) return 12;
  int low = d->height * 2 / 3; double up = 0, down = 0;
  for (int y = 0; y < d->height; y++) for (int x = 0; x < d->width; x++) if (skin(PX(im, d->x + x, d->y + y))) { if (y < low) up++; else down++; }
  up /= (double)low * d->width; down /= (double)(d->height - low) * d->width;
  double s = up > 0 ? 1 - down / up : 1; m->score = (float)(s < 0 ? 0 : s); m->present = m->score > 0.5f;
  return OK;
}
int facesdk5_math_extract_template(void *h, const FImage *im, const FDetection *d, PalmTempl *t) {
  Matcher *mt = h; if (!mt || !box_ok(im, d) || !t) return 12;
  enum { G = 16 }; int cell[G * G], lo = 255, hi = 0;
  for (int i = 0; i < G * G; i++) {
    int x0 = d->x + i % G * d->width / G, x1 = d->x + (i % G + 1) * d->width / G, y0 = d->y + i / G * d->height / G, y1 = d->y + (i / G + 1) * d->height / G, s = 0;
    for (int y = y0; y < y1; y++) for (int x = x0; x < x1; x++) s += luma(PX(im, x, y));
    cell[i] = s / ((x1 - x0) * (y1 - y0)); if (cell[i] < lo) lo = cell[i]; if (cell[i] > hi) hi = cell[i];
  }
  memset(t, 0, sizeof *t); t->size = 1 + G * G; t->data = malloc(t->size); t->quality = (hi - lo) * 100 / 255;
  t->data[0] = (uint8_t)mt->algo; /* the extractor algorithm the driver set */
  for (int i = 0; i < G * G; i++) t->data[1 + i] = (uint8_t)(hi > lo ? (cell[i] - lo) * 15 / (hi - lo) : 0);
  return OK;
}
int facesdk5_math_free_template(PalmTempl *t) { if (!t) return 12; free(t->data); t->data = NULL; t->size = 0; return OK; }
