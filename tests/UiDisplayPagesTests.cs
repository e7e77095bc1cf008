/*
 * Drives control panel pages and dialogs against the single adapter present, and checks the
 * hardware settings they change: desktop usage mode, saved merge layout, pivot orientation and TV
 * standard. Each test reads the current state first and puts it back at the end, mostly in finally
 * blocks, because the changes reach the real adapter.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Devices.Util;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.UI;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class UiDisplayPagesTests
    {
        /// <summary>
        /// Single throws unless exactly one adapter is present, so these tests need a machine with
        /// one.
        /// </summary>
        static IPowerDeskCompatibleAdapter Adapter
        {
            get { return PowerDeskCompatibleAdapter.All.Single(); }
        }

        /// <summary>
        /// Every access builds a new converter; the getter passes false and the setter passes true.
        /// </summary>
        static DesktopUsageMode UsageMode
        {
            get { return new DesktopUsageModeConverter( Adapter, false ).CurrentDesktopUsageMode; }
            set { new DesktopUsageModeConverter( Adapter, true ).CurrentDesktopUsageMode = value; }
        }

        [Fact]
        public void TheMultiDisplayPageChangesTheDesktopUsageMode()
        {
            DesktopUsageMode before = UsageMode;
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control page = Ui.ShowPage( form, "PanelMultiDisplaySettings" );
                    // Find searches nested controls, and Single requires exactly one control with
                    // that name.
                    Control merge = page.Controls.Find( "ImageLinkMerge2", true ).Single();
                    // The clicked link is passed as the sender, so the shared click handler must
                    // pick the mode from the link that sent it.
                    Ui.Call( page, "ImageLinkMultiDisplaySettings_Click", merge, EventArgs.Empty );
                    Assert.Equal( DesktopUsageMode.Merge2, UsageMode );

                    Control clone = page.Controls.Find( "ImageLinkClone", true ).Single();
                    Ui.Call( page, "ImageLinkMultiDisplaySettings_Click", clone, EventArgs.Empty );
                    Assert.Equal( DesktopUsageMode.Clone, UsageMode );
                }
            }
            finally
            {
                UsageMode = before;
            }
        }

        // The layout is saved as the dialog saves it, and found as the launcher looks.
        [Fact]
        public void AMergeLayoutIsSavedWhereTheLauncherReadsIt()
        {
            IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter( Adapter );
            IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay( Display.FromName( @"\\.\DISPLAY1" ) );
            // Passing true lets CreateInstance use a non-public constructor.
            object launcher = Activator.CreateInstance( Ui.Type( "IdentifyDisplayAreasLauncher" ), true );
            // Deleting the settings stored under the current desktop mode's name makes the first
            // check start from no saved layout. The finally block deletes them again so that none
            // are left behind.
            UserSharedSettings.SettingsEditor.DeleteSettings( settings.DesktopMode.ToString() );
            try
            {
                Assert.False( (bool)Ui.Call( launcher, "IsSettingsSaved", display ) );
                FormMergeOutputsLayout.SaveDesktopMode( settings, settings.DisplaySetup );
                Assert.True( (bool)Ui.Call( launcher, "IsSettingsSaved", display ) );
            }
            finally
            {
                UserSharedSettings.SettingsEditor.DeleteSettings( settings.DesktopMode.ToString() );
            }
        }

        [Fact]
        public void ThePivotDialogTurnsTheDisplayWithTheOrientationsItSupports()
        {
            // The expected button states come from the second display's supported orientations,
            // not from fixed values.
            IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay( Display.FromName( @"\\.\DISPLAY2" ) );
            PivotOrientation[] supported = PowerDeskCompatibleDisplaySettings.FromDisplay( display ).SupportedPivotOrientations;
            using ( FormPivot form = new FormPivot( display ) )
            {
                form.Show();
                Assert.Equal( supported.Contains( PivotOrientation.Pivot_180 ), Ui.Control<Control>( form, "LinkButtonPivot180" ).Enabled );

                Ui.Call( form, "LinkButtonPivot90CW_Click", null, EventArgs.Empty );
                Assert.Equal( PivotOrientation.Pivot_90, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).PivotOrientation );
                // After a 90 degree turn, the test expects the same 180 button to follow support
                // for Pivot_270, since 90 plus 180 is 270.
                Assert.Equal( supported.Contains( PivotOrientation.Pivot_270 ), Ui.Control<Control>( form, "LinkButtonPivot180" ).Enabled );

                // Turning counter-clockwise from 90 returns to 0, which leaves the display as it
                // was if it started at 0.
                Ui.Call( form, "LinkButtonPivot90CCW_Click", null, EventArgs.Empty );
                Assert.Equal( PivotOrientation.Pivot_0, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).PivotOrientation );
            }
        }

        [Fact]
        public void TheTVStandardChosenForTheOutputPickedInTheDeviceViewIsApplied()
        {
            // Output 1 is taken as the TV output, and the device view below selects the attached
            // output whose Index is 1.
            IOutput tv = Adapter.Outputs[1];
            TVStandard before = OutputSettings.FromOutput( tv ).TVStandard;
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                Ui.ShowPage( form, "PanelMonitorAndTVAdjust" );
                Ui.Field<DeviceView.DeviceViewManager>( form, "mView" ).SelectDevice( Adapter.AttachedOutputs.Single( o => o.Index == 1 ) );
                Ui.Call( form, "DeviceView_SelectionChanged", null, EventArgs.Empty );
                // The output is selected on the monitor and TV page before the TV standards page
                // is shown, so that page is expected to act on output 1.
                Control page = Ui.ShowPage( form, "PanelTVStandards" );

                ComboBox standards = Ui.Control<ComboBox>( page, "ComboBoxTVStandards" );
                // Picks whichever of PAL and PAL 60 differs from the current standard: PAL when it
                // is PAL60, otherwise PAL 60. The assert expects the matching TVStandard.
                standards.SelectedItem = before == TVStandard.PAL60 ? "PAL" : "PAL 60";
                Ui.Call( page, "ImageLinkOK_Click", null, EventArgs.Empty );
                Assert.Equal( before == TVStandard.PAL60 ? TVStandard.PAL : TVStandard.PAL60, OutputSettings.FromOutput( tv ).TVStandard );
            }
            // Puts the original standard back through a fresh settings object and Applier.Apply.
            IOutputSettings settings = OutputSettings.FromOutput( tv );
            settings.TVStandard = before;
            Applier.Apply( settings );
        }

        [Fact]
        public void ChoosingCloneAgainKeepsTheDesktopCloned()
        {
            DesktopUsageMode before = UsageMode;
            try
            {
                // Choosing Clone while it is already set must keep the desktop cloned, not switch
                // it away.
                UsageMode = DesktopUsageMode.Clone;
                UsageMode = DesktopUsageMode.Clone;
                Assert.Equal( DesktopUsageMode.Clone, UsageMode );
            }
            finally
            {
                UsageMode = before;
            }
        }
    }
}
