/*
 * Tests for HookMgr: migrating an older registry layout, saving and restoring feature settings,
 * installing the hook as features are turned on and off, and the per-user exclusion list. The
 * constructor runs before each test and deletes the hook features tree under the current user.
 * Each test therefore starts with no saved settings, and every HookMgr it builds reads from that
 * tree. The "Program" collection runs these tests one at a time, after the ProgramFixture setup.
 */
using System.Linq;
using System.Reflection;
using Matrox.PowerDesk.Hooks;
using Microsoft.Win32;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class HookTests
    {
        public HookTests()
        {
            // The false argument stops DeleteSubKeyTree from throwing when the tree is absent, as
            // it is on a first run.
            Registry.CurrentUser.DeleteSubKeyTree( HookMgr.HookFeaturesPath, false );
        }

        [Fact]
        public void AnOlderVersionsSettingsAreMigrated()
        {
            // Writes Version 3 along with a root value and a MaxView subkey value, which is the
            // layout the migration is expected to clear.
            using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( HookMgr.HookFeaturesPath ) )
            {
                key.SetValue( "Version", 3 );
                key.SetValue( HookMgr.UseRelativeOutputPositionString, 1 );
            }
            using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( HookMgr.HookFeaturesPath + @"\MaxView" ) )
            {
                key.SetValue( "Display", 2 );
            }

            // Building a HookMgr reads the stored Version 3 and migrates it. The test expects
            // Version 4 afterwards, with both old values removed and only their keys left.
            Assert.Equal( 4, new HookMgr().Version );
            Assert.Null( Registry.CurrentUser.OpenSubKey( HookMgr.HookFeaturesPath ).GetValue( HookMgr.UseRelativeOutputPositionString ) );
            Assert.Null( Registry.CurrentUser.OpenSubKey( HookMgr.HookFeaturesPath + @"\MaxView" ).GetValue( "Display" ) );
        }

        [Fact]
        public void FeatureSettingsAreSavedAndRestored()
        {
            // Only the values present at SaveAllToRegistry should persist. The threshold and
            // policy change after the save, so the second manager must read 30 and InOutput, not 1
            // and InWindow.
            HookMgr manager = new HookMgr();
            manager.SnapToWindowFeature.Threshold = 30;
            manager.CenterDialogFeature.Policy = CenterDialog.CenterDialog_Policy.InOutput;
            manager.OpenApplicationOnDisplayFeature.Output = 1;
            manager.MaxViewFeature.Policy = MaxView.MaxViewPolicy.InParentOutput;
            manager.SaveAllToRegistry();
            manager.SnapToWindowFeature.Threshold = 1;
            manager.CenterDialogFeature.Policy = CenterDialog.CenterDialog_Policy.InWindow;

            HookMgr restored = new HookMgr();
            Assert.Equal( 30, restored.SnapToWindowFeature.Threshold );
            Assert.Equal( CenterDialog.CenterDialog_Policy.InOutput, restored.CenterDialogFeature.Policy );
            Assert.Equal( 1, restored.OpenApplicationOnDisplayFeature.Output );
            Assert.Equal( MaxView.MaxViewPolicy.InParentOutput, restored.MaxViewFeature.Policy );
        }

        [Fact]
        public void HooksAreInstalledWhileAFeatureIsEnabled()
        {
            // The features report to the first manager made, the one plug-in of the program.
            new HookMgr();
            // Reads the private static smHookMgr field to get the manager the features report to.
            // Because the field is static, this can be a manager made before this test, not the
            // one just built.
            HookMgr manager = (HookMgr)typeof( BasicHookFeature ).GetField( "smHookMgr", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
            ILifetimePlugIn plugin = manager;
            // Turns off the seven listed features, so the hook's state follows only the
            // WindowShade and SnapToWindow switches used below.
            foreach ( BasicHookFeature feature in new BasicHookFeature[] { manager.WndSaveRestorePosFeature, manager.MaxViewFeature, manager.CenterDialogFeature, manager.OpenApplicationOnDisplayFeature, manager.SnapToWindowFeature, manager.PreventMnuSpanningFeature, manager.PreventTTSpanningFeature } )
                feature.Enabled = false;
            manager.WindowShadeFeature.Enabled = true;
            // Initialize must succeed before Start; the && keeps Start from running if Initialize
            // returns false.
            Assert.True( plugin.Initialize() && plugin.Start() );
            Assert.True( manager.HookInstalled );

            manager.WindowShadeFeature.Enabled = false;
            // With the others off, disabling WindowShade is expected to remove the hook at once,
            // with no restart, and enabling SnapToWindow to install it again.
            Assert.False( manager.HookInstalled );

            manager.SnapToWindowFeature.Enabled = true;
            Assert.True( manager.HookInstalled );
            // Leaves SnapToWindow off and the plug-in stopped, because the static manager is
            // shared with later tests.
            manager.SnapToWindowFeature.Enabled = false;
            plugin.Stop();
        }

        [Fact]
        public void TheExclusionListKeepsWhatIsAddedAndSaved()
        {
            // Each ExclusionManager comes from a new HookMgr, so the reloaded list has to come
            // from the registry, not from memory.
            ExclusionManager exclusions = new HookMgr().ExclusionManagerTool;
            ApplicationExclusionData notepad = new ApplicationExclusionData( "Notepad", "/usr/bin/notepad" );
            notepad.Features.mMaxView = true;
            ApplicationExclusionData calc = new ApplicationExclusionData( "Calc", "/usr/bin/calc" );
            exclusions.AddFromCurrentUser( notepad );
            exclusions.AddFromCurrentUser( calc );
            // Calc is added and then removed before the save, so Single expects exactly one saved
            // entry: Notepad, with mMaxView set.
            exclusions.RemoveFromCurrentUser( calc );
            exclusions.SaveToRegistryCurrentUserList();

            ExclusionManager reloaded = new HookMgr().ExclusionManagerTool;
            reloaded.UpdateCurrentUserList();
            ApplicationExclusionData saved = reloaded.AppListCurrentUser.Cast<ApplicationExclusionData>().Single();
            Assert.Equal( "/usr/bin/notepad", saved.mPath );
            Assert.True( saved.Features.mMaxView );
        }
    }
}
