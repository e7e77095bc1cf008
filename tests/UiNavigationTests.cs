/*
 * Drives the control panel form, its pages and the device view the way a user would, reaching
 * private members through reflection, and checks what each step shows. The Ui helper resolves page
 * types by name, calls private or protected methods, reads and writes fields, and answers modal
 * message boxes from a timer; the tests are built on it. Each test creates its own form or panel
 * and disposes of it. The admin-only test changes a shared setting and puts its earlier value back
 * in finally.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.QuickDesk;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.UI;
using SolleNix;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    // Reaches the UI's internal pages and their private handlers as the program's own code does.
    static class Ui
    {
        /// <summary>
        /// Covers public and private, instance and static members, so one flag set serves fields,
        /// handlers and static methods alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static Type Type( string name )
        {
            // Passing true makes a misspelt page name throw at once instead of returning null. A
            // name with a dot, such as SetupWizard.StepMarkApplyNow, reaches a namespace nested
            // under the UI one.
            return typeof( FormControlPanel ).Assembly.GetType( "Matrox.PowerDesk.UI." + name, true );
        }

        public static object Call( object target, string name, params object[] args )
        {
            // A Type passed as target means a static method on that type; anything else is an
            // instance whose runtime type is searched.
            Type type = target as Type ?? target.GetType();
            // Overloads are told apart only by argument count, and the first method that matches
            // is taken; First throws if none matches.
            MethodInfo method = type.GetMethods( Any ).First( m => m.Name == name && m.GetParameters().Length == args.Length );
            try
            {
                // Static calls get a null instance.
                return method.Invoke( target is Type ? null : target, args );
            }
            catch ( TargetInvocationException e )
            {
                // Reflection wraps whatever the method throws, so the inner exception is rethrown
                // and a test sees the handler's own exception type.
                throw e.InnerException;
            }
        }

        public static T Field<T>( object target, string name )
        {
            // The field is looked up on the runtime type of target, and the cast throws if its
            // value is not a T.
            return (T)target.GetType().GetField( name, Any ).GetValue( target );
        }

        public static void SetField( object target, string name, object value )
        {
            target.GetType().GetField( name, Any ).SetValue( target, value );
        }

        // Creates the page in the control panel, sets its fields as the program's plug-ins would, and shows it.
        public static Control ShowPage( FormControlPanel form, string page, params object[] fields )
        {
            Type type = Type( page );
            form.AddPanel( type );
            Control shown = form.FindSubPanel( type );
            // fields holds name and value pairs in turn, so it needs an even count. They are set
            // after the page exists but before ShowSubPanel, so the page already sees them when it
            // is shown.
            for ( int i = 0; i < fields.Length; i += 2 )
                SetField( shown, (string)fields[i], fields[i + 1] );
            form.ShowSubPanel( type );
            return shown;
        }

        public static T Control<T>( Control parent, string name ) where T : Control
        {
            // Searches all descendants; Single throws unless exactly one control has the name.
            return (T)parent.Controls.Find( name, true ).Single();
        }

        // Clicks the named button of the next message box shown, and tells whether one was shown.
        public static Func<bool> AnswerMessageBox( string buttonName )
        {
            // A message box is modal, so the call that shows it blocks until it closes. This
            // WinForms timer is started beforehand and ticks inside the box's own message loop
            // every 100 ms to find and click the button.
            bool shown = false;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += ( s, e ) =>
            {
                // The box is taken to be the most recently opened form.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault();
                Control[] found = box == null ? new Control[0] : box.Controls.Find( buttonName, true );
                // A button that exists but is not yet visible is skipped until a later tick.
                if ( found.Length == 1 && found[0].Visible )
                {
                    timer.Stop();
                    shown = true;
                    ( (IButtonControl)found[0] ).PerformClick();
                }
            };
            timer.Start();
            // The returned check stops the timer, so no later box is answered, and reports whether
            // a click happened; it must be called after the call that shows the box.
            return () => { timer.Stop(); return shown; };
        }
    }

    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so these forms and shared settings
    /// are not used by two tests at once.
    /// </summary>
    [Collection( "Program" )]
    public class UiNavigationTests
    {
        [Fact]
        public void PagesAreShownCreatedOnDemandAndLeftBackwards()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                // The main page exists as soon as the form is shown, while PanelPowerDesk does not
                // exist until it is first requested.
                Control main = form.FindSubPanel( Ui.Type( "PanelMain" ) );
                Assert.True( main.Visible );
                Assert.Null( form.FindSubPanel( Ui.Type( "PanelPowerDesk" ) ) );

                form.ShowSubPanel( Ui.Type( "PanelPowerDesk" ) );
                Control options = form.FindSubPanel( Ui.Type( "PanelPowerDesk" ) );
                Assert.True( options.Visible );
                Assert.False( main.Visible );

                // Going back hides the current page and shows the one before it; a second step
                // back from the first page leaves the main page shown.
                form.ShowPreviousSubPanel();
                Assert.True( main.Visible );
                Assert.False( options.Visible );
                form.ShowPreviousSubPanel();
                Assert.True( main.Visible );
            }
        }

        [Fact]
        public void APageRefusedByValidateIsNotShownAndTheUserIsTold()
        {
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                // Started before ShowSubPanel, because the refusal message is modal and blocks
                // that call.
                Func<bool> told = Ui.AnswerMessageBox( "ImageLinkOK" );
                form.ShowSubPanel( typeof( PanelGrayscaleSettingsMed ) );

                Assert.True( told() );
                // The refused page is created but stays hidden, and the page shown before it
                // remains visible.
                Assert.False( form.FindSubPanel( typeof( PanelGrayscaleSettingsMed ) ).Visible );
                Assert.True( form.FindSubPanel( Ui.Type( "PanelMain" ) ).Visible );
            }
        }

        [Fact]
        public void TheAdminOnlySettingHidesThePanelFromOtherUsers()
        {
            ISettingsEditor admin = UserSharedSettings.AdminDefaultSettingsEditor;
            // Read with a default of 0 so that finally can put back whatever was there.
            object before = admin.GetSetting( "Matrox.UIAvailableForAdminOnly", 0 );
            // With admin-only on, a non-administrator sees no entry in either plug-in list and an
            // administrator sees one.
            int allowed = EnvironmentEx.CurrentUser.IsAdministrator ? 1 : 0;
            try
            {
                admin.SetSetting( "Matrox.UIAvailableForAdminOnly", 1 );
                PanelEntryPoint entry = new PanelEntryPoint();
                Assert.Equal( allowed, ( (IQuickDeskPlugIn)entry ).Items.Length );
                Assert.Equal( allowed, ( (IHotkeysPlugIn)entry ).Items.Length );

                // A new PanelEntryPoint is built after each change so the setting is read again.
                admin.SetSetting( "Matrox.UIAvailableForAdminOnly", 0 );
                entry = new PanelEntryPoint();
                Assert.Single( ( (IQuickDeskPlugIn)entry ).Items );
                Assert.Single( ( (IHotkeysPlugIn)entry ).Items );
            }
            finally
            {
                admin.SetSetting( "Matrox.UIAvailableForAdminOnly", before );
            }
        }

        static void Click( Control control, int x, int y )
        {
            // OnMouseDown is protected, so it is reached through Ui.Call; the event is a single
            // left click with no wheel delta.
            Ui.Call( control, "OnMouseDown", new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) );
        }

        [Fact]
        public void TheDeviceViewSelectsOnlyWhatIsSelectable()
        {
            // The two displays side by side fill the panel, less its margin of 4.
            using ( RenderPanel panel = new RenderPanel { Size = new Size( 264, 104 ) } )
            {
                DeviceViewManager view = new DeviceViewManager( panel, DeviceViewDesktopComponentsToShow.ShowOutputs );
                view.AdaptersVisible = view.OutputsVisible = false;
                // Ordered by X, so outputs[0] is the left display and outputs[1] the right one.
                IAttachedOutput[] outputs = view.AttachedOutputs.Take( 2 ).OrderBy( o => o.Area.X ).ToArray();
                // Every component is made unselectable, and then only the right display is made
                // selectable again.
                view.MakeAllDesktopComponentsSelectable( false );
                view.MakeDeviceSelectable( outputs[1], true );
                int changes = 0;
                IAttachedOutput clicked = null;
                view.SelectionChanged += ( s, e ) => changes++;
                view.AttachedOutputClicked += ( s, e ) => clicked = e.AttachedOutput;

                // Each display is 128 wide: the inner width is 264 - 2*4 = 256. The left display
                // spans x 4 to 132 with its centre at 68, and the right spans 132 to 260 with its
                // centre at 196; y 52 is half of 104. Clicking the unselectable left display
                // selects nothing and raises no SelectionChanged.
                Click( panel, 68, 52 );
                Assert.Null( view.SelectedDevice );
                Assert.Equal( 0, changes );

                // Clicking the right display selects it, reports it through AttachedOutputClicked
                // and raises SelectionChanged exactly once.
                Click( panel, 196, 52 );
                Assert.Equal( outputs[1], view.SelectedDevice );
                Assert.Equal( outputs[1], clicked );
                Assert.Equal( 1, changes );
                // The view is disposed of before the panel it draws on.
                view.Dispose();
            }
        }

        [Fact]
        public void TheDividerPageAfterAPageWithoutADeviceViewTakesTheDisplayClickedInTheView()
        {
            // The rightmost attached display, the one with the largest X.
            IAttachedDisplay right = AttachedDisplay.All.OrderBy( d => d.Area.X ).Last();
            using ( FormControlPanel form = new FormControlPanel() )
            {
                form.Show();
                // PanelPowerDesk is shown first, so it is the page that the divider page follows.
                form.ShowSubPanel( Ui.Type( "PanelPowerDesk" ) );
                IPageDeviceSpecific page = (IPageDeviceSpecific)Ui.ShowPage( form, "PanelDesktopDivider" );
                // The device view is looked up by name anywhere in the form.
                Control view = Ui.Control<Control>( form, "PanelDeviceView" );

                // Three quarters of the width and half the height lands in the right half of the
                // view, where the rightmost display is expected.
                Click( view, view.Width * 3 / 4, view.Height / 2 );
                // The page's initial device must then be the layout of the display that was
                // clicked.
                Assert.Equal( right, ( (DisplayLayout)page.InitialDevice ).AttachedDisplay );
                form.Close();
            }
        }
    }
}
