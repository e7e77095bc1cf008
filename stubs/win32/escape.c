/*
 * Stand-in for the display driver of the graphics board, reached through gdi32: CreateDC on a
 * display (\\.\DISPLAY1, \\.\DISPLAY2), ExtEscape with the driver escape, DeleteDC. It is the
 * driver of one G550-family board (engine 0x102B2527, two outputs, dual-head) and answers every
 * function of the escape protocol written down in
 * Matrox.PowerDesk.Escapes/src/BasicEscape.cs, with the buffer layouts of EscapeBuffers.cs.
 *
 * The board's state is kept here, under pd_lock (the lock of the whole stand-in, also taken by
 * the program's notification thread): Get functions return the board's data or what a Set last
 * stored, Set functions store and report success (a Test only checks), features keep their
 * activation, outputs and attributes. The outputs' modes and positions are win32.c's display
 * settings (pdwin32.h): output n is pd_displays[n], but for a display setup that merges both
 * outputs, shown side by side on pd_displays[0], and a single display setup, which shows
 * pd_displays[0] alone.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#include "pdwin32.h"

#define EXPORT __attribute__((visibility("default")))

/* ------------------------------------------------------------------------------------------
 * Protocol (BasicEscape.cs)
 * ---------------------------------------------------------------------------------------- */

#define DRIVERESCAPE        0x7A10
#define QUERYESCSUPPORT     8

enum
{
    QUERYVERSION = 1, GETBOARDINFO, GETDRIVERINFO, GETDRIVERNAMES, GETBIOSINFO, GETMEMORYINFO,
    GETRAMDACINFO, ENUMDISPLAYOUTPUTS, GETOUTPUTINFO, GETMONITORINFO, ENUMSTDVIDPARMS,
    ISADAPTERATTRIBUTESUPPORTED, ISADAPTERATTRIBUTEADJUSTABLE, GETADAPTERATTRIBUTES,
    SETADAPTERATTRIBUTES, ISDISPLAYATTRIBUTESUPPORTED, ISDISPLAYATTRIBUTEADJUSTABLE,
    GETDISPLAYATTRIBUTES, SETDISPLAYATTRIBUTES, ISOUTPUTATTRIBUTESUPPORTED,
    ISOUTPUTATTRIBUTEADJUSTABLE, GETOUTPUTATTRIBUTES, SETOUTPUTATTRIBUTES, GETPROCAMP, SETPROCAMP,
    SETMONITORRANGE, TRANSACTION, GETNOTIFICATIONLIST, GETEVENTSCOMPLETIONTASKS, MAPUSEREVENT,
    GETAPPHINTS, GETAPPHINTSCAPS, SETAPPHINTS, DELETEAPPHINTS, ISFEATURESUPPORTED,
    CREATEFEATUREHANDLE, DESTROYFEATUREHANDLE, GETFEATUREINSTANCEHANDLES, GETFEATUREINFO,
    GETFEATURESUPPORTEDSOURCES, GETFEATURESUPPORTEDDESTINATIONS,
    FINDFEATURESOURCESUPPORTEDATTRIBUTES, FINDFEATURESOURCESADJUSTABLEATTRIBUTES,
    FINDFEATUREDESTINATIONSUPPORTEDATTRIBUTES, FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES,
    GETFEATURESOURCEATTRIBUTES, GETFEATUREDESTINATIONATTRIBUTES, SETFEATURESOURCESATTRIBUTES,
    SETFEATUREDESTINATIONSATTRIBUTES, SETFEATUREACTIVATEDSTATE, UPDATEFEATUREOUTPUTS,
    BRINGFEATURETOTOP, GETFEATUREDESTINATIONSTACK, GETFEATURESCHANGES, WINDOWTRACK,
    WNDOBJECTSETUP
};

#define OUTPUTS             2
#define MAXTASKS            1024
#define FIELDS_SIZE         2116        /* FeatureAttributeFields */

typedef struct { int32_t ulSizeIn, ulFunction, ulSizeOut; } esc_header;
typedef struct { int32_t width, height, depth, refresh; } drv_mode;

/* DrvCompletionTask: id, then the task info (change view: output, mode), output at byte 36. */
typedef struct
{
    int32_t id;
    int32_t changeOutput;
    drv_mode mode;
    int32_t reserved[3];
    int32_t output;
} drv_task;

typedef struct { int32_t width, height; uint8_t sequence[4]; } drv_layout;
typedef struct { int32_t layouts; drv_layout layout[4]; int32_t reserved; } drv_setup;

/* AdapterAttributeValues, 33 ints */
typedef struct
{
    int32_t busMastering, agpSpeed;
    drv_setup setup;
    int32_t registered, dx10Bits, dxFsaa, dxTextureFiltering, dxFlipOnVBlank, dxPolygonOffset,
            desktop10Bits, lineAntiAliasing, textGamma, motionComp, overlay, portraitModes,
            pitchYV12, pitchYUY2, flipOverlayOnVSync, oglStereo, doubleBuffered;
} adapter_values;

/* Edge overlap: the overlap and its bound in hundredths of a percent of the reference mode's
   width (height for M), the step in pixels. */
typedef struct { int32_t overlap, maxOverlap, granularity; } drv_overlap;

/* DisplayAttributeValues, 24 ints */
typedef struct
{
    int32_t largeCursors, colorCursors, alphaCursors, bitmapCaching, alternateFill,
            pivotOrientation, pivotStyle, useGrayPalette, grayPaletteMode, useKiloGray, useColors,
            useEdgeOverlap;
    drv_overlap overlap[4];
} display_values;

typedef struct { int32_t minH, maxH, minV, maxV, width, height; } drv_range;

_Static_assert(sizeof(drv_task) == 40, "DrvCompletionTask");
_Static_assert(sizeof(drv_setup) == 56, "DrvDisplaySetup");
_Static_assert(sizeof(adapter_values) == 33 * 4, "AdapterAttributeValues");
_Static_assert(sizeof(display_values) == 24 * 4, "DisplayAttributeValues");

/* In and Out buffers used here by name (the others are read as int arrays). */
typedef struct { esc_header h; int32_t test, count, ids[32]; adapter_values values; } set_adapter_in;
typedef struct { esc_header h; int32_t test, count, ids[32]; display_values values; } set_display_in;
typedef struct { esc_header h; int32_t test, output, count, ids[32]; int32_t tvStandard; } set_output_in;
typedef struct { int32_t result, results[32]; drv_task tasks[MAXTASKS]; } set_out;

typedef struct
{
    int32_t result;
    adapter_values values, defaults;
    int32_t agpSpeeds, agpSpeed[8];
    int32_t setups;
    drv_setup setup[16];
} get_adapter_out;

typedef struct
{
    int32_t result;
    display_values values;
    drv_mode referenceMode;
    int32_t reordering;
    int32_t orientations, orientation[8];
    int32_t styles, style[8];
    int32_t grayModes, grayMode[8];
} get_display_out;

typedef struct { esc_header h; int32_t feature, outputs, test, actions; uint8_t fields[FIELDS_SIZE]; } set_feature_in;
typedef struct { int32_t applied; drv_task tasks[MAXTASKS]; } set_feature_out;
typedef struct { int32_t result; uint8_t fields[FIELDS_SIZE]; } get_feature_out;

_Static_assert(sizeof(set_adapter_in) == 280, "SetAdapterAttributesIn");
_Static_assert(sizeof(set_display_in) == 244, "SetDisplayAttributesIn");
_Static_assert(sizeof(set_output_in) == 156, "SetOutputAttributesIn");
_Static_assert(sizeof(set_feature_in) == 28 + FIELDS_SIZE, "SetFeature*AttributesIn");

/* WndTrackIn */
typedef struct { intptr_t window; int32_t left, top, right, bottom; } drv_wnd;
typedef struct { esc_header h; int32_t type; char processName[12]; drv_wnd data[]; } wndtrack_in;

/* ------------------------------------------------------------------------------------------
 * The board
 * ---------------------------------------------------------------------------------------- */

/* Modes the monitors take (as win32.c lists them), 32 bpp. */
static const int sModeSizes[][2] = { { 640, 480 }, { 800, 600 }, { 1024, 768 }, { 1280, 1024 } };
static const int sModeRates[] = { 60, 75, 85 };
#define MODE_SIZES 4
#define MODE_RATES 3

/* Standard video timings (EnumStdVidParms): refresh Hz, line kHz, pixel clock kHz, horizontal
   front porch, sync, back porch, overscan (pixels), vertical ones (lines), signal mode. */
static const int32_t sStdTimings[][12] =
{
    { 60, 31, 25175, 16,  96,  48, 0, 10, 2, 33, 0, 0 },
    { 60, 37, 40000, 40, 128,  88, 0,  1, 4, 23, 0, 12 },
    { 60, 48, 65000, 24, 136, 160, 0,  3, 6, 29, 0, 0 },
    { 60, 64, 108000, 48, 112, 248, 0,  1, 3, 38, 0, 12 },
};
#define STD_TIMINGS 4

#define AGP_1X 1
#define AGP_2X 2
#define AGP_4X 4

/* Attribute support: adapter ids 1 to 20, display ids 1 to 18. Ids missing from a list are
   not supported by this board; read-only ids are supported but not adjustable. */
