/*
 * Shared state of the Windows stand-in (stubs/win32): the model of the machine that the
 * program sees through its Win32 calls. One board of the G550 family with two outputs,
 * \\.\DISPLAY1 and \\.\DISPLAY2. win32.c keeps the display settings; the driver's escapes
 * (escape.c) may read them under pd_lock.
 */
#ifndef PDWIN32_H
#define PDWIN32_H

#include <pthread.h>
#include <stdint.h>
#include <X11/Xlib.h>

typedef int32_t BOOL;
typedef void *HANDLE;
#define TRUE  1
#define FALSE 0

/* Win32 error codes the stand-in reports through GetLastError (and errno, which Mono reads
   for SetLastError=true). */
#define ERROR_FILE_NOT_FOUND            2
#define ERROR_PATH_NOT_FOUND            3
#define ERROR_ACCESS_DENIED             5
#define ERROR_INVALID_HANDLE            6
#define ERROR_NOT_SUPPORTED             50
#define ERROR_FILE_EXISTS               80
#define ERROR_INVALID_PARAMETER         87
#define ERROR_MOD_NOT_FOUND             126
#define ERROR_UNKNOWN_REVISION          1305
#define ERROR_NO_SUCH_PRIVILEGE         1313
#define ERROR_PRIVILEGE_NOT_HELD        1314
#define ERROR_INVALID_WINDOW_HANDLE     1400
#define ERROR_HOTKEY_ALREADY_REGISTERED 1409
#define ERROR_HOTKEY_NOT_REGISTERED     1419

void pd_set_last_error(int error);

/* The stand-in's own connection to the X display (DISPLAY) that Mono shows the program's
   windows on, opened at first use; NULL where there is none. Any thread may use it. */
Display *pd_x_display(void);

/* The board */
#define PD_BOARD_NAME      "Matrox G550 - English"
#define PD_BOARD_PNP_ID    "PCI\\VEN_102B&DEV_2527&SUBSYS_0F42102B&REV_01"
#define PD_VIDEO_KEY       "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Video\\{5C2D6E8A-3F41-4B7C-9A0E-2D17B4C86F3E}"
#define PD_DISPLAY_COUNT   2

/* Settings of one display: the mode and where it sits on the desktop. A display whose width
   or height is 0 is detached from the desktop. */
typedef struct pd_settings
{
    int x, y;
    int width, height;
    int bpp;
    int frequency;
} pd_settings;

typedef struct pd_display
{
    const char *name;       /* \\.\DISPLAYn */
    const char *key;        /* PD_VIDEO_KEY\000n */
    pd_settings current;    /* in use */
    pd_settings registry;   /* stored with CDS_UPDATEREGISTRY, applied by a reset */
    int outputCount;        /* outputs it shows side by side, each with an equal share of its
                               width: 1, more in a merged display setup, 0 for none */
    int outputs[PD_DISPLAY_COUNT];  /* their indexes, from the left; set by the driver */
    int pivoted;            /* turned a quarter (90 or 270 degrees) by the driver: its modes
                               are as wide as they are high otherwise */
} pd_display;

extern pthread_mutex_t pd_lock;
extern pd_display pd_displays[PD_DISPLAY_COUNT];
extern int pd_primary;           /* index in pd_displays */
extern int pd_registry_primary;  /* primary once the registry is applied */

/* Index of a display by name (case-insensitive), -1 if there is none. Call under pd_lock. */
int pd_display_index(const char *name);

/* Nonzero if the output is attached to the desktop. */
#define PD_ATTACHED(s) ((s).width > 0 && (s).height > 0)

#endif
