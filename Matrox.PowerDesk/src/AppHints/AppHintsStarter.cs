/*
 * Pushes per-application driver hints from the user's settings to every compatible display, once
 * when the plug-in starts and again on each display change. Start subscribes to the display-change
 * event and then pushes once, and Stop unsubscribes. NotifyDriver reads the hint database, then
 * sends one escape per enabled application on each display.
 */
using System;
using System.Resources;


using Microsoft.Win32;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.AppHints
{
using AppHintValue = System.Int32;

internal class AppHintsStarter : MarshalByRefObject, ILifetimePlugIn
{
    #region ILifetimeApp interface

    bool ILifetimePlugIn.Initialize()
    {
        return true;
    }

    bool ILifetimePlugIn.Start()
    {
        // Subscribing before the first push means a display change during startup also triggers a
        // refresh. The initial call is not wrapped, so a driver-state exception here propagates
        // out of Start.
        CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);

        NotifyDriver(); 

        return true;
    }

    void ILifetimePlugIn.Stop()
    {
        // Removal works with a fresh delegate because delegates compare equal by target and
        // method.
        CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
    }

    #endregion

    private void DisplayChanged(object sender, EventArgs args)
    {

        // Only DriverStateInvalidException is logged and swallowed here; any other exception
        // propagates to whoever raised the event.
        try
        {
            NotifyDriver();
        }
        catch (DriverStateInvalidException e)
        {
            Log.WriteException(e);
        }
    }

    private void NotifyDriver()
    {

        AppHintsDB appHints = AppHintsDB.FromReader(UserSettings.SettingsEditor);

        // A null database means no hints are sent at all.
        if (appHints != null)
        {

            /*
             * Enumerate over all the displayes that are PDK compatible
             */
            foreach (IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
            {

                /*
                 * Set AppHint information for apps that are enabled
                 */
                SetAppHints setAppHintsEscape = new SetAppHints(display.Name);
                // One escape object per display is reused for every application: all its fields
                // are overwritten before each Apply, and disabled applications are skipped rather
                // than sent.
                foreach (ApplicationSettings app in appHints.GetApplications())
                {
                    if (app.Enabled)
                    {
                        setAppHintsEscape.AppName = app.PathName;
                        // Each mode is cast to the Int32 alias that the escape fields take.
                        setAppHintsEscape.GigacolorMode = (AppHintValue) app.GigacolorMode;
                        setAppHintsEscape.AntialiasingMode = (AppHintValue) app.AntialiasingMode;
                        setAppHintsEscape.TextureFilteringMode = (AppHintValue) app.TextureFilteringMode;
                        setAppHintsEscape.FlipMode = (AppHintValue) app.FlipMode;
                        setAppHintsEscape.HUDMode = (AppHintValue) app.HUDMode;
                        setAppHintsEscape.OGLOverlay = (AppHintValue) app.OGLOverlay;
                        setAppHintsEscape.AltOGLManufacturerName = (AppHintValue) app.AltOGLManufacturerName;
                        setAppHintsEscape.OGLVersion = (AppHintValue) app.OGLVersion;
                        setAppHintsEscape.OGLIndependentBackBuffers = (AppHintValue) app.OGLIndependentBackBuffers;
                        setAppHintsEscape.OGLStereo = (AppHintValue) app.OGLStereo;
                        setAppHintsEscape.OGLStereoDepth = (AppHintValue) app.OGLStereoDepth;
                        setAppHintsEscape.Apply();
                    }
                }
            }
        }
    }
}
}