static const int sAdapterSupported[] = { 1, 2, 3, 4, 7, 8, 9, 10, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
static const int sDisplaySupported[] = { 1, 2, 3, 4, 5, 6, 7, 11, 12, 13, 14, 15, 16, 17, 18 };
static const int sDisplayReadOnly[] = { 16, 17 };
#define NO_OUTPUT 255                /* an empty slot of a layout's output sequence */
#define OUTPUT_ATTRIBUTE_TVSTANDARD 1
#define TV_OUTPUT 1                 /* the output that drives a TV */

static adapter_values sAdapter, sAdapterDefaults;
static display_values sDisplay[PD_DISPLAY_COUNT], sDisplayDefaults;
static int sTVStandard[OUTPUTS];
static const int sTVStandards[] = { 1, 2, 3 };          /* NTSC, PAL, PAL60 */
static drv_setup sSetups[4];
static int sSetupCount;

/* ProcAmp: categories 2 (desktop on TV) to 4 (video on TV), ids 1 to 7. */
typedef struct { int supported, current, def, min, max, increment; } procamp;
static procamp sProcAmp[5][8];

/* The image of the monitor on each output as the monitor adjust feature shapes it: its refresh
   rate and its position and size in steps from the mode's default. The mode's customization
   (Save, Restore, Delete, Reset) and the snapshot of a trial adjustment (SaveSnapshot,
   RestoreSnapshot) hold the same. */
typedef struct { int32_t refresh, x, y, width, height; } monitor_image;
static const monitor_image sDefaultImage = { 60, 0, 0, 0, 0 };
static monitor_image sImage[OUTPUTS], sCustomization[OUTPUTS], sSnapshot[OUTPUTS];
static int sCustomized[OUTPUTS];

static drv_range sRanges[16];
static int sRangeCount;
static int sTransactions;

static int sNotifications[32];
static int sNotificationCount;
static int32_t sChanges[32][2];
static int sChangeCount;

typedef struct { int32_t user, kernel; } event_map;
static event_map sEvents[8];
static int32_t sNextKernelHandle = 0x4000;

typedef struct { char name[260]; int32_t modes[11]; } app_hints;
static app_hints sAppHints[64];
static int sAppHintCount;

static char sTrackedProcess[12];
static int sTrackedWindows;
static int sWndTrackEnabled[3];

static int sInitialized;

/* ------------------------------------------------------------------------------------------
 * Features: instances of the feature types, each on a combination of source outputs and one of
 * destination outputs (bit n = output n), handle 0x100 + slot. The desktop of each display is
 * an instance from the start; the program creates the others.
 * ---------------------------------------------------------------------------------------- */

enum { F_DESKTOP = 1, F_CLONE, F_DVDMAX, F_ZOOM, F_PIXELTOUCH, F_ADJUST_TV, F_ADJUST_MONITOR,
       F_THEATREVUE, F_WELVIRIA, F_ADJUST_FEATURES, FEATURES = F_ADJUST_FEATURES };
#define HANDLE_BASE 0x100

/* One attribute of a feature's sources (dest 0) or destinations (dest 1): its mask bit and its
   place in the attribute fields (Get Out byte 4 + offset, Set In byte 28 + offset). */
typedef struct { int feature, dest; int32_t bit; int offset, size, readOnly; } field_desc;

static const field_desc sFields[] =
{
    { F_CLONE,           1, 0x1,     0,    4, 0 },    /* method */
    { F_CLONE,           1, 0x2,     4,    4, 0 },    /* prescale */
    { F_DVDMAX,          0, 0x1,     0,    4, 0 },    /* preserve cropping */
    { F_DVDMAX,          0, 0x2,     4,    4, 0 },    /* preserve aspect ratio */
    { F_DVDMAX,          0, 0x4,     8,    4, 0 },    /* sync method */
    { F_DVDMAX,          0, 0x8,     12,   4, 0 },    /* change field order */
    { F_DVDMAX,          1, 0x1,     0,    4, 0 },    /* aspect ratio */
    { F_DVDMAX,          1, 0x2,     4,    4, 1 },    /* video running */
    { F_DVDMAX,          1, 0x4,     8,    4, 0 },    /* toggle stream */
    { F_ZOOM,            0, 0x1,     0,    16, 0 },   /* source rectangle */
    { F_ZOOM,            0, 0x2,     16,   4, 0 },    /* panning style */
    { F_ZOOM,            1, 0x1,     0,    4, 0 },    /* filtering */
    { F_PIXELTOUCH,      0, 0x1,     0,    4, 1 },    /* supported zoom factors */
    { F_PIXELTOUCH,      0, 0x2,     4,    4, 0 },    /* zoom factor */
    { F_PIXELTOUCH,      0, 0x4,     8,    8, 0 },    /* origin */
    { F_PIXELTOUCH,      1, 0x10000, 0,    4, 1 },    /* supported types */
    { F_PIXELTOUCH,      1, 0x20000, 4,    4, 0 },    /* type */
    { F_PIXELTOUCH,      1, 0x40000, 8,    4, 0 },    /* panning style */
    { F_ADJUST_TV,       1, 0x1,     0,    16, 1 },   /* bounding rectangle */
    { F_ADJUST_TV,       1, 0x2,     16,   16, 0 },   /* display rectangle */
    { F_ADJUST_TV,       1, 0x4,     32,   4, 0 },    /* overscan */
    { F_ADJUST_MONITOR,  1, 0x1,     0,    4, 0 },    /* customizations in use */
    { F_ADJUST_MONITOR,  1, 0x2,     4,    4, 0 },    /* refresh */
    { F_ADJUST_MONITOR,  1, 0x4,     8,    4, 0 },    /* current mode customized */
    { F_ADJUST_MONITOR,  1, 0x8,     12,   4, 1 },    /* outside Windows pruning */
    { F_ADJUST_MONITOR,  1, 0x10,    16,   4, 0 },    /* customization command */
    { F_ADJUST_MONITOR,  1, 0x20,    20,   4, 0 },    /* image command */
    { F_THEATREVUE,      0, 0x1,     0,    16, 0 },   /* source rectangle */
    { F_THEATREVUE,      1, 0x1,     0,    4, 0 },    /* filtering */
    { F_THEATREVUE,      1, 0x2,     1028, 16, 0 },   /* mode */
    { F_THEATREVUE,      1, 0x4,     1060, 4, 0 },    /* orientation */
    { F_WELVIRIA,        0, 0x1,     0,    16, 0 },   /* source rectangle */
    { F_WELVIRIA,        1, 0x1,     0,    4, 0 },    /* filtering */
    { F_WELVIRIA,        1, 0x2,     1028, 16, 0 },   /* mode */
    { F_ADJUST_FEATURES, 1, 0x1,     0,    4, 0 },    /* fixed resolution */
    { F_ADJUST_FEATURES, 1, 0x2,     2068, 48, 0 },   /* mode with its properties */
};
#define FIELD_COUNT (int)(sizeof(sFields) / sizeof(sFields[0]))

#define INSTANCES 32

typedef struct
{
    int type;               /* 0: free slot */
    int enabled;
    int32_t sources, destinations;
    uint8_t fields[2][OUTPUTS][FIELDS_SIZE]; /* [sources/destinations][output] */
} feature;

static feature sFeatures[INSTANCES];

/* Feature stack of each output, top first. */
static int32_t sStack[OUTPUTS][INSTANCES];
static int sStackCount[OUTPUTS];

static void put_int(uint8_t *fields, int offset, int32_t value)
{
    memcpy(fields + offset, &value, sizeof(value));
}

static void put_rect(uint8_t *fields, int offset, int left, int top, int right, int bottom)
{
    put_int(fields, offset, left);
    put_int(fields, offset + 4, top);
    put_int(fields, offset + 8, right);
    put_int(fields, offset + 12, bottom);
}

static void put_mode(uint8_t *fields, int offset, int width, int height, int depth, int refresh)
{
    put_rect(fields, offset, width, height, depth, refresh);
}

/* The supported mode table of the stretching features: 64 records of 16 bytes at field 4. */
static void put_stretch_modes(uint8_t *fields)
{
    for (int i = 0; i < MODE_SIZES; i++)
        put_mode(fields, 4 + i * 16, sModeSizes[i][0], sModeSizes[i][1], 32, 60);
    put_mode(fields, 1028, 1024, 768, 32, 60);
}

/* Feature adjust: 43 records of 48 bytes at field 4 (mode, then one byte per property: mode
   id, scanning method, refresh divider, copy protection, category), the selection at 2068. */
static void put_adjust_mode(uint8_t *fields, int offset, int width, int height, int refresh)
{
    put_mode(fields, offset, width, height, 32, refresh);
    fields[offset + 16] = 255;  /* mode id: not applicable */
    fields[offset + 17] = 1;    /* progressive */
    fields[offset + 18] = 1;    /* no refresh divider */
    fields[offset + 19] = 255;  /* copy protection: not applicable */
    fields[offset + 20] = 1;    /* standard */
}

static int32_t handle_of(const feature *f) { return HANDLE_BASE + (int32_t)(f - sFeatures); }

static feature *feature_of(int32_t handle)
{
    int slot = handle - HANDLE_BASE;
    if (slot < 0 || slot >= INSTANCES || sFeatures[slot].type == 0)
        return NULL;
    return &sFeatures[slot];
}

/* Features shown on their own source outputs; the others show their sources on other outputs. */
static int on_own_outputs(int type)
{
    return type == F_DESKTOP || type == F_PIXELTOUCH || type == F_ADJUST_TV || type == F_ADJUST_MONITOR ||
           type == F_ADJUST_FEATURES;
}

/* Refresh rates the monitor on an output takes: the CRT all of them, the TV the first. */
static int monitor_rates(int output)
{
    return output == 0 ? MODE_RATES : 1;
}

static int output_display(int output, int *place);

/* Source combinations of a feature type: one output, the TV output for the TV adjustments; a
   feature that shows its sources on other outputs takes them from the desktop, so only from
   an output that an attached display shows. */
static int source_combinations(int type, int32_t *combinations)
{
    int count = 0, place;
    if (type == F_ADJUST_TV)
    {
        combinations[0] = 1 << TV_OUTPUT;
        return 1;
    }
    for (int o = 0; o < OUTPUTS; o++)
    {
        const pd_display *d = &pd_displays[output_display(o, &place)];
        if (on_own_outputs(type) || (d->outputCount > 0 && PD_ATTACHED(d->current)))
            combinations[count++] = 1 << o;
    }
    return count;
}

/* Destination combinations of a feature type with these sources. */
static int destination_combinations(int type, int32_t sources, int32_t *combinations)
{
    int32_t all = (1 << OUTPUTS) - 1;
    if (sources == 0)
        return 0;
    combinations[0] = on_own_outputs(type) ? sources : all & ~sources;
    return combinations[0] != 0;
}

static int is_combination(const int32_t *combinations, int count, int32_t outputs)
{
    for (int i = 0; i < count; i++)
        if (combinations[i] == outputs)
            return 1;
    return 0;
}

static void stack_remove(int32_t handle)
{
    for (int o = 0; o < OUTPUTS; o++)
        for (int i = 0; i < sStackCount[o]; i++)
            if (sStack[o][i] == handle)
            {
                memmove(&sStack[o][i], &sStack[o][i + 1], (sStackCount[o] - i - 1) * sizeof(int32_t));
                sStackCount[o]--;
                break;
            }
}

static void stack_push(int output, int32_t handle)
{
    for (int i = 0; i < sStackCount[output]; i++)
        if (sStack[output][i] == handle)
        {
            memmove(&sStack[output][i], &sStack[output][i + 1], (sStackCount[output] - i - 1) * sizeof(int32_t));
            sStackCount[output]--;
            break;
        }
    memmove(&sStack[output][1], &sStack[output][0], sStackCount[output] * sizeof(int32_t));
    sStack[output][0] = handle;
    sStackCount[output]++;
}

static void notify(int id)
{
    for (int i = 0; i < sNotificationCount; i++)
        if (sNotifications[i] == id)
            return;
    if (sNotificationCount < 32)
        sNotifications[sNotificationCount++] = id;
}

#define NOTIFICATION_FEATURESCHANGED 3
#define FEATURECHANGE_VISIBILITY    8
#define FEATURECHANGE_STATE         16

/* The change list holds what the driver changed on its own, the feature stack included, which is
   the board's: the client learns of its own Sets (state, attributes) from their results, so a
   feature whose state it sets is not reported back to it. */
static void feature_changed(int32_t handle, int32_t changes)
{
    int i;
    for (i = 0; i < sChangeCount; i++)
        if (sChanges[i][0] == handle)
            break;
    if (i == sChangeCount)
    {
        if (sChangeCount == 32)
            return;
        sChanges[sChangeCount][0] = handle;
        sChanges[sChangeCount++][1] = 0;
    }
    sChanges[i][1] |= changes;
    notify(NOTIFICATION_FEATURESCHANGED);
}

/* The feature on top of each output's stack, 0 for none. */
static void stack_tops(int32_t *tops)
{
    for (int o = 0; o < OUTPUTS; o++)
        tops[o] = sStackCount[o] > 0 ? sStack[o][0] : 0;
}

/* Reports the features covered or uncovered since the tops were taken, but the one whose state
   was set (0 for none). */
static void tops_changed(const int32_t *before, int32_t acted)
{
    int32_t after[OUTPUTS];
    stack_tops(after);
    for (int o = 0; o < OUTPUTS; o++)
        if (after[o] != before[o])
        {
            if (feature_of(before[o]) && before[o] != acted)
                feature_changed(before[o], FEATURECHANGE_VISIBILITY);
            if (feature_of(after[o]) && after[o] != acted)
                feature_changed(after[o], FEATURECHANGE_VISIBILITY);
        }
}

/* A display setup that merges the outputs into one display leaves none to the features shown
   on other outputs than their sources: the driver ends them. */
static void end_features_on_other_outputs(void)
{
    int32_t tops[OUTPUTS];
    stack_tops(tops);
    for (int i = 0; i < INSTANCES; i++)
        if (sFeatures[i].type != 0 && sFeatures[i].enabled && !on_own_outputs(sFeatures[i].type))
        {
            sFeatures[i].enabled = 0;
            stack_remove(handle_of(&sFeatures[i]));
            feature_changed(handle_of(&sFeatures[i]), FEATURECHANGE_STATE);
        }
    tops_changed(tops, 0);
}

/* A new instance of a feature type, not activated and without outputs, its attributes at the
   board's defaults. */
static feature *new_feature(int type)
{
    feature *f = NULL;
    for (int i = 0; i < INSTANCES && f == NULL; i++)
        if (sFeatures[i].type == 0)
            f = &sFeatures[i];
    if (f == NULL)
        return NULL;
    memset(f, 0, sizeof(*f));
    f->type = type;
    for (int o = 0; o < OUTPUTS; o++)
    {
        uint8_t *src = f->fields[0][o], *dst = f->fields[1][o];
        switch (type)
        {
        case F_CLONE:
            put_int(dst, 0, 2);                         /* best quality */
            put_int(dst, 4, 1);
            break;
        case F_DVDMAX:
            put_int(src, 0, 1);
            put_int(src, 4, 2);                         /* use clip size */
            put_int(src, 8, 1);                         /* on page flip */
            put_int(dst, 0, 87381);                     /* 4:3 */
            break;
        case F_ZOOM:
            put_rect(src, 0, 0, 0, 512, 384);
            put_int(src, 16, 2);                        /* edge panning */
            put_int(dst, 0, 2);                         /* bilinear */
            break;
        case F_PIXELTOUCH:
            put_int(src, 0, 2 | 4);                     /* x2, x4 */
            put_int(src, 4, 2);
            put_int(dst, 0, 1);                         /* hardware */
            put_int(dst, 4, 1);
            put_int(dst, 8, 2);
            break;
        case F_ADJUST_TV:
            put_rect(dst, 0, 0, 0, 1024, 768);
            put_rect(dst, 16, 16, 12, 1008, 756);
            break;
        case F_ADJUST_MONITOR:
            put_int(dst, 4, 60);
            break;
        case F_THEATREVUE:
            put_rect(src, 0, 0, 0, 1024, 768);
            put_int(dst, 0, 2);                         /* bilinear */
            put_stretch_modes(dst);
            for (int i = 0; i < 4; i++)
                put_int(dst, 1044 + i * 4, i + 1);      /* 0, 90, 180, 270 degrees */
            put_int(dst, 1060, 1);
            break;
        case F_WELVIRIA:
            put_rect(src, 0, 0, 0, 1024, 768);
            put_int(dst, 0, 2);
            put_stretch_modes(dst);
            break;
        case F_ADJUST_FEATURES:
            /* The modes of the output's monitor */
            put_int(dst, 0, 1);                         /* fixed resolution off */
            for (int i = 0; i < MODE_SIZES; i++)
                for (int r = 0; r < monitor_rates(o); r++)
                    put_adjust_mode(dst, 4 + (i * monitor_rates(o) + r) * 48, sModeSizes[i][0], sModeSizes[i][1], sModeRates[r]);
            put_adjust_mode(dst, 2068, 1024, 768, 60);
            break;
        }
    }
    return f;
}

static int fill_sequences(drv_setup *setup);

static drv_setup make_setup(int layouts, int width, int height, int reserved)
{
    drv_setup s;
    memset(&s, 0, sizeof(s));
    s.layouts = layouts;
    s.reserved = reserved;
    for (int i = 0; i < layouts; i++)
    {
        s.layout[i].width = i == 0 ? width : 1;
        s.layout[i].height = i == 0 ? height : 1;
        memset(s.layout[i].sequence, NO_OUTPUT, 4);
    }
    fill_sequences(&s);
    return s;
}

static void init_board(void)
{
    if (sInitialized)
        return;
    sInitialized = 1;

    /* Adapter: the display setups of a dual-head board, in use: two displays. */
    sSetups[0] = make_setup(1, 1, 1, 0);    /* single display */
    sSetups[1] = make_setup(1, 1, 1, 2);    /* single display, features on the second output */
    sSetups[2] = make_setup(2, 1, 1, 0);    /* two displays */
    sSetups[3] = make_setup(1, 2, 1, 0);    /* one display stretched over both outputs */
    sSetupCount = 4;

    adapter_values *a = &sAdapterDefaults;
    a->busMastering = 1;
    a->agpSpeed = AGP_4X;
    a->setup = sSetups[2];
    a->registered = 0;
    a->dx10Bits = 2;
    a->dxFsaa = 84;
    a->dxTextureFiltering = 0xffffff;
    a->dxFlipOnVBlank = 3;
    a->dxPolygonOffset = 1;
    a->desktop10Bits = 2;
    a->lineAntiAliasing = 2;
    a->textGamma = 22;
    a->motionComp = 1;
    a->overlay = 1;
    a->portraitModes = 2;
    a->pitchYV12 = 2;
    a->pitchYUY2 = 2;
    a->flipOverlayOnVSync = 1;
    a->oglStereo = 2;
    a->doubleBuffered = 2;
    sAdapter = sAdapterDefaults;

    display_values *d = &sDisplayDefaults;
    d->largeCursors = 0;
    d->colorCursors = 1;
    d->alphaCursors = 1;
    d->bitmapCaching = 1;
    d->alternateFill = 0;
    d->pivotOrientation = 1;
    d->pivotStyle = 1;
    d->useGrayPalette = 2;
    d->grayPaletteMode = 1;
    d->useKiloGray = 2;
    d->useColors = 1;
    d->useEdgeOverlap = 0;
    for (int i = 0; i < 4; i++)
    {
        d->overlap[i].maxOverlap = 2500;
        d->overlap[i].granularity = 8;
    }
    for (int i = 0; i < PD_DISPLAY_COUNT; i++)
        sDisplay[i] = sDisplayDefaults;

    for (int o = 0; o < OUTPUTS; o++)
    {
        sTVStandard[o] = 1;
        sImage[o] = sCustomization[o] = sSnapshot[o] = sDefaultImage;
    }

    /* ProcAmp ranges: brightness, contrast, saturation 0..255; hue -180..180; gamma 50..300;
       anti-flicker 0..3; color 0..1. */
    static const procamp brightness = { 1, 128, 128, 0, 255, 1 };
    static const procamp hue = { 1, 0, 0, -180, 180, 1 };
    static const procamp gamma = { 1, 100, 100, 50, 300, 10 };
    static const procamp antiFlicker = { 1, 1, 1, 0, 3, 1 };
    static const procamp color = { 1, 1, 1, 0, 1, 1 };
    for (int c = 2; c <= 4; c++)
    {
        sProcAmp[c][2] = brightness;
        sProcAmp[c][4] = brightness;
        sProcAmp[c][7] = brightness;
        sProcAmp[c][6] = hue;
    }
    sProcAmp[2][1] = antiFlicker;
    sProcAmp[3][5] = gamma;
    sProcAmp[4][3] = color;

    /* The desktop of each display, on its output. */
    for (int o = 0; o < OUTPUTS; o++)
    {
        feature *f = new_feature(F_DESKTOP);
        f->enabled = 1;
        f->sources = f->destinations = 1 << o;
        sStack[o][0] = handle_of(f);
        sStackCount[o] = 1;
    }
}

static int in_list(const int *list, int count, int id)
{
    for (int i = 0; i < count; i++)
        if (list[i] == id)
            return 1;
    return 0;
}
#define IN_LIST(list, id) in_list(list, (int)(sizeof(list) / sizeof(list[0])), id)

/* The board's medical variant, which the installer marks with a UIStyles registry entry, also
   has the gray-palette attributes (display ids 8 to 10); PDWIN32_GRAYSCALE=1 makes the board
   that variant. */
static const int sDisplayGrayscale[] = { 8, 9, 10 };
static int display_supported(int id)
{
    return IN_LIST(sDisplaySupported, id) || (getenv("PDWIN32_GRAYSCALE") && IN_LIST(sDisplayGrayscale, id));
}

/* Place of an attribute in the value blocks, in ints. */
static int adapter_field(int id, int *count)
{
    static const int place[21] = { -1, 0, 1, 2, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 28, 30, 31, 27, 32, 29 };
    *count = id == 3 ? 14 : 1;
    return id >= 1 && id <= 20 ? place[id] : -1;
}

/* An edge overlap's bound and step are the board's: a Set stores the overlap alone. */
static int display_field(int id, int *count)
{
    static const int place[19] = { -1, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 15, 18, 21, -1, -1, 10 };
    *count = 1;
    return id >= 1 && id <= 18 ? place[id] : -1;
}

/* ------------------------------------------------------------------------------------------
 * Device contexts of the displays
 * ---------------------------------------------------------------------------------------- */

typedef struct { intptr_t handle; int display; } display_dc;
static display_dc sDCs[64];
static intptr_t sNextDC = 0x70000;

static intptr_t create_dc(const char *driver, const char *device)
{
    pthread_mutex_lock(&pd_lock);
    int display = pd_display_index(device);
    if (display < 0 && device == NULL && driver != NULL && strcasecmp(driver, "DISPLAY") == 0)
        display = pd_primary;
    intptr_t handle = 0;
    if (display >= 0)
        for (int i = 0; i < 64; i++)
            if (sDCs[i].handle == 0)
            {
                sDCs[i].handle = handle = sNextDC++;
                sDCs[i].display = display;
                break;
            }
    pthread_mutex_unlock(&pd_lock);
    if (handle == 0)
        pd_set_last_error(display < 0 ? ERROR_INVALID_PARAMETER : ERROR_NOT_SUPPORTED);
    return handle;
}

/* Display of a DC, -1 if the DC is not one of ours. Call under pd_lock. */
static int dc_display(intptr_t hdc)
{
    for (int i = 0; i < 64; i++)
        if (hdc != 0 && sDCs[i].handle == hdc)
            return sDCs[i].display;
    return -1;
}

static void to_utf8(const uint16_t *w, char *s, size_t size)
{
    size_t n = 0;
    for (; w && *w && n + 1 < size; w++)
        s[n++] = *w < 0x80 ? (char)*w : '?';
    s[n] = 0;
}

EXPORT intptr_t CreateDCA(const char *lpszDriver, const char *lpszDevice, const char *lpszOutput, const void *lpInitData)
{
    (void)lpszOutput;
    (void)lpInitData;
    return create_dc(lpszDriver, lpszDevice);
}

EXPORT intptr_t CreateDC(const char *lpszDriver, const char *lpszDevice, const char *lpszOutput, const void *lpInitData)
{
    return CreateDCA(lpszDriver, lpszDevice, lpszOutput, lpInitData);
}

EXPORT intptr_t CreateDCW(const uint16_t *lpszDriver, const uint16_t *lpszDevice, const uint16_t *lpszOutput, const void *lpInitData)
{
    char driver[64], device[64];
    (void)lpszOutput;
    (void)lpInitData;
    to_utf8(lpszDriver, driver, sizeof(driver));
    to_utf8(lpszDevice, device, sizeof(device));
    return create_dc(lpszDriver ? driver : NULL, lpszDevice ? device : NULL);
}

EXPORT BOOL DeleteDC(intptr_t hdc)
{
    BOOL deleted = FALSE;
    pthread_mutex_lock(&pd_lock);
    for (int i = 0; i < 64; i++)
        if (hdc != 0 && sDCs[i].handle == hdc)
        {
            sDCs[i].handle = 0;
            deleted = TRUE;
        }
    pthread_mutex_unlock(&pd_lock);
    if (!deleted)
        pd_set_last_error(ERROR_INVALID_HANDLE);
    return deleted;
}

/* ------------------------------------------------------------------------------------------
 * The driver's functions. Each gets the In buffer, the zeroed Out buffer and the display the
 * DC belongs to, and returns 1 when handled; all run under pd_lock.
 * ---------------------------------------------------------------------------------------- */

#define IN(i)   (((const int32_t *)in)[i])
#define OUT(i)  (((int32_t *)out)[i])

static void put_string(void *out, int offset, const char *s)
{
    snprintf((char *)out + offset, 32, "%s", s);
}

static int valid_output(int output)
{
    return output >= 0 && output < OUTPUTS;
}

/* 128-byte EDID of the monitor on an output: a CRT on output 0, a TV on output 1. */
static void make_edid(int output, uint8_t *edid)
{
    static const uint8_t header[8] = { 0, 255, 255, 255, 255, 255, 255, 0 };
    memset(edid, 0, 128);
    memcpy(edid, header, 8);
    edid[8] = 0x42;                 /* manufacturer "PDS" */
    edid[9] = 0x93;
    edid[10] = (uint8_t)(0x50 + output);
    edid[11] = 0x19;
    edid[12] = (uint8_t)(0x2A + output);
    edid[16] = 12;                  /* week, year 2003 */
    edid[17] = 13;
    edid[18] = 1;
    edid[19] = 3;
    edid[20] = output == 0 ? 0x0E : 0x80;   /* analog / digital input */
    edid[21] = 36;                  /* cm */
    edid[22] = 29;
    edid[23] = 120;                 /* gamma 2.2 */
    edid[24] = 0xEA;
    edid[35] = 0x21;                /* established 640x480@60, 800x600@60, 1024x768@60 */
    edid[36] = 0x08;
    for (int i = 38; i < 54; i += 2)
        edid[i] = edid[i + 1] = 1;  /* no standard timing */
    /* Detailed timing 1280x1024@60, 108 MHz */
    static const uint8_t dtd[18] = { 0x30, 0x2A, 0x00, 0x98, 0x51, 0x00, 0x2A, 0x40, 0x30, 0x70,
                                     0x13, 0x00, 0x68, 0x22, 0x11, 0x00, 0x00, 0x1E };
    memcpy(edid + 54, dtd, 18);
    /* Range limits: 50-85 Hz, 30-81 kHz, 140 MHz */
    static const uint8_t range[18] = { 0, 0, 0, 0xFD, 0, 50, 85, 30, 81, 14, 0, 10, 32, 32, 32, 32, 32, 32 };
    memcpy(edid + 72, range, 18);
    /* Monitor name */
    uint8_t *name = edid + 90;
    name[3] = 0xFC;
    memset(name + 5, ' ', 13);
    const char *model = output == 0 ? "PD CRT 19\n" : "PD FP 17\n";
    memcpy(name + 5, model, strlen(model));
    /* Serial number */
    uint8_t *serial = edid + 108;
    serial[3] = 0xFF;
    memset(serial + 5, ' ', 13);
    memcpy(serial + 5, output == 0 ? "M0001\n" : "M0002\n", 6);
    uint8_t sum = 0;
    for (int i = 0; i < 127; i++)
        sum += edid[i];
    edid[127] = (uint8_t)(256 - sum);
}

static int output_properties(int output)
{
    int properties = 0;
    for (int i = 0; i < INSTANCES; i++)
        if (sFeatures[i].type > F_DESKTOP && sFeatures[i].enabled && (sFeatures[i].destinations & (1 << output)))
            properties |= 2;        /* OUTPUTPROP_USED_FOR_FEATURE */
    return properties;
}

/* Nonzero if the board has a display setup of these layouts and reserved outputs. */
static int setup_supported(const drv_setup *setup)
{
    for (int i = 0; i < sSetupCount; i++)
    {
        const drv_setup *s = &sSetups[i];
        int same = s->layouts == setup->layouts && s->reserved == setup->reserved;
        for (int l = 0; same && l < s->layouts; l++)
            same = s->layout[l].width == setup->layout[l].width && s->layout[l].height == setup->layout[l].height;
        if (same)
            return 1;
    }
    return 0;
}

/* Each layout's sequence names the outputs its display shows, from the left (a layout that
   merges both outputs lists both): the slots the program leaves empty take the outputs not
   listed yet, in order. Returns 1 for a merged setup, 0 for another, -1 for a sequence naming
   an output twice or none of the board's. */
static int fill_sequences(drv_setup *setup)
{
    int used = 0;
    for (int l = 0; l < setup->layouts && l < 4; l++)
        for (int i = 0; i < 4; i++)
        {
            uint8_t o = setup->layout[l].sequence[i];
            if (o != NO_OUTPUT && (!valid_output(o) || (used & (1 << o))))
                return -1;
            if (o != NO_OUTPUT)
                used |= 1 << o;
        }
    for (int l = 0; l < setup->layouts && l < 4; l++)
        for (int i = 0; i < setup->layout[l].width * setup->layout[l].height && i < 4; i++)
            for (int o = 0; o < OUTPUTS && setup->layout[l].sequence[i] == NO_OUTPUT; o++)
                if (!(used & (1 << o)))
                {
                    setup->layout[l].sequence[i] = (uint8_t)o;
                    used |= 1 << o;
                }
    return setup->layouts == 1 && setup->layout[0].width * setup->layout[0].height == OUTPUTS;
}

/* Shows the outputs as the display setup arranges them, in use and stored alike: each layout
   is a display showing the outputs of its sequence side by side, its modes as many times
   wide. A display no layout takes (the second one of a merged or single display setup) is
   detached; one a layout takes again comes back beside the first. */
static void arrange_displays(const drv_setup *setup, int merged)
{
    pd_display *first = &pd_displays[0], *second = &pd_displays[1];
    int shown = setup->layouts < PD_DISPLAY_COUNT ? setup->layouts : PD_DISPLAY_COUNT;
    if (shown < PD_DISPLAY_COUNT && !PD_ATTACHED(first->current))
        first->current = second->current;
    if (shown < PD_DISPLAY_COUNT && !PD_ATTACHED(first->registry))
        first->registry = second->registry;
    if (merged && first->outputCount == 1)
    {
        first->current.width *= OUTPUTS;
        first->registry.width *= OUTPUTS;
        first->current.x = first->current.y = first->registry.x = first->registry.y = 0;
    }
    else if (!merged && first->outputCount > 1)
    {
        first->current.width /= first->outputCount;
        first->registry.width /= first->outputCount;
    }
    if (shown > 1 && second->outputCount != 1)
    {
        second->current = first->current;
        second->current.x = first->current.x + first->current.width;
        second->registry = first->registry;
        second->registry.x = first->registry.x + first->registry.width;
    }
    else if (shown < 2)
    {
        second->current.width = second->current.height = 0;
        second->registry.width = second->registry.height = 0;
        pd_primary = pd_registry_primary = 0;
    }
    for (int d = 0; d < PD_DISPLAY_COUNT; d++)
    {
        const drv_layout *l = &setup->layout[d];
        pd_displays[d].outputCount = d < shown ? l->width * l->height : 0;
        for (int o = 0; o < OUTPUTS; o++)
            pd_displays[d].outputs[o] = d < shown ? l->sequence[o] : d;
    }
}

/* The display that shows an output and the output's place on it from the left; an output no
   display shows is placed alone on its own display. */
static int output_display(int output, int *place)
{
    for (int d = 0; d < PD_DISPLAY_COUNT; d++)
        for (int i = 0; i < pd_displays[d].outputCount; i++)
            if (pd_displays[d].outputs[i] == output)
            {
                *place = i;
                return d;
            }
    *place = 0;
    return output;
}

/* A Set the board cannot take: answered, nothing stored, result 0. */
static int refuse(set_out *o)
{
    memset(o->results, 0, sizeof(o->results));
    memset(o->tasks, 0, sizeof(drv_task));
    return 1;
}

static int set_attributes(int function, const void *in, void *out, int display)
{
    set_out *o = out;
    drv_task *task = o->tasks;
    if (function == SETADAPTERATTRIBUTES)
    {
        const set_adapter_in *i = in;
        adapter_values values = sAdapter;
        for (int n = 0; n < 32 && i->ids[n] != 0; n++)
        {
            int count, place = adapter_field(i->ids[n], &count);
            if (place < 0 || !IN_LIST(sAdapterSupported, i->ids[n]))
                return refuse(o);
            memcpy((int32_t *)&values + place, (const int32_t *)&i->values + place, count * 4);
            if (i->ids[n] == 4)
                values.registered &= 0xFF;      /* a one-byte flag */
            o->results[n] = 1;
        }
        int merged = fill_sequences(&values.setup);
        if ((values.agpSpeed != AGP_1X && values.agpSpeed != AGP_2X && values.agpSpeed != AGP_4X) ||
            !setup_supported(&values.setup) || merged < 0)
            return refuse(o);
        if (!i->test)
        {
            /* Another display setup arranges the displays anew; the desktop takes it once it
               is reset. */
            if (memcmp(&values.setup, &sAdapter.setup, sizeof(drv_setup)) != 0)
            {
                task->id = 1;                   /* COMPTASKID_RESETDISPLAY */
                task->changeOutput = task->output = 0;
                arrange_displays(&values.setup, merged);
                if (merged)
                    end_features_on_other_outputs();
            }
            sAdapter = values;
        }
    }
    else if (function == SETDISPLAYATTRIBUTES)
    {
        const set_display_in *i = in;
        display_values values = sDisplay[display];
        for (int n = 0; n < 32 && i->ids[n] != 0; n++)
        {
            int count, place = display_field(i->ids[n], &count);
            if (place < 0 || !display_supported(i->ids[n]) || IN_LIST(sDisplayReadOnly, i->ids[n]))
                return refuse(o);
            memcpy((int32_t *)&values + place, (const int32_t *)&i->values + place, count * 4);
            o->results[n] = 1;
        }
        /* A display runs in colours, the gray palette or 10-bit gray: the mode a set turns on
           (1) turns the other two off (2). */
        int32_t *mode[] = { &values.useColors, &values.useGrayPalette, &values.useKiloGray };
        static const int modeId[] = { 18, 8, 10 };
        for (int n = 0; n < 32 && i->ids[n] != 0; n++)
            for (int m = 0; m < 3; m++)
                if (i->ids[n] == modeId[m] && *mode[m] == 1)
                    for (int k = 0; k < 3; k++)
                        if (k != m)
                            *mode[k] = 2;
        if (values.pivotOrientation < 1 || values.pivotOrientation > 4 ||
            values.pivotStyle < 1 || values.pivotStyle > 2)
            return refuse(o);
        for (int n = 0; n < 4; n++)
            if (values.overlap[n].overlap < -values.overlap[n].maxOverlap || values.overlap[n].overlap > values.overlap[n].maxOverlap)
                return refuse(o);
        if (!i->test)
        {
            /* A quarter turn swaps the display's width and height, a half turn keeps them; the
               displays on its right stay beside it. */
            pd_display *d = &pd_displays[display];
            int pivoted = values.pivotOrientation == 2 || values.pivotOrientation == 4;
            for (int n = 0; n < 2 && pivoted != d->pivoted; n++)
            {
                pd_settings *s = n == 0 ? &d->current : &d->registry;
                int right = s->x + s->width, width = s->width;
                s->width = s->height;
                s->height = width;
                for (int other = 0; other < PD_DISPLAY_COUNT; other++)
                {
                    pd_settings *o = n == 0 ? &pd_displays[other].current : &pd_displays[other].registry;
                    if (other != display && PD_ATTACHED(*o) && o->x >= right)
                        o->x += s->width - width;
                }
            }
            d->pivoted = pivoted;
            sDisplay[display] = values;
        }
    }
    else
    {
        const set_output_in *i = in;
        if (!valid_output(i->output))
            return refuse(o);
        int standard = sTVStandard[i->output];
        for (int n = 0; n < 32 && i->ids[n] != 0; n++)
        {
            if (i->ids[n] != OUTPUT_ATTRIBUTE_TVSTANDARD || i->output != TV_OUTPUT ||
                !IN_LIST(sTVStandards, i->tvStandard))
                return refuse(o);
            standard = i->tvStandard;
            o->results[n] = 1;
        }
        if (!i->test)
            sTVStandard[i->output] = standard;
    }
    o->result = 1;
    return 1;
}

#define IMAGE_STEPS 32              /* how far the image moves, grows or shrinks each way */
#define MIN_REFRESH 50              /* the monitor's vertical range, as its EDID gives it */
#define MAX_REFRESH 85
enum { ADJUST_REFRESH = 0x2, ADJUST_CUSTOMIZED = 0x4, ADJUST_CUSTOMIZATION = 0x10, ADJUST_IMAGE = 0x20 };

/* Applies a monitor adjust Set to the image of an output, or only tests it; 0 if the image
   can't take it: a refresh outside the monitor's range, a step past the bounds, an unknown
   command. */
static int adjust_image(int output, int32_t actions, const uint8_t *fields, int apply)
{
    /* Image commands 1 to 8: move left, right, up, down; shrink and expand horizontally, then
       vertically. */
    static const int8_t steps[9][4] = { { 0 }, { -1 }, { 1 }, { 0, -1 }, { 0, 1 },
                                        { 0, 0, -1 }, { 0, 0, 1 }, { 0, 0, 0, -1 }, { 0, 0, 0, 1 } };
    monitor_image image = sImage[output];
    int customized = sCustomized[output];
    int32_t value;
    if (actions & ADJUST_REFRESH)
    {
        memcpy(&image.refresh, fields + 4, 4);
        if (image.refresh < MIN_REFRESH || image.refresh > MAX_REFRESH)
            return 0;
    }
    if (actions & ADJUST_CUSTOMIZED)
        memcpy(&customized, fields + 8, 4);
    if (actions & ADJUST_IMAGE)
    {
        memcpy(&value, fields + 20, 4);
        if (value < 0 || value > 8)
            return 0;
        image.x += steps[value][0];
        image.y += steps[value][1];
        image.width += steps[value][2];
        image.height += steps[value][3];
        if (abs(image.x) > IMAGE_STEPS || abs(image.y) > IMAGE_STEPS ||
            abs(image.width) > IMAGE_STEPS || abs(image.height) > IMAGE_STEPS)
            return 0;
    }
    value = 0;
    if (actions & ADJUST_CUSTOMIZATION)
        memcpy(&value, fields + 16, 4);
    if (value < 0 || value > 6)
        return 0;
    if (!apply)
        return 1;
    switch (value)
    {
    case 1:                                     /* save */
        sCustomization[output] = image;
        customized = 1;
        break;
    case 2:                                     /* delete */
        customized = 0;
        break;
    case 3:                                     /* restore */
        image = customized ? sCustomization[output] : sDefaultImage;
        break;
    case 4:                                     /* reset */
        image = sDefaultImage;
        break;
    case 5:                                     /* save snapshot */
        sSnapshot[output] = image;
        break;
    case 6:                                     /* restore snapshot */
        image = sSnapshot[output];
        break;
    }
    sImage[output] = image;
    sCustomized[output] = customized != 0;
    return 1;
}

static int feature_attributes(int function, const void *in, void *out)
{
    int dest = function == GETFEATUREDESTINATIONATTRIBUTES || function == SETFEATUREDESTINATIONSATTRIBUTES ||
               function == FINDFEATUREDESTINATIONSUPPORTEDATTRIBUTES || function == FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES;
    feature *f = feature_of(IN(3));
    if (f == NULL)
        return 0;
    int id = f->type;
    int32_t outputs = dest ? f->destinations : f->sources;

    switch (function)
    {
    case GETFEATURESOURCEATTRIBUTES:
    case GETFEATUREDESTINATIONATTRIBUTES:
    {
        get_feature_out *o = out;
        int output = IN(4);
        if (!valid_output(output))
            return 0;
        memcpy(o->fields, f->fields[dest][output], FIELDS_SIZE);
        if (id == F_ADJUST_MONITOR && dest)
        {
            put_int(o->fields, 4, sImage[output].refresh);
            put_int(o->fields, 8, sCustomized[output]);
        }
        o->result = (outputs & (1 << output)) ? 1 : 0;
        return 1;
    }
    case FINDFEATURESOURCESUPPORTEDATTRIBUTES:
    case FINDFEATURESOURCESADJUSTABLEATTRIBUTES:
    case FINDFEATUREDESTINATIONSUPPORTEDATTRIBUTES:
    case FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES:
    {
        int adjustable = function == FINDFEATURESOURCESADJUSTABLEATTRIBUTES ||
                         function == FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES;
        for (int n = 0; n < FIELD_COUNT; n++)
            if (sFields[n].feature == id && sFields[n].dest == dest && (!adjustable || !sFields[n].readOnly))
                OUT(0) |= sFields[n].bit;
        return 1;
    }
    default:
    {
        const set_feature_in *i = in;
        set_feature_out *o = out;
        int32_t targets = i->outputs & outputs;
        for (int output = 0; output < OUTPUTS; output++)
            if (id == F_ADJUST_MONITOR && dest && (targets & (1 << output)) &&
                !adjust_image(output, i->actions, i->fields, !i->test))
                return 1;                       /* nothing applied */
        for (int n = 0; n < FIELD_COUNT; n++)
        {
            const field_desc *d = &sFields[n];
            if (d->feature != id || d->dest != dest || !(i->actions & d->bit) || d->readOnly || targets == 0)
                continue;
            o->applied |= d->bit;
            if (i->test)
                continue;
            for (int output = 0; output < OUTPUTS; output++)
                if (targets & (1 << output))
                    memcpy(f->fields[dest][output] + d->offset, i->fields + d->offset, d->size);
        }
        return 1;
    }
    }
}

static int features(int function, const void *in, void *out)
{
    int32_t combinations[OUTPUTS];

    switch (function)
    {
    case ISFEATURESUPPORTED:
        OUT(0) = IN(3) >= 1 && IN(3) <= FEATURES;
        return 1;

    case CREATEFEATUREHANDLE:
    {
        feature *f = IN(3) >= 1 && IN(3) <= FEATURES ? new_feature(IN(3)) : NULL;
        if (f)
        {
            OUT(0) = 1;
            OUT(1) = handle_of(f);
        }
        return 1;
    }

    case DESTROYFEATUREHANDLE:
    {
        feature *f = feature_of(IN(3));
        /* An active feature must be deactivated first. */
        if (f == NULL || f->enabled)
            return 1;
        OUT(0) = 1;
        if (IN(4) == 2)                         /* DESTROY */
        {
            stack_remove(IN(3));
            f->type = 0;
        }
        return 1;
    }

    case GETFEATUREINSTANCEHANDLES:
        for (int i = 0; i < INSTANCES; i++)
            if (sFeatures[i].type != 0 && sFeatures[i].type == IN(3))
                OUT(1 + OUT(0)++) = handle_of(&sFeatures[i]);
        return 1;

    case GETFEATUREINFO:
    {
        feature *f = feature_of(IN(3));
        if (f)
        {
            OUT(0) = 1;
            OUT(1) = f->enabled;
            OUT(2) = f->type;
            OUT(3) = f->sources;
            OUT(4) = f->destinations;
        }
        return 1;
    }

    case GETFEATURESUPPORTEDSOURCES:
    case GETFEATURESUPPORTEDDESTINATIONS:
    {
        feature *f = feature_of(IN(3));
        if (f)
        {
            OUT(0) = function == GETFEATURESUPPORTEDSOURCES ? source_combinations(f->type, combinations)
                                                            : destination_combinations(f->type, f->sources, combinations);
            memcpy(&OUT(1), combinations, OUT(0) * sizeof(int32_t));
        }
        return 1;
    }

    case SETFEATUREACTIVATEDSTATE:
    {
        feature *f = feature_of(IN(3));
        int enable = IN(5) == 1;
        /* Only a feature with its outputs can be activated. */
        if (f == NULL || (enable && (f->sources == 0 || f->destinations == 0)))
            return 1;
        OUT(0) = 1;
        if (!IN(4) && f->enabled != enable)
        {
            int32_t tops[OUTPUTS];
            stack_tops(tops);
            f->enabled = enable;
            for (int o = 0; o < OUTPUTS; o++)
                if (f->destinations & (1 << o))
                {
                    if (enable)
                        stack_push(o, IN(3));
                    else
                        stack_remove(IN(3));
                }
            tops_changed(tops, IN(3));
        }
        return 1;
    }

    case UPDATEFEATUREOUTPUTS:
    {
        /* Sources must be one of the type's combinations; destinations one of those it has with
           these sources, or none yet. An active feature keeps its outputs. */
        feature *f = feature_of(IN(3));
        if (f == NULL || f->enabled ||
            !is_combination(combinations, source_combinations(f->type, combinations), IN(5)) ||
            (IN(6) != 0 && !is_combination(combinations, destination_combinations(f->type, IN(5), combinations), IN(6))))
            return 1;
        OUT(0) = 1;
        if (!IN(4))
        {
            f->sources = IN(5);
            f->destinations = IN(6);
        }
        return 1;
    }

    case BRINGFEATURETOTOP:
    {
        feature *f = feature_of(IN(3));
        if (f == NULL || !f->enabled)
            return 1;
        int32_t brought = IN(4) & (f->sources | f->destinations), tops[OUTPUTS];
        stack_tops(tops);
        for (int o = 0; o < OUTPUTS; o++)
            if (brought & (1 << o))
                stack_push(o, IN(3));
        tops_changed(tops, 0);
        OUT(0) = brought;
        return 1;
    }

    case GETFEATUREDESTINATIONSTACK:
        if (!valid_output(IN(3)))
            return 0;
        OUT(0) = sStackCount[IN(3)];
        memcpy(&OUT(1), sStack[IN(3)], sStackCount[IN(3)] * sizeof(int32_t));
        return 1;

    case GETFEATURESCHANGES:
        OUT(0) = sChangeCount;
        memcpy(&OUT(1), sChanges, sChangeCount * 2 * sizeof(int32_t));
        sChangeCount = 0;
        return 1;
    }
    return feature_attributes(function, in, out);
}

static app_hints *find_hints(const char *name)
{
    for (int i = 0; i < sAppHintCount; i++)
        if (strcasecmp(sAppHints[i].name, name) == 0)
            return &sAppHints[i];
    return NULL;
}

static int driver_function(int function, const void *in, void *out, int display)
{
    switch (function)
    {
    case QUERYVERSION:
        OUT(0) = 1;                             /* ESCAPEVERSION_CURRENT */
        OUT(1) = 0x1a1a49f8;                    /* MATROXSIG */
        return 1;

    case GETBOARDINFO:
        put_string(out, 0, "G550");
        OUT(8) = 0x102B2527;                    /* engine */
        OUT(9) = 2;                             /* AGP */
        put_string(out, 40, "HG55012345678");
        OUT(18) = 1;                            /* bus */
        OUT(19) = 1;                            /* chip revision */
        OUT(20) = 0;                            /* device */
        OUT(21) = 0x2F;                         /* product */
        OUT(22) = 0x0F42102B;                   /* subsystem */
        OUT(23) = 0x4;                          /* on board: dual head */
        OUT(24) = 0;
        OUT(25) = OUTPUTS;
        return 1;

    case GETDRIVERINFO:
        OUT(0) = 0x2;                           /* dual head available */
        OUT(1) = 0;
        put_string(out, 8, "5.92.006");
        OUT(10) = 0;
        OUT(11) = 0;                            /* generic package */
        return 1;

    case GETDRIVERNAMES:
        put_string(out, 0, "g550disp.dll");
        put_string(out, 32, "g550mini.sys");
        put_string(out, 64, "g550dd.dll");
        return 1;

    case GETBIOSINFO:
        put_string(out, 0, "1.2.013");
        OUT(8) = 0x4;                           /* TV NTSC, composite/S-Video cable */
        return 1;

    case GETMEMORYINFO:
        OUT(0) = 32 * 1024 * 1024;
        OUT(1) = 0x100;                         /* SDRAM DDR */
        return 1;

    case GETRAMDACINFO:
        if (!valid_output(IN(3)))
            return 0;
        /* Maximum analog and digital pixel clocks, in MHz */
        OUT(0) = IN(3) == 0 ? 360 : 230;
        OUT(1) = IN(3) == 0 ? 165 : 0;
        return 1;

    case ENUMDISPLAYOUTPUTS:
        /* The outputs the display shows, from the left. */
        OUT(0) = IN(3) >= 0 && IN(3) < pd_displays[display].outputCount;
        OUT(1) = OUT(0) ? pd_displays[display].outputs[IN(3)] : 0;
        return 1;

    case GETOUTPUTINFO:
    {
        if (!valid_output(IN(3)))
            return 0;
        int place, shown = output_display(IN(3), &place);
        const pd_settings *s = &pd_displays[shown].current;
        int width = s->width / (pd_displays[shown].outputCount > 1 ? pd_displays[shown].outputCount : 1);
        OUT(0) = IN(3);
        OUT(1) = 1;
        /* The output's area within its display: its share of the display's width. */
        OUT(2) = OUT(6) = place * width;
        OUT(3) = OUT(7) = 0;
        OUT(4) = OUT(8) = (place + 1) * width;
        OUT(5) = OUT(9) = s->height;
        OUT(10) = (IN(3) == 0 ? 1 : 8) | 2 | 4;     /* the second output carries the features */
        OUT(11) = output_properties(IN(3));
        return 1;
    }

    case GETMONITORINFO:
    {
        int o = IN(3);
        if (!valid_output(o))
            return 0;
        OUT(0) = o;
        OUT(1) = o == 0 ? 2 : 3;                /* CRT, TV */
        OUT(2) = o == 0 ? 1 | 2 : 2;            /* adjustable, features adjustable */
        OUT(3) = 256;                           /* the base block and an empty extension block */
        memset((uint8_t *)out + 16 + 128, 0, 128);
        make_edid(o, (uint8_t *)out + 16);
        OUT(68) = 0x50 + o;                     /* monitor id */
        OUT(69) = 0;
        int rates = monitor_rates(o);
        OUT(70) = 1280; OUT(71) = 1024; OUT(72) = 32; OUT(73) = o == 0 ? 85 : 60;
        int n = 74;
        for (int i = 0; i < MODE_SIZES; i++)
            for (int r = 0; r < rates; r++)
            {
                OUT(n++) = sModeSizes[i][0];
                OUT(n++) = sModeSizes[i][1];
                OUT(n++) = 0;                   /* a monitor's modes have no pixel depth */
                OUT(n++) = sModeRates[r];
            }
        return 1;
    }

    case ENUMSTDVIDPARMS:
        if (IN(7) >= 0 && IN(7) < STD_TIMINGS)
        {
            OUT(0) = 1;
            memcpy(&OUT(1), sStdTimings[IN(7)], sizeof(sStdTimings[0]));
        }
        return 1;

    case ISADAPTERATTRIBUTESUPPORTED:
    case ISADAPTERATTRIBUTEADJUSTABLE:
        OUT(0) = IN_LIST(sAdapterSupported, IN(3));
        return 1;

    case ISDISPLAYATTRIBUTESUPPORTED:
        OUT(0) = display_supported(IN(3));
        return 1;

    case ISDISPLAYATTRIBUTEADJUSTABLE:
        OUT(0) = display_supported(IN(3)) && !IN_LIST(sDisplayReadOnly, IN(3));
        return 1;

    case ISOUTPUTATTRIBUTESUPPORTED:
    case ISOUTPUTATTRIBUTEADJUSTABLE:
        OUT(0) = IN(3) == OUTPUT_ATTRIBUTE_TVSTANDARD && IN(4) == TV_OUTPUT;
        return 1;

    case GETADAPTERATTRIBUTES:
    {
        get_adapter_out *o = out;
        o->result = 1;
        o->values = sAdapter;
        o->defaults = sAdapterDefaults;
        o->agpSpeeds = 3;
        o->agpSpeed[0] = AGP_1X;
        o->agpSpeed[1] = AGP_2X;
        o->agpSpeed[2] = AGP_4X;
        o->setups = sSetupCount;
        memcpy(o->setup, sSetups, sizeof(sSetups));
        return 1;
    }

    case GETDISPLAYATTRIBUTES:
    {
        get_display_out *o = out;
        const pd_settings *s = &pd_displays[display].current;
        o->result = 1;
        o->values = sDisplay[display];
        o->referenceMode.width = s->width;
        o->referenceMode.height = s->height;
        o->referenceMode.depth = s->bpp;
        o->referenceMode.refresh = s->frequency;
        o->reordering = OUTPUTS > 1;
        o->orientations = 4;
        o->styles = 2;
        o->grayModes = 3;
        for (int i = 0; i < 4; i++)
            o->orientation[i] = o->style[i] = o->grayMode[i] = i + 1;
        return 1;
    }

    case GETOUTPUTATTRIBUTES:
        if (!valid_output(IN(3)))
            return 0;
        OUT(0) = 1;
        OUT(1) = sTVStandard[IN(3)];
        if (IN(3) == TV_OUTPUT)
        {
            OUT(2) = 3;
            memcpy(&OUT(3), sTVStandards, sizeof(sTVStandards));
        }
        return 1;

    case SETADAPTERATTRIBUTES:
    case SETDISPLAYATTRIBUTES:
    case SETOUTPUTATTRIBUTES:
        return set_attributes(function, in, out, display);

    case GETPROCAMP:
    case SETPROCAMP:
    {
        int category = IN(4), id = IN(5);
        if (category < 2 || category > 4 || id < 1 || id > 7 || !sProcAmp[category][id].supported)
            return 1;
        procamp *p = &sProcAmp[category][id];
        if (function == GETPROCAMP)
        {
            OUT(0) = 1;
            OUT(1) = p->current;
            OUT(2) = p->def;
            OUT(3) = p->min;
            OUT(4) = p->max;
            OUT(5) = p->increment;
        }
        else if (IN(6) >= p->min && IN(6) <= p->max)
        {
            p->current = IN(6);
            OUT(0) = 1;
        }
        return 1;
    }

    case SETMONITORRANGE:
    {
        const drv_range *r = (const drv_range *)((const int32_t *)in + 3);
        int count = (((const esc_header *)in)->ulSizeIn - 12) / (int)sizeof(drv_range);
        sRangeCount = 0;
        for (int i = 0; i < count && i < 16 && (r[i].width != 0 || r[i].maxH != 0); i++)
            sRanges[sRangeCount++] = r[i];
        OUT(0) = 1;
        return 1;
    }

    case TRANSACTION:
        if (IN(3) == 0)
        {
            sTransactions++;
            OUT(0) = 1;
        }
        else if (IN(3) == 1 && sTransactions > 0)
        {
            sTransactions--;
            OUT(0) = 1;
        }
        return 1;

    case GETNOTIFICATIONLIST:
        /* A detached display has no driver instance to hear them: they wait for an attached one. */
        if (!PD_ATTACHED(pd_displays[display].current))
            return 1;
        memcpy(out, sNotifications, sNotificationCount * sizeof(int32_t));
        sNotificationCount = 0;
        return 1;

    case GETEVENTSCOMPLETIONTASKS:
        /* This driver runs no task of its own between calls: none is pending. */
        return 1;

    case MAPUSEREVENT:
        if (IN(3) == 3)                         /* MAP */
        {
            for (int i = 0; i < 8; i++)
                if (sEvents[i].kernel == 0)
                {
                    sEvents[i].user = IN(4);
                    sEvents[i].kernel = sNextKernelHandle++;
                    OUT(0) = 1;
                    OUT(1) = sEvents[i].kernel;
                    OUT(2) = 1;
                    OUT(3) = sEvents[i].kernel;
                    OUT(4) = 0;                 /* KERNELHANDLEID_COMPLETIONTASKSPENDING */
                    break;
                }
        }
        else if (IN(3) == 4)                    /* UNMAP */
        {
            for (int i = 0; i < 8; i++)
                if (sEvents[i].kernel != 0 && sEvents[i].kernel == IN(5))
                {
                    sEvents[i].kernel = sEvents[i].user = 0;
                    OUT(0) = 1;
                }
        }
        return 1;

    case GETAPPHINTS:
    {
        const app_hints *h = find_hints((const char *)in + 12);
        if (h)
        {
            OUT(0) = 1;
            memcpy(&OUT(1), h->modes, sizeof(h->modes));
        }
        return 1;
    }

    case GETAPPHINTSCAPS:
    {
        /* Forced trilinear and anisotropic filtering, forced flips, OpenGL overlay, alternate
           manufacturer name, OpenGL 1.1 and 1.2. */
        static const int caps[] = { 24, 28, 32, 36, 48, 52, 56, 60 };
        OUT(0) = 80;
        for (unsigned i = 0; i < sizeof(caps) / sizeof(caps[0]); i++)
            OUT(caps[i] / 4) = 1;
        return 1;
    }

    case SETAPPHINTS:
    {
        const char *name = (const char *)in + 12;
        if (name[0] == 0)
            return 1;
        app_hints *h = find_hints(name);
        if (h == NULL && sAppHintCount < 64)
        {
            h = &sAppHints[sAppHintCount++];
            snprintf(h->name, sizeof(h->name), "%s", name);
        }
        if (h)
        {
            memcpy(h->modes, (const int32_t *)in + 259, sizeof(h->modes));
            OUT(0) = 1;
        }
        return 1;
    }

    case DELETEAPPHINTS:
    {
        app_hints *h = find_hints((const char *)in + 12);
        if (h)
        {
            *h = sAppHints[--sAppHintCount];
            OUT(0) = 1;
        }
        return 1;
    }

    case WINDOWTRACK:
    {
        const wndtrack_in *i = in;
        OUT(0) = 1;
        if (i->type == 1)
            OUT(1) = (int32_t)getpid();
        else if (i->type == 2)
        {
            int max = (i->h.ulSizeIn - (int)sizeof(wndtrack_in)) / (int)sizeof(drv_wnd);
            memcpy(sTrackedProcess, i->processName, sizeof(sTrackedProcess) - 1);
            for (sTrackedWindows = 0; sTrackedWindows < max && i->data[sTrackedWindows].window != 0; sTrackedWindows++)
                ;
        }
        else
            OUT(0) = 0;
        return 1;
    }

    case WNDOBJECTSETUP:
        if (IN(3) != 1 && IN(3) != 2)           /* ICD, DirectDraw */
            return 1;
        sWndTrackEnabled[IN(3)] = IN(4) != 0;
        OUT(0) = 1;
        return 1;
    }

    if (function >= ISFEATURESUPPORTED && function <= GETFEATURESCHANGES)
        return features(function, in, out);
    return 0;
}

/* Smallest In and Out of each function, in bytes. */
static const int sSizes[][2] =
{
    [QUERYVERSION] = { 12, 8 }, [GETBOARDINFO] = { 12, 104 }, [GETDRIVERINFO] = { 12, 48 },
    [GETDRIVERNAMES] = { 12, 96 }, [GETBIOSINFO] = { 12, 36 }, [GETMEMORYINFO] = { 12, 8 },
    [GETRAMDACINFO] = { 16, 8 }, [ENUMDISPLAYOUTPUTS] = { 16, 8 }, [GETOUTPUTINFO] = { 16, 48 },
    [GETMONITORINFO] = { 16, 488 }, [ENUMSTDVIDPARMS] = { 32, 52 },
    [ISADAPTERATTRIBUTESUPPORTED] = { 16, 4 }, [ISADAPTERATTRIBUTEADJUSTABLE] = { 16, 4 },
    [GETADAPTERATTRIBUTES] = { 144, sizeof(get_adapter_out) },
    [SETADAPTERATTRIBUTES] = { sizeof(set_adapter_in), sizeof(set_out) },
    [ISDISPLAYATTRIBUTESUPPORTED] = { 16, 4 }, [ISDISPLAYATTRIBUTEADJUSTABLE] = { 16, 4 },
    [GETDISPLAYATTRIBUTES] = { 144, sizeof(get_display_out) },
    [SETDISPLAYATTRIBUTES] = { sizeof(set_display_in), sizeof(set_out) },
    [ISOUTPUTATTRIBUTESUPPORTED] = { 20, 4 }, [ISOUTPUTATTRIBUTEADJUSTABLE] = { 20, 4 },
    [GETOUTPUTATTRIBUTES] = { 148, 44 },
    [SETOUTPUTATTRIBUTES] = { sizeof(set_output_in), sizeof(set_out) },
    [GETPROCAMP] = { 24, 24 }, [SETPROCAMP] = { 28, 4 }, [SETMONITORRANGE] = { 12, 4 },
    [TRANSACTION] = { 16, 4 }, [GETNOTIFICATIONLIST] = { 12, 128 },
    [GETEVENTSCOMPLETIONTASKS] = { 12, 40 * MAXTASKS }, [MAPUSEREVENT] = { 24, 76 },
    [GETAPPHINTS] = { 1036, 48 }, [GETAPPHINTSCAPS] = { 12, 80 }, [SETAPPHINTS] = { 1080, 4 },
    [DELETEAPPHINTS] = { 1036, 4 }, [ISFEATURESUPPORTED] = { 16, 4 },
    [CREATEFEATUREHANDLE] = { 16, 8 }, [DESTROYFEATUREHANDLE] = { 20, 4 + 40 * MAXTASKS },
    [GETFEATUREINSTANCEHANDLES] = { 16, 132 }, [GETFEATUREINFO] = { 16, 20 },
    [GETFEATURESUPPORTEDSOURCES] = { 16, 132 }, [GETFEATURESUPPORTEDDESTINATIONS] = { 16, 132 },
    [FINDFEATURESOURCESUPPORTEDATTRIBUTES] = { 20, 4 }, [FINDFEATURESOURCESADJUSTABLEATTRIBUTES] = { 20, 4 },
    [FINDFEATUREDESTINATIONSUPPORTEDATTRIBUTES] = { 20, 4 },
    [FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES] = { 20, 4 },
    [GETFEATURESOURCEATTRIBUTES] = { 20, sizeof(get_feature_out) },
    [GETFEATUREDESTINATIONATTRIBUTES] = { 20, sizeof(get_feature_out) },
    [SETFEATURESOURCESATTRIBUTES] = { sizeof(set_feature_in), sizeof(set_feature_out) },
    [SETFEATUREDESTINATIONSATTRIBUTES] = { sizeof(set_feature_in), sizeof(set_feature_out) },
    [SETFEATUREACTIVATEDSTATE] = { 24, 4 + 40 * MAXTASKS }, [UPDATEFEATUREOUTPUTS] = { 28, 4 + 40 * MAXTASKS },
    [BRINGFEATURETOTOP] = { 20, 4 }, [GETFEATUREDESTINATIONSTACK] = { 16, 132 },
    [GETFEATURESCHANGES] = { 12, 260 }, [WINDOWTRACK] = { (int)sizeof(wndtrack_in), 8 },
    [WNDOBJECTSETUP] = { 20, 4 },
};
#define FUNCTIONS (int)(sizeof(sSizes) / sizeof(sSizes[0]))

EXPORT int ExtEscape(intptr_t hdc, int nEscape, int cbInput, const void *lpszInData, int cbOutput, void *lpszOutData)
{
    int result = 0;
    pthread_mutex_lock(&pd_lock);
    int display = dc_display(hdc);
    if (display < 0)
        pd_set_last_error(ERROR_INVALID_HANDLE);
    else if (nEscape == QUERYESCSUPPORT)
        result = cbInput >= 4 && lpszInData && *(const int32_t *)lpszInData == DRIVERESCAPE;
    else if (nEscape == DRIVERESCAPE && lpszInData && lpszOutData && cbInput >= (int)sizeof(esc_header))
    {
        const esc_header *h = lpszInData;
        int f = h->ulFunction;
        init_board();
        if (f > 0 && f < FUNCTIONS && sSizes[f][0] != 0 && h->ulSizeIn == cbInput && h->ulSizeOut == cbOutput &&
            cbInput >= sSizes[f][0] && cbOutput >= sSizes[f][1])
        {
            memset(lpszOutData, 0, cbOutput);
            result = driver_function(f, lpszInData, lpszOutData, display);
        }
    }
    if (result <= 0 && display >= 0)
        pd_set_last_error(ERROR_NOT_SUPPORTED);
    pthread_mutex_unlock(&pd_lock);
    return result;
}
