/*
 * Tests cover plugin discovery, how completion tasks are built and pruned, replay of saved tasks
 * at reboot, localized file lookup, the combinatorial sequences and the file and registry settings
 * stores. TasksAtReboot and Applier's Serialize are reached through reflection because they are
 * not public. The tests work on the real program directory, the user's shared PowerDesk directory
 * and a test key under the current user's registry, and they share the "Program" collection so
 * none of them run in parallel with the others there.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Combinatorial;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;
using Microsoft.Win32;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class CoreTests
    {
        /// <summary>
        /// Resolves "../../bin" against the folder of the test assembly.
        /// </summary>
        public static readonly DirectoryInfo ProgramDirectory = new DirectoryInfo( Path.Combine( Path.GetDirectoryName( typeof( CoreTests ).Assembly.Location ), "../../bin" ) );

        [Fact]
        public void PluginDiscoveryFindsTheLifetimePluginsBesideTheProgram()
        {
            // Find scans the program directory for DLLs, FilterByAttribute keeps the assemblies
            // carrying PowerDeskRequiredVersionAttribute, and GetTypesByInterface then yields the
            // types implementing ILifetimePlugIn, whose names are collected.
            Assembly[] plugins = PluginFinder.FilterByAttribute( PluginFinder.Find( new[] { ProgramDirectory }, false, "*.dll" ), typeof( PowerDeskRequiredVersionAttribute ) );
            string[] lifetime = PluginFinder.GetTypesByInterface( plugins, typeof( ILifetimePlugIn ) ).Select( t => t.Name ).ToArray();

            // Except removes every name that was found, so an empty result means each expected
            // plugin is present; extra plugins do not fail the test.
            Assert.Empty( new[] { "TasksAtReboot", "AutonomousCompletionTasks", "HardwareNotifications", "SessionManager", "AppHintsStarter", "MonitorRangeManager", "HookMgr", "Hotkeys" }.Except( lifetime ) );
            // SolleNix must not be among the assemblies that pass the attribute filter.
            Assert.DoesNotContain( plugins, a => a.GetName().Name == "SolleNix" );
        }

        [Fact]
        public void CompletionTasksOfUnknownOrDisplayChangeIdsDoNothing()
        {
            IDisplay display = PowerDeskCompatibleDisplay.All[0];

            // Both ActiveDisplayChanged and the unknown id 0x7777 must yield a task equal to the
            // one built from Nop.
            foreach ( int id in new[] { (int)CompletionTask.TaskId.ActiveDisplayChanged, 0x7777 } )
            {
                gcDrvCompletionTask task = new gcDrvCompletionTask();
                task.lTaskID = id;
                Assert.Equal( CompletionTask.FromProxyData( display, new gcDrvCompletionTask { lTaskID = (int)eEscDrvCompletionType.Nop } ), CompletionTask.FromProxyData( display, task ) );
            }
        }

        [Fact]
        public void TheSanityCheckDropsOnlyTheDisplayResetOfTheOutputWhoseModeChanges()
        {
            // Three driver tasks: a display reset, a mode change and a second display reset.
            gcDrvCompletionTask[] driverTasks = { new gcDrvCompletionTask(), new gcDrvCompletionTask(), new gcDrvCompletionTask() };
            driverTasks[0].lTaskID = (int)eEscDrvCompletionType.DisplayReset;
            driverTasks[1].lTaskID = (int)eEscDrvCompletionType.ModeChange;
            driverTasks[2].lTaskID = (int)eEscDrvCompletionType.DisplayReset;
            // Only the third task is moved to output 1; the first two keep their unset output
            // index, so the first display reset shares the mode change's output.
            driverTasks[2].poTaskInfo.ulOutputIndex = 1;
            ICompletionTask[] tasks = CompletionTask.FromDriverData( PowerDeskCompatibleDisplay.All[0], driverTasks );

            // The sanity check edits the list in place, so it works on a copy and the original
            // array stays available for the Assert.Same checks.
            ArrayList checkedTasks = new ArrayList( tasks );
            CompletionTask.PerformTasksSanityCheck( checkedTasks );
            // Only the first display reset must be removed, and the survivors must be the same
            // instances in their original order.
            Assert.Equal( 2, checkedTasks.Count );
            Assert.Same( tasks[1], checkedTasks[0] );
            Assert.Same( tasks[2], checkedTasks[1] );
        }

        /// <summary>
        /// OnDeserialized bumps the static Made counter each time a Foreign is deserialized, so
        /// Made counts instances rebuilt from a file.
        /// </summary>
        [Serializable]
        public class Foreign
        {
            public static int Made;
            [OnDeserialized] void Deserialized( StreamingContext context ) { Made++; }
        }

        [Fact]
        public void TasksAtRebootRunTheTasksFileButMakeNoOtherType()
        {
            string file = UserSharedDirectories.CurrentPowerDesk.FullName + @"\CompletionTasks.dat";
            // The true argument lets Activator use a non-public constructor of TasksAtReboot,
            // which is found by name in Applier's assembly.
            ILifetimePlugIn tasksAtReboot = (ILifetimePlugIn)Activator.CreateInstance( typeof( Applier ).Assembly.GetType( "Matrox.PowerDesk.TasksAtReboot" ), true );
            IDisplay display = PowerDeskCompatibleDisplay.All[0];
            // Setting 640x480 first and the saved size second leaves the display at its original
            // mode when the loop ends.
            Size before = AttachedDisplay.FromDisplay( display ).Mode.Size;
            foreach ( Size size in new[] { new Size( 640, 480 ), before } )
            {
                gcDrvCompletionTask task = new gcDrvCompletionTask { lTaskID = (int)eEscDrvCompletionType.ModeChange };
                task.poTaskInfo.poChange.poMode.iDisplayWidth = size.Width;
                task.poTaskInfo.poChange.poMode.iDisplayHeight = size.Height;
                // The mode-change task list is passed to Applier's non-public static Serialize,
                // and Initialize must then apply the size it carries.
                typeof( Applier ).GetMethod( "Serialize", BindingFlags.NonPublic | BindingFlags.Static ).Invoke( null, new object[] { CompletionTask.FromDriverData( display, new[] { task } ) } );
                tasksAtReboot.Initialize();
                Assert.Equal( size, AttachedDisplay.FromDisplay( display ).Mode.Size );
            }

            // The tasks file is replaced with a serialized array of Foreign objects.
            using ( FileStream stream = File.Create( file ) )
                new BinaryFormatter().Serialize( stream, new[] { new Foreign() } );
            tasksAtReboot.Initialize();
            // Initialize must not rebuild any Foreign instance, and the file must be gone
            // afterwards.
            Assert.Equal( 0, Foreign.Made );
            Assert.False( File.Exists( file ) );
        }

        [Fact]
        public void SingaporeChineseFindsTheSimplifiedChineseFolder()
        {
            // The UI culture is per-thread state, so it is saved and put back in finally to keep
            // other tests on this thread unaffected.
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "zh-SG" );
            try
            {
                // For zh-SG the first candidate must be the zh-CHS subfolder.
                Assert.Equal( @"zh-CHS\PDesk.chm", LocalizationPaths.GetSubPathCandidates( "PDesk.chm" )[0] );
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        /// <summary>
        /// Drains the enumerator; each Current is an object array of chosen items joined into one
        /// string, so a pick of "a" and "c" becomes "ac".
        /// </summary>
        static string[] All( IEnumerator sequence )
        {
            ArrayList all = new ArrayList();
            while ( sequence.MoveNext() )
                all.Add( string.Concat( (object[])sequence.Current ) );
            return (string[])all.ToArray( typeof( string ) );
        }

        [Fact]
        public void CombinatorialSequencesGiveEachArrangementOnce()
        {
            // Array equality checks order too: permutations and combinations come in lexicographic
            // order, and variations give each pair followed by its reverse.
            Assert.Equal( new[] { "abc", "acb", "bac", "bca", "cab", "cba" }, All( new Permutations( new[] { "a", "b", "c" } ) ) );
            Assert.Equal( new[] { "ab", "ac", "ad", "bc", "bd", "cd" }, All( new Combinations( new[] { "a", "b", "c", "d" }, 2 ) ) );
            Assert.Equal( new[] { "ab", "ba", "ac", "ca", "bc", "cb" }, All( new Variations( new[] { "a", "b", "c" }, 2 ) ) );
        }

        [Fact]
        public void SettingsEditorsWriteWhatTheReadersRead()
        {
            // The same writes go to a temporary file and to a test key under the current user's
            // registry.
            string file = Path.GetTempFileName();
            ISettingsEditor[] editors = { new FileSettingsEditor( file ), new RegistrySettingsEditor( Registry.CurrentUser, @"Software\Matrox\PowerDesk\Tests" ) };
            foreach ( ISettingsEditor editor in editors )
            {
                // DeleteAll clears values from earlier runs before writing.
                editor.DeleteAll();
                editor.SetSetting( "Group.One", 1 );
                editor.SetSetting( "Group.Two", "two" );
                editor.SetSetting( "Other", new[] { 3, 4 } );
                // Deleting by the prefix "Group.T" must remove Group.Two while Group.One stays, as
                // the reads below check.
                editor.DeleteSettings( "Group.T" );

                // Each editor is checked through the reader of the same store.
                ISettingsReader reader = editor is FileSettingsEditor ? (ISettingsReader)new FileSettingsReader( file ) : new RegistrySettingsReader( Registry.CurrentUser, @"Software\Matrox\PowerDesk\Tests" );
                Assert.Equal( 1, reader.GetSetting( "Group.One" ) );
                Assert.Equal( "none", reader.GetSetting( "Group.Two", "none" ) );
                Assert.Equal( new[] { 3, 4 }, reader.GetSetting( "Other" ) );
            }
            File.Delete( file );
        }

        [Fact]
        public void RegistrySettingsKeepEachInstanceValueOfNamesThatShareAPrefix()
        {
            RegistrySettingsEditor editor = new RegistrySettingsEditor( Registry.CurrentUser, @"Software\Matrox\PowerDesk\Tests" );
            editor.DeleteAll();
            // The longer name is written first, then the shorter name that is its prefix; each
            // must keep its own value afterwards.
            editor.SetSettingEx( "Feature.TheatreVue.Active.1", "adapter", true );
            editor.SetSettingEx( "Feature.TheatreVue.Active", "adapter", false );

            Assert.Equal( true, editor.GetSettingEx( "Feature.TheatreVue.Active.1", "adapter" ) );
            Assert.Equal( false, editor.GetSettingEx( "Feature.TheatreVue.Active", "adapter" ) );
        }
    }
}
