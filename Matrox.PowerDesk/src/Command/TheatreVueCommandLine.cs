using System;
using Matrox.PowerDesk.Command;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using System.Drawing;
using System.Text.RegularExpressions;
using Matrox.PowerDesk.Stack;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Command
{
	/// <summary>
	/// Orders this handler relative to the other command-line handlers.
	/// </summary>
	[CommandLineOrder(4)]
	public class TheatreVueCommandLine: MarshalByRefObject, ICommandLine
	{
		public TheatreVueCommandLine()
		{				
		}
		#region Arguments Parsing
		/// <summary>
		/// Every exception is swallowed, and one failing switch stops the processing of all later
		/// arguments.
		/// </summary>
		void ICommandLine.ParseCommandLine(string[] args)
		{
			try
			{
				// regular expression for switch "/EnableTheatreVue(x,y,cx,cy)"
				// where (x,y, cx, cy) are the initial x, y, width, height to use defaulted to (0,0,0,0) 
				Regex enableSwitch = new Regex(@"/EnableTheatreVue[(](?<x>\d+),(?<y>\d+),(?<cx>\d+),(?<cy>\d+)[)]", RegexOptions.Compiled | RegexOptions.IgnoreCase );
				// regular expression for switch "/DisableTheatreVue()"
				Regex disableSwitch = new Regex(@"/DisableTheatreVue[(]?[)]?", RegexOptions.Compiled | RegexOptions.IgnoreCase);
				// regular expression for switch "/TheatreVueFiltering(FilteringStyle)" 
				// where FilteringStyle can be "None" or "Bilinear" for now.
				Regex filteringSwitch = new Regex(@"/TheatreVueFiltering[(](?<FilteringStyle>\w*)[)]", RegexOptions.Compiled | RegexOptions.IgnoreCase);
				// regular expression for switch "/TheatreVueMode(WidthxHeightxPixelDepth@RefreshRate)"
				Regex modeSwitch = new Regex(@"/TheatreVueMode[(](?<w>\d+)x(?<h>\d+)x(?<p>\d+)@(?<r>\d+)[)]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

				// Each argument is tested against the switches in order, and the first match wins.
				foreach (string arg in args)
				{
					#region parse /EnableTheatreVue switch
					// parse /EnableTheatreVue switch
					if (enableSwitch.IsMatch(arg))
					{
					
						// \d+ admits no sign, so coordinates are never negative. A number too
						// large for Int32 throws and ends parsing.
						int x = Convert.ToInt32(enableSwitch.Match(arg).Result("${x}")) ;
						int y = Convert.ToInt32(enableSwitch.Match(arg).Result("${y}")) ;
						int cx = Convert.ToInt32(enableSwitch.Match(arg).Result("${cx}")) ;
						int cy = Convert.ToInt32(enableSwitch.Match(arg).Result("${cy}")) ;

						// enabling TheatreVue
						EnableTheatreVue(x, y, cx, cy);
					}
					#endregion	
					
					#region parse /DisableTheatreVue switch
					// parse /DisableTheatreVue() switch
					else if (disableSwitch.IsMatch(arg))
					{
						// disable TheatreVue
						DisableTheatreVue();
					}
					#endregion
					
					#region parse /TheatreVueFiltering
					// parse /TheatreVueFiltering switch
					else if (filteringSwitch.IsMatch(arg))
					{
						// The regex ignores case and so does this comparison.
						string stype = filteringSwitch.Match(arg).Result("${FilteringStyle}");

						if (String.Compare(stype, TheatreVueFilteringType.None.ToString(), true) == 0)
						{
							// turn off filtering
							SetFiltering(TheatreVueFilteringType.None);
						}
						else if (String.Compare(stype, TheatreVueFilteringType.Bilinear.ToString(), true) == 0)
						{
							// turn on filtering
							SetFiltering(TheatreVueFilteringType.Bilinear);
						}
							
					}
					#endregion

					#region parse /TheatreVueMode
					// parse /TheatreVueMode switch
					else if (modeSwitch.IsMatch(arg))
					{
						// The same digit-only and overflow rules as the enable switch apply here.
						int width       = Convert.ToInt32(modeSwitch.Match(arg).Result("${w}"));
						int height      = Convert.ToInt32(modeSwitch.Match(arg).Result("${h}"));
						int pixelDepth  = Convert.ToInt32(modeSwitch.Match(arg).Result("${p}"));
						int refreshRate = Convert.ToInt32(modeSwitch.Match(arg).Result("${r}"));

						// change output resolution
						SetTheatreVueMode(width, height, pixelDepth, refreshRate);
					}
					#endregion
				}
			}
			catch
			{
			}
		}
		#endregion	

		#region Enable TheatreVue
		/// <summary>
		/// Returns false at every unmet precondition and on any exception, without telling which
		/// one occurred.
		/// </summary>
		private bool EnableTheatreVue(int x, int y, int width, int height)
		{
			// catches all errors
			try 
			{
				// verify whether TheatreVue is supported on the platform
				if (TheatreVue.IsSupported() == false)
				{
					return false;
				}
				
				// point used to find the attached display
				Point point = new Point(x, y);
				// Stays null unless an output of a compatible display contains the exact point.
				IAttachedOutput output = null;
				// find the attached display
				IAttachedDisplay display = AttachedDisplay.FromPointNearest(point);
				
				// validate whether the attached display is a PD compatible one
				if (PowerDeskCompatibleDisplay.IsCompatible(display) == true)
				{
					// create a PD compatible display
					IPowerDeskCompatibleDisplay compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);

					// go through outputs of the compatible display
					foreach (IAttachedOutput attachedOutput in compatibleDisplay.AttachedOutputs)
					{
						// check whether the output area matches the given point
						if (attachedOutput.Area.Contains(point) == true)
						{
							// get the TheatreVue output
							output = attachedOutput;
						}
					}
				}

				// verify whether there is a viable output to turn on TheatreVue
				if (output == null)
				{
					return false;
				}
				// IAttachedOutput supported by TheatreVue
				IAttachedOutput [] outputs = {output};
				
				// verify whether the TheatreVue is supported on the output
				if (TheatreVue.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, outputs) == false)
				{
					return false;
				}
				
				// Only the first dual-head instance found for the output's adapter is used.
				ITheatreVueDualHead dualHead = null;

				// retrieve the first dualhead that can be found on the output
				dualHead = TheatreVueDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
				
				// verify whether the dualhead exists
				if (dualHead == null)
				{
					return false;
				}	

				// retrieve source attribute
				ITheatreVueSourceAttributes sourceAttributes = dualHead.SourceAttributes; 
				// verify whether source attribute are adjustable
				if (sourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect) == false)
				{
					return false;
				}
				// create the source rectangle based upon the given input
				Rectangle rect = new Rectangle(x, y, width, height);
				
				// if the source rectangle is not empty
				if (rect.Width != 0 && rect.Height != 0)
				{
					// set source rect
					dualHead.SourceAttributes.SourceRect = rect;
				
					// set filtering by triggering an avalanche of settings
					dualHead.DestinationAttributes.FilteringType = dualHead.DestinationAttributes.FilteringType;
					// set mode by triggering an avalanche of settings
					dualHead.DestinationAttributes.SelectedMode = dualHead.DestinationAttributes.SelectedMode;
					// set orientation by triggering an avalanche of settings
					dualHead.DestinationAttributes.SelectedOrientation = dualHead.DestinationAttributes.SelectedOrientation;
					// check whether TheatreVue is not active
					if (dualHead.Active == false)
					{
						// activate theatrevue
						dualHead.Active = true;
					}
					// apply settings to hardware
					bool lret = Applier.Apply(dualHead);

					// keeptrack of TheatreVue status
					UserSharedSettings.SettingsEditor.SetSettingEx(
						"Feature.TheatreVue.Active." + dualHead.Adapter.UniqueId, 
						dualHead.Adapter,
						dualHead.Active);

					// Reached only for a rectangle with a width and a height, so the default
					// (0,0,0,0) falls through to false with nothing changed.
					return lret;
				}
			}
			catch
			{
				// exception detected
				return false;
			}
			// default action
			return false;
		}
		#endregion

		#region Disable TheatreVue
		/// <summary>
		/// Stops at the first adapter whose dual-head is active; dual-heads on other adapters are
		/// left as they are.
		/// </summary>
		private bool DisableTheatreVue()
		{
			// catches any problem
			try
			{
				ITheatreVueDualHead dualHead = null;

				// go through compatible adapter
				foreach (IPowerDeskCompatibleAdapter compatibleAdapter in PowerDeskCompatibleAdapter.All)
				{
					// chack whether TheatreVue is supported
					if (TheatreVue.IsSupported(compatibleAdapter) == true)
					{
						// retrieve dualhead on the adapter
						dualHead = TheatreVueDualHeadSingleton.GetInstance(compatibleAdapter);
						// check whether the dualHead exists
						if (dualHead != null && dualHead.Active == true)
						{
							// disable dualhead
							dualHead.Active = false;
							// apply setting to hardware
							bool lret = Applier.Apply(dualHead);

							// keeptrack of TheatreVue status
							UserSharedSettings.SettingsEditor.SetSettingEx(
								"Feature.TheatreVue.Active." + dualHead.Adapter.UniqueId, 
								dualHead.Adapter,
								dualHead.Active);

							return lret;
						}
					}
				}
			}
			catch
			{
				// default action
				return false;
			}
			// default action
			return false;
		}
		#endregion

		#region Set Filtering
		/// <summary>
		/// Applies to the first supporting adapter whose filtering is adjustable, and ignores the
		/// rest.
		/// </summary>
		private bool SetFiltering(TheatreVueFilteringType filteringType)
		{
			// catches all exception
			try 
			{
				ITheatreVueDualHead dualHead = null;
				
				// go through compatible adapter
				foreach (IPowerDeskCompatibleAdapter compatibleAdapter in PowerDeskCompatibleAdapter.All)
				{
					// check whether TheatreVue is supported
					if (TheatreVue.IsSupported(compatibleAdapter) == true)
					{
						// retrieve dualhead of the compatible dapter
						dualHead = TheatreVueDualHeadSingleton.GetInstance(compatibleAdapter);
						// check whether the dualhead exists and whether destination attributes are available
						if (dualHead != null && dualHead.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType))
						{
							// apply the given filtering mode to TheatreVue
							dualHead.DestinationAttributes.FilteringType = filteringType;
							// apply setting to hardware
							return Applier.Apply(dualHead);	
						}
					}
				}
			}
			// exception detected
			catch 
			{
				// default action
				return false;
			}
			// default action
			return false;
		}
		#endregion

		#region Set TheatreVue Mode
		/// <summary>
		/// Applies to the first supporting adapter whose display mode is adjustable, and ignores
		/// the rest.
		/// </summary>
		private bool SetTheatreVueMode(int width, int height, int pixeldepth, int refresh)
		{
			// catches exceptions
			try 
			{
				ITheatreVueDualHead dualHead;
				dualHead = null;
				
				// go through all compatible adapters
				foreach (IPowerDeskCompatibleAdapter compatibleAdapter in PowerDeskCompatibleAdapter.All)
				{
					// verify whether TheatreVue is supported
					if (TheatreVue.IsSupported(compatibleAdapter) == true)
					{
						// retrieve dualHead on the adapter
						dualHead = TheatreVueDualHeadSingleton.GetInstance(compatibleAdapter);
						// check whether the dualhead exists and whether destination attributes are available
						if (dualHead != null && dualHead.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.DisplayMode))
						{
							// create a Mode object based upon the given parameters
							Mode mode = new Mode();
							// The values go through unchecked; whether they are accepted is left
							// to the dual-head and Applier.
							mode.Size = new Size(width, height);
							mode.PixelDepth = pixeldepth;
							mode.Frequency = refresh;
							// apply resolution into TheatreVue
							dualHead.DestinationAttributes.SelectedMode = mode;
							// apply setting to hardware
							return Applier.Apply(dualHead);	
						}
					}
				}
			}
			// exception detected
			catch 
			{ 
				// default action
				return false; 
			}	
			// default action
			return false;	
		}
		#endregion			
	}
}	
