/* Stands in for the Windows host's window system (user32.dll) as the settings plug-ins and the host UI call it,
   on the X server the program shows its windows on: a window handle is the X window of a Mono control
   (Control.Handle). Talks to $DISPLAY through its own libxcb connection.
     GetWindowRect       the window's rectangle on the screen
     SetWindowLong       keeps each value per window and index, answering the one it replaces; GWL_HWNDPARENT also
                         moves the window into the one given (at 0,0), and 0 moves it back to where it first was
     GetWindow GW_CHILD  the topmost window inside the given one
   Mono has no user32 of its own (none in /etc/mono/config): it probes user32.dll, libuser32.so, ... beside the
   assembly and in the system, and when none is there takes libMonoSupportW.so, which has only SendMessageA,
   GetWindowLongA, SetWindowPos and FindWindowExW. user32.csproj builds this file (cc) on that library, so those
   stay reachable through it, and ships it beside the programs that reference it, where Mono finds it first. */
#include <stdint.h>
#include <stdlib.h>

typedef struct xcb_connection_t xcb_connection_t;
typedef struct { unsigned int sequence; } cookie;
typedef struct { uint8_t type, depth; uint16_t seq; uint32_t length, root; int16_t x, y; uint16_t width, height; } geometry;
typedef struct { uint8_t type, same_screen; uint16_t seq; uint32_t length, child; int16_t x, y; } translation;
typedef struct { uint8_t type, pad; uint16_t seq; uint32_t length, root, parent; uint16_t count; uint8_t pad1[14]; } tree;
xcb_connection_t *xcb_connect(const char *display, int *screen);
cookie xcb_get_geometry(xcb_connection_t *c, uint32_t window);
geometry *xcb_get_geometry_reply(xcb_connection_t *c, cookie k, void **error);
cookie xcb_translate_coordinates(xcb_connection_t *c, uint32_t from, uint32_t to, int16_t x, int16_t y);
translation *xcb_translate_coordinates_reply(xcb_connection_t *c, cookie k, void **error);
cookie xcb_query_tree(xcb_connection_t *c, uint32_t window);
tree *xcb_query_tree_reply(xcb_connection_t *c, cookie k, void **error);
uint32_t *xcb_query_tree_children(const tree *t);
cookie xcb_reparent_window(xcb_connection_t *c, uint32_t window, uint32_t parent, int16_t x, int16_t y);
int xcb_flush(xcb_connection_t *c);

#define GWL_HWNDPARENT (-8)
#define GW_CHILD 5

static xcb_connection_t *x;
static struct { uint32_t window; int index; int32_t value; uint32_t home; } kept[256];
static int count;

static xcb_connection_t *display(void) { return x ? x : (x = xcb_connect(NULL, NULL)); }

static tree *query_tree(uint32_t window) { return xcb_query_tree_reply(display(), xcb_query_tree(display(), window), NULL); }

int GetWindowRect(uintptr_t hwnd, int32_t *rect)
{
    geometry *g = xcb_get_geometry_reply(display(), xcb_get_geometry(display(), hwnd), NULL);
    translation *t = g ? xcb_translate_coordinates_reply(display(), xcb_translate_coordinates(display(), hwnd, g->root, 0, 0), NULL) : NULL;
    int ok = t != NULL;
    if (ok)
    {
        rect[0] = t->x;
        rect[1] = t->y;
        rect[2] = t->x + g->width;
        rect[3] = t->y + g->height;
    }
    free(g);
    free(t);
    return ok;
}

int32_t SetWindowLong(uintptr_t hwnd, int index, int32_t value)
{
    int k = 0;
    while (k < count && (kept[k].window != hwnd || kept[k].index != index)) k++;
    if (k == count)
    {
        if (count < 256) count++; else k = 255;
        kept[k].window = hwnd, kept[k].index = index, kept[k].value = 0, kept[k].home = 0;
    }
    int32_t old = kept[k].value;
    kept[k].value = value;
    if (index == GWL_HWNDPARENT)
    {
        if (!kept[k].home)
        {
            tree *t = query_tree(hwnd);
            kept[k].home = t ? t->parent : 0;
            free(t);
        }
        xcb_reparent_window(display(), hwnd, value ? (uint32_t)value : kept[k].home, 0, 0);
        xcb_flush(display());
    }
    return old;
}

uintptr_t GetWindow(uintptr_t hwnd, unsigned int cmd)
{
    tree *t = cmd == GW_CHILD ? query_tree(hwnd) : NULL;
    uintptr_t child = t && t->count ? xcb_query_tree_children(t)[t->count - 1] : 0;
    free(t);
    return child;
}
