/*
 * Stand-in for the Windows system libraries (User32, Gdi32, Kernel32, Advapi32, Shell32,
 * Wtsapi32, cfgmgr32, HHCtrl.ocx) that the program calls through the P/Invoke declarations
 * of Matrox.PowerDesk.Win32Wrapper, when it runs under Mono on Linux. Built as libpdwin32.so
 * and linked under each library name Mono probes for, so all names share one state.
 *
 * It answers with one small model of the machine:
 * - one board of the G550 family with two outputs, \\.\DISPLAY1 (primary, at 0,0) and
 *   \\.\DISPLAY2 (at 1024,0), both at 1024x768, 32 bpp, 60 Hz; a list of modes; settings
 *   that ChangeDisplaySettingsEx changes, stores (registry) or tests; the driver's merged
 *   display setup shows both outputs on \\.\DISPLAY1, its modes twice as wide;
 * - the windows of the X display that Mono shows the program on (Mono's window handles are X
 *   window ids): the foreground window is the top-level window holding the keyboard focus,
 *   window calls read and move the X windows, styles and show states are kept in a table;
 * - hotkeys as key grabs on the X root window, each press posted to the registering window as
 *   WM_HOTKEY; session notifications, window messages, device nodes and GDI objects kept in
 *   tables;
 * - files created for real with open(2), processes started with posix_spawn; an exit of
 *   Windows is recorded, the machine is not reset;
 * - BitBlt copies pixels between Mono's Graphics device contexts, and DrawText draws, through
 *   cairo; the shell's icons are a plain page made with libgdiplus.
 * Strings are char (UTF-8): the declarations use CharSet.Auto, which Mono marshals as ANSI
 * outside Windows.
 */
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <spawn.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <time.h>
#include <unistd.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>

#include "pdwin32.h"

#define EXPORT __attribute__((visibility("default")))

extern char **environ;

pthread_mutex_t pd_lock = PTHREAD_MUTEX_INITIALIZER;

/* ------------------------------------------------------------------------------------------
 * Last error
 * ---------------------------------------------------------------------------------------- */

static __thread int sLastError;

void pd_set_last_error(int error)
{
    sLastError = error;
    errno = error;
}

EXPORT int GetLastError(void)
{
    return sLastError;
}

/* ------------------------------------------------------------------------------------------
 * The X display
 * ---------------------------------------------------------------------------------------- */

/* Under Mono the program's windows are X windows; their handles are X window ids. Xlib 1.8
   and later locks each connection itself, so the stand-in's threads share this one. */
Display *pd_x_display(void)
{
    static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
    static Display *display;
    pthread_mutex_lock(&lock);
    if (display == NULL)
        display = XOpenDisplay(NULL);
    pthread_mutex_unlock(&lock);
    return display;
}

/* ------------------------------------------------------------------------------------------
 * Displays
 * ---------------------------------------------------------------------------------------- */

pd_display pd_displays[PD_DISPLAY_COUNT] =
{
    { "\\\\.\\DISPLAY1", PD_VIDEO_KEY "\\0000", {    0, 0, 1024, 768, 32, 60 }, {    0, 0, 1024, 768, 32, 60 }, 1, { 0 } },
    { "\\\\.\\DISPLAY2", PD_VIDEO_KEY "\\0001", { 1024, 0, 1024, 768, 32, 60 }, { 1024, 0, 1024, 768, 32, 60 }, 1, { 1 } },
};
int pd_primary = 0;
int pd_registry_primary = 0;

int pd_display_index(const char *name)
{
    if (name == NULL)
        return -1;
    for (int i = 0; i < PD_DISPLAY_COUNT; i++)
        if (strcasecmp(name, pd_displays[i].name) == 0)
            return i;
    return -1;
}

/* Modes of an output. The monitor takes up to 1280x1024; 1600x1200 is listed only in the
   raw list (EDS_RAWMODE). */
static const int sSizes[][2] = { { 640, 480 }, { 800, 600 }, { 1024, 768 }, { 1280, 1024 }, { 1600, 1200 } };
static const int sDepths[] = { 8, 16, 32 };
static const int sFrequencies[] = { 60, 75, 85 };
#define SIZE_COUNT     (int)(sizeof(sSizes) / sizeof(sSizes[0]))
#define MONITOR_SIZES  4
#define DEPTH_COUNT    (int)(sizeof(sDepths) / sizeof(sDepths[0]))
#define FREQ_COUNT     (int)(sizeof(sFrequencies) / sizeof(sFrequencies[0]))
#define EDS_RAWMODE    0x00000002

static int mode_count(int raw)
{
    return (raw ? SIZE_COUNT : MONITOR_SIZES) * DEPTH_COUNT * FREQ_COUNT;
}

/* Outputs side by side on a display: its modes are as many output modes wide. */
static int display_span(int display)
{
    return pd_displays[display].outputCount > 1 ? pd_displays[display].outputCount : 1;
}

/* Mode n of a display, ordered by depth, then size, then frequency: as many output modes
   wide as the outputs it spans, its width and height swapped while it is pivoted a quarter. */
static void mode_at(int n, int raw, int display, pd_settings *mode)
{
    int sizes = raw ? SIZE_COUNT : MONITOR_SIZES;
    int pivoted = pd_displays[display].pivoted;
    mode->frequency = sFrequencies[n % FREQ_COUNT];
    n /= FREQ_COUNT;
    mode->width = sSizes[n % sizes][pivoted] * (pivoted ? 1 : display_span(display));
    mode->height = sSizes[n % sizes][!pivoted] * (pivoted ? display_span(display) : 1);
    mode->bpp = sDepths[n / sizes];
    mode->x = mode->y = 0;
}

static int mode_valid(const pd_settings *s, int display)
{
    pd_settings mode;
    for (int n = 0; n < mode_count(0); n++)
    {
        mode_at(n, 0, display, &mode);
        if (mode.width == s->width && mode.height == s->height &&
            mode.bpp == s->bpp && mode.frequency == s->frequency)
            return 1;
    }
    return 0;
}

/* Keeps the primary at (0,0), as the desktop requires. */
static void normalize_positions(pd_display *displays, int primary, int registry)
{
    pd_settings *p = registry ? &displays[primary].registry : &displays[primary].current;
    int dx = p->x, dy = p->y;
    for (int i = 0; i < PD_DISPLAY_COUNT; i++)
    {
        pd_settings *s = registry ? &displays[i].registry : &displays[i].current;
        s->x -= dx;
        s->y -= dy;
    }
}

/* Applies the stored settings to every output. */
static void apply_registry(void)
{
    for (int i = 0; i < PD_DISPLAY_COUNT; i++)
        pd_displays[i].current = pd_displays[i].registry;
    if (PD_ATTACHED(pd_displays[pd_registry_primary].current))
        pd_primary = pd_registry_primary;
    else
        pd_registry_primary = pd_primary;
    normalize_positions(pd_displays, pd_primary, 0);
}

typedef struct POINTL
{
    int32_t x;
    int32_t y;
} POINTL;

typedef struct RECT
{
    int32_t left, top, right, bottom;
} RECT;

/* DEVMODE as the wrapper marshals it (ANSI, 156 bytes) */
typedef struct DEVMODEA
{
    char    dmDeviceName[32];
    int16_t dmSpecVersion;
    int16_t dmDriverVersion;
    int16_t dmSize;
    int16_t dmDriverExtra;
    int32_t dmFields;
    POINTL  dmPosition;       /* union with the printer orientation and paper */
    int16_t dmScale;
    int16_t dmCopies;
    int16_t dmDefaultSource;
    int16_t dmPrintQuality;
    int16_t dmColor;
    int16_t dmDuplex;
    int16_t dmYResolution;
    int16_t dmTTOption;
    int16_t dmCollate;
    char    dmFormName[32];
    int16_t dmLogPixels;
    int32_t dmBitsPerPel;
    int32_t dmPelsWidth;
    int32_t dmPelsHeight;
    int32_t dmDisplayFlags;
    int32_t dmDisplayFrequency;
    int32_t dmICMMethod;
    int32_t dmICMIntent;
    int32_t dmMediaType;
    int32_t dmDitherType;
    int32_t dmReserved1;
    int32_t dmReserved2;
    int32_t dmPanningWidth;
    int32_t dmPanningHeight;
} DEVMODEA;
_Static_assert(sizeof(DEVMODEA) == 156, "DEVMODE layout");

#define DM_POSITION         0x00000020
#define DM_BITSPERPEL       0x00040000
#define DM_PELSWIDTH        0x00080000
#define DM_PELSHEIGHT       0x00100000
#define DM_DISPLAYFLAGS     0x00200000
#define DM_DISPLAYFREQUENCY 0x00400000

/* DISPLAY_DEVICE as the wrapper marshals it (ANSI, 424 bytes) */
typedef struct DISPLAY_DEVICEA
{
    int32_t cb;
    char    DeviceName[32];
    char    DeviceString[128];
    int32_t StateFlags;
    char    DeviceID[128];
    char    DeviceKey[128];
} DISPLAY_DEVICEA;
_Static_assert(sizeof(DISPLAY_DEVICEA) == 424, "DISPLAY_DEVICE layout");

#define DISPLAY_DEVICE_ATTACHED_TO_DESKTOP 0x00000001
#define DISPLAY_DEVICE_ACTIVE              0x00000002
#define DISPLAY_DEVICE_PRIMARY_DEVICE      0x00000004

#define ENUM_CURRENT_SETTINGS  (-1)
#define ENUM_REGISTRY_SETTINGS (-2)

#define CDS_UPDATEREGISTRY 0x00000001
#define CDS_TEST           0x00000002
#define CDS_SET_PRIMARY    0x00000010
#define CDS_NORESET        0x10000000
#define CDS_RESET          0x40000000

#define DISP_CHANGE_SUCCESSFUL 0
#define DISP_CHANGE_FAILED     (-1)
#define DISP_CHANGE_BADMODE    (-2)
#define DISP_CHANGE_BADPARAM   (-5)

static void copy_string(char *dest, size_t size, const char *src)
{
    snprintf(dest, size, "%s", src);
}

EXPORT BOOL EnumDisplayDevices(const char *lpDevice, int iDevNum, DISPLAY_DEVICEA *dd, int dwFlags)
{
    (void)dwFlags;
    if (dd == NULL || dd->cb < (int)sizeof(DISPLAY_DEVICEA))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }

    BOOL found = FALSE;
    pthread_mutex_lock(&pd_lock);
    if (lpDevice == NULL || lpDevice[0] == 0)
    {
        /* The outputs of the board */
        if (iDevNum >= 0 && iDevNum < PD_DISPLAY_COUNT)
        {
            pd_display *d = &pd_displays[iDevNum];
            copy_string(dd->DeviceName, sizeof(dd->DeviceName), d->name);
            copy_string(dd->DeviceString, sizeof(dd->DeviceString), PD_BOARD_NAME);
            copy_string(dd->DeviceID, sizeof(dd->DeviceID), PD_BOARD_PNP_ID);
            copy_string(dd->DeviceKey, sizeof(dd->DeviceKey), d->key);
            dd->StateFlags = 0;
            if (PD_ATTACHED(d->current))
                dd->StateFlags |= DISPLAY_DEVICE_ATTACHED_TO_DESKTOP;
            if (iDevNum == pd_primary)
                dd->StateFlags |= DISPLAY_DEVICE_PRIMARY_DEVICE;
            found = TRUE;
        }
    }
    else
    {
        /* The monitor on an output */
        int i = pd_display_index(lpDevice);
        if (i >= 0 && iDevNum == 0)
        {
            pd_display *d = &pd_displays[i];
            snprintf(dd->DeviceName, sizeof(dd->DeviceName), "%s\\Monitor0", d->name);
            copy_string(dd->DeviceString, sizeof(dd->DeviceString), "Plug and Play Monitor");
            snprintf(dd->DeviceID, sizeof(dd->DeviceID),
                "MONITOR\\MTX0550\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\%04d", i);
            snprintf(dd->DeviceKey, sizeof(dd->DeviceKey),
                "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Class\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\%04d", i);
            dd->StateFlags = PD_ATTACHED(d->current)
                ? DISPLAY_DEVICE_ATTACHED_TO_DESKTOP | DISPLAY_DEVICE_ACTIVE : 0;
            found = TRUE;
        }
    }
    pthread_mutex_unlock(&pd_lock);
    if (!found)
        pd_set_last_error(ERROR_INVALID_PARAMETER);
    return found;
}

