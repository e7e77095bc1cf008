/*
 * Stand-in for the native window-hook library (DllImport "Hooks.dll", called through the
 * HookProxy class of the HookManager assembly), which on Windows installs the system-wide hooks
 * behind the window features (window shade, snap to window, maximize, dialog centering, ...).
 * Built into libpdwin32.so with the rest of stubs/win32 and linked as libHooks.so.
 *
 * No window of another program exists on this desktop, so nothing is hooked: the entry points
 * keep the state the program drives (proxy initialized, library loaded, hooks installed) and
 * refuse the steps that state does not allow.
 */
#include <pthread.h>

#include "pdwin32.h"

#define EXPORT __attribute__((visibility("default")))

/* Name of the window message that tells hooked windows a feature's state changed */
#define FEATURE_STATE_MESSAGE "HookFeatureStateChanged"

unsigned int RegisterWindowMessage(const char *lpString);

static int sInitialized;
static int sLoaded;
static int sInstalled;

EXPORT BOOL Initialize(void)
{
    pthread_mutex_lock(&pd_lock);
    sInitialized = 1;
    pthread_mutex_unlock(&pd_lock);
    return TRUE;
}

EXPORT void Terminate(void)
{
    pthread_mutex_lock(&pd_lock);
    sInitialized = 0;
    pthread_mutex_unlock(&pd_lock);
}

EXPORT BOOL LoadHooksLibrary(void)
{
    pthread_mutex_lock(&pd_lock);
    if (sInitialized)
        sLoaded = 1;
    BOOL ok = sLoaded;
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_HANDLE);
    return ok;
}

EXPORT BOOL UnloadHooksLibrary(void)
{
    int error = 0;
    pthread_mutex_lock(&pd_lock);
    if (!sLoaded)
        error = ERROR_MOD_NOT_FOUND;
    else if (sInstalled)
        error = ERROR_ACCESS_DENIED; /* the installed hooks run from the library */
    else
        sLoaded = 0;
    pthread_mutex_unlock(&pd_lock);
    if (error)
        pd_set_last_error(error);
    return !error;
}

EXPORT BOOL RegisterHooks(void)
{
    int error = 0;
    pthread_mutex_lock(&pd_lock);
    if (!sLoaded)
        error = ERROR_MOD_NOT_FOUND;
    else if (sInstalled)
        error = ERROR_INVALID_PARAMETER;
    else
        sInstalled = 1;
    pthread_mutex_unlock(&pd_lock);
    if (error)
        pd_set_last_error(error);
    return !error;
}

EXPORT BOOL UnregisterHooks(void)
{
    pthread_mutex_lock(&pd_lock);
    BOOL ok = sInstalled;
    sInstalled = 0;
    pthread_mutex_unlock(&pd_lock);
    if (!ok)
        pd_set_last_error(ERROR_INVALID_PARAMETER);
    return ok;
}

EXPORT unsigned int GetFeatureStateMessageID(void)
{
    return RegisterWindowMessage(FEATURE_STATE_MESSAGE);
}
