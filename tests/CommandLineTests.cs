/*
 * Each test hands switch strings to a command-line plugin through Parse and then reads the result
 * back from the single adapter, its output settings, a display's pivot orientation or the zoom and
 * TheatreVue singletons. Well-formed switches must change that state, switches with a missing
 * closing parenthesis or too few numbers must leave it as it was, and names and values match
 * without regard to case. The class is in the "Program" collection, so xUnit runs it serially with
 * the other classes there, and within a test each assertion sees the state the previous calls
 * left.
 */
using System.Linq;
using Matrox.PowerDesk.Command;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    [Collection( "Program" )]
    public class CommandLineTests
    {
        /// <summary>
        /// Single throws unless exactly one adapter is reported, so every test here needs exactly
        /// one board.
        /// </summary>
        static IPowerDeskCompatibleAdapter Adapter
        {
            get { return PowerDeskCompatibleAdapter.All.Single(); }
        }

        /// <summary>
        /// The params array lets one call deliver several switches together in a single
        /// ParseCommandLine call.
        /// </summary>
        static void Parse( ICommandLine plugin, params string[] args )
        {
            plugin.ParseCommandLine( args );
        }

        [Fact]
        public void TVStandardSwitchSetsTheTVOutput()
        {
            // PAL is checked on output 1, the second output.
            Parse( new TVStandardCommandLine(), "/TVStandard(PAL)" );
            Assert.Equal( TVStandard.PAL, OutputSettings.FromOutput( Adapter.Outputs[1] ).TVStandard );

            // This call pairs a well-formed SECAM switch with an unclosed NTSC one, and the output
            // must still read PAL afterwards.
            Parse( new TVStandardCommandLine(), "/TVStandard(SECAM)", "/TVStandard(NTSC" );
            Assert.Equal( TVStandard.PAL, OutputSettings.FromOutput( Adapter.Outputs[1] ).TVStandard );

            // Lowercase switch name and value must still select NTSC.
            Parse( new TVStandardCommandLine(), "/tvstandard(ntsc)" );
            Assert.Equal( TVStandard.NTSC, OutputSettings.FromOutput( Adapter.Outputs[1] ).TVStandard );
        }

        /// <summary>
        /// Goes from the display name to its compatible display settings to read the stored pivot
        /// orientation.
        /// </summary>
        static PivotOrientation Orientation( string displayName )
        {
            return PowerDeskCompatibleDisplaySettings.FromDisplay( PowerDeskCompatibleDisplay.FromDisplay( Display.FromName( displayName ) ) ).PivotOrientation;
        }

        [Fact]
        public void PivotSwitchTurnsTheNamedDisplay()
        {
            // The pivot must land on DISPLAY2 only; DISPLAY1 has to stay at Pivot_0.
            Parse( new PivotCommandLine(), @"/DisplayName(\\.\DISPLAY2)", "/PivotDisplay(Pivot_90)" );
            Assert.Equal( PivotOrientation.Pivot_90, Orientation( @"\\.\DISPLAY2" ) );
            Assert.Equal( PivotOrientation.Pivot_0, Orientation( @"\\.\DISPLAY1" ) );

            // The unclosed parenthesis must leave DISPLAY2 at Pivot_90.
            Parse( new PivotCommandLine(), @"/DisplayName(\\.\DISPLAY2)", "/PivotDisplay(Pivot_180" );
            Assert.Equal( PivotOrientation.Pivot_90, Orientation( @"\\.\DISPLAY2" ) );

            Parse( new PivotCommandLine(), @"/DisplayName(\\.\DISPLAY2)", "/PivotDisplay(Pivot_0)" );
            Assert.Equal( PivotOrientation.Pivot_0, Orientation( @"\\.\DISPLAY2" ) );
        }

        [Fact]
        public void ZoomSwitchesEnableAndDisableZoomOnARegion()
        {
            // Two numbers instead of four must not activate zoom.
            Parse( new ZoomCommandLine(), "/EnableZoom(1,2)" );
            Assert.False( ZoomDualHeadSingleton.GetInstance( Adapter ).Active );

            // The four numbers are x, y, width and height, so they must become the source
            // rectangle 10,20 sized 320x240.
            Parse( new ZoomCommandLine(), "/EnableZoom(10,20,320,240)", "/ZoomPanningStyle(Edge)" );
            IZoomDualHead zoom = ZoomDualHeadSingleton.GetInstance( Adapter );
            Assert.True( zoom.Active );
            Assert.Equal( new System.Drawing.Rectangle( 10, 20, 320, 240 ), zoom.SourceAttributes.SourceRect );

            // DisableZoom takes no parenthesised arguments.
            Parse( new ZoomCommandLine(), "/DisableZoom" );
            Assert.False( ZoomDualHeadSingleton.GetInstance( Adapter ).Active );
        }

        [Fact]
        public void TheatreVueSwitchesEnableAndDisableIt()
        {
            // The TheatreVue plugin is nested inside the TheatreVue type.
            Parse( new TheatreVue.TheatreVueCommandLine(), "/EnableTheatreVue(0,0,640,480)" );
            Assert.True( TheatreVueDualHeadSingleton.GetInstance( Adapter ).Active );

            Parse( new TheatreVue.TheatreVueCommandLine(), "/DisableTheatreVue" );
            Assert.False( TheatreVueDualHeadSingleton.GetInstance( Adapter ).Active );
        }

        [Fact]
        public void ZoomSwitchesTakeStylesInAnyCaseAndNoRegionWithoutWidth()
        {
            // A zero width must leave zoom inactive.
            Parse( new ZoomCommandLine(), "/EnableZoom(10,20,0,240)" );
            Assert.False( ZoomDualHeadSingleton.GetInstance( Adapter ).Active );

            // Lowercase filtering names must map to the None and Bilinear members.
            Parse( new ZoomCommandLine(), "/ZoomFiltering(none)" );
            Assert.Equal( ZoomFilteringType.None, ZoomDualHeadSingleton.GetInstance( Adapter ).DestinationAttributes.FilteringType );
            Parse( new ZoomCommandLine(), "/ZoomFiltering(bilinear)" );
            Assert.Equal( ZoomFilteringType.Bilinear, ZoomDualHeadSingleton.GetInstance( Adapter ).DestinationAttributes.FilteringType );
        }
    }
}