static void fill_devmode(DEVMODEA *dm, const pd_settings *s, int position)
{
    memset(dm, 0, sizeof(*dm));
    copy_string(dm->dmDeviceName, sizeof(dm->dmDeviceName), PD_BOARD_NAME);
    dm->dmSpecVersion = 0x0401;
    dm->dmDriverVersion = 0x0401;
    dm->dmSize = sizeof(DEVMODEA);
    dm->dmFields = DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFLAGS | DM_DISPLAYFREQUENCY;
    if (position)
    {
        dm->dmFields |= DM_POSITION;
        dm->dmPosition.x = s->x;
        dm->dmPosition.y = s->y;
    }
    dm->dmBitsPerPel = s->bpp;
    dm->dmPelsWidth = s->width;
    dm->dmPelsHeight = s->height;
    dm->dmDisplayFrequency = s->frequency;
}

EXPORT BOOL EnumDisplaySettingsEx(const char *lpszDeviceName, int iModeNum, DEVMODEA *dm, int dwFlags)
{
    if (dm == NULL || dm->dmSize < (int)offsetof(DEVMODEA, dmICMMethod))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }

    BOOL found = FALSE;
    pthread_mutex_lock(&pd_lock);
    int i = lpszDeviceName == NULL ? pd_primary : pd_display_index(lpszDeviceName);
    if (i >= 0)
    {
        pd_display *d = &pd_displays[i];
        if (iModeNum == ENUM_CURRENT_SETTINGS)
        {
            /* A detached output has no current mode */
            if (PD_ATTACHED(d->current))
            {
                fill_devmode(dm, &d->current, 1);
                found = TRUE;
            }
        }
        else if (iModeNum == ENUM_REGISTRY_SETTINGS)
        {
            fill_devmode(dm, &d->registry, 1);
            found = TRUE;
        }
        else if (iModeNum >= 0 && iModeNum < mode_count(dwFlags & EDS_RAWMODE))
        {
            pd_settings mode;
            mode_at(iModeNum, dwFlags & EDS_RAWMODE, i, &mode);
            fill_devmode(dm, &mode, 0);
            found = TRUE;
        }
    }
    pthread_mutex_unlock(&pd_lock);
    if (!found)
        pd_set_last_error(ERROR_INVALID_PARAMETER);
    return found;
}

EXPORT BOOL EnumDisplaySettings(const char *lpszDeviceName, int iModeNum, DEVMODEA *dm)
{
    return EnumDisplaySettingsEx(lpszDeviceName, iModeNum, dm, 0);
}

EXPORT int ChangeDisplaySettingsEx(const char *lpszDeviceName, DEVMODEA *dm, void *hwnd, int dwflags, int32_t lParam)
{
    (void)hwnd;
    (void)lParam;
    int result = DISP_CHANGE_SUCCESSFUL;

    pthread_mutex_lock(&pd_lock);
    if (dm == NULL)
    {
        /* No mode: return to the settings stored in the registry */
        apply_registry();
        pthread_mutex_unlock(&pd_lock);
        return DISP_CHANGE_SUCCESSFUL;
    }

    int i = lpszDeviceName == NULL ? pd_primary : pd_display_index(lpszDeviceName);
    if (i < 0 || dm->dmSize < (int)offsetof(DEVMODEA, dmICMMethod))
    {
        pthread_mutex_unlock(&pd_lock);
        return DISP_CHANGE_BADPARAM;
    }

    /* The members not named in dmFields keep their value: the stored one for a change of
       the registry, the one in use otherwise. */
    pd_display *d = &pd_displays[i];
    int toRegistry = (dwflags & CDS_UPDATEREGISTRY) != 0;
    pd_settings s = (toRegistry || !PD_ATTACHED(d->current)) ? d->registry : d->current;
    if (dm->dmFields & DM_PELSWIDTH)
        s.width = dm->dmPelsWidth;
    if (dm->dmFields & DM_PELSHEIGHT)
        s.height = dm->dmPelsHeight;
    if (dm->dmFields & DM_BITSPERPEL)
        s.bpp = dm->dmBitsPerPel;
    if (dm->dmFields & DM_DISPLAYFREQUENCY)
        s.frequency = dm->dmDisplayFrequency;
    if (dm->dmFields & DM_POSITION)
    {
        s.x = dm->dmPosition.x;
        s.y = dm->dmPosition.y;
    }

    int setPrimary = (dwflags & CDS_SET_PRIMARY) != 0;
    if (s.width == 0 && s.height == 0)
    {
        /* Detaching: the primary can't be detached, another must be made primary first */
        if (setPrimary || i == (toRegistry ? pd_registry_primary : pd_primary))
            result = DISP_CHANGE_FAILED;
    }
    else if (pd_displays[i].outputCount == 0)
    {
        /* A display that shows no output (the second one of a merged or single display setup)
           can't be attached */
        result = DISP_CHANGE_FAILED;
    }
    else if (!mode_valid(&s, i))
    {
        result = DISP_CHANGE_BADMODE;
    }

    if (result == DISP_CHANGE_SUCCESSFUL && !(dwflags & CDS_TEST))
    {
        if (toRegistry)
        {
            d->registry = s;
            if (setPrimary)
            {
                pd_registry_primary = i;
                normalize_positions(pd_displays, i, 1);
            }
            if (!(dwflags & CDS_NORESET))
                apply_registry();
        }
        else
        {
            d->current = s;
            if (setPrimary)
                pd_primary = i;
            if (!PD_ATTACHED(pd_displays[pd_primary].current))
                pd_primary = i;
            normalize_positions(pd_displays, pd_primary, 0);
        }
    }
    pthread_mutex_unlock(&pd_lock);
    return result;
}

/* ------------------------------------------------------------------------------------------
 * Desktop, monitors and system metrics
 * ---------------------------------------------------------------------------------------- */

/* Bounding rectangle of the attached outputs. Call under pd_lock. */
static RECT virtual_screen(void)
{
    RECT r = { 0, 0, 0, 0 };
    int first = 1;
    for (int i = 0; i < PD_DISPLAY_COUNT; i++)
    {
        pd_settings *s = &pd_displays[i].current;
        if (!PD_ATTACHED(*s))
            continue;
        if (first || s->x < r.left)
            r.left = s->x;
        if (first || s->y < r.top)
            r.top = s->y;
        if (first || s->x + s->width > r.right)
            r.right = s->x + s->width;
        if (first || s->y + s->height > r.bottom)
            r.bottom = s->y + s->height;
        first = 0;
    }
    return r;
}

static RECT display_rect(int i)
{
    pd_settings *s = &pd_displays[i].current;
    RECT r = { s->x, s->y, s->x + s->width, s->y + s->height };
    return r;
}

#define MONITOR_BASE 0x10001
#define MONITOR_DEFAULTTONULL    0
#define MONITOR_DEFAULTTOPRIMARY 1
#define MONITOR_DEFAULTTONEAREST 2
#define MONITORINFOF_PRIMARY     1

typedef struct MONITORINFOEXA
{
    int32_t cbSize;
    RECT    rcMonitor;
    RECT    rcWork;
    int32_t dwFlags;
    char    szDevice[32];
} MONITORINFOEXA;

/* Index of the monitor for a rectangle, -1 for none. Call under pd_lock. */
static int monitor_from_rect(const RECT *lprc, int dwFlags)
{
    int best = -1;
    long bestArea = 0, bestDistance = -1;
    int nearest = -1;
    for (int i = 0; i < PD_DISPLAY_COUNT; i++)
    {
        if (!PD_ATTACHED(pd_displays[i].current))
            continue;
        RECT m = display_rect(i);
        long w = (long)(lprc->right < m.right ? lprc->right : m.right) - (lprc->left > m.left ? lprc->left : m.left);
        long h = (long)(lprc->bottom < m.bottom ? lprc->bottom : m.bottom) - (lprc->top > m.top ? lprc->top : m.top);
        if (w > 0 && h > 0 && w * h > bestArea)
        {
            bestArea = w * h;
            best = i;
        }
        long dx = lprc->right <= m.left ? m.left - lprc->right : (lprc->left >= m.right ? lprc->left - m.right : 0);
        long dy = lprc->bottom <= m.top ? m.top - lprc->bottom : (lprc->top >= m.bottom ? lprc->top - m.bottom : 0);
        if (bestDistance < 0 || dx + dy < bestDistance)
        {
            bestDistance = dx + dy;
            nearest = i;
        }
    }
    if (best < 0 && dwFlags == MONITOR_DEFAULTTOPRIMARY)
        best = pd_primary;
    if (best < 0 && dwFlags == MONITOR_DEFAULTTONEAREST)
        best = nearest;
    return best;
}

EXPORT void *MonitorFromRect(const RECT *lprc, int dwFlags)
{
    if (lprc == NULL)
        return NULL;
    pthread_mutex_lock(&pd_lock);
    int best = monitor_from_rect(lprc, dwFlags);
    pthread_mutex_unlock(&pd_lock);
    return best < 0 ? NULL : (void *)(intptr_t)(MONITOR_BASE + best);
}

EXPORT BOOL GetMonitorInfo(void *hMonitor, MONITORINFOEXA *lpmi)
{
    int i = (int)((intptr_t)hMonitor - MONITOR_BASE);
    if (lpmi == NULL || lpmi->cbSize < (int)offsetof(MONITORINFOEXA, szDevice) || i < 0 || i >= PD_DISPLAY_COUNT)
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    BOOL ok = FALSE;
    pthread_mutex_lock(&pd_lock);
    if (PD_ATTACHED(pd_displays[i].current))
    {
        /* No taskbar on this desktop: the work area is the whole monitor */
        lpmi->rcMonitor = display_rect(i);
        lpmi->rcWork = lpmi->rcMonitor;
        lpmi->dwFlags = i == pd_primary ? MONITORINFOF_PRIMARY : 0;
        if (lpmi->cbSize >= (int)sizeof(MONITORINFOEXA))
            copy_string(lpmi->szDevice, sizeof(lpmi->szDevice), pd_displays[i].name);
        ok = TRUE;
    }
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_PARAMETER);
    return ok;
}

static int sShutdownRequested;

