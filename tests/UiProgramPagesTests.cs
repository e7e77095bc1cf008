/*
 * Opens single control panel pages, changes their controls or calls their private handlers through
 * Ui, and checks what the pages store. That covers hook policies in the registry, application
 * hints in user settings and in the driver, hotkeys, and adapter and display settings. Modal
 * message boxes and dialogs are answered by timers started before the call that opens them. Most
 * tests save the settings, registry values, environment variables or files they touch and restore
 * or delete them in finally, so later tests in the Program collection start from the same state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Matrox.PowerDesk.AppHints;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Hooks;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.UI;
using Microsoft.Win32;
using SolleNix;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class UiProgramPagesTests
    {
        [Fact]
        public void DesktopManagementCombosStoreTheHookPolicies()
        {
            // The program's shared HookMgr is handed to the page as its mHookMgr field, as the
            // plug-in would do.
            HookMgr hooks = (HookMgr)PluginInstances.GetPlugin( typeof( HookMgr ) );
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control page = Ui.ShowPage( form, "PanelDesktopManagement", "mHookMgr", hooks );
                    ComboBox center = Ui.Control<ComboBox>( page, "ComboBoxCenterPopup" );
                    ComboBox maxView = Ui.Control<ComboBox>( page, "ComboBoxMaxView" );

                    // Each selection is stored at once. A new HookMgr is built for every check, so
                    // it shows the stored value rather than the shared instance's state.
                    center.SelectedIndex = 1;
                    Assert.Equal( CenterDialog.CenterDialog_Policy.InMouseOutput, new HookMgr().CenterDialogFeature.Policy );
                    center.SelectedIndex = 2;
                    Assert.Equal( CenterDialog.CenterDialog_Policy.InParentOutput, new HookMgr().CenterDialogFeature.Policy );
                    // Index 4 picks the InOutput policy together with display 2; index 2 of the
                    // max view list does the same.
                    center.SelectedIndex = 4;
                    Assert.Equal( CenterDialog.CenterDialog_Policy.InOutput, new HookMgr().CenterDialogFeature.Policy );
                    Assert.Equal( 2, new HookMgr().CenterDialogFeature.Display );

                    maxView.SelectedIndex = 0;
                    Assert.Equal( MaxView.MaxViewPolicy.InParentOutput, new HookMgr().MaxViewFeature.Policy );
                    maxView.SelectedIndex = 2;
                    Assert.Equal( MaxView.MaxViewPolicy.InOutput, new HookMgr().MaxViewFeature.Policy );
                    Assert.Equal( 2, new HookMgr().MaxViewFeature.Display );
                }
            }
            finally
            {
                // false keeps the delete quiet when the key is absent; the shared HookMgr then
                // reloads from the emptied key so later tests are not affected.
                Registry.CurrentUser.DeleteSubKeyTree( HookMgr.HookFeaturesPath, false );
                hooks.RestoreAllFromRegistry();
            }
        }

        [Fact]
        public void ScannedApplicationsJoinTheHintsListAndNoToAllKeepsTheOldOnes()
        {
            // The current hints are kept for restoring; null means there were none.
            object before = UserSettings.SettingsEditor.GetSetting( "AppHints" );
            AppHintsDB db = new AppHintsDB();
            // The empty-named entry stays in the list, and Old takes the path that a later preset
            // will collide with.
            db.AddApplication( "" );
            db.AddApplication( "Old" ).PathName = "/games/a.exe";
            db.Save( UserSettings.SettingsEditor );
            // The presets file is read from a folder beside the program directory.
            string presets = Path.Combine( CoreTests.ProgramDirectory.FullName, "../Matrox.PowerDesk.UI/Presets.dat" );
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control hints = Ui.ShowPage( form, "PanelAppHints" );
                    // The scan page is created and given its presets before the scan link on the
                    // hints page shows it.
                    form.AddPanel( Ui.Type( "PanelAppHintsApplicationScan" ) );
                    Control scan = form.FindSubPanel( Ui.Type( "PanelAppHintsApplicationScan" ) );
                    Ui.SetField( scan, "mPresetsDB", AppHintsDB.FromReader( new FileSettingsReader( presets ) ) );
                    Ui.Call( hints, "ImageLinkScan_Click", null, EventArgs.Empty );

                    // A first preset on Old's path asks what to do, and the box is answered with
                    // No to All.
                    Func<bool> asked = Ui.AnswerMessageBox( "ImageLinkNoAll" );
                    Ui.Call( scan, "AddPreset", "A", "/games/a.exe", "3D game - quality" );
                    Assert.True( asked() );
                    asked = Ui.AnswerMessageBox( "ImageLinkNoAll" );
                    // A second preset on the same path asks nothing, because No to All covers the
                    // rest of the scan.
                    Ui.Call( scan, "AddPreset", "A2", "/games/a.exe", "3D game - quality" );
                    Assert.False( asked() );
                    Ui.Call( scan, "AddPreset", "B", "/games/b.exe", "3D game - quality" );
                    // B has a new path, so it is added; OK then returns to the hints page.
                    Ui.Call( scan, "ImageLinkOk_Click", null, EventArgs.Empty );

                    Assert.True( hints.Visible );
                    // Only B joins: the list holds the empty entry, B and Old in that order, while
                    // A and A2 were dropped.
                    Assert.Equal( new[] { "", "B", "Old" }, Ui.Control<ListView>( hints, "ListViewApplications" ).Items.Cast<ListViewItem>().Select( i => (string)i.Tag ) );
                    // The saved hints now give B its scanned path.
                    Assert.Equal( "/games/b.exe", AppHintsDB.FromReader( UserSettings.SettingsEditor ).GetApplication( "B" ).PathName );
                }
            }
            finally
            {
                if ( before == null )
                    UserSettings.SettingsEditor.DeleteSetting( "AppHints" );
                else
                    UserSettings.SettingsEditor.SetSetting( "AppHints", before );
            }
        }

        [Fact]
        public void AHintRenamedToAnotherProgramLeavesNoDriverHintForTheOldOne()
        {
            object before = UserSettings.SettingsEditor.GetSetting( "AppHints" );
            // Single throws unless exactly one compatible adapter is present.
            string display = PowerDeskCompatibleAdapter.All.Single().SafeDisplay.Name;
            // Temporary files give both paths real files on disk.
            string oldPath = Path.GetTempFileName(), newPath = Path.GetTempFileName();
            AppHintsDB db = new AppHintsDB();
            db.AddApplication( "" );
            db.AddApplication( "Game" ).PathName = oldPath;
            db.Save( UserSettings.SettingsEditor );
            // A driver hint is applied for the old path so the test can check that it gets
            // removed.
            SetAppHints set = new SetAppHints( display );
            set.AppName = oldPath;
            set.Apply();
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control hints = Ui.ShowPage( form, "PanelAppHints" );
                    // Game is selected before Modify so that the settings page edits that entry.
                    Ui.Control<ListView>( hints, "ListViewApplications" ).Items.Cast<ListViewItem>().Single( i => (string)i.Tag == "Game" ).Selected = true;
                    Ui.Call( hints, "ImageLinkModify_Click", null, EventArgs.Empty );
                    Control settings = form.FindSubPanel( typeof( PanelAppHintsSettings ) );
                    // The board reports no gigacolor, so that list stays empty.
                    Assert.Empty( Ui.Control<ComboBox>( settings, "ComboBoxGigacolor" ).Items );
                    // Both the name and the path change, so the entry is renamed and moved to
                    // another program at the same time.
                    Ui.Control<TextBox>( settings, "TextBoxHintName" ).Text = "Game 2";
                    Ui.Control<TextBox>( settings, "TextBoxAppPath" ).Text = newPath;
                    Ui.Call( settings, "ImageLinkOk_Click", null, EventArgs.Empty );

                    Assert.True( hints.Visible );
                    // After OK the driver has no hint for the old path and has one for the new
                    // path.
                    Assert.False( new GetAppHints( display ).GetHints( oldPath ) );
                    Assert.True( new GetAppHints( display ).GetHints( newPath ) );
                    Assert.Equal( newPath, AppHintsDB.FromReader( UserSettings.SettingsEditor ).GetApplication( "Game 2" ).PathName );
                }
            }
            finally
            {
                // Both driver hints are deleted, whichever of them remains, before the temporary
                // files and the saved hints are cleaned up.
                new DeleteAppHints( display ).Delete( oldPath );
                new DeleteAppHints( display ).Delete( newPath );
                File.Delete( oldPath );
                File.Delete( newPath );
                if ( before == null )
                    UserSettings.SettingsEditor.DeleteSetting( "AppHints" );
                else
                    UserSettings.SettingsEditor.SetSetting( "AppHints", before );
            }
        }

        [Fact]
        public void AScanRunsAgainAfterThePageAndTheDriveDialogWereCancelled()
        {
            string presets = Path.Combine( CoreTests.ProgramDirectory.FullName, "../Matrox.PowerDesk.UI/Presets.dat" );
            // A fresh folder, named with a GUID in N form (32 hex digits, no hyphens), holds an
            // empty game.exe for the scan to find.
            string drive = Path.Combine( Path.GetTempPath(), "scan" + Guid.NewGuid().ToString( "N" ) );
            Directory.CreateDirectory( drive );
            File.WriteAllText( Path.Combine( drive, "game.exe" ), "" );
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control scan = Ui.ShowPage( form, "PanelAppHintsApplicationScan", "mPresetsDB", AppHintsDB.FromReader( new FileSettingsReader( presets ) ) );
                    // Cancel leaves the page, and the page is shown again so the second try starts
                    // from it.
                    Ui.Call( scan, "ImageLinkCancel_Click", null, EventArgs.Empty );
                    form.ShowSubPanel( scan.GetType() );

                    // The first scan click opens a box, and its Cancel button is pressed.
                    Func<bool> asked = Ui.AnswerMessageBox( "ImageLinkCancel" );
                    Ui.Call( scan, "ImageLinkScan_Click", null, EventArgs.Empty );
                    Assert.True( asked() );

                    // The next click offers the drives again; the user checks the folder made here alone.
                    bool offered = false;
                    Timer timer = new Timer { Interval = 100 };
                    timer.Tick += ( s, e ) =>
                    {
                        // The dialog can be open before it is visible, so each tick waits until it
                        // is shown.
                        FormDriveSelection dialog = Application.OpenForms.OfType<FormDriveSelection>().FirstOrDefault();
                        if ( dialog == null || !dialog.Visible )
                            return;
                        timer.Stop();
                        offered = true;
                        CheckedListBox drives = Ui.Control<CheckedListBox>( dialog, "CheckedListBoxDrives" );
                        // The real drives are replaced by one checked entry built from the
                        // dialog's private Drive type, with the folder as both of its arguments.
                        drives.Items.Clear();
                        drives.Items.Add( Activator.CreateInstance( typeof( FormDriveSelection ).GetNestedType( "Drive", System.Reflection.BindingFlags.NonPublic ), drive, drive ), true );
                        ( (IButtonControl)Ui.Control<ImageLink>( dialog, "ImageLinkOk" ) ).PerformClick();
                    };
                    timer.Start();
                    // The scan click blocks while the dialog is modal. The timer answers the
                    // dialog meanwhile and is stopped afterwards whether it fired or not.
                    Ui.Call( scan, "ImageLinkScan_Click", null, EventArgs.Empty );
                    timer.Stop();
                    Assert.True( offered );

                    Control progress = Ui.Control<Control>( scan, "PathTextBoxProgress" );
                    // DoEvents lets the scan's progress updates run; the loop waits up to 30
                    // seconds for the progress text to report completion.
                    for ( DateTime end = DateTime.Now.AddSeconds( 30 ); progress.Text != "Scan complete." && DateTime.Now < end; )
                        Application.DoEvents();
                    // Each row in PanelGames shows its path in its first child control.
                    Assert.Contains( Path.Combine( drive, "game.exe" ), Ui.Control<Panel>( scan, "PanelGames" ).Controls.Cast<Control>().Select( row => row.Controls[0].Text ) );
                }
            }
            finally
            {
                // true deletes the folder together with its file.
                Directory.Delete( drive, true );
            }
        }

        [Fact]
        public void TheHotkeysDialogRefusesToSaveConflictingKeys()
        {
            // The same Hotkeys object is passed as both constructor arguments, so anything the
            // dialog saves can be read back from it.
            Hotkeys.Hotkeys manager = new Hotkeys.Hotkeys();
            IHotkeysPlugIn pivot = (IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( Hotkeys.PivotHotkeysPlugin ) );
            using ( FormHotkeys form = new FormHotkeys( manager, manager ) )
            {
                form.Show();
                ListView list = Ui.Control<ListView>( form, "ListViewHotkeys" );
                // BuildListViewItems is private; it turns the pivot plug-in's items into rows,
                // with 0 as its last argument.
                list.Items.AddRange( (ListViewItem[])Ui.Call( form, "BuildListViewItems", pivot.Items, pivot, 0 ) );
                HotKeyControl editor = Ui.Field<HotKeyControl>( form, "mHotkeyControl" );
                // row 0 is the title row, which stays when no plug-in lists items
                foreach ( int row in new[] { 1, 2 } )
                {
                    // Each row is made the edited item and given Ctrl+Alt+P, and leaving the
                    // editor commits it, so rows 1 and 2 end up with the same key.
                    Ui.SetField( form, "mEditedItem", list.Items[row] );
                    editor.Hotkey = new KeyEventArgs( Keys.Control | Keys.Alt | Keys.P );
                    Ui.Call( form, "HotkeyControl_Leave", editor, EventArgs.Empty );
                }

                // OK finds the conflict and shows a box that is answered Yes. The dialog stays
                // open and nothing is saved for the first pivot item.
                Func<bool> asked = Ui.AnswerMessageBox( "ImageLinkYes" );
                Ui.Call( form, "ImageLinkOK_Click", null, EventArgs.Empty );
                Assert.True( asked() );
                Assert.True( form.Visible );
                HotkeyInfo saved;
                Assert.False( manager.GetItemHotkey( pivot.Items[0], out saved ) );
            }
        }

        [Fact]
        public void TroubleshootingBoxesSetTheirOwnPitchSettings()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                Control page = Ui.ShowPage( form, "PanelTroubleshooting" );
                // The box is checked, then cleared, and applied each time.
                foreach ( bool on in new[] { true, false } )
                {
                    Ui.Control<CheckBox>( page, "CheckBoxYV12" ).Checked = on;
                    Func<bool> prompted = Ui.AnswerMessageBox( "ImageLinkOK" );
                    Ui.Call( page, "ImageLinkApply_Click", null, EventArgs.Empty );
                    // The result is not checked; the call only stops the timer, whether a box came
                    // or not.
                    prompted();
                    // Settings are read fresh from the single adapter after each apply.
                    IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter( PowerDeskCompatibleAdapter.All.Single() );
                    Assert.Equal( on ? SetPitchToWidthYV12.On : SetPitchToWidthYV12.Off, settings.SetPitchToWidthYV12 );
                    // The YUY2 setting stays Off, so the YV12 box changes only its own setting.
                    Assert.Equal( SetPitchToWidthYUY2.Off, settings.SetPitchToWidthYUY2 );
                }
            }
        }

        [Fact]
        public void TheSupportPageShowsTheInstalledWebLinksAndRegisters()
        {
            // The document opener falls back to cmd.exe, which stands in bin/ as Windows has it on its path.
            string path = Environment.GetEnvironmentVariable( "PATH" );
            // The bin folder two levels above the test output is placed in front of PATH, and PATH
            // is restored in finally.
            Environment.SetEnvironmentVariable( "PATH", Path.GetFullPath( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "../../bin" ) ) + ":" + path );
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control page = Ui.ShowPage( form, "PanelMatroxAndYou" );
                    // All three web links must be visible; the link's name serves as the failure
                    // message.
                    foreach ( string link in new[] { "ImageLinkGoToWebSite", "ImageLinkGetLatestDriver", "ImageLinkRegister" } )
                        Assert.True( Ui.Control<ImageLink>( page, link ).Visible, link );

                    Func<bool> shown = Ui.AnswerMessageBox( "ImageLinkOK" );
                    // The Register handler gets the link itself as sender. It shows a box, which
                    // is answered OK, and marks the adapter as registered.
                    Ui.Call( page, "ImageLinkRegister_Click", Ui.Control<ImageLink>( page, "ImageLinkRegister" ), EventArgs.Empty );
                    Assert.True( shown() );
                    Assert.True( PowerDeskCompatibleAdapterSettings.FromAdapter( PowerDeskCompatibleAdapter.All.Single() ).Registration );
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable( "PATH", path );
            }
        }

        [Fact]
        public void TheGrayscalePageSwitchesAMedicalBoardBetweenTheGrayPaletteAndColours()
        {
            // The installer marks a medical board by its UIStyles entry; the stand-in's board is then its medical variant.
            RegistryKey styles = Registry.LocalMachine.CreateSubKey( @"Software\Matrox\PowerDesk\Version8\CurrentSettings\UIStyles" );
            styles.SetValue( "VEN_102B&DEV_2527", (int)UIStyle.Medical );
            // PDWIN32_GRAYSCALE is set for the length of the test and removed in finally by
            // setting it to null.
            Environment.SetEnvironmentVariable( "PDWIN32_GRAYSCALE", "1" );
            try
            {
                // The page must accept the adapter before it is shown.
                Assert.True( PanelGrayscaleSettingsMed.PanelShouldBeDisplayed( PowerDeskCompatibleAdapter.All.Single() ) );
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Control page = Ui.ShowPage( form, "PanelGrayscaleSettingsMed" );
                    // These are the settings for the display the page selected, taken from its
                    // private mSelectedDisplay field; the same object is read after each apply.
                    IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay( Ui.Field<IPowerDeskCompatibleDisplay>( page, "mSelectedDisplay" ) );
                    foreach ( string mode in new[] { "RadioButton8Bits", "RadioButtonColors" } )
                    {
                        Ui.Control<RadioButton>( page, mode ).Checked = true;
                        Func<bool> prompted = Ui.AnswerMessageBox( "ImageLinkOK" );
                        Ui.Call( page, "ImageLinkApply_Click", null, EventArgs.Empty );
                        prompted();
                        // 8 bits turns the gray palette on and colours off, and Colors does the
                        // reverse.
                        Assert.Equal( mode == "RadioButton8Bits" ? UseGrayPalette.On : UseGrayPalette.Off, settings.UseGrayPalette );
                        Assert.Equal( mode == "RadioButton8Bits" ? UseColors.Off : UseColors.On, settings.UseColors );
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable( "PDWIN32_GRAYSCALE", null );
                styles.DeleteValue( "VEN_102B&DEV_2527" );
                styles.Close();
            }
        }

        [Fact]
        public void ShowingDesktopManagementKeepsAnOpenProgramDisplayThatIsNoLongerAttached()
        {
            HookMgr hooks = (HookMgr)PluginInstances.GetPlugin( typeof( HookMgr ) );
            // Display 5 is saved as the display to open programs on before the page is shown.
            hooks.OpenApplicationOnDisplayFeature.Display = 5;
            hooks.OpenApplicationOnDisplayFeature.SaveToRegistry();
            try
            {
                using ( FormControlPanel form = new FormControlPanel() )
                {
                    form.Show();
                    Ui.ShowPage( form, "PanelDesktopManagement", "mHookMgr", hooks );
                    // Showing the page leaves the saved display alone, since a new HookMgr still
                    // reads 5.
                    Assert.Equal( 5, new HookMgr().OpenApplicationOnDisplayFeature.Display );
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree( HookMgr.HookFeaturesPath, false );
                hooks.RestoreAllFromRegistry();
            }
        }

        [Fact]
        public void ThePresetsPageWithNoPresetOfTheChosenTypeOffersNoOK()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                // An empty hints database holds no preset of any type.
                Control page = Ui.ShowPage( form, "PanelAppHintsPresets", "mDB", new AppHintsDB() );
                Assert.True( page.Visible );
                // The page is still shown, but its OK link is disabled.
                Assert.False( Ui.Control<ImageLink>( page, "ImageLinkOK" ).Enabled );
            }
        }
    }
}
