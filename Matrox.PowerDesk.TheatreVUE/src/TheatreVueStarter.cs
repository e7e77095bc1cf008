using System;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.TheatreVue
{
    /// <summary>
    /// Starter for the Theater View feature.
    /// </summary>
    public class TheatreVueStarter : IStartupPlugIn
    {
        #region IStartupPlugIn Members

        private bool mEventRegistred;

        /// <summary>
        /// Disable or enable Theatre Vue at PDD startup
        /// </summary>
        public void Run()
        {
            // The guard keeps repeated Run calls from adding duplicate handlers, which would
            // restore several times per event.
            if (!mEventRegistred)
            {
                
                CustomSystemEvents.DisplayChanged += new EventHandler(EventHandler);
                CustomSystemEvents.UserConnect += new EventHandler(EventHandler);
                CustomSystemEvents.PowerRestored += new EventHandler(EventHandler);
                mEventRegistred = true;
            }




            RestoreTheFeature();
        }

        /// <summary>
        /// Display changes, user logon and power resume all lead to the same restore.
        /// </summary>
        void EventHandler(object sender, EventArgs args)
        {
            RestoreTheFeature();
        }

        /// <summary>
        /// Reactivates every adapter whose saved flag is true, defaulting to false when no setting
        /// exists. The Apply result is ignored, so a failure is retried on the next event.
        /// </summary>
        private void RestoreTheFeature()
        {
            ISettingsEditor SettingsEditor = Settings.UserSharedSettings.SettingsEditor;
            foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
            {
                bool theatreActive = (bool)SettingsEditor.GetSettingEx("Feature.TheatreVue.Active", adapter, false);
                if (theatreActive && Features.TheatreVue.IsSupported(adapter))
                {
                    ITheatreVueDualHead theatreVue = TheatreVueDualHeadSingleton.GetInstance(adapter);
                    // We want to keep interface settings instead of reverting back to PD
                    // settings so we use the theatrevuehelper class to set it up
                    TheatreVueHelper.InitSourceAttributesBasedOnPreferences(theatreVue);
                    TheatreVueHelper.InitDestinationAttributesBasedOnPreferences(theatreVue);
                    theatreVue.Active = true;
                    Applier.Apply(theatreVue);
                }
            }
        }

        #endregion
    }
}