EXPORT int GetSystemMetrics(int index)
{
    int value = 0;
    pthread_mutex_lock(&pd_lock);
    RECT v = virtual_screen();
    pd_settings *p = &pd_displays[pd_primary].current;
    switch (index)
    {
    case 0:  value = p->width; break;                    /* CXSCREEN */
    case 1:  value = p->height; break;                   /* CYSCREEN */
    case 2:  case 3: case 20: case 21: value = 17; break; /* scroll bars */
    case 4:  value = 19; break;                          /* CYCAPTION */
    case 5:  case 6: value = 1; break;                   /* borders */
    case 7:  case 8: value = 3; break;                   /* dialog frames */
    case 9:  case 10: value = 17; break;                 /* thumbs */
    case 11: case 12: case 13: case 14: value = 32; break; /* icons, cursors */
    case 15: value = 19; break;                          /* CYMENU */
    case 16: value = p->width; break;                    /* CXFULLSCREEN */
    case 17: value = p->height - 19; break;              /* CYFULLSCREEN */
    case 19: value = 1; break;                           /* MOUSEPRESENT */
    case 28: value = 112; break;                         /* CXMIN */
    case 29: value = 27; break;                          /* CYMIN */
    case 30: case 31: value = 18; break;                 /* caption buttons */
    case 32: case 33: value = 4; break;                  /* sizing frames */
    case 34: value = 112; break;                         /* CXMINTRACK */
    case 35: value = 27; break;                          /* CYMINTRACK */
    case 36: case 37: case 68: case 69: value = 4; break; /* double click, drag */
    case 38: case 39: value = 75; break;                 /* icon spacing */
    case 43: value = 3; break;                           /* CMOUSEBUTTONS */
    case 45: case 46: value = 2; break;                  /* edges */
    case 49: case 50: value = 16; break;                 /* small icons */
    case 51: value = 15; break;                          /* CYSMCAPTION */
    case 59: value = v.right - v.left + 12; break;       /* CXMAXTRACK */
    case 60: value = v.bottom - v.top + 12; break;       /* CYMAXTRACK */
    case 61: value = p->width + 8; break;                /* CXMAXIMIZED */
    case 62: value = p->height + 8; break;               /* CYMAXIMIZED */
    case 75: value = 1; break;                           /* MOUSEWHEELPRESENT */
    case 76: value = v.left; break;                      /* XVIRTUALSCREEN */
    case 77: value = v.top; break;                       /* YVIRTUALSCREEN */
    case 78: value = v.right - v.left; break;            /* CXVIRTUALSCREEN */
    case 79: value = v.bottom - v.top; break;            /* CYVIRTUALSCREEN */
    case 80:                                             /* CMONITORS */
    case 81:                                             /* SAMEDISPLAYFORMAT */
        {
            int count = 0, same = 1;
            for (int i = 0; i < PD_DISPLAY_COUNT; i++)
            {
                if (!PD_ATTACHED(pd_displays[i].current))
                    continue;
                count++;
                if (pd_displays[i].current.bpp != p->bpp)
                    same = 0;
            }
            value = index == 80 ? count : same;
        }
        break;
    case 83: case 84: value = 1; break;                  /* focus border */
    case 0x2000: value = sShutdownRequested ? 1 : 0; break; /* SHUTTINGDOWN */
    default: value = 0; break;                           /* REMOTESESSION and unknown */
    }
    pthread_mutex_unlock(&pd_lock);
    return value;
}

/* System parameters kept per action */
#define SPI_GETWORKAREA          48
#define SPI_GETWHEELSCROLLLINES  104
#define SPI_SETWHEELSCROLLLINES  105
#define SPI_GETFONTSMOOTHING     74
#define SPI_SETFONTSMOOTHING     75
#define SPI_GETFONTSMOOTHINGTYPE 0x200A
#define SPI_SETFONTSMOOTHINGTYPE 0x200B

static int sFontSmoothing = 1;
static int sFontSmoothingType = 1;   /* FE_FONTSMOOTHINGSTANDARD */
static int sWheelScrollLines = 3;

EXPORT BOOL SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, void *pvParam, unsigned int fWinIni)
{
    (void)fWinIni;
    BOOL ok = TRUE;
    pthread_mutex_lock(&pd_lock);
    switch (uiAction)
    {
    case SPI_GETFONTSMOOTHING:
        if (pvParam) *(int32_t *)pvParam = sFontSmoothing; else ok = FALSE;
        break;
    case SPI_SETFONTSMOOTHING:
        sFontSmoothing = uiParam != 0;
        break;
    case SPI_GETFONTSMOOTHINGTYPE:
        if (pvParam) *(int32_t *)pvParam = sFontSmoothingType; else ok = FALSE;
        break;
    case SPI_SETFONTSMOOTHINGTYPE:
        /* The type travels in pvParam itself */
        sFontSmoothingType = (int)(intptr_t)pvParam;
        break;
    case SPI_GETWHEELSCROLLLINES:
        if (pvParam) *(int32_t *)pvParam = sWheelScrollLines; else ok = FALSE;
        break;
    case SPI_SETWHEELSCROLLLINES:
        sWheelScrollLines = (int)uiParam;
        break;
    case SPI_GETWORKAREA:
        if (pvParam) *(RECT *)pvParam = display_rect(pd_primary); else ok = FALSE;
        break;
    default:
        ok = FALSE;
        break;
    }
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_PARAMETER);
    return ok;
}

/* ------------------------------------------------------------------------------------------
 * Windows of the desktop: the windows of the X display, whose ids are Mono's window handles.
 * Their place, size, visibility and title are the X window's; the table holds what X has no
 * word for (styles, show state, restored position), and stands in for the X window where
 * there is no display.
 * ---------------------------------------------------------------------------------------- */

#define MAX_WINDOWS 256
#define SW_SHOWMINIMIZED   2
#define SW_SHOWMAXIMIZED   3
#define SW_MINIMIZE        6
#define SW_SHOWMINNOACTIVE 7
#define SWP_NOSIZE         0x0001
#define SWP_NOMOVE         0x0002
#define WS_VISIBLE         0x10000000
#define GWL_EXSTYLE        (-20)
#define GWL_STYLE          (-16)
#define HWND_BROADCAST     ((intptr_t)0xffff)

typedef struct window
{
    intptr_t hwnd;
    int32_t  style, exstyle;
    RECT     rect;            /* where the window is */
    RECT     normal;          /* where it goes when restored */
    int      rectKnown;
    int      showCmd;
} window;

static window sWindows[MAX_WINDOWS];
static int sWindowCount;
static intptr_t sForeground;

/* The window entry, created if create is set. Call under pd_lock. */
static window *find_window(intptr_t hwnd, int create)
{
    if (hwnd == 0 || hwnd == HWND_BROADCAST)
        return NULL;
    for (int i = 0; i < sWindowCount; i++)
        if (sWindows[i].hwnd == hwnd)
            return &sWindows[i];
    if (!create || sWindowCount == MAX_WINDOWS)
        return NULL;
    window *w = &sWindows[sWindowCount++];
    memset(w, 0, sizeof(*w));
    w->hwnd = hwnd;
    w->showCmd = 1;
    return w;
}

/* The display of the X window behind a handle, its attributes in *a; NULL where the handle is
   no X window. */
static Display *x_window(intptr_t hwnd, XWindowAttributes *a)
{
    Display *d = hwnd == 0 || hwnd == HWND_BROADCAST ? NULL : pd_x_display();
    if (d && !XGetWindowAttributes(d, (Window)hwnd, a))
        d = NULL;
    return d;
}

/* Where an X window is on the root window, its border included */
static RECT x_window_rect(Display *d, intptr_t hwnd, const XWindowAttributes *a)
{
    int x = 0, y = 0;
    Window child;
    XTranslateCoordinates(d, (Window)hwnd, a->root, 0, 0, &x, &y, &child);
    RECT r = { x - a->border_width, y - a->border_width,
               x + a->width + a->border_width, y + a->height + a->border_width };
    return r;
}

/* Moves and sizes an X window to a rectangle in its parent's coordinates, border included */
static void x_move_window(Display *d, intptr_t hwnd, const XWindowAttributes *a, const RECT *r, int move, int size)
{
    int width = r->right - r->left - 2 * a->border_width, height = r->bottom - r->top - 2 * a->border_width;
    if (size && (width <= 0 || height <= 0))
        size = 0;
    if (move && size)
        XMoveResizeWindow(d, (Window)hwnd, r->left, r->top, width, height);
    else if (move)
        XMoveWindow(d, (Window)hwnd, r->left, r->top);
    else if (size)
        XResizeWindow(d, (Window)hwnd, width, height);
    XFlush(d);
}

/* The top-level window that holds an X window: the one whose parent is the root */
static Window x_top_level(Display *d, Window w)
{
    Window root, parent, *children;
    unsigned int count;
    while (w != None && XQueryTree(d, w, &root, &parent, &children, &count))
    {
        if (children)
            XFree(children);
        if (w == root || parent == root)
            break;
        w = parent;
    }
    return w;
}

/* Window handles in the wrapper's declarations are int (FindWindow, PostMessage,
   SendMessageTimeout) or IntPtr */
EXPORT int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    (void)lpClassName;
    (void)lpWindowName;
    /* No window of another program exists on this desktop */
    return 0;
}

EXPORT BOOL PostMessage(int32_t hWnd, unsigned int Msg, int32_t wParam, intptr_t lParam)
{
    (void)Msg;
    (void)wParam;
    (void)lParam;
    if (hWnd == HWND_BROADCAST)
        return TRUE;
    pthread_mutex_lock(&pd_lock);
    BOOL ok = find_window(hWnd, 0) != NULL;
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return ok;
}

EXPORT int SendMessageTimeout(int32_t hWnd, unsigned int Msg, int32_t wParam, intptr_t lParam,
                              unsigned int fuFlags, unsigned int uTimeout, intptr_t *lpdwResult)
{
    (void)fuFlags;
    (void)uTimeout;
    if (lpdwResult)
        *lpdwResult = 0;
    return PostMessage(hWnd, Msg, wParam, lParam);
}

#define MAX_MESSAGES 64
static char *sMessageNames[MAX_MESSAGES];
static int sMessageCount;

EXPORT unsigned int RegisterWindowMessage(const char *lpString)
{
    if (lpString == NULL || lpString[0] == 0)
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return 0;
    }
    unsigned int msg = 0;
    pthread_mutex_lock(&pd_lock);
    for (int i = 0; i < sMessageCount && msg == 0; i++)
        if (strcasecmp(sMessageNames[i], lpString) == 0)
            msg = 0xC000 + i;
    if (msg == 0 && sMessageCount < MAX_MESSAGES)
    {
        sMessageNames[sMessageCount] = strdup(lpString);
        msg = 0xC000 + sMessageCount++;
    }
    pthread_mutex_unlock(&pd_lock);
    return msg;
}

EXPORT BOOL SetForegroundWindow(intptr_t hWnd)
{
    if (hWnd == 0)
        return FALSE;
    pthread_mutex_lock(&pd_lock);
    find_window(hWnd, 1);
    sForeground = hWnd;
    pthread_mutex_unlock(&pd_lock);
    /* A shown window comes to the top and takes the keyboard focus */
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    if (d && a.map_state == IsViewable)
    {
        XRaiseWindow(d, x_top_level(d, (Window)hWnd));
        XSetInputFocus(d, (Window)hWnd, RevertToPointerRoot, CurrentTime);
        XFlush(d);
    }
    return TRUE;
}

/* The top-level window that holds the keyboard focus; where the focus follows the pointer,
   the one under the pointer. */
EXPORT intptr_t GetForegroundWindow(void)
{
    Display *d = pd_x_display();
    if (d == NULL)
    {
        pthread_mutex_lock(&pd_lock);
        intptr_t hwnd = sForeground;
        pthread_mutex_unlock(&pd_lock);
        return hwnd;
    }
    Window focus, root = DefaultRootWindow(d), pointerRoot, child = None;
    int revert, rootX, rootY, x, y;
    unsigned int mask;
    XGetInputFocus(d, &focus, &revert);
    if (focus == PointerRoot || focus == root)
    {
        XQueryPointer(d, root, &pointerRoot, &child, &rootX, &rootY, &x, &y, &mask);
        focus = child;
    }
    return focus == None ? 0 : (intptr_t)x_top_level(d, focus);
}

/* The desktop behind every window is the root window of the X display; Graphics.FromHwnd
   draws on it (under Mono, handle zero stands for it too). */
EXPORT intptr_t GetDesktopWindow(void)
{
    Display *display = pd_x_display();
    return display ? (intptr_t)DefaultRootWindow(display) : 0;
}

EXPORT intptr_t GetParent(intptr_t hWnd)
{
    (void)hWnd;
    /* The program's windows are top-level, without owner */
    return 0;
}

EXPORT int32_t GetWindowLong(intptr_t hWnd, int nIndex)
{
    int32_t value = 0;
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    if (d && nIndex == GWL_STYLE && a.map_state == IsViewable)
        value = WS_VISIBLE;
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 0);
    if (w && nIndex == GWL_STYLE)
        value |= w->style;
    else if (w && nIndex == GWL_EXSTYLE)
        value = w->exstyle;
    pthread_mutex_unlock(&pd_lock);
    if (!w && !d)
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return value;
}

