using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class HotkeyTests
    {
        [Fact]
        public void PivotItemsTurnTheDisplayUnderTheCursor()
        {
            IHotkeysItem[] pivot = ((IHotkeysPlugIn)PluginInstances.GetPlugin( typeof( PivotHotkeysPlugin ) )).Items;
            IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay( AttachedDisplay.FromPoint( Cursor.Position ) );

            pivot[2].Activate();
            Assert.Equal( PivotOrientation.Pivot_270, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).PivotOrientation );

            pivot[0].Activate();
            Assert.Equal( PivotOrientation.Pivot_0, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).PivotOrientation );
        }
    }
}
