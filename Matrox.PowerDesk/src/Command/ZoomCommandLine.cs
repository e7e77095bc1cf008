#region Using directives
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Runtime;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

#endregion

namespace Matrox.PowerDesk.Command
{
	/// <summary>
	///  This class is used to manipulate the core API dll. This class is for the zoom feature.
	/// </summary>
    [CommandLineOrderAttribute(3)]
	public class ZoomCommandLine : MarshalByRefObject, ICommandLine
	{
		#region ICommandLine

		/// <summary>
		/// This method does the actual interpretation of the command line args passed for the zoom feature.
		/// </summary>
		void ICommandLine.ParseCommandLine(string[] args)
		{
			// Any exception raised while parsing or applying is swallowed here, so once one
			// argument throws, the arguments after it in the array are not processed.
			try
			{
				// x and y may be negative so that points left of or above the primary display can
				// be used, while cx and cy take digits only. Each group may be empty, and
				// Convert.ToInt32 then throws on the empty string.
				Regex zoomer = new Regex(@"/EnableZoom[(](?<x>-?\d*),(?<y>-?\d*),(?<cx>\d*),(?<cy>\d*)[)]",
					RegexOptions.Compiled | RegexOptions.IgnoreCase );
                // The parentheses are optional, so "/DisableZoom", "/DisableZoom(" and
                // "/DisableZoom()" all match. The match is not anchored, so the text may appear
                // anywhere inside a longer argument.
                Regex disableZoom = new Regex(@"/DisableZoom[(]?[)]?",
					RegexOptions.Compiled | RegexOptions.IgnoreCase );

                // \w* also matches an empty style. Only names that equal an enum value, ignoring
                // case, are acted on, and all other names are ignored.
                Regex filteringStyle = new Regex(@"/ZoomFiltering[(](?<FilteringStyle>\w*)[)]",
					RegexOptions.Compiled | RegexOptions.IgnoreCase );
                Regex panningStyle = new Regex(@"/ZoomPanningStyle[(](?<PanningStyle>\w*)[)]",
					RegexOptions.Compiled | RegexOptions.IgnoreCase );

			    // Arguments are applied in the order given, so "/EnableZoom(...) /DisableZoom"
			    // ends with zoom switched off.
			    foreach( string cmdLineArgument in args )
				{
					// The patterns are tried in a fixed order, so only the first pattern that
					// matches an argument takes effect for it.
					if( zoomer.IsMatch( cmdLineArgument ) )
					{
						// The match is run again for every group. For example,
						// "/EnableZoom(-1280,0,640,480)" gives x=-1280, y=0, cx=640 and cy=480.
						int x = Convert.ToInt32( zoomer.Match( cmdLineArgument ).Result("${x}") );
						int y = Convert.ToInt32( zoomer.Match( cmdLineArgument ).Result("${y}") );
						int cx = Convert.ToInt32( zoomer.Match( cmdLineArgument ).Result("${cx}") );
						int cy = Convert.ToInt32( zoomer.Match( cmdLineArgument ).Result("${cy}") );
						EnableZoom(x,y,cx,cy);
					}
					else if( disableZoom.IsMatch( cmdLineArgument ) )
					{
				        DisableZoom();
					}
					else if( filteringStyle.IsMatch( cmdLineArgument ) )
					{
						// Zoom
						string filteringStyleString = filteringStyle.Match( cmdLineArgument ).Result("${FilteringStyle}");
				        // The regex ignores case and so does this string comparison, so
				        // "bilinear" in lower case is accepted.
				        if (string.Equals(filteringStyleString, ZoomFilteringType.None.ToString(), StringComparison.OrdinalIgnoreCase))
						{
							SetFiltering(ZoomFilteringType.None);
						}	 
						else if (string.Equals(filteringStyleString, ZoomFilteringType.Bilinear.ToString(), StringComparison.OrdinalIgnoreCase))
						{
						    SetFiltering(ZoomFilteringType.Bilinear);
						}
					}
					else if( panningStyle.IsMatch( cmdLineArgument ) )
					{
						// ZoomPanning
						string panningStyleString = panningStyle.Match( cmdLineArgument ).Result("${PanningStyle}");
						// Same case-insensitive comparison as for filtering, so any letter case
						// of the enum spelling selects a style.
						if (string.Equals(panningStyleString, ZoomPanningStyle.None.ToString(), StringComparison.OrdinalIgnoreCase))
						{
							SetPanningStyle(ZoomPanningStyle.None);
						}	 
						else if (string.Equals(panningStyleString, ZoomPanningStyle.Edge.ToString(), StringComparison.OrdinalIgnoreCase))
						{
							SetPanningStyle(ZoomPanningStyle.Edge);
						}
						else if (string.Equals(panningStyleString, ZoomPanningStyle.Center.ToString(), StringComparison.OrdinalIgnoreCase))
						{
							SetPanningStyle(ZoomPanningStyle.Center);
						}
					}
				}
			}
			catch
			{
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		///  This methods enables zoom for a particular device based on the coordinates given.
		/// </summary>
		private bool EnableZoom( int x, int y, int width, int height )
		{
			// For the moment, only compatible with the following system:
			//  - Two heads on the same adapter
			//  -> Source coming from first output, but can be use anywhere on the virtual surface
			try
			{
                // Is zoom supported by the current configuration ?
				if (! Zoom.IsSupported())
				{
					return false;
				}

				// To determine required devices, we need to convert the coordinate to a point
				Point p = new Point( x, y );
				// This stays null unless a PowerDesk-compatible output contains the point. Because
				// the display is found by nearest point, a point in a gap between outputs can
				// still leave it null.
				IAttachedOutput attached = null;

				// From point, get the display where that point is nearest and
				// determine whether that display is PowerDesk compatible.
				IAttachedDisplay attachedDisplay = AttachedDisplay.FromPointNearest( p );
				if( PowerDeskCompatibleDisplay.IsCompatible( attachedDisplay ) )
				{
					// Cast to the PD compatible bay interface.
					IPowerDeskCompatibleDisplay pdcd = PowerDeskCompatibleDisplay.FromDisplay( attachedDisplay );

					// Determine which head contains the point
					foreach( IAttachedOutput pdcdAttachedOutput in pdcd.AttachedOutputs )
					{
						// The loop does not break, so if several output areas contain the point,
						// the last one in enumeration order wins.
						if( pdcdAttachedOutput.Area.Contains( p ) )
						{
							// This output contains the point
							attached = pdcdAttachedOutput;
						}
					}
				}

				// Missing data ?
				if( attached == null )
				{
				    return false;
				}

				// Check that current configuration is valid for zoom
				if (!Zoom.IsSourceCombinationValid(attached.PowerDeskCompatibleAdapter, 
                    new IAttachedOutput[] { attached }))
				{
					return false;
				}

				// Create proper instance of the zoom interface
				IZoomDualHead zoom = ZoomDualHeadSingleton.GetInstance(attached.PowerDeskCompatibleAdapter);
				if (zoom == null)
				{
					return false;
				}

				// Check that we can adjust the rectangle we want
				if (!zoom.SourceAttributes.IsAdjustable(ZoomSourceAttribute.SourceRect))
				{
					return false;				
				}

				// Config the source rectangle
 				Rectangle area = new Rectangle(x, y, width, height);
				// Rectangle.IsEmpty is true only when x, y, width and height are all zero, so a zero
				// width or height is checked as well.
				if (area.IsEmpty || area.Width == 0 || area.Height == 0)
				{
					return false;
				}
				zoom.SourceAttributes.SourceRect = area;

				// Set our new value
				if (! zoom.Active)
				{
					zoom.Active = true;
				}

				// Activate our new Zoom
				return Applier.Apply((IApplicable)zoom);
			}
			catch
			{
			    return false;
			}
		}


		/// <summary>
		///  This methods disables zoom on the first adapter where it is active.
		/// </summary>
		private bool DisableZoom()
		{
			try
			{
				IZoomDualHead zoom = null;
				// Only the first adapter whose zoom is active gets disabled. Adapters after it
				// stay zoomed.
				foreach (IPowerDeskCompatibleAdapter tmpAdapter in PowerDeskCompatibleAdapter.All)
				{
					if (Zoom.IsSupported(tmpAdapter))
					{
						// Create proper instance of the zoom interface
						zoom = ZoomDualHeadSingleton.GetInstance(tmpAdapter);

						// GetInstance throws when the adapter has no output usable for features.
						// The catch below turns that into false, and later adapters are then not
						// tried.
						if ((zoom != null) && zoom.Active)
						{
							// Deactivate the zoom
							zoom.Active = false;
							return Applier.Apply((IApplicable)zoom);
						}
					}
				}
			}
			catch
			{
				// Something wrong happened, do not apply
			    return false;
			}
			return false;
		}


		/// <summary>
		///  This methods configure the zoom filtering.
		/// </summary>
		private bool SetFiltering( ZoomFilteringType filteringType)
		{
			try
			{
				IZoomDualHead zoom = null;
				// Only the first adapter that supports zoom and allows filtering to be adjusted is
				// changed. This happens whether or not zoom is active on that adapter.
				foreach (IPowerDeskCompatibleAdapter tmpAdapter in PowerDeskCompatibleAdapter.All)
				{
					if (Zoom.IsSupported(tmpAdapter))
					{
						// Create proper instance of the zoom interface
						zoom = ZoomDualHeadSingleton.GetInstance(tmpAdapter);

						if ((zoom != null) && zoom.DestinationAttributes.IsAdjustable(ZoomDestinationAttribute.FilteringType))
						{
						    // Change the filtering style
						    zoom.DestinationAttributes.FilteringType = filteringType;
						    return Applier.Apply((IApplicable)zoom);
						}
					}
				}
			}
			catch
			{
				// Something wrong happened, do not apply
			    return false;
			}
			return false;
		}


		/// <summary>
		///  This methods configure the zoom panning style.
		/// </summary>
		private bool SetPanningStyle( ZoomPanningStyle panningStyle)
		{
			try
			{
				IZoomDualHead zoom = null;
				// Same first-match rule as SetFiltering, here applied to the panning-style
				// attribute.
				foreach (IPowerDeskCompatibleAdapter tmpAdapter in PowerDeskCompatibleAdapter.All)
				{
					if (Zoom.IsSupported(tmpAdapter))
					{
						// Create proper instance of the zoom interface
						zoom = ZoomDualHeadSingleton.GetInstance(tmpAdapter);

						if ((zoom != null) && zoom.SourceAttributes.IsAdjustable(ZoomSourceAttribute.PanningStyle))
						{
							// Change the Panning Style
							zoom.SourceAttributes.PanningStyle = panningStyle;
						    return Applier.Apply((IApplicable)zoom);
						}
					}
				}
			}
			catch
			{
				// Something wrong happened, do not apply
			    return false;
			}
            return false;
		}
		#endregion
	}
}