EXPORT int32_t SetWindowLong(intptr_t hWnd, int nIndex, int32_t dwNewLong)
{
    int32_t previous = 0;
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 1);
    if (w && nIndex == GWL_STYLE)
    {
        previous = w->style;
        w->style = dwNewLong;
    }
    else if (w && nIndex == GWL_EXSTYLE)
    {
        previous = w->exstyle;
        w->exstyle = dwNewLong;
    }
    pthread_mutex_unlock(&pd_lock);
    return previous;
}

EXPORT BOOL IsIconic(intptr_t hWnd)
{
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 0);
    BOOL iconic = w && (w->showCmd == SW_SHOWMINIMIZED || w->showCmd == SW_MINIMIZE || w->showCmd == SW_SHOWMINNOACTIVE);
    pthread_mutex_unlock(&pd_lock);
    return iconic;
}

EXPORT BOOL IsZoomed(intptr_t hWnd)
{
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 0);
    BOOL zoomed = w && w->showCmd == SW_SHOWMAXIMIZED;
    pthread_mutex_unlock(&pd_lock);
    return zoomed;
}

EXPORT BOOL GetWindowRect(intptr_t hWnd, RECT *lpRect)
{
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    if (d && lpRect)
    {
        *lpRect = x_window_rect(d, hWnd, &a);
        return TRUE;
    }
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 0);
    BOOL ok = w && w->rectKnown && lpRect;
    if (ok)
        *lpRect = w->rect;
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return ok;
}

EXPORT BOOL SetWindowPos(intptr_t hWnd, intptr_t hWndInsertAfter, int X, int Y, int cx, int cy, unsigned int uFlags)
{
    (void)hWndInsertAfter;
    if (hWnd == 0)
    {
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
        return FALSE;
    }
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 1);
    BOOL ok = w != NULL;
    if (ok && d)
    {
        w->rect = x_window_rect(d, hWnd, &a);
        w->rectKnown = 1;
    }
    if (ok)
    {
        int width = w->rect.right - w->rect.left, height = w->rect.bottom - w->rect.top;
        if (!(uFlags & SWP_NOMOVE))
        {
            w->rect.left = X;
            w->rect.top = Y;
        }
        if (!(uFlags & SWP_NOSIZE))
        {
            width = cx;
            height = cy;
        }
        w->rect.right = w->rect.left + width;
        w->rect.bottom = w->rect.top + height;
        w->rectKnown = 1;
        if (w->showCmd != SW_SHOWMAXIMIZED)
            w->normal = w->rect;
    }
    RECT r = ok ? w->rect : (RECT){ 0, 0, 0, 0 };
    pthread_mutex_unlock(&pd_lock);
    if (ok && d)
        x_move_window(d, hWnd, &a, &r, !(uFlags & SWP_NOMOVE), !(uFlags & SWP_NOSIZE));
    return ok;
}

typedef struct WINDOWPLACEMENT
{
    int32_t length;
    int32_t flags;
    int32_t showCmd;
    POINTL  ptMinPosition;
    POINTL  ptMaxPosition;
    RECT    rcNormalPosition;
} WINDOWPLACEMENT;

EXPORT BOOL GetWindowPlacement(intptr_t hWnd, WINDOWPLACEMENT *wp)
{
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, d != NULL);
    if (w && d && w->showCmd != SW_SHOWMAXIMIZED)
    {
        w->rect = w->normal = x_window_rect(d, hWnd, &a);
        w->rectKnown = 1;
    }
    BOOL ok = w && w->rectKnown && wp;
    if (ok)
    {
        memset(wp, 0, sizeof(*wp));
        wp->length = sizeof(*wp);
        wp->showCmd = w->showCmd;
        wp->ptMinPosition.x = wp->ptMinPosition.y = -1;
        wp->ptMaxPosition.x = wp->ptMaxPosition.y = -1;
        wp->rcNormalPosition = w->normal;
    }
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return ok;
}

EXPORT BOOL SetWindowPlacement(intptr_t hWnd, const WINDOWPLACEMENT *wp)
{
    if (wp == NULL || wp->length != (int)sizeof(*wp))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    if (hWnd == 0)
    {
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
        return FALSE;
    }
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    pthread_mutex_lock(&pd_lock);
    window *w = find_window(hWnd, 1);
    BOOL ok = w != NULL;
    if (ok)
    {
        w->normal = wp->rcNormalPosition;
        w->showCmd = wp->showCmd;
        w->rect = w->normal;
        w->rectKnown = 1;
        if (wp->showCmd == SW_SHOWMAXIMIZED)
        {
            /* Maximized on the monitor that holds the restored position */
            int i = monitor_from_rect(&wp->rcNormalPosition, MONITOR_DEFAULTTONEAREST);
            if (i >= 0)
                w->rect = display_rect(i);
        }
    }
    RECT r = ok ? w->rect : (RECT){ 0, 0, 0, 0 };
    pthread_mutex_unlock(&pd_lock);
    if (ok && d)
        x_move_window(d, hWnd, &a, &r, 1, 1);
    return ok;
}

typedef BOOL (*ENUMWINDOWSPROC)(intptr_t hWnd, intptr_t lParam);

EXPORT BOOL EnumChildWindows(intptr_t hWndParent, ENUMWINDOWSPROC lpEnumFunc, intptr_t lParam)
{
    (void)hWndParent;
    (void)lpEnumFunc;
    (void)lParam;
    /* The windows known here have no children */
    return TRUE;
}

EXPORT int GetClassName(intptr_t hWnd, char *lpClassName, int nMaxCount)
{
    (void)hWnd;
    if (lpClassName && nMaxCount > 0)
        lpClassName[0] = 0;
    /* The class of the program's windows belongs to Mono, not to this desktop */
    pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return 0;
}

/* The title of an X window: its _NET_WM_NAME (UTF-8), else its WM_NAME */
EXPORT int GetWindowText(intptr_t hWnd, char *lpString, int nMaxCount)
{
    if (lpString && nMaxCount > 0)
        lpString[0] = 0;
    XWindowAttributes a;
    Display *d = x_window(hWnd, &a);
    if (d == NULL)
    {
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
        return 0;
    }
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *title = NULL;
    char *name = NULL;
    XGetWindowProperty(d, (Window)hWnd, XInternAtom(d, "_NET_WM_NAME", False), 0, 1024, False,
                       XInternAtom(d, "UTF8_STRING", False), &type, &format, &count, &after, &title);
    if (title == NULL || count == 0)
        XFetchName(d, (Window)hWnd, &name);
    const char *text = title && count ? (const char *)title : (name ? name : "");
    int length = 0;
    if (lpString && nMaxCount > 0)
    {
        copy_string(lpString, nMaxCount, text);
        length = strlen(lpString);
    }
    if (title)
        XFree(title);
    if (name)
        XFree(name);
    return length;
}

static POINTL sCursor;

EXPORT BOOL SetCursorPos(int X, int Y)
{
    pthread_mutex_lock(&pd_lock);
    RECT v = virtual_screen();
    /* The cursor stays on the desktop */
    sCursor.x = X < v.left ? v.left : (X >= v.right ? v.right - 1 : X);
    sCursor.y = Y < v.top ? v.top : (Y >= v.bottom ? v.bottom - 1 : Y);
    pthread_mutex_unlock(&pd_lock);
    return TRUE;
}

static int sBeeps;

EXPORT BOOL MessageBeep(unsigned int uType)
{
    (void)uType;
    pthread_mutex_lock(&pd_lock);
    sBeeps++;
    pthread_mutex_unlock(&pd_lock);
    /* The terminal bell, where there is one */
    if (isatty(2))
        write(2, "\a", 1);
    return TRUE;
}

static int sRedraws;

EXPORT BOOL InvalidateRect(intptr_t hWnd, const RECT *lpRect, BOOL bErase)
{
    (void)lpRect;
    (void)bErase;
    pthread_mutex_lock(&pd_lock);
    BOOL ok = hWnd == 0 || find_window(hWnd, 0) != NULL;
    if (ok)
        sRedraws++;
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return ok;
}

/* ------------------------------------------------------------------------------------------
 * Hotkeys: each is a passive grab of its key on the root window of the X display, on a
 * connection of its own that a thread watches. A press is posted to the window that
 * registered the key as WM_HOTKEY, the way Mono posts a message to one of its windows: a
 * ClientMessage of its post-message atom that carries the handle, message, wParam and lParam.
 * ---------------------------------------------------------------------------------------- */

#define MAX_HOTKEYS 128
#define MOD_ALT      0x0001
#define MOD_CONTROL  0x0002
#define MOD_SHIFT    0x0004
#define MOD_WIN      0x0008
#define MOD_NOREPEAT 0x4000
#define WM_HOTKEY    0x0312
#define X_MODIFIERS  (ShiftMask | ControlMask | Mod1Mask | Mod4Mask)

typedef struct hotkey
{
    intptr_t hwnd;
    int id;
    unsigned int modifiers;
    unsigned int vk;
    KeyCode keycode;          /* the key on the X keyboard, 0 for none */
    unsigned int mask;        /* the X modifier mask */
} hotkey;

static hotkey sHotkeys[MAX_HOTKEYS];
static int sHotkeyCount;
static Display *sHotkeyDisplay;
static Atom sPostAtom;

/* The X key symbol of a virtual key code, NoSymbol for none */
static KeySym vk_keysym(unsigned int vk)
{
    static const struct { unsigned int vk; KeySym keysym; } keys[] =
    {
        { 0x08, XK_BackSpace }, { 0x09, XK_Tab }, { 0x0D, XK_Return }, { 0x13, XK_Pause },
        { 0x1B, XK_Escape }, { 0x20, XK_space }, { 0x21, XK_Prior }, { 0x22, XK_Next },
        { 0x23, XK_End }, { 0x24, XK_Home }, { 0x25, XK_Left }, { 0x26, XK_Up },
        { 0x27, XK_Right }, { 0x28, XK_Down }, { 0x2C, XK_Print }, { 0x2D, XK_Insert },
        { 0x2E, XK_Delete }, { 0x6A, XK_KP_Multiply }, { 0x6B, XK_KP_Add },
        { 0x6C, XK_KP_Separator }, { 0x6D, XK_KP_Subtract }, { 0x6E, XK_KP_Decimal },
        { 0x6F, XK_KP_Divide }, { 0x91, XK_Scroll_Lock }, { 0xBA, XK_semicolon },
        { 0xBB, XK_equal }, { 0xBC, XK_comma }, { 0xBD, XK_minus }, { 0xBE, XK_period },
        { 0xBF, XK_slash }, { 0xC0, XK_grave }, { 0xDB, XK_bracketleft },
        { 0xDC, XK_backslash }, { 0xDD, XK_bracketright }, { 0xDE, XK_apostrophe },
        { 0xE2, XK_less },
    };
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x60 && vk <= 0x69)
        return XK_KP_0 + (vk - 0x60);
    if (vk >= 0x70 && vk <= 0x87)
        return XK_F1 + (vk - 0x70);
    for (size_t i = 0; i < sizeof(keys) / sizeof(keys[0]); i++)
        if (keys[i].vk == vk)
            return keys[i].keysym;
    return NoSymbol;
}

/* Grabs or lets go of a hotkey's key, with or without Caps Lock and Num Lock. Call under
   pd_lock. */
static void grab_hotkey(const hotkey *h, int grab)
{
    static const unsigned int locks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };
    if (sHotkeyDisplay == NULL || h->keycode == 0)
        return;
    Window root = DefaultRootWindow(sHotkeyDisplay);
    for (int i = 0; i < 4; i++)
    {
        if (grab)
            XGrabKey(sHotkeyDisplay, h->keycode, h->mask | locks[i], root, False, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(sHotkeyDisplay, h->keycode, h->mask | locks[i], root);
    }
    XFlush(sHotkeyDisplay);
}

