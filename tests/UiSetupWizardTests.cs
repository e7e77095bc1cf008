/*
 * Checks the setup wizard's ini handling and its post-processing against the single adapter, and
 * walks the wizard's form through its private handlers. Setup text reaches the code either as a
 * string parsed by Section.FromString or as the Setup.ini value under the HKLM setup key, which
 * WizardAllowed writes and then puts back. RunCommands feeds ini text to the private
 * ProcessCommandSections along with the adapter's full id. The tests that change a mode, pivot, TV
 * standard or desktop usage mode restore it in finally.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.UI.SetupWizard;
using Microsoft.Win32;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class UiSetupWizardTests
    {
        /// <summary>
        /// Entry is the line as the parser keeps it, lowercased and with its comment removed.
        /// </summary>
        static string[] Lines( Section section )
        {
            return section.SectionLines.Cast<SectionLine>().Select( l => l.Entry ).ToArray();
        }

        [Fact]
        public void TheIniParserJoinsIncludesContinuedLinesAndDropsComments()
        {
            // \\* starts a comment, \\| continues the line on the next one, and Loop and Back
            // include each other.
            string ini = "[Main]\r\nA=1 \\* first\r\n#include<Common>\r\nB=two \\|\r\n  parts \\|\r\n and three\r\n\r\n[Common]\r\nC=3\r\n[Loop]\r\n#include<Back>\r\n[Back]\r\n#include<Loop>\r\n";

            Section main = Section.FromString( "[Main]", ini );
            // Tracing Main: A=1 becomes a=1 without its comment, and the include puts c=3 in its
            // place. The three continued lines join into b=twopartsand three, with the spaces
            // around each join dropped, and the blank line adds nothing.
            Assert.Equal( new[] { "a=1", "c=3", "b=twopartsand three" }, Lines( main ) );
            // The comment keeps the space that follows \\*.
            Assert.Equal( " first", ( (SectionLine)main.SectionLines[0] ).Comment );
            Assert.Equal( "twopartsand three", ( (SectionLine)main.SectionLines[2] ).AssignmentValue );
            // A section that is absent yields no lines, while an include cycle throws.
            Assert.Empty( Section.FromString( "[Missing]", ini ).SectionLines );
            Assert.Throws<RecursiveInclusionException>( () => Section.FromString( "[Loop]", ini ) );
        }

        static IMatroxAdapter Adapter
        {
            // Single throws unless exactly one adapter of this type is present.
            get { return MatroxAdapter.All.Cast<IMatroxAdapter>().Single(); }
        }

        static string FullId
        {
            // The device id, a dot, then the sub-system and vendor ids written together; this is
            // the most specific key the setup entries use.
            get { return string.Format( "{0}.{1}{2}", Adapter.DeviceId, Adapter.SubSysId, Adapter.VendorId ); }
        }

        const string SetupKey = @"Software\Matrox\PowerDesk\Version8\Setup";

        static bool WizardAllowed( string setupWizardSection )
        {
            // CreateSubKey opens the key or creates it. The earlier Setup.ini value is put back
            // afterwards, or removed if there was none.
            using ( RegistryKey key = Registry.LocalMachine.CreateSubKey( SetupKey ) )
            {
                object before = key.GetValue( "Setup.ini" );
                key.SetValue( "Setup.ini", "[SetupWizard]\r\n" + setupWizardSection );
                try
                {
                    // True when the one adapter passed in is among those allowed.
                    return SetupPostProcessing.GetAdapterForWhichWizardIsAllowed( new[] { Adapter } ).Length == 1;
                }
                finally
                {
                    if ( before == null )
                        key.DeleteValue( "Setup.ini" );
                    else
                        key.SetValue( "Setup.ini", before );
                }
            }
        }

        [Fact]
        public void TheMostSpecificShowWizardEntryWins()
        {
            string device = Adapter.DeviceId;

            // A general false forbids the wizard, and a device entry overrides it. An entry for
            // the full id overrides the device entry, and a value that is not a boolean leaves the
            // wizard allowed.
            Assert.False( WizardAllowed( "ShowWizard=false\r\n" ) );
            Assert.True( WizardAllowed( "ShowWizard=false\r\n" + device + ".ShowWizard=true\r\n" ) );
            Assert.False( WizardAllowed( FullId + ".ShowWizard=false\r\n" + device + ".ShowWizard=true\r\n" ) );
            Assert.True( WizardAllowed( "ShowWizard=maybe\r\n" ) );
        }

        static void RunCommands( string ini )
        {
            // ProcessCommandSections is private; the adapter's full id is the only id offered to
            // it.
            Ui.Call( new SetupPostProcessing(), "ProcessCommandSections", ini, new[] { FullId } );
        }

        [Fact]
        public void SetupCommandsReachTheBoardAndTheMostSpecificSectionComesLast()
        {
            IAdapter adapter = Adapter;
            IAttachedDisplay first = AttachedDisplay.FromDisplay( adapter.Displays[0] );
            IPowerDeskCompatibleDisplay second = PowerDeskCompatibleDisplay.FromDisplay( adapter.Displays[1] );
            IOutput tv = PowerDeskCompatibleAdapter.FromAdapter( adapter ).Outputs[1];
            Mode mode = first.Mode;
            TVStandard standard = OutputSettings.FromOutput( tv ).TVStandard;
            // The general section sets PAL, a mode, two pivots (one split over two lines) and an
            // unknown command. The device's own section sets PAL60, and Command.051A sets NTSC.
            string ini = "[Command]\r\nApplyTvStandard(PAL)\r\nApplyMode(0,800x600) \\* comment\r\nApplyPivot(1, \\|\r\n clockwise)\r\nApplyPivot(1,sideways)\r\nNoSuchCommand(1)\r\n"
                + "[Command." + Adapter.DeviceId + "]\r\nApplyTvStandard(PAL60)\r\n[Command.051A]\r\nApplyTvStandard(NTSC)\r\n";
            try
            {
                // The unknown command does not stop the commands around it from being applied.
                RunCommands( ini );

                // Display 0 ends at 800x600, and display 1 at Pivot_90.
                Assert.Equal( new Size( 800, 600 ), first.Area.Size );
                Assert.Equal( PivotOrientation.Pivot_90, PowerDeskCompatibleDisplaySettings.FromDisplay( second ).PivotOrientation );
                // PAL60 wins because the device section runs after the general one, and the NTSC
                // from Command.051A never reaches this adapter.
                Assert.Equal( TVStandard.PAL60, OutputSettings.FromOutput( tv ).TVStandard );
            }
            finally
            {
                // The earlier mode, an unrotated pivot and the earlier TV standard are applied
                // back.
                first.ChangeMode( new ModeChange( mode ) );
                IPowerDeskCompatibleDisplaySettings pivot = PowerDeskCompatibleDisplaySettings.FromDisplay( second );
                pivot.PivotOrientation = PivotOrientation.Pivot_0;
                Applier.Apply( (IApplicable)pivot );
                IOutputSettings tvSettings = OutputSettings.FromOutput( tv );
                tvSettings.TVStandard = standard;
                Applier.Apply( (IApplicable)tvSettings );
            }
        }

        [Fact]
        public void DeviceSpecificCommandSectionsAreNamedByHexIds()
        {
            // Three section names go in, but only two come back as parsed titles, because
            // Command.12 yields none.
            Array titles = (Array)Ui.Call( new SetupPostProcessing(), "GetDeviceTypeSpecificCommandSectionNames", "[Command.051A]\r\n[Command.2527.1234ABCD]\r\n[Command.12]\r\n" );

            Assert.Equal( 2, titles.Length );
            // The ids are read as hex: 051A gives 0x51A for the device, and the second part of
            // Command.2527.1234ABCD gives 0x1234ABCD for the sub-system.
            Assert.Equal( 0x51A, Ui.Field<int>( titles.GetValue( 0 ), "DeviceId" ) );
            Assert.Equal( 0x1234ABCD, Ui.Field<int>( titles.GetValue( 1 ), "SubsystemId" ) );
        }

        [Fact]
        public void TheDisplaySetupCommandChangesTheDesktopUsageMode()
        {
            // The current usage mode is kept so it can be applied back in finally.
            DesktopUsageMode before = new DesktopUsageModeConverter( PowerDeskCompatibleAdapter.FromAdapter( Adapter ), false ).CurrentDesktopUsageMode;
            try
            {
                RunCommands( "[Command]\r\nApplyDisplaySetup(Merge2)\r\n" );
                Assert.Equal( DesktopUsageMode.Merge2, new DesktopUsageModeConverter( PowerDeskCompatibleAdapter.FromAdapter( Adapter ), false ).CurrentDesktopUsageMode );
            }
            finally
            {
                DesktopUsageModeConverter converter = new DesktopUsageModeConverter( PowerDeskCompatibleAdapter.FromAdapter( Adapter ), false );
                converter.CurrentDesktopUsageMode = before;
                Applier.Apply( converter.GetObjectsToApply() );
            }
        }

        [Fact]
        public void BackUndoesTheStepsWalkedThrough()
        {
            using ( FormSetupWizard wizard = new FormSetupWizard( new[] { Adapter }, WizardSteps.All ) )
            {
                wizard.Show();
                Label title = Ui.Field<Label>( wizard, "LabelTitle" );
                Control view = Ui.Field<Control>( wizard, "PanelDeviceView" );
                string welcome = title.Text;

                // Next leaves the welcome step for a step that shows the device view and names the
                // adapter in the subtitle.
                Ui.Call( wizard, "ImageLinkNext_Click", wizard, EventArgs.Empty );
                Assert.NotEqual( welcome, title.Text );
                Assert.True( view.Visible );
                Assert.Equal( Adapter.Description, Ui.Field<Label>( wizard, "LabelSubTitle" ).Text );

                // Previous brings back the welcome title and hides the view again.
                Ui.Call( wizard, "ImageLinkPrevious_Click", wizard, EventArgs.Empty );
                Assert.Equal( welcome, title.Text );
                Assert.False( view.Visible );
                wizard.Close();
            }
        }

        // Shown first at 8 bpp the wizard takes the palette's colour, shown again at 32 bpp its
        // own: the title label takes the title bar's colour again.
        [Fact]
        public void TheWizardGetsItsColoursBackWhenShownAgainAfter8Bpp()
        {
            using ( FormSetupWizard wizard = new FormSetupWizard( new[] { Adapter }, WizardSteps.All ) )
            {
                SolleNix.FormPalettizedWorkAround fix = Ui.Field<SolleNix.FormPalettizedWorkAround>( wizard, "mPaletteFix" );
                // The third argument stays true while the second goes from true to false between
                // the two calls.
                fix.UpdateControlColor( wizard, true, true );
                fix.UpdateControlColor( wizard, false, true );

                Assert.Equal( Ui.Field<Panel>( wizard, "PanelTitle" ).BackColor, Ui.Field<Label>( wizard, "LabelTitle" ).BackColor );
            }
        }

        [Fact]
        public void StepsAreAppliedInTheirOrder()
        {
            Type step = Ui.Type( "SetupWizard.StepMarkApplyNow" );
            // Steps with orders 101, 50.5 and 50.25, plus a null step, are sorted with the
            // wizard's own comparer.
            object[] steps = { Activator.CreateInstance( step, 101f ), null, Activator.CreateInstance( step, 50.5f ), Activator.CreateInstance( step, 50.25f ) };

            Array.Sort( steps, (IComparer)Activator.CreateInstance( Ui.Type( "SetupWizard.StepComparerByOrder" ) ) );
            // The null step sorts first, followed by the steps in rising order.
            Assert.Equal( new float?[] { null, 50.25f, 50.5f, 101f }, steps.Select( s => s == null ? (float?)null : Ui.Field<float>( s, "mOrder" ) ) );
        }

        [Fact]
        public void AnEmptySectionTakesNoLinesOfTheNextSection()
        {
            // A header followed straight away by the next header gives an empty section.
            Assert.Empty( Section.FromString( "[Command]", "[Command]\r\n[Command.2527]\r\nApplyTvStandard(PAL)\r\n" ).SectionLines );
        }

        [Fact]
        public void BackAfterADisplayChangeStillUndoesTheDeviceSelection()
        {
            using ( FormSetupWizard wizard = new FormSetupWizard( new[] { Adapter }, WizardSteps.All ) )
            {
                wizard.Show();
                Ui.Call( wizard, "ImageLinkNext_Click", wizard, EventArgs.Empty );
                // The static display-change handler is raised by hand between Next and Previous.
                Ui.Call( typeof( CustomSystemEvents ), "OnDisplayChange" );

                Ui.Call( wizard, "ImageLinkPrevious_Click", wizard, EventArgs.Empty );
                // Previous must still hide the device view that Next showed.
                Assert.False( Ui.Field<Control>( wizard, "PanelDeviceView" ).Visible );
                wizard.Close();
            }
        }
    }
}
