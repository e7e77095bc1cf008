/*
 * Checks the single attached board: its family, serial number, display and output counts and the
 * monitor type on each output. It also checks that a display setting applied through Applier is
 * read back for that display only, and that addressing a display that does not exist raises
 * DriverStateInvalidException.
 */
using System.Linq;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class DeviceTests
    {
        [Fact]
        public void DescribesTheBoardItsOutputsAndMonitors()
        {
            IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.All.Single();

            // Expects a G550 board with a CRT on output 0 and a TV on output 1.
            Assert.Equal( AdapterFamily.G550, adapter.AdapterFamily );
            Assert.NotEmpty( adapter.SerialNumber );
            Assert.Equal( 2, adapter.PowerDeskCompatibleDisplays.Length );
            Assert.Equal( 2, adapter.OutputCount );
            Assert.Equal( MonitorType.CRT, adapter.Outputs[0].PowerDeskCompatibleMonitor.Type );
            Assert.Equal( MonitorType.TV, adapter.Outputs[1].PowerDeskCompatibleMonitor.Type );
            Assert.True( adapter.IsMonitorTypeAttached( MonitorType.TV ) );
        }

        [Fact]
        public void ADisplaySettingIsStoredByTheDriverAndReadBack()
        {
            IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.All[0];
            IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay( display );
            // LargeCursor is flipped, Apply must report success, and the new value must be read
            // back for the first display while the second display keeps the old value.
            bool before = settings.LargeCursor;

            settings.LargeCursor = !before;
            Assert.True( Applier.Apply( (IApplicable)settings ) );

            Assert.Equal( !before, PowerDeskCompatibleDisplaySettings.FromDisplay( display ).LargeCursor );
            Assert.Equal( before, PowerDeskCompatibleDisplaySettings.FromDisplay( PowerDeskCompatibleDisplay.All[1] ).LargeCursor );
        }

        [Fact]
        public void AnEscapeToAMissingDisplayRaisesDriverStateInvalid()
        {
            // DISPLAY9 is expected to be absent, so building board info for it must throw.
            Assert.Throws<DriverStateInvalidException>( () => new BoardInfo( @"\\.\DISPLAY9" ) );
        }
    }
}