/* The thread that watches the grabbed keys and posts WM_HOTKEY for each press */
static void *hotkey_presses(void *arg)
{
    Display *d = arg;
    for (;;)
    {
        XEvent event;
        XNextEvent(d, &event);
        if (event.type != KeyPress)
            continue;
        /* The grab ends at the press, as Windows eats no key: the window with the focus still
           hears the keys let go, so it knows the modifiers are up */
        XUngrabKeyboard(d, event.xkey.time);
        XEvent message;
        memset(&message, 0, sizeof(message));
        pthread_mutex_lock(&pd_lock);
        for (int i = 0; i < sHotkeyCount; i++)
        {
            hotkey *h = &sHotkeys[i];
            if (h->keycode == event.xkey.keycode && h->mask == (event.xkey.state & X_MODIFIERS))
            {
                message.xclient.type = ClientMessage;
                message.xclient.window = (Window)h->hwnd;
                message.xclient.message_type = sPostAtom;
                message.xclient.format = 32;
                message.xclient.data.l[0] = h->hwnd;
                message.xclient.data.l[1] = WM_HOTKEY;
                message.xclient.data.l[2] = h->id;
                message.xclient.data.l[3] = (long)(h->vk << 16 | h->modifiers);
                break;
            }
        }
        pthread_mutex_unlock(&pd_lock);
        if (message.type == ClientMessage)
        {
            XSendEvent(d, message.xclient.window, False, NoEventMask, &message);
            XFlush(d);
        }
    }
    return NULL;
}

EXPORT BOOL RegisterHotKey(intptr_t hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    unsigned int modifiers = fsModifiers & ~MOD_NOREPEAT;
    if ((modifiers & ~(MOD_ALT | MOD_CONTROL | MOD_SHIFT | MOD_WIN)) != 0 || vk == 0 || vk > 0xFE)
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    int error = 0;
    pthread_mutex_lock(&pd_lock);
    for (int i = 0; i < sHotkeyCount; i++)
        if (sHotkeys[i].modifiers == modifiers && sHotkeys[i].vk == vk)
            error = ERROR_HOTKEY_ALREADY_REGISTERED;
    if (!error && sHotkeyCount == MAX_HOTKEYS)
        error = ERROR_NOT_SUPPORTED;
    if (!error)
    {
        hotkey *h = &sHotkeys[sHotkeyCount++];
        h->hwnd = hWnd;
        h->id = id;
        h->modifiers = modifiers;
        h->vk = vk;
        if (sHotkeyDisplay == NULL && (sHotkeyDisplay = XOpenDisplay(NULL)) != NULL)
        {
            pthread_t thread;
            sPostAtom = XInternAtom(sHotkeyDisplay, "_SWF_PostMessageAtom", False);
            pthread_create(&thread, NULL, hotkey_presses, sHotkeyDisplay);
            pthread_detach(thread);
        }
        KeySym keysym = vk_keysym(vk);
        h->keycode = sHotkeyDisplay && keysym != NoSymbol ? XKeysymToKeycode(sHotkeyDisplay, keysym) : 0;
        h->mask = (modifiers & MOD_ALT ? Mod1Mask : 0) | (modifiers & MOD_CONTROL ? ControlMask : 0) |
                  (modifiers & MOD_SHIFT ? ShiftMask : 0) | (modifiers & MOD_WIN ? Mod4Mask : 0);
        grab_hotkey(h, 1);
    }
    pthread_mutex_unlock(&pd_lock);
    if (error)
        pd_set_last_error(error);
    return !error;
}

EXPORT BOOL UnregisterHotKey(intptr_t hWnd, int id)
{
    int removed = 0;
    pthread_mutex_lock(&pd_lock);
    for (int i = 0; i < sHotkeyCount; )
    {
        if (sHotkeys[i].hwnd == hWnd && sHotkeys[i].id == id)
        {
            grab_hotkey(&sHotkeys[i], 0);
            sHotkeys[i] = sHotkeys[--sHotkeyCount];
            removed++;
        }
        else
            i++;
    }
    pthread_mutex_unlock(&pd_lock);
    if (!removed)
        pd_set_last_error(ERROR_HOTKEY_NOT_REGISTERED);
    return removed != 0;
}

/* ------------------------------------------------------------------------------------------
 * Terminal Services session notifications
 * ---------------------------------------------------------------------------------------- */

#define MAX_SESSION_WINDOWS 16
static intptr_t sSessionWindows[MAX_SESSION_WINDOWS];
static int sSessionWindowCount;

EXPORT BOOL WTSRegisterSessionNotification(intptr_t hWnd, int dwFlags)
{
    if (hWnd == 0 || (dwFlags != 0 && dwFlags != 1))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    BOOL ok = TRUE;
    pthread_mutex_lock(&pd_lock);
    int known = 0;
    for (int i = 0; i < sSessionWindowCount; i++)
        if (sSessionWindows[i] == hWnd)
            known = 1;
    if (!known)
    {
        if (sSessionWindowCount < MAX_SESSION_WINDOWS)
            sSessionWindows[sSessionWindowCount++] = hWnd;
        else
            ok = FALSE;
    }
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_NOT_SUPPORTED);
    return ok;
}

EXPORT BOOL WTSUnRegisterSessionNotification(intptr_t hWnd)
{
    BOOL ok = FALSE;
    pthread_mutex_lock(&pd_lock);
    for (int i = 0; i < sSessionWindowCount; i++)
    {
        if (sSessionWindows[i] == hWnd)
        {
            sSessionWindows[i] = sSessionWindows[--sSessionWindowCount];
            ok = TRUE;
            break;
        }
    }
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_WINDOW_HANDLE);
    return ok;
}

/* ------------------------------------------------------------------------------------------
 * Configuration manager: the device tree is the root and the board.
 * ---------------------------------------------------------------------------------------- */

#define CR_SUCCESS         0
#define CR_INVALID_DEVNODE 5
#define CR_NO_SUCH_DEVNODE 13
#define DEVNODE_ROOT  1
#define DEVNODE_BOARD 2

static int sReenumerations;

EXPORT int CM_Locate_DevNode(int *pdnDevInst, const char *pDeviceID, int ulFlags)
{
    (void)ulFlags;
    if (pdnDevInst == NULL)
        return CR_INVALID_DEVNODE;
    if (pDeviceID == NULL || pDeviceID[0] == 0 || strcasecmp(pDeviceID, "HTREE\\ROOT\\0") == 0)
        *pdnDevInst = DEVNODE_ROOT;
    else if (strncasecmp(pDeviceID, PD_BOARD_PNP_ID, strlen(PD_BOARD_PNP_ID)) == 0)
        *pdnDevInst = DEVNODE_BOARD;
    else
        return CR_NO_SUCH_DEVNODE;
    return CR_SUCCESS;
}

EXPORT int CM_Reenumerate_DevNode(int dnDevInst, int ulFlags)
{
    (void)ulFlags;
    if (dnDevInst != DEVNODE_ROOT && dnDevInst != DEVNODE_BOARD)
        return CR_INVALID_DEVNODE;
    /* Nothing was plugged in or out: the tree stays as it is */
    pthread_mutex_lock(&pd_lock);
    sReenumerations++;
    pthread_mutex_unlock(&pd_lock);
    return CR_SUCCESS;
}

/* ------------------------------------------------------------------------------------------
 * Handles of files, processes, threads and tokens
 * ---------------------------------------------------------------------------------------- */

enum { H_FREE, H_FILE, H_PROCESS, H_THREAD, H_TOKEN };
#define MAX_HANDLES 256
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)

typedef struct handle_entry
{
    int kind;
    int fd;                 /* H_FILE */
    pid_t pid;              /* H_PROCESS, H_THREAD */
    int access;             /* H_TOKEN */
    uint64_t privileges;    /* H_TOKEN: enabled privileges, by LUID */
} handle_entry;

static handle_entry sHandles[MAX_HANDLES];

/* Call under pd_lock */
static HANDLE new_handle(int kind)
{
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        if (sHandles[i].kind == H_FREE)
        {
            memset(&sHandles[i], 0, sizeof(sHandles[i]));
            sHandles[i].kind = kind;
            return (HANDLE)(intptr_t)((i + 1) * 4);
        }
    }
    return NULL;
}

static handle_entry *get_handle(HANDLE h, int kind)
{
    intptr_t v = (intptr_t)h;
    if (v <= 0 || v % 4 != 0 || v / 4 > MAX_HANDLES)
        return NULL;
    handle_entry *e = &sHandles[v / 4 - 1];
    return (e->kind != H_FREE && (kind == H_FREE || e->kind == kind)) ? e : NULL;
}

EXPORT BOOL CloseHandle(HANDLE hObject)
{
    pthread_mutex_lock(&pd_lock);
    handle_entry *e = get_handle(hObject, H_FREE);
    if (e)
    {
        if (e->kind == H_FILE)
            close(e->fd);
        e->kind = H_FREE;
    }
    pthread_mutex_unlock(&pd_lock);
    if (!e)
        pd_set_last_error(ERROR_INVALID_HANDLE);
    return e != NULL;
}

/* Security descriptor, as the wrapper marshals it */
typedef struct SECURITY_DESCRIPTOR
{
    uint8_t  Revision;
    uint8_t  Sbz1;
    uint16_t Control;
    void    *Owner;
    void    *Group;
    void    *Sacl;
    void    *Dacl;
} SECURITY_DESCRIPTOR;

typedef struct SECURITY_ATTRIBUTES
{
    int32_t nLength;
    SECURITY_DESCRIPTOR *lpSecurityDescriptor;
    BOOL bInheritHandle;
} SECURITY_ATTRIBUTES;

#define SECURITY_DESCRIPTOR_REVISION 1
#define SE_DACL_PRESENT   0x0004
#define SE_DACL_DEFAULTED 0x0008

EXPORT BOOL InitializeSecurityDescriptor(SECURITY_DESCRIPTOR *pSecurityDescriptor, int dwRevision)
{
    if (pSecurityDescriptor == NULL)
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    if (dwRevision != SECURITY_DESCRIPTOR_REVISION)
    {
        pd_set_last_error(ERROR_UNKNOWN_REVISION);
        return FALSE;
    }
    memset(pSecurityDescriptor, 0, sizeof(*pSecurityDescriptor));
    pSecurityDescriptor->Revision = SECURITY_DESCRIPTOR_REVISION;
    return TRUE;
}

EXPORT BOOL SetSecurityDescriptorDacl(SECURITY_DESCRIPTOR *pSecurityDescriptor, BOOL bDaclPresent, void *pDacl, BOOL bDaclDefaulted)
{
    if (pSecurityDescriptor == NULL || pSecurityDescriptor->Revision != SECURITY_DESCRIPTOR_REVISION)
    {
        pd_set_last_error(ERROR_UNKNOWN_REVISION);
        return FALSE;
    }
    pSecurityDescriptor->Control &= ~(SE_DACL_PRESENT | SE_DACL_DEFAULTED);
    pSecurityDescriptor->Dacl = NULL;
    if (bDaclPresent)
    {
        pSecurityDescriptor->Control |= SE_DACL_PRESENT;
        pSecurityDescriptor->Dacl = pDacl;
        if (bDaclDefaulted)
            pSecurityDescriptor->Control |= SE_DACL_DEFAULTED;
    }
    return TRUE;
}

#define GENERIC_READ      0x80000000u
#define GENERIC_WRITE     0x40000000u
#define CREATE_NEW        1
#define CREATE_ALWAYS     2
#define OPEN_EXISTING     3
#define OPEN_ALWAYS       4
#define TRUNCATE_EXISTING 5

