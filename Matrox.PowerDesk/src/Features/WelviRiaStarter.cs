/*
 * Reapplies a saved per-adapter feature at startup and again after display changes, user connects
 * or power restores: Run subscribes one handler to those three events, then restores at once, and
 * each event repeats the same restore.
 */
namespace Matrox.PowerDesk.Features
{
  using System;

  using Matrox.PowerDesk.Devices;
  using Matrox.PowerDesk.Settings;

  public class WelviRiaStarter : IStartupPlugIn
  {
    /// <summary>
    /// Keeps repeated Run calls from subscribing the events twice.
    /// </summary>
    private bool mEventRegistred = false;

    #region IStartupPlugIn Members
    
    public void Run()
    {
      if (!mEventRegistred)
      {
        CustomSystemEvents.DisplayChanged += new EventHandler(EventHandler);
        CustomSystemEvents.UserConnect += new EventHandler(EventHandler);
        CustomSystemEvents.PowerRestored += new EventHandler(EventHandler);
        mEventRegistred = true;
      }

      RestoreTheFeature();
    }
    #endregion

    #region Events

    private void EventHandler(object sender, EventArgs args)
    {
      RestoreTheFeature();
    }
    #endregion Events

    #region Private Methods
    private void RestoreTheFeature()
    {
      ISettingsEditor settingsEditor = UserSharedSettings.SettingsEditor;

      foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
      {
        // The key carries the adapter's UniqueId, so each adapter has its own setting; false is
        // passed as the default.
        bool welviRiaShouldBeActive = 
          (bool) settingsEditor.GetSettingEx("Feature.WelviRia.Active." + adapter.UniqueId, adapter, false);

        if (welviRiaShouldBeActive && WelviRia.IsSupported(adapter))
        {
          IWelviRiaDualHead welviRia = WelviRiaDualHeadSingleton.GetInstance(adapter);
          WelviRiaHelper.InitSourceAttributesBasedOnPreferences(welviRia);
          WelviRiaHelper.InitDestinationAttributesBasedOnPreferences(welviRia);
         
          // Source and destination attributes are set from preferences before activation and
          // applying.
          welviRia.Active = true;
          
          Applier.Apply(welviRia);
        }
      }
    }
    #endregion Private Methods
  }
}
