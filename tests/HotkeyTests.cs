/*
 * Tests the hotkey items of the pivot and window-control plug-ins, and the hotkeys dialog, against
 * the displays and windows of the machine running them. Items are activated directly and the
 * results are read back from display settings or window rectangles. The dialog tests fill its
 * list, set a pending key and drive its private handlers. The key then reaches the Assigner class
 * below, which keeps what was saved. The window tests need at least two attached displays, since
 * AttachedDisplay.All[1] is read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.UI;
using Matrox.PowerDesk.Win32Wrapper;
using Matrox.PowerDesk.WindowControl;
using SolleNix;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class HotkeyTests
    {
        [Fact]
        public void PivotItemsTurnTheDisplayUnderTheCursor()
        {
            // Items 0 and 2 are taken as the 0 and 270 degree pivots, as the asserts check.
            IHotkeysItem[] pivot = ((IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( PivotHotkeysPlugin ) )).Items;
            // The display under the cursor when the test starts is the one expected to turn; the
            // cursor is not moved between steps.
            IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay( AttachedDisplay.FromPoint( Cursor.Position ) );

            // Turning to 270 first and then back to 0 leaves the display in normal orientation at
            // the end, provided it started there.
            pivot[2].Activate();
            Assert.Equal( PivotOrientation.Pivot_270, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).PivotOrientation );

            pivot[0].Activate();
            Assert.Equal( PivotOrientation.Pivot_0, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).PivotOrientation );
        }

        // Takes what the hotkeys dialog saves, as the hotkeys manager does.
        class Assigner : IHotkeysAssigner
        {
            /// <summary>
            /// The last hotkey passed to either overload; the test reads it after the dialog has
            /// closed.
            /// </summary>
            public HotkeyInfo Saved;

            public void SetItemHotkey( HotkeyInfo hotkey, IHotkeysItem item )
            {
                // Forwards with saveAsAdminDefault false, so both overloads record the hotkey the
                // same way.
                SetItemHotkey( hotkey, item, false );
            }

            public void SetItemHotkey( HotkeyInfo hotkey, IHotkeysItem item, bool saveAsAdminDefault )
            {
                // The item and the admin-default flag are ignored; only the hotkey is kept.
                Saved = hotkey;
            }
        }

        [Fact]
        public void TheHotkeysDialogSavesATypedHotkeyWithItsKeyCode()
        {
            IHotkeysPlugIn pivot = (IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( PivotHotkeysPlugin ) );
            Assigner assigner = new Assigner();
            using ( FormHotkeys form = new FormHotkeys( new Hotkeys.Hotkeys(), assigner ) )
            {
                form.Show();
                ListView list = Ui.Control<ListView>( form, "ListViewHotkeys" );
                // The list is filled with rows built for the pivot plug-in's first item, so the
                // test controls exactly which item is edited.
                list.Items.AddRange( (ListViewItem[])Ui.Call( form, "BuildListViewItems", new[] { pivot.Items[0] }, pivot, 0 ) );
                HotKeyControl editor = Ui.Field<HotKeyControl>( form, "mHotkeyControl" );
                // row 0 is the title row, which stays when no plug-in lists items
                Ui.SetField( form, "mEditedItem", list.Items[1] );
                // Sends Ctrl+Alt+D down and then D up, the way a typed key arrives. The asserts
                // expect D as the virtual key and Control|Alt as the modifiers.
                Ui.Call( editor, "OnKeyDown", new KeyEventArgs( Keys.Control | Keys.Alt | Keys.D ) );
                Ui.Call( editor, "OnKeyUp", new KeyEventArgs( Keys.D ) );
                // Leaving the editor and then clicking OK is the order the test relies on to carry
                // the edited key through to the assigner.
                Ui.Call( form, "HotkeyControl_Leave", editor, EventArgs.Empty );
                Ui.Call( form, "ImageLinkOK_Click", null, EventArgs.Empty );
            }

            // The saved fields are compared with the raw uint values of the Windows Forms Keys
            // bits.
            Assert.Equal( (uint)Keys.D, assigner.Saved.virtualKey );
            Assert.Equal( (uint)( Keys.Control | Keys.Alt ), assigner.Saved.modifiers );
        }

        // Swap moves the active window by the offset between the work areas of the display it
        // covers most and the next one, back to the first after the last; center puts it in the
        // middle of the display it covers most.
        [Fact]
        public void WindowControlItemsMoveTheActiveWindowBetweenAndWithinDisplays()
        {
            // Item 0 is taken as swap and item 1 as center, as the comment above describes.
            IHotkeysItem[] items = ((IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( WindowControlHotkeysplugIn ) )).Items;
            Rectangle first = AttachedDisplay.All[0].WorkArea, second = AttachedDisplay.All[1].WorkArea;
            // The window starts 100 by 50 pixels inside the first work area's top-left corner, at
            // 300 by 200, so the first display is the one it covers most.
            using ( Form window = new Form { Text = "Active", StartPosition = FormStartPosition.Manual, Bounds = new Rectangle( first.Left + 100, first.Top + 50, 300, 200 ) } )
            {
                window.Show();
                // DoEvents lets the new window finish showing before it is made the foreground
                // window.
                Application.DoEvents();
                Win32Windows.SetForegroundWindow( window.Handle );
                // Positions are read from whatever window is in the foreground, so the check fails
                // if another window takes the foreground.
                Rectangle before = WindowRect( Win32Windows.GetForegroundWindow() );

                items[0].Activate();
                // With the first area at (0,0) and the second at (1920,0), a window at (100,50) is
                // expected at (2020,50). With two displays, the next swap wraps from the last
                // display back to (100,50).
                Assert.Equal( new Point( before.Left + second.Left - first.Left, before.Top + second.Top - first.Top ), WindowRect( Win32Windows.GetForegroundWindow() ).Location );
                items[0].Activate();
                Assert.Equal( before.Location, WindowRect( Win32Windows.GetForegroundWindow() ).Location );

                items[1].Activate();
                // Centering uses integer division. In a 1920 by 1040 work area at (0,0), a 300 by
                // 200 window goes to (810,420).
                Assert.Equal( new Point( first.Left + ( first.Width - before.Width ) / 2, first.Top + ( first.Height - before.Height ) / 2 ), WindowRect( Win32Windows.GetForegroundWindow() ).Location );
            }
        }

        /// <summary>
        /// Converts a Win32 RECT, which holds left, top, right and bottom edges and is filled by
        /// ref, into a Rectangle.
        /// </summary>
        static Rectangle WindowRect( IntPtr window )
        {
            Win32.RECT rect = new Win32.RECT();
            Win32Windows.GetWindowRect( window, ref rect );
            return Rectangle.FromLTRB( rect.left, rect.top, rect.right, rect.bottom );
        }

        // A window on no display is left where it is.
        [Fact]
        public void CenteringAWindowOutsideEveryDisplayLeavesIt()
        {
            IHotkeysItem[] items = ((IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( WindowControlHotkeysplugIn ) )).Items;
            // (5000,3000) is assumed to lie outside every display, so the test depends on the
            // machine's display layout.
            using ( Form window = new Form { Text = "Active", StartPosition = FormStartPosition.Manual, Bounds = new Rectangle( 5000, 3000, 300, 200 ) } )
            {
                window.Show();
                Application.DoEvents();
                Win32Windows.SetForegroundWindow( window.Handle );
                Rectangle before = WindowRect( Win32Windows.GetForegroundWindow() );

                items[1].Activate();
                Assert.Equal( before.Location, WindowRect( Win32Windows.GetForegroundWindow() ).Location );
            }
        }

        // Closed from its frame with a key not yet saved, the dialog asks, and Cancel keeps it open.
        [Fact]
        public void TheHotkeysDialogStaysOpenWhenItsSavePromptIsCancelled()
        {
            IHotkeysPlugIn pivot = (IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( PivotHotkeysPlugin ) );
            using ( FormHotkeys form = new FormHotkeys( new Hotkeys.Hotkeys(), new Assigner() ) )
            {
                form.Show();
                ListView list = Ui.Control<ListView>( form, "ListViewHotkeys" );
                list.Items.AddRange( (ListViewItem[])Ui.Call( form, "BuildListViewItems", new[] { pivot.Items[0] }, pivot, 0 ) );
                HotKeyControl editor = Ui.Field<HotKeyControl>( form, "mHotkeyControl" );
                Ui.SetField( form, "mEditedItem", list.Items[1] );
                // The key is set through the editor's Hotkey property and the editor is then left
                // without clicking OK, so the key is edited but not saved.
                editor.Hotkey = new KeyEventArgs( Keys.Control | Keys.Alt | Keys.D );
                Ui.Call( form, "HotkeyControl_Leave", editor, EventArgs.Empty );

                Func<bool> asked = Ui.AnswerMessageBox( "ImageLinkCancel" );
                // Close is expected to show the save prompt. Since the form stays visible
                // afterwards, the Cancel answer must have stopped the close.
                form.Close();
                Assert.True( asked() );
                Assert.True( form.Visible );
            }
        }
    }
}