static int error_from_errno(int e)
{
    switch (e)
    {
    case EEXIST: return ERROR_FILE_EXISTS;
    case ENOENT: return ERROR_FILE_NOT_FOUND;
    case ENOTDIR: return ERROR_PATH_NOT_FOUND;
    case EACCES: case EPERM: case EROFS: return ERROR_ACCESS_DENIED;
    default: return ERROR_INVALID_PARAMETER;
    }
}

EXPORT HANDLE CreateFile(const char *lpFileName, unsigned int dwDesiredAccess, unsigned int dwShareMode,
                         const SECURITY_ATTRIBUTES *lpSecurityAttributes, unsigned int dwCreationDisposition,
                         unsigned int dwFlagsAndAttributes, HANDLE hTemplateFile)
{
    (void)dwShareMode;
    (void)dwFlagsAndAttributes;
    (void)hTemplateFile;
    if (lpFileName == NULL || lpFileName[0] == 0)
    {
        pd_set_last_error(ERROR_PATH_NOT_FOUND);
        return INVALID_HANDLE_VALUE;
    }

    int flags;
    if ((dwDesiredAccess & GENERIC_READ) && (dwDesiredAccess & GENERIC_WRITE))
        flags = O_RDWR;
    else if (dwDesiredAccess & GENERIC_WRITE)
        flags = O_WRONLY;
    else
        flags = O_RDONLY;
    switch (dwCreationDisposition)
    {
    case CREATE_NEW:        flags |= O_CREAT | O_EXCL; break;
    case CREATE_ALWAYS:     flags |= O_CREAT | O_TRUNC; break;
    case OPEN_EXISTING:     break;
    case OPEN_ALWAYS:       flags |= O_CREAT; break;
    case TRUNCATE_EXISTING: flags |= O_TRUNC; break;
    default:
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return INVALID_HANDLE_VALUE;
    }

    /* A present but null DACL lets everyone read and write the new file */
    int everyone = lpSecurityAttributes && lpSecurityAttributes->lpSecurityDescriptor &&
        (lpSecurityAttributes->lpSecurityDescriptor->Control & SE_DACL_PRESENT) &&
        lpSecurityAttributes->lpSecurityDescriptor->Dacl == NULL;
    mode_t mode = everyone ? 0666 : 0644;

    struct stat before;
    int existed = stat(lpFileName, &before) == 0;
    int fd = open(lpFileName, flags | O_CLOEXEC, mode);
    if (fd < 0)
    {
        pd_set_last_error(error_from_errno(errno));
        return INVALID_HANDLE_VALUE;
    }
    if (everyone && !existed)
        fchmod(fd, mode);   /* past the umask */

    pthread_mutex_lock(&pd_lock);
    HANDLE h = new_handle(H_FILE);
    handle_entry *e = get_handle(h, H_FILE);
    if (e)
        e->fd = fd;
    pthread_mutex_unlock(&pd_lock);
    if (!e)
    {
        close(fd);
        pd_set_last_error(ERROR_NOT_SUPPORTED);
        return INVALID_HANDLE_VALUE;
    }
    return h;
}

typedef struct PROCESS_INFORMATION
{
    HANDLE hProcess;
    HANDLE hThread;
    int32_t dwProcessId;
    int32_t dwThreadId;
} PROCESS_INFORMATION;

/* Splits a command line into words, a quoted word may hold spaces. */
static int split_command_line(char *line, char **argv, int max)
{
    int argc = 0;
    char *p = line;
    while (*p && argc < max - 1)
    {
        while (*p == ' ' || *p == '\t')
            p++;
        if (!*p)
            break;
        char *out = p;
        argv[argc++] = out;
        int quoted = 0;
        while (*p && (quoted || (*p != ' ' && *p != '\t')))
        {
            if (*p == '"')
                quoted = !quoted;
            else
                *out++ = *p;
            p++;
        }
        if (*p)
            p++;
        *out = 0;
    }
    argv[argc] = NULL;
    return argc;
}

EXPORT BOOL CreateProcess(const char *lpApplicationName, const char *lpCommandLine,
                          void *lpProcessAttributes, void *lpThreadAttributes, BOOL bInheritHandles,
                          int dwCreationFlags, void *lpEnvironment, const char *lpCurrentDirectory,
                          void *lpStartupInfo, PROCESS_INFORMATION *lpProcessInformation)
{
    (void)lpProcessAttributes;
    (void)lpThreadAttributes;
    (void)bInheritHandles;
    (void)dwCreationFlags;
    (void)lpEnvironment;
    (void)lpStartupInfo;
    if (lpProcessInformation == NULL || (lpApplicationName == NULL && lpCommandLine == NULL))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }

    char *line = strdup(lpCommandLine ? lpCommandLine : lpApplicationName);
    char *argv[64];
    if (split_command_line(line, argv, 64) == 0)
    {
        free(line);
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    const char *program = lpApplicationName ? lpApplicationName : argv[0];
    if (access(program, X_OK) != 0)
    {
        pd_set_last_error(error_from_errno(errno));
        free(line);
        return FALSE;
    }

    char *cwd = NULL;
    if (lpCurrentDirectory)
    {
        cwd = getcwd(NULL, 0);
        if (chdir(lpCurrentDirectory) != 0)
        {
            free(cwd);
            free(line);
            pd_set_last_error(ERROR_PATH_NOT_FOUND);
            return FALSE;
        }
    }
    pid_t pid;
    int rc = posix_spawn(&pid, program, NULL, NULL, argv, environ);
    if (cwd)
    {
        if (chdir(cwd) != 0)
            perror("chdir");
        free(cwd);
    }
    free(line);
    if (rc != 0)
    {
        pd_set_last_error(error_from_errno(rc));
        return FALSE;
    }

    pthread_mutex_lock(&pd_lock);
    HANDLE process = new_handle(H_PROCESS);
    HANDLE thread = new_handle(H_THREAD);
    if (process)
        get_handle(process, H_PROCESS)->pid = pid;
    if (thread)
        get_handle(thread, H_THREAD)->pid = pid;
    pthread_mutex_unlock(&pd_lock);
    lpProcessInformation->hProcess = process;
    lpProcessInformation->hThread = thread;
    lpProcessInformation->dwProcessId = pid;
    lpProcessInformation->dwThreadId = pid;
    return TRUE;
}

/* The started program's windows are not on this desktop (FindWindow finds none): it counts as
   waiting for input at once */
EXPORT int WaitForInputIdle(HANDLE hProcess, int dwMilliseconds)
{
    (void)dwMilliseconds;
    pthread_mutex_lock(&pd_lock);
    BOOL ok = get_handle(hProcess, H_PROCESS) != NULL;
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
    {
        pd_set_last_error(ERROR_INVALID_HANDLE);
        return -1;   /* WAIT_FAILED */
    }
    return 0;
}

EXPORT HANDLE GetModuleHandle(const char *lpModuleName)
{
    if (lpModuleName == NULL || lpModuleName[0] == 0)
        return dlopen(NULL, RTLD_LAZY);   /* the program itself */
    pd_set_last_error(ERROR_MOD_NOT_FOUND);
    return NULL;
}

EXPORT HANDLE GetCurrentProcess(void)
{
    return (HANDLE)(intptr_t)-1;
}

EXPORT BOOL IsWow64Process(HANDLE hProcess, BOOL *Wow64Process)
{
    (void)hProcess;
    if (Wow64Process == NULL)
        return FALSE;
    /* The program runs natively: nothing is redirected */
    *Wow64Process = FALSE;
    return TRUE;
}

EXPORT BOOL Wow64EnableWow64FsRedirection(BOOL Wow64FsEnableRedirection)
{
    (void)Wow64FsEnableRedirection;
    return TRUE;
}

EXPORT BOOL QueryPerformanceCounter(int64_t *lpPerformanceCount)
{
    struct timespec ts;
    if (lpPerformanceCount == NULL || clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
        return FALSE;
    *lpPerformanceCount = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
    return TRUE;
}

EXPORT BOOL QueryPerformanceFrequency(int64_t *lpFrequency)
{
    if (lpFrequency == NULL)
        return FALSE;
    *lpFrequency = 1000000000;
    return TRUE;
}

/* ------------------------------------------------------------------------------------------
 * Tokens, privileges and the end of the session
 * ---------------------------------------------------------------------------------------- */

#define TOKEN_ADJUST_PRIVILEGES 0x0020
#define SE_PRIVILEGE_ENABLED    0x00000002

typedef struct LUID
{
    uint32_t LowPart;
    int32_t  HighPart;
} LUID;

typedef struct TOKEN_PRIVILEGES
{
    uint32_t PrivilegeCount;
    struct { LUID Luid; uint32_t Attributes; } Privileges[1];
} TOKEN_PRIVILEGES;

static const struct { const char *name; uint32_t luid; } sPrivileges[] =
{
    { "SeShutdownPrivilege", 19 },
    { "SeDebugPrivilege", 20 },
    { "SeSystemtimePrivilege", 12 },
    { "SeRemoteShutdownPrivilege", 24 },
};
#define SE_SHUTDOWN_PRIVILEGE 19

EXPORT BOOL OpenProcessToken(HANDLE ProcessHandle, int DesiredAccess, HANDLE *TokenHandle)
{
    if (ProcessHandle == NULL || TokenHandle == NULL)
    {
        pd_set_last_error(ERROR_INVALID_HANDLE);
        return FALSE;
    }
    pthread_mutex_lock(&pd_lock);
    HANDLE h = new_handle(H_TOKEN);
    if (h)
        get_handle(h, H_TOKEN)->access = DesiredAccess;
    pthread_mutex_unlock(&pd_lock);
    if (!h)
    {
        pd_set_last_error(ERROR_NOT_SUPPORTED);
        return FALSE;
    }
    *TokenHandle = h;
    return TRUE;
}

EXPORT BOOL LookupPrivilegeValue(const char *lpSystemName, const char *lpName, LUID *lpLuid)
{
    if (lpSystemName && lpSystemName[0])
    {
        pd_set_last_error(ERROR_NOT_SUPPORTED);   /* only the local system */
        return FALSE;
    }
    for (size_t i = 0; lpName && lpLuid && i < sizeof(sPrivileges) / sizeof(sPrivileges[0]); i++)
    {
        if (strcasecmp(lpName, sPrivileges[i].name) == 0)
        {
            lpLuid->LowPart = sPrivileges[i].luid;
            lpLuid->HighPart = 0;
            return TRUE;
        }
    }
    pd_set_last_error(ERROR_NO_SUCH_PRIVILEGE);
    return FALSE;
}

EXPORT BOOL AdjustTokenPrivileges(HANDLE TokenHandle, BOOL DisableAllPrivileges, const TOKEN_PRIVILEGES *NewState,
                                  int BufferLength, void *PreviousState, void *ReturnLength)
{
    (void)BufferLength;
    (void)PreviousState;
    (void)ReturnLength;
    BOOL ok = FALSE;
    int error = ERROR_INVALID_HANDLE;
    pthread_mutex_lock(&pd_lock);
    handle_entry *e = get_handle(TokenHandle, H_TOKEN);
    if (e && !(e->access & TOKEN_ADJUST_PRIVILEGES))
        error = ERROR_ACCESS_DENIED;
    else if (e)
    {
        ok = TRUE;
        if (DisableAllPrivileges)
            e->privileges = 0;
        else if (NewState)
        {
            for (uint32_t i = 0; i < NewState->PrivilegeCount && i < 1; i++)
            {
                uint32_t luid = NewState->Privileges[i].Luid.LowPart;
                if (luid >= 64)
                    continue;
                if (NewState->Privileges[i].Attributes & SE_PRIVILEGE_ENABLED)
                    e->privileges |= (uint64_t)1 << luid;
                else
                    e->privileges &= ~((uint64_t)1 << luid);
            }
        }
    }
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(error);
    return ok;
}

#define EWX_SHUTDOWN 0x01
#define EWX_REBOOT   0x02
#define EWX_POWEROFF 0x08

EXPORT BOOL ExitWindowsEx(unsigned int uFlags, unsigned int dwReason)
{
    (void)dwReason;
    BOOL ok = TRUE;
    pthread_mutex_lock(&pd_lock);
    if (uFlags & (EWX_SHUTDOWN | EWX_REBOOT | EWX_POWEROFF))
    {
        /* Shutting down needs the shutdown privilege enabled in a token of the process */
        ok = FALSE;
        for (int i = 0; i < MAX_HANDLES; i++)
            if (sHandles[i].kind == H_TOKEN && (sHandles[i].privileges & ((uint64_t)1 << SE_SHUTDOWN_PRIVILEGE)))
                ok = TRUE;
    }
    if (ok)
        sShutdownRequested = (int)uFlags | 0x100;   /* recorded; the machine is not reset */
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_PRIVILEGE_NOT_HELD);
    return ok;
}

