/*
 * Drives the control panel pages for zoom, video on TV, TheatreVue and WelviRia against the single
 * adapter, and checks the device singletons and shared settings they update. The two starter tests
 * turn a feature off directly and then call RestoreTheFeature. They expect the active flag that
 * the page saved to bring the feature back. Another test checks that a TheatreVue change made by a
 * command line on another thread closes the open page, and that the page closes on the form's own
 * thread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Matrox.PowerDesk.Command;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.UI;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class UiFeaturePagesTests
    {
        static IPowerDeskCompatibleAdapter Adapter
        {
            get { return PowerDeskCompatibleAdapter.All.Single(); }
        }

        [Fact]
        public void TheZoomPageChangesPanningAndFilteringAndDisablesZoom()
        {
            ( (ICommandLine)new ZoomCommandLine() ).ParseCommandLine( new[] { "/EnableZoom(10,20,320,240)", "/ZoomPanningStyle(Edge)" } );
            // Zoom is turned on with Edge panning before the form opens, so the page shows an
            // active zoom whose panning the test then changes to Center.
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                // PanelZoomAndPixelTouch is shown before PanelZoom, and PanelZoom is expected to
                // be visible after that order.
                Ui.ShowPage( form, "PanelZoomAndPixelTouch" );
                Control page = Ui.ShowPage( form, "PanelZoom" );
                Assert.True( page.Visible );

                // Index 2 is expected to be Center, and the change must reach the zoom singleton
                // without an OK click.
                Ui.Control<ComboBox>( page, "ComboBoxPanning" ).SelectedIndex = 2;
                Assert.Equal( ZoomPanningStyle.Center, ZoomDualHeadSingleton.GetInstance( Adapter ).SourceAttributes.PanningStyle );
                CheckBox filtering = Ui.Control<CheckBox>( page, "CheckBoxFiltering" );
                // Flipping the box switches between Bilinear and None; the expected value follows
                // the box's new state either way.
                filtering.Checked = !filtering.Checked;
                Assert.Equal( filtering.Checked ? ZoomFilteringType.Bilinear : ZoomFilteringType.None, ZoomDualHeadSingleton.GetInstance( Adapter ).DestinationAttributes.FilteringType );

                // Disabling zoom at the end also leaves the adapter without zoom for later tests.
                Ui.Call( page, "ImageLinkDisableZoom_Click", null, EventArgs.Empty );
                Assert.False( ZoomDualHeadSingleton.GetInstance( Adapter ).Active );
            }
        }

        static int Brightness
        {
            // Single requires exactly one Brightness entry among the VideoOnTV adjustments.
            get { return ProcAmp.GetAdjustable( Adapter, ProcAmpCategory.VideoOnTV ).Single( p => p.Type == ProcAmpType.Brightness ).Current; }
        }

        [Fact]
        public void VideoOnTVTrackbarsReachTheBoardAndCancelRestoresThem()
        {
            int before = Brightness;
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                Control page = Ui.ShowPage( form, "PanelVideoPlaybackOnTV" );
                TrackBar brightness = Ui.Control<TrackBar>( page, "TrackBarBrightness" );
                // Moves to the far end from the current value: Maximum, or Minimum if it is
                // already at Maximum, so the new value differs from the start.
                brightness.Value = brightness.Value == brightness.Maximum ? brightness.Minimum : brightness.Maximum;
                // No OK is clicked, so the board must follow the trackbar at once.
                Assert.Equal( brightness.Value, Brightness );
                Assert.NotEqual( before, Brightness );

                // Cancel is expected to restore the starting brightness and hide the page.
                Ui.Call( page, "ImageLinkCancel_Click", null, EventArgs.Empty );
                Assert.Equal( before, Brightness );
                Assert.False( page.Visible );
            }
        }

        [Fact]
        public void TheVideoDestinationTellsWhetherVideoIsRunning()
        {
            // Expects no video to be playing while the tests run.
            Assert.False( DVDMaxDualHeadSingleton.GetInstance( Adapter ).DestinationAttributes.VideoRunning );
        }

        static bool TheatreVueFlag
        {
            get { return (bool)UserSharedSettings.SettingsEditor.GetSettingEx( "Feature.TheatreVue.Active", Adapter, false ); }
        }

        [Fact]
        public void TheTheatreVuePageSavesTheActiveFlagTheStarterRestores()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                Control page = Ui.ShowPage( form, "PanelTheatreVue" );
                // Show All must turn TheatreVue on and also save the Active flag that
                // TheatreVueFlag reads.
                Ui.Call( page, "ImageLinkShowAll_Click", null, EventArgs.Empty );
                Assert.True( TheatreVueDualHeadSingleton.GetInstance( Adapter ).Active );
                Assert.True( TheatreVueFlag );

                ITheatreVueDualHead theatreVue = TheatreVueDualHeadSingleton.GetInstance( Adapter );
                // The feature is turned off through the singleton and Applier rather than the
                // page, which leaves the saved flag set, so RestoreTheFeature must turn it back on
                // from that flag.
                theatreVue.Active = false;
                Applier.Apply( theatreVue );
                Ui.Call( new TheatreVue.TheatreVueStarter(), "RestoreTheFeature" );
                Assert.True( TheatreVueDualHeadSingleton.GetInstance( Adapter ).Active );

                // Disabling from the page must clear both the feature and the saved flag.
                Ui.Call( page, "ImageLinkDisableTheatreVue_Click", null, EventArgs.Empty );
                Assert.False( TheatreVueDualHeadSingleton.GetInstance( Adapter ).Active );
                Assert.False( TheatreVueFlag );
            }
        }

        [Fact]
        public void TheTheatreVuePageStaysOpenAfterItsOwnChangeAndClosesOnAnotherSendersOnTheFormsThread()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                Control page = Ui.ShowPage( form, "PanelTheatreVue" );
                Ui.Call( page, "ImageLinkShowAll_Click", null, EventArgs.Empty );
                CheckBox filtering = Ui.Control<CheckBox>( page, "CheckBoxFiltering" );
                // This change is made by the page itself, and after messages are pumped the page
                // must still be open.
                filtering.Checked = !filtering.Checked;
                Application.DoEvents();
                Assert.True( page.Visible );

                // A forwarded command line runs on the IPC server's thread.
                int closedOn = 0;
                // Records which thread raises VisibleChanged; the assert expects the test's own
                // thread, which owns the form.
                page.VisibleChanged += ( s, e ) => closedOn = Thread.CurrentThread.ManagedThreadId;
                // The command line runs on a new thread, like a forwarded one on the IPC server's
                // thread. Join waits for it to finish before messages are pumped.
                Thread commandLine = new Thread( () => ( (ICommandLine)new TheatreVue.TheatreVueCommandLine() ).ParseCommandLine( new[] { "/TheatreVueFiltering(Bilinear)" } ) );
                commandLine.Start();
                commandLine.Join();
                // Polls for up to about two seconds, pumping messages so the page can close on
                // this thread as the asserts expect.
                for ( int i = 0; i < 100 && page.Visible; i++ )
                {
                    Application.DoEvents();
                    Thread.Sleep( 20 );
                }
                Assert.False( page.Visible );
                Assert.Equal( Thread.CurrentThread.ManagedThreadId, closedOn );
            }
        }

        [Fact]
        public void TheWelviRiaPageSavesTheActiveFlagTheStarterRestores()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                Control page = Ui.ShowPage( form, "PanelWelviRia" );
                Ui.Call( page, "ImageLinkShowAll_Click", null, EventArgs.Empty );
                IWelviRiaDualHead welviRia = WelviRiaDualHeadSingleton.GetInstance( Adapter );
                Assert.True( welviRia.Active );

                welviRia.Active = false;
                Applier.Apply( welviRia );
                // The starter is loaded by its assembly-qualified name; passing true makes GetType
                // throw if the type is not found.
                Ui.Call( Activator.CreateInstance( Type.GetType( "Matrox.PowerDesk.WelviRia.WelviRiaStarter, Matrox.PowerDesk.WelviRia", true ) ), "RestoreTheFeature" );
                Assert.True( WelviRiaDualHeadSingleton.GetInstance( Adapter ).Active );

                Ui.Call( page, "ImageLinkDisableWelviRia_Click", null, EventArgs.Empty );
                Assert.False( WelviRiaDualHeadSingleton.GetInstance( Adapter ).Active );
                // The disable link must also write false to the saved Feature.WelviRia.Active
                // setting.
                Assert.False( (bool)UserSharedSettings.SettingsEditor.GetSettingEx( "Feature.WelviRia.Active", Adapter, true ) );
            }
        }
    }
}
