/*
 * Tests private static methods of EntryPoint through reflection: ordering command-line plug-ins,
 * and the initialize, start and stop sequence of lifetime plug-ins. The nested Working, Refusing
 * and Throwing classes write their calls into the static Calls list. When EntryPoint scans this
 * test assembly and creates them, that list shows which steps ran. The last test starts the
 * plug-ins of the quick bar's assembly, then checks that the bar appears when zoom is enabled and
 * hides when clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Matrox.PowerDesk.Command;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class StartTests
    {
        /// <summary>
        /// Finds a non-public static method by name and invokes it with no target. An unknown name
        /// leaves method null, so the call throws, and an exception inside the method arrives
        /// wrapped in a TargetInvocationException.
        /// </summary>
        static object CallEntryPoint( string name, params object[] args )
        {
            MethodInfo method = typeof( EntryPoint ).GetMethod( name, BindingFlags.NonPublic | BindingFlags.Static );
            return method.Invoke( null, args );
        }

        /// <summary>
        /// Late has order 5 and Early order 1. Unordered has no attribute, and the test expects it
        /// sorted before both.
        /// </summary>
        [CommandLineOrder( 5 )] public class Late : MarshalByRefObject, ICommandLine { public void ParseCommandLine( string[] args ) { } }
        [CommandLineOrder( 1 )] public class Early : MarshalByRefObject, ICommandLine { public void ParseCommandLine( string[] args ) { } }
        public class Unordered : MarshalByRefObject, ICommandLine { public void ParseCommandLine( string[] args ) { } }

        [Fact]
        public void SortsCommandLinePluginsByTheirOrder()
        {
            // The array is cast to object so that it is passed as the one argument, not spread out
            // as the params list.
            ICommandLine[] sorted = (ICommandLine[])CallEntryPoint( "SortPlugins", (object)new object[] { new Late(), new Early(), new Unordered() } );

            Assert.Equal( new[] { typeof( Unordered ), typeof( Early ), typeof( Late ) }, sorted.Select( p => p.GetType() ) );
        }

        /// <summary>
        /// Static, so the plug-in instances that EntryPoint creates itself can write to it; the
        /// test below clears it first.
        /// </summary>
        public static List<string> Calls = new List<string>();

        public class Working : MarshalByRefObject, ILifetimePlugIn
        {
            public bool Initialize() { Calls.Add( "Working.Initialize" ); return true; }
            public bool Start() { Calls.Add( "Working.Start" ); return true; }
            public void Stop() { Calls.Add( "Working.Stop" ); }
        }

        public class Refusing : MarshalByRefObject, ILifetimePlugIn
        {
            /// <summary>
            /// Refusing returns false from Initialize and Throwing throws. The test expects neither
            /// to be started or stopped, and expects the exception not to escape
            /// InitializeStartPlugins.
            /// </summary>
            public bool Initialize() { Calls.Add( "Refusing.Initialize" ); return false; }
            public bool Start() { Calls.Add( "Refusing.Start" ); return true; }
            public void Stop() { Calls.Add( "Refusing.Stop" ); }
        }

        public class Throwing : MarshalByRefObject, ILifetimePlugIn
        {
            public bool Initialize() { Calls.Add( "Throwing.Initialize" ); throw new InvalidOperationException(); }
            public bool Start() { Calls.Add( "Throwing.Start" ); return true; }
            public void Stop() { Calls.Add( "Throwing.Stop" ); }
        }

        [Fact]
        public void StartsOnlyTheLifetimePluginsThatInitializeAndStopsThem()
        {
            Calls.Clear();
            // Each result is passed on to the next call, so StopPlugins receives only what
            // StartPlugins returned.
            object started = CallEntryPoint( "InitializeStartPlugins", (object)new[] { typeof( StartTests ).Assembly } );
            started = CallEntryPoint( "StartPlugins", started );
            CallEntryPoint( "StopPlugins", started );

            // The order of the Initialize calls is not checked, only that there are three of them
            // in all. Start and Stop are checked in sequence.
            Assert.Equal( new[] { "Working.Start", "Working.Stop" }, Calls.Where( c => !c.EndsWith( ".Initialize" ) ) );
            Assert.Equal( 3, Calls.Count( c => c.EndsWith( ".Initialize" ) ) );
        }

        /// <summary>
        /// Polls up to 100 times with 20 ms sleeps, about two seconds, and pumps messages so the
        /// form can change its visibility. Returns whether the wanted state was reached.
        /// </summary>
        static bool Becomes( Form bar, bool visible )
        {
            for ( int i = 0; i < 100 && bar.Visible != visible; i++ )
            {
                Application.DoEvents();
                Thread.Sleep( 20 );
            }
            return bar.Visible == visible;
        }

        [Fact]
        public void TheQuickBarShowsWhileZoomCoversTheDesktopAndItsClickHidesIt()
        {
            // The driver's feature changes reach the launcher through the display notifications that HardwareNotifications starts.
            ILifetimePlugIn notifications = new HardwareNotifications();
            notifications.Initialize();
            // Scans the assembly that holds FormQuickBar. The Single below expects exactly one
            // started plug-in from it.
            object started = CallEntryPoint( "InitializeStartPlugins", (object)new[] { typeof( QuickBar.FormQuickBar ).Assembly } );
            started = CallEntryPoint( "StartPlugins", started );
            // Zoom is disabled and the plug-ins stopped even when an assert fails, so later tests
            // do not start with zoom on.
            try
            {
                // Reads the started plug-in's private mQuickBars hashtable and expects it to hold
                // exactly one quick bar form.
                Form bar = Ui.Field<System.Collections.Hashtable>( ( (object[])started ).Single(), "mQuickBars" ).Values.Cast<Form>().Single();
                ( (ICommandLine)new ZoomCommandLine() ).ParseCommandLine( new[] { "/EnableZoom(0,0,512,384)" } );
                // Zoom is turned on through the command-line parser, and the bar is expected to
                // appear within the polling limit.
                Assert.True( Becomes( bar, true ) );

                Ui.Call( bar, "ImageLinkShowDesktop_Click", null, EventArgs.Empty );
                Assert.True( Becomes( bar, false ) );
            }
            finally
            {
                ( (ICommandLine)new ZoomCommandLine() ).ParseCommandLine( new[] { "/DisableZoom" } );
                CallEntryPoint( "StopPlugins", started );
                notifications.Stop();
            }
        }
    }
}