/* ------------------------------------------------------------------------------------------
 * Shell
 * ---------------------------------------------------------------------------------------- */

typedef struct SHFILEINFOA
{
    HANDLE   hIcon;
    int32_t  iIcon;
    uint32_t dwAttributes;
    char     szDisplayName[260];
    char     szTypeName[80];
} SHFILEINFOA;

#define SHGFI_ICON              0x000000100
#define SHGFI_SMALLICON         0x000000001
#define SHGFI_USEFILEATTRIBUTES 0x000000010
#define PixelFormat32bppARGB    0x0026200A

/* Icons of this shell are a plain page, 32x32 or 16x16. Under Mono an icon handle is a
   libgdiplus bitmap, made here with the libgdiplus that System.Drawing loaded; NULL if it
   isn't loaded. */
static HANDLE plain_icon(int size)
{
    static uint32_t pixels[2][32 * 32];
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW | RTLD_NOLOAD);
    if (gdiplus == NULL)
        return NULL;
    int (*from_scan0)(int, int, int, int, void *, void **) = dlsym(gdiplus, "GdipCreateBitmapFromScan0");
    int (*to_hicon)(void *, void **) = dlsym(gdiplus, "GdipCreateHICONFromBitmap");
    int (*dispose)(void *) = dlsym(gdiplus, "GdipDisposeImage");
    dlclose(gdiplus);
    if (!from_scan0 || !to_hicon || !dispose)
        return NULL;

    uint32_t *p = pixels[size == 16];
    pthread_mutex_lock(&pd_lock);
    int margin = size / 8;
    for (int y = 0; y < size; y++)
        for (int x = 0; x < size; x++)
        {
            int inside = x >= margin + 1 && x < size - margin - 1 && y >= 1 && y < size - 1;
            int edge = x == margin || x == size - margin - 1 || y == 0 || y == size - 1;
            p[y * size + x] = inside ? 0xFFFFFFFF : (edge && x >= margin && x <= size - margin - 1 ? 0xFF808080 : 0);
        }
    void *bitmap = NULL, *icon = NULL;
    if (from_scan0(size, size, size * 4, PixelFormat32bppARGB, p, &bitmap) == 0)
    {
        if (to_hicon(bitmap, &icon) != 0)
            icon = NULL;
        dispose(bitmap);
    }
    pthread_mutex_unlock(&pd_lock);
    return icon;
}

EXPORT intptr_t SHGetFileInfo(const char *pszPath, unsigned int dwFileAttributes, SHFILEINFOA *psfi,
                              unsigned int cbFileInfo, unsigned int uFlags)
{
    (void)dwFileAttributes;
    if (pszPath == NULL || psfi == NULL || cbFileInfo < sizeof(SHFILEINFOA))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return 0;
    }
    memset(psfi, 0, sizeof(*psfi));
    struct stat st;
    if (!(uFlags & SHGFI_USEFILEATTRIBUTES) && stat(pszPath, &st) != 0)
    {
        pd_set_last_error(error_from_errno(errno));
        return 0;
    }
    const char *name = pszPath;
    for (const char *p = pszPath; *p; p++)
        if (*p == '/' || *p == '\\')
            name = p + 1;
    copy_string(psfi->szDisplayName, sizeof(psfi->szDisplayName), name);
    const char *dot = strrchr(name, '.');
    if (dot && strcasecmp(dot, ".exe") == 0)
        copy_string(psfi->szTypeName, sizeof(psfi->szTypeName), "Application");
    else if (dot && dot[1])
    {
        snprintf(psfi->szTypeName, sizeof(psfi->szTypeName), "%s File", dot + 1);
        for (char *p = psfi->szTypeName; *p && *p != ' '; p++)
            *p = (char)toupper((unsigned char)*p);
    }
    else
        copy_string(psfi->szTypeName, sizeof(psfi->szTypeName), "File");
    if (uFlags & SHGFI_ICON)
    {
        psfi->hIcon = plain_icon(uFlags & SHGFI_SMALLICON ? 16 : 32);
        if (psfi->hIcon == NULL)
        {
            pd_set_last_error(ERROR_NOT_SUPPORTED);
            return 0;
        }
    }
    return 1;
}

EXPORT HANDLE ExtractIcon(HANDLE hInst, const char *lpszExeFileName, int nIconIndex)
{
    (void)hInst;
    /* The system library holds its icons at every index; other files hold none */
    if (lpszExeFileName == NULL || strcasecmp(lpszExeFileName, "Shell32.dll") != 0 || nIconIndex < 0)
        return NULL;
    return plain_icon(32);
}

/* An icon handle is a libgdiplus bitmap (see plain_icon): destroying it disposes the bitmap. */
EXPORT BOOL DestroyIcon(HANDLE hIcon)
{
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW | RTLD_NOLOAD);
    int (*dispose)(void *) = gdiplus ? dlsym(gdiplus, "GdipDisposeImage") : NULL;
    if (gdiplus != NULL)
        dlclose(gdiplus);
    if (hIcon == NULL || dispose == NULL || dispose(hIcon) != 0)
    {
        pd_set_last_error(ERROR_INVALID_HANDLE);
        return FALSE;
    }
    return TRUE;
}

static int sShellNotifications;

EXPORT void SHChangeNotify(int wEventId, unsigned int uFlags, const void *dwItem1, const void *dwItem2)
{
    (void)wEventId;
    (void)uFlags;
    (void)dwItem1;
    (void)dwItem2;
    pthread_mutex_lock(&pd_lock);
    sShellNotifications++;
    pthread_mutex_unlock(&pd_lock);
}

/* ------------------------------------------------------------------------------------------
 * HTML help
 * ---------------------------------------------------------------------------------------- */

#define HH_DISPLAY_TOPIC 0x0000
#define HH_HELP_WINDOW   ((intptr_t)0x20001)
static char sHelpTopic[1024];

EXPORT intptr_t HtmlHelp(intptr_t hWnd, const char *pszFile, int uCommand, intptr_t dwData)
{
    (void)hWnd;
    (void)dwData;
    if (uCommand != HH_DISPLAY_TOPIC || pszFile == NULL)
        return 0;
    /* The help file is the part before "::/"; the topic and window follow */
    char file[1024];
    copy_string(file, sizeof(file), pszFile);
    char *sep = strstr(file, "::");
    if (sep)
        *sep = 0;
    char *window = strchr(file, '>');
    if (window)
        *window = 0;
    struct stat st;
    if (stat(file, &st) != 0)
        return 0;
    pthread_mutex_lock(&pd_lock);
    copy_string(sHelpTopic, sizeof(sHelpTopic), pszFile);
    pthread_mutex_unlock(&pd_lock);
    return HH_HELP_WINDOW;
}

/* ------------------------------------------------------------------------------------------
 * GDI: device contexts and objects. A device context from GetDC holds no pixels; BitBlt
 * copies pixels between the device contexts of Mono's Graphics (bitmaps, windows, the
 * desktop), reading a window or the desktop from the screen, the windows shown on it
 * included. The other drawing calls check their arguments and keep the state of the
 * device context.
 * ---------------------------------------------------------------------------------------- */

#define MAX_GDI 256
enum { G_FREE, G_DC, G_BRUSH };

typedef struct gdi_entry
{
    int kind;
    intptr_t handle;
    intptr_t window;            /* G_DC from GetDC */
    int fromGetDC;              /* G_DC: made by GetDC, else a device context of Mono */
    int saved;                  /* G_DC: depth of SaveDC */
    intptr_t selected[8];       /* G_DC: selected object, per SaveDC level */
    int color;                  /* G_BRUSH */
} gdi_entry;

static gdi_entry sGdi[MAX_GDI];
static intptr_t sNextGdi = 0x30000;

static gdi_entry *find_gdi(intptr_t handle, int kind, int create)
{
    gdi_entry *freeEntry = NULL;
    for (int i = 0; i < MAX_GDI; i++)
    {
        if (sGdi[i].kind != G_FREE && sGdi[i].handle == handle)
            return (kind == G_FREE || sGdi[i].kind == kind) ? &sGdi[i] : NULL;
        if (sGdi[i].kind == G_FREE && !freeEntry)
            freeEntry = &sGdi[i];
    }
    if (!create || !freeEntry || handle == 0)
        return NULL;
    memset(freeEntry, 0, sizeof(*freeEntry));
    freeEntry->kind = kind;
    freeEntry->handle = handle;
    return freeEntry;
}

EXPORT intptr_t GetDC(intptr_t hwnd)
{
    pthread_mutex_lock(&pd_lock);
    intptr_t handle = sNextGdi++;
    gdi_entry *e = find_gdi(handle, G_DC, 1);
    if (e)
    {
        e->window = hwnd;
        e->fromGetDC = 1;
    }
    pthread_mutex_unlock(&pd_lock);
    return e ? handle : 0;
}

EXPORT int ReleaseDC(intptr_t hwnd, intptr_t hdc)
{
    pthread_mutex_lock(&pd_lock);
    gdi_entry *e = find_gdi(hdc, G_DC, 0);
    int released = e && e->window == hwnd;
    if (released)
        e->kind = G_FREE;
    pthread_mutex_unlock(&pd_lock);
    return released;
}

EXPORT intptr_t CreateSolidBrush(int color)
{
    pthread_mutex_lock(&pd_lock);
    intptr_t handle = sNextGdi++;
    gdi_entry *e = find_gdi(handle, G_BRUSH, 1);
    if (e)
        e->color = color & 0x00FFFFFF;
    pthread_mutex_unlock(&pd_lock);
    return e ? handle : 0;
}

EXPORT intptr_t CreatePatternBrush(intptr_t hBitmap)
{
    if (hBitmap == 0)
        return 0;
    return CreateSolidBrush(0);
}

EXPORT BOOL DeleteObject(intptr_t obj)
{
    pthread_mutex_lock(&pd_lock);
    gdi_entry *e = find_gdi(obj, G_BRUSH, 0);
    if (e)
        e->kind = G_FREE;
    pthread_mutex_unlock(&pd_lock);
    return e != NULL;
}

/* Device contexts that Mono's Graphics hands out are tracked from their first use. */
EXPORT int SaveDC(intptr_t hdc)
{
    pthread_mutex_lock(&pd_lock);
    gdi_entry *e = find_gdi(hdc, G_DC, 1);
    int level = 0;
    if (e && e->saved < 7)
    {
        e->saved++;
        e->selected[e->saved] = e->selected[e->saved - 1];
        level = e->saved;
    }
    pthread_mutex_unlock(&pd_lock);
    return level;
}

EXPORT BOOL RestoreDC(intptr_t hdc, int nSavedDC)
{
    pthread_mutex_lock(&pd_lock);
    gdi_entry *e = find_gdi(hdc, G_DC, 0);
    int level = e ? (nSavedDC < 0 ? e->saved + 1 + nSavedDC : nSavedDC) : -1;
    BOOL ok = e && level >= 1 && level <= e->saved;
    if (ok)
    {
        e->selected[level - 1] = e->selected[level];
        e->saved = level - 1;
    }
    pthread_mutex_unlock(&pd_lock);
    return ok;
}

