/* Stands in for the RealScan fingerprint scanner's native SDK (the RS_* functions 031_RSNet reaches through RealScanNative).
   One scanner, attached when REALSCAN_SENSOR is set: the file it names (binary PGM, P5, 8-bit grey) is what lies on
   the sensor. A capture waits up to its timeout for a print there (contrast at least 64 >> sensitivity), then cuts it
   into one strip per finger of the slap type, left to right. RealScan.csproj builds libRealScan.so (cc) and ships it
   beside the programs. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { int x, y; } RSPoint;
typedef struct { int fingerType; RSPoint fingerPosition[4]; int imageQuality; int rotation; } RSSlapInfo;

enum { OK = 0, SDK_UNINITIALIZED = -10, INVALID_PARAM = -13, INVALID_DEV_INDEX = -101, INVALID_HANDLE = -102,
       INVALID_CAPTURE_MODE = -200, CAPTURE_DISABLED = -201, CAPTURE_TIMEOUT = -202 };

static int sdk, attached, opened, mode, sensitivity;

int RS_InitSDK(int *count) { sdk = 1; *count = attached = getenv("REALSCAN_SENSOR") != NULL; return OK; }

int RS_InitDevice(int index, int *handle)
{
    if (!sdk) return SDK_UNINITIALIZED;
    if (index < 0 || index >= attached) return INVALID_DEV_INDEX;
    opened = 1; mode = 0; *handle = index; return OK;
}

static int valid(int h) { return h == 0 && opened; }
int RS_ExitDevice(int h) { if (!valid(h)) return INVALID_HANDLE; opened = 0; return OK; }
int RS_ExitAllDevices(void) { opened = 0; return OK; }
int RS_SetAutomaticCalibrate(int h, int automatic) { return valid(h) ? OK : INVALID_HANDLE; }
int RS_Calibrate(int h) { return valid(h) ? OK : INVALID_HANDLE; }

int RS_SetCaptureMode(int h, int captureMode, int sensitivityMode, int withModeLed)
{
    if (!valid(h)) return INVALID_HANDLE;
    if (captureMode < 1 || (captureMode > 7 && captureMode != 18 && captureMode != 19) || sensitivityMode < 0 || sensitivityMode > 4)
        return INVALID_CAPTURE_MODE;
    mode = captureMode; sensitivity = sensitivityMode; return OK;
}

/* The print on the sensor, or NULL while there is none. */
static unsigned char *sense(int *w, int *h)
{
    FILE *f = fopen(getenv("REALSCAN_SENSOR"), "rb");
    int max = 0, lo = 255, hi = 0;
    unsigned char *img = NULL;
    if (!f) return NULL;
    if (fscanf(f, "P5 %d %d %d", w, h, &max) == 3 && max < 256 && *w > 0 && *h > 0 && fgetc(f) != EOF
        && (img = malloc((size_t)*w * *h)) && fread(img, 1, (size_t)*w * *h, f) == (size_t)*w * *h)
        for (int i = 0; i < *w * *h; i++) { if (img[i] < lo) lo = img[i]; if (img[i] > hi) hi = img[i]; }
    fclose(f);
    if (hi - lo >= (64 >> sensitivity)) return img;
    free(img);
    return NULL;
}

int RS_TakeImageDataSegment(int h, int timeout, unsigned char **image, int *width, int *height, int *captureResult,
    int slapType, int *numFingers, RSSlapInfo *info, unsigned char **segment, int *segWidth, int *segHeight)
{
    /* Fingers of each slap type (1 left four, 2 right four, 3 four, 4 two thumbs, 5 two, 6..10 one), left to right. */
    static const int fingers[11][4] = { {0}, {10, 9, 8, 7}, {2, 3, 4, 5}, {0}, {6, 1}, {0}, {0}, {0}, {0}, {0}, {0} };
    int n = slapType >= 1 && slapType <= 3 ? 4 : slapType == 4 || slapType == 5 ? 2 : slapType >= 6 && slapType <= 10 ? 1 : 0;
    unsigned char *img;
    if (!valid(h)) return INVALID_HANDLE;
    if (!mode) return CAPTURE_DISABLED;
    if (!n) return INVALID_PARAM;
    *captureResult = OK;
    for (int waited = 0; !(img = sense(width, height)); waited += 100)
    {
        if (waited >= timeout) { *captureResult = CAPTURE_TIMEOUT; return OK; }
        usleep(100000);
    }
    *image = img; *numFingers = n;
    for (int i = 0, sw = *width / n; i < n; i++)
    {
        int lo = 255, hi = 0;
        unsigned char *s = segment[i] = malloc((size_t)sw * *height);
        for (int y = 0; y < *height; y++) memcpy(s + y * sw, img + y * *width + i * sw, sw);
        for (int k = 0; k < sw * *height; k++) { if (s[k] < lo) lo = s[k]; if (s[k] > hi) hi = s[k]; }
        segWidth[i] = sw; segHeight[i] = *height;
        RSSlapInfo r = { fingers[slapType][i], { {i * sw, 0}, {(i + 1) * sw, 0}, {(i + 1) * sw, *height}, {i * sw, *height} }, (hi - lo) * 100 / 255, 0 };
        info[i] = r;
    }
    return OK;
}

void RS_FreeImageData(void *data) { free(data); }