EXPORT intptr_t SelectObject(intptr_t hdc, intptr_t obj)
{
    if (hdc == 0 || obj == 0)
        return 0;
    pthread_mutex_lock(&pd_lock);
    gdi_entry *e = find_gdi(hdc, G_DC, 1);
    intptr_t previous = 0;
    if (e)
    {
        previous = e->selected[e->saved];
        e->selected[e->saved] = obj;
    }
    pthread_mutex_unlock(&pd_lock);
    /* The first selection replaces the stock object, given here as the object itself */
    return previous ? previous : obj;
}

/* Raster operations read the source when their bits differ on the source. */
static int rop_uses_source(int rop)
{
    return (((rop >> 2) ^ rop) & 0x00330000) != 0;
}

/* Under Mono, Graphics.GetHdc hands out the libgdiplus graphics object as the device
   context. Its head holds the back end (0: cairo) and the cairo context that draws on the
   bitmap or window, so pixels can be copied and text drawn with cairo. */
typedef struct gdiplus_graphics
{
    int backend;
    void *ct;
} gdiplus_graphics;

#define SRCCOPY 0x00CC0020

/* A function of the cairo library that libgdiplus loaded, NULL if it isn't loaded. */
static void *cairo_function(const char *name)
{
    void *cairo = dlopen("libcairo.so.2", RTLD_NOW | RTLD_NOLOAD);
    if (cairo == NULL)
        return NULL;
    void *function = dlsym(cairo, name);
    dlclose(cairo);
    return function;
}

/* Nonzero if the memory at p is mapped. The device contexts of GetDC and CreateDC are
   small numbers, not addresses. */
static int mapped(const void *p, size_t size)
{
    long page = sysconf(_SC_PAGESIZE);
    uintptr_t start = (uintptr_t)p & ~(uintptr_t)(page - 1);
    unsigned char vec[2];
    return p != NULL && mincore((void *)start, (uintptr_t)p + size - start, vec) == 0;
}

/* The cairo context behind a device context of Mono's Graphics, NULL for any other. */
static void *mono_context(intptr_t hdc)
{
    pthread_mutex_lock(&pd_lock);
    gdi_entry *e = find_gdi(hdc, G_DC, 0);
    int fromGetDC = e && e->fromGetDC;
    pthread_mutex_unlock(&pd_lock);
    int (*status)(void *) = cairo_function("cairo_status");
    gdiplus_graphics *graphics = (gdiplus_graphics *)hdc;
    if (fromGetDC || status == NULL || !mapped(graphics, sizeof(*graphics)) ||
        graphics->backend != 0 || !mapped(graphics->ct, sizeof(void *)) || status(graphics->ct) != 0)
        return NULL;
    return graphics->ct;
}

/* Nonzero if the window is the parent or one of its descendants. */
static int in_window_tree(Display *display, Window parent, Window window)
{
    Window root, up, *children = NULL;
    unsigned int count = 0;
    int found = parent == window;
    if (!found && XQueryTree(display, parent, &root, &up, &children, &count))
        for (unsigned int i = 0; i < count && !found; i++)
            found = in_window_tree(display, children[i], window);
    if (children)
        XFree(children);
    return found;
}

/* The screen's pixels where a window of the X display (the root included) shows, with the
   windows shown over it, as BitBlt reads a window's device context on Windows: an image
   surface made from the root window, its rectangle clipped to the screen (the copy's source
   and destination moved to match), NULL if the surface is no window of the display. */
static void *screen_pixels(void *surface, int *srcX, int *srcY, int *destX, int *destY,
                           int *width, int *height, XImage **image)
{
    int (*get_type)(void *) = cairo_function("cairo_surface_get_type");
    unsigned long (*get_drawable)(void *) = cairo_function("cairo_xlib_surface_get_drawable");
    void *(*create)(unsigned char *, int, int, int, int) = cairo_function("cairo_image_surface_create_for_data");
    Display *display = pd_x_display();
    if (!get_type || !get_drawable || !create || !display || get_type(surface) != 3)   /* XLIB */
        return NULL;
    Window root = DefaultRootWindow(display), window = get_drawable(surface), child;
    int x, y;
    if (!in_window_tree(display, root, window) ||
        !XTranslateCoordinates(display, window, root, *srcX, *srcY, &x, &y, &child))
        return NULL;
    int left = x < 0 ? 0 : x, top = y < 0 ? 0 : y;
    int right = x + *width, bottom = y + *height;
    if (right > DisplayWidth(display, DefaultScreen(display)))
        right = DisplayWidth(display, DefaultScreen(display));
    if (bottom > DisplayHeight(display, DefaultScreen(display)))
        bottom = DisplayHeight(display, DefaultScreen(display));
    if (right <= left || bottom <= top)
        return NULL;
    *image = XGetImage(display, root, left, top, right - left, bottom - top, AllPlanes, ZPixmap);
    if (*image == NULL)
        return NULL;
    if ((*image)->bits_per_pixel != 32 || (*image)->bytes_per_line != (right - left) * 4)
    {
        XDestroyImage(*image);
        return NULL;
    }
    *destX += left - x;
    *destY += top - y;
    *srcX = *srcY = 0;
    *width = right - left;
    *height = bottom - top;
    return create((unsigned char *)(*image)->data, 1, *width, *height, *width * 4);   /* RGB24 */
}

/* Copies pixels between two Mono device contexts; 0 if either is not one. */
static int cairo_copy(intptr_t destHdc, int destX, int destY, int width, int height,
                      intptr_t srcHdc, int srcX, int srcY)
{
    void *dest = mono_context(destHdc), *src = mono_context(srcHdc);
    void *(*get_target)(void *) = cairo_function("cairo_get_target");
    void (*surface_flush)(void *) = cairo_function("cairo_surface_flush");
    void (*save)(void *) = cairo_function("cairo_save");
    void (*restore)(void *) = cairo_function("cairo_restore");
    void (*identity)(void *) = cairo_function("cairo_identity_matrix");
    void (*reset_clip)(void *) = cairo_function("cairo_reset_clip");
    void (*set_source)(void *, void *, double, double) = cairo_function("cairo_set_source_surface");
    void (*set_operator)(void *, int) = cairo_function("cairo_set_operator");
    void (*rectangle)(void *, double, double, double, double) = cairo_function("cairo_rectangle");
    void (*fill)(void *) = cairo_function("cairo_fill");
    void (*surface_destroy)(void *) = cairo_function("cairo_surface_destroy");
    if (!dest || !src || !get_target || !surface_flush || !save || !restore || !identity ||
        !reset_clip || !set_source || !set_operator || !rectangle || !fill || !surface_destroy)
        return 0;
    XImage *image = NULL;
    void *surface = get_target(src);
    void *pixels = screen_pixels(surface, &srcX, &srcY, &destX, &destY, &width, &height, &image);
    if (pixels)
        surface = pixels;
    surface_flush(surface);
    save(dest);
    identity(dest);
    reset_clip(dest);
    set_source(dest, surface, destX - srcX, destY - srcY);
    set_operator(dest, 1);   /* CAIRO_OPERATOR_SOURCE */
    rectangle(dest, destX, destY, width, height);
    fill(dest);
    restore(dest);
    if (pixels)
    {
        surface_destroy(pixels);
        XDestroyImage(image);
    }
    return 1;
}

EXPORT BOOL BitBlt(intptr_t destHdc, int destX, int destY, int destWidth, int destHeight,
                   intptr_t srcHdc, int srcX, int srcY, int rop)
{
    if (destHdc == 0 || destWidth < 0 || destHeight < 0 || (rop_uses_source(rop) && srcHdc == 0))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    if (rop == SRCCOPY && cairo_copy(destHdc, destX, destY, destWidth, destHeight, srcHdc, srcX, srcY))
        return TRUE;
    /* The desktop of GetDC holds no pixels; other raster operations are not drawn */
    pd_set_last_error(ERROR_NOT_SUPPORTED);
    return FALSE;
}

EXPORT BOOL PatBlt(intptr_t hdc, int xLeft, int yTop, int width, int height, int rop)
{
    (void)xLeft; (void)yTop; (void)width; (void)height;
    if (hdc == 0 || rop_uses_source(rop))
    {
        pd_set_last_error(ERROR_INVALID_PARAMETER);
        return FALSE;
    }
    return TRUE;
}

#define DT_CENTER     0x00000001
#define DT_RIGHT      0x00000002
#define DT_VCENTER    0x00000004
#define DT_BOTTOM     0x00000008
#define DT_SINGLELINE 0x00000020
#define DT_CALCRECT   0x00000400
#define DT_LINE_HEIGHT 16
#define DT_CHAR_WIDTH  7

/* Draws the text in black with cairo's sans font on a device context of Mono's Graphics.
   The extents come from cairo, or from a fixed cell of 7x16 pixels on other device
   contexts. Returns the height of the text. */
EXPORT int DrawText(intptr_t hdc, const char *text, int length, RECT *rc, unsigned int format)
{
    if (hdc == 0 || text == NULL || rc == NULL)
        return 0;
    if (length < 0 || length > (int)strlen(text))
        length = (int)strlen(text);

    /* The text without its prefix marks: "&&" draws "&" */
    char *plain = malloc((size_t)length + 1);
    int n = 0;
    for (int i = 0; i < length; i++)
    {
        if (text[i] == '&' && i + 1 < length)
            i++;
        if (text[i] != '\r' && (text[i] != '\n' || !(format & DT_SINGLELINE)))
            plain[n++] = text[i];
    }
    plain[n] = 0;

    int lines = 1, column = 0, widest = 0;
    for (int i = 0; i < n; i++)
    {
        if (plain[i] == '\n')
        {
            lines++;
            column = 0;
        }
        else if (++column > widest)
            widest = column;
    }
    double width = widest * DT_CHAR_WIDTH, height = lines * DT_LINE_HEIGHT, ascent = 12;

    void *ct = mono_context(hdc);
    void (*select_font)(void *, const char *, int, int) = cairo_function("cairo_select_font_face");
    void (*set_size)(void *, double) = cairo_function("cairo_set_font_size");
    void (*text_extents)(void *, const char *, double *) = cairo_function("cairo_text_extents");
    void (*font_extents)(void *, double *) = cairo_function("cairo_font_extents");
    void (*save)(void *) = cairo_function("cairo_save");
    void (*restore)(void *) = cairo_function("cairo_restore");
    void (*set_rgb)(void *, double, double, double) = cairo_function("cairo_set_source_rgb");
    void (*move_to)(void *, double, double) = cairo_function("cairo_move_to");
    void (*show_text)(void *, const char *) = cairo_function("cairo_show_text");
    int draw = ct && select_font && set_size && text_extents && font_extents && save && restore &&
        set_rgb && move_to && show_text && lines == 1;
    if (draw)
    {
        double te[6], fe[5];   /* cairo_text_extents_t, cairo_font_extents_t */
        save(ct);
        select_font(ct, "sans", 0, 0);
        set_size(ct, 12);
        text_extents(ct, plain, te);
        font_extents(ct, fe);
        width = te[4];
        height = fe[2];
        ascent = fe[0];
    }

    if (format & DT_CALCRECT)
    {
        rc->right = rc->left + (int)(width + 0.5);
        rc->bottom = rc->top + (int)(height + 0.5);
    }
    else if (draw)
    {
        double x = rc->left, y = rc->top;
        if (format & DT_CENTER)
            x = (rc->left + rc->right - width) / 2;
        else if (format & DT_RIGHT)
            x = rc->right - width;
        if ((format & DT_SINGLELINE) && (format & DT_VCENTER))
            y = (rc->top + rc->bottom - height) / 2;
        else if ((format & DT_SINGLELINE) && (format & DT_BOTTOM))
            y = rc->bottom - height;
        set_rgb(ct, 0, 0, 0);
        move_to(ct, x, y + ascent);
        show_text(ct, plain);
    }
    if (draw)
        restore(ct);
    free(plain);
    return (int)(height + 0.5);
}
