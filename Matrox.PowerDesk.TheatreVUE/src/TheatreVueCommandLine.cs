/*
 * Applies Theatre View switches passed on the command line. ParseCommandLine matches each argument
 * against four switch patterns, tried in the order enable, disable, filtering, mode, and passes
 * the captured numbers or names to a private method. Each private method gets an adapter's Theatre
 * View instance, changes one setting, applies it at once without prompting and returns whether it
 * succeeded, with false for any failure or exception. Enabling and disabling also save the active
 * state per adapter, which the startup code reads back.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.TheatreVue
{
	[CommandLineOrder(4)]
	public class TheatreVueCommandLine : MarshalByRefObject, ICommandLine
	{
		#region ICommandLine Members

		void ICommandLine.ParseCommandLine(string[] args)
		{
			try { 
				// For example, /EnableTheatreVue(100,50,1920,1080) gives x 100, y 50, cx 1920 and
				// cy 1080. Signs are not allowed, so all four values are zero or positive.
				Regex reEnable = new Regex("/EnableTheatreVue[(](?<x>\\d+),(?<y>\\d+),(?<cx>\\d+),(?<cy>\\d+)[)]",
					RegexOptions.IgnoreCase | RegexOptions.Compiled);
				// Both parentheses are optional, so /DisableTheatreVue and /DisableTheatreVue()
				// both match.
				Regex reDisable = new Regex("/DisableTheatreVue[(]?[)]?",
					RegexOptions.IgnoreCase | RegexOptions.Compiled);
				Regex reFiltering = new Regex("/TheatreVueFiltering[(](?<FilteringStyle>\\w*)[)]",
					RegexOptions.IgnoreCase | RegexOptions.Compiled);
				// For example, /TheatreVueMode(1280x720x32@60) gives width 1280, height 720, depth
				// 32 and refresh 60.
				Regex reMode      = new Regex("/TheatreVueMode[(](?<w>\\d+)x(?<h>\\d+)x(?<p>\\d+)@(?<r>\\d+)[)]",
					RegexOptions.IgnoreCase | RegexOptions.Compiled);

				// Arguments are handled in the order given, and each one triggers at most one
				// switch, the first pattern that matches.
				foreach(string arg in args)
				{
					//Detect enabling switch
					if(reEnable.IsMatch(arg))
					{
						// Convert.ToInt32 throws OverflowException for a number beyond int range.
						// The catch below then ends parsing, and the remaining arguments are
						// skipped.
						int x  = Convert.ToInt32(reEnable.Match(arg).Result("${x}"));
						int y  = Convert.ToInt32(reEnable.Match(arg).Result("${y}"));
						int cx = Convert.ToInt32(reEnable.Match(arg).Result("${cx}"));
						int cy = Convert.ToInt32(reEnable.Match(arg).Result("${cy}"));
						EnableTheatreVue(x, y, cx, cy);
					}
						//Detect disabling switch
					else if(reDisable.IsMatch(arg))
					{
						DisableTheatreVue();
					}
						//Detect filtering switch
					else if(reFiltering.IsMatch(arg))
					{
						string filteringArg = reFiltering.Match(arg).Result("${FilteringStyle}");
						// The comparison ignores case, as the switch name does, so "None" and
						// "Bilinear" are applied in any letter case. Any other value is
						// ignored.
						if(String.Compare(filteringArg, TheatreVueFilteringType.None.ToString(), true) == 0)
                            SetFiltering(TheatreVueFilteringType.None);
						else if(String.Compare(filteringArg, TheatreVueFilteringType.Bilinear.ToString(), true) == 0)
							SetFiltering(TheatreVueFilteringType.Bilinear);
					}
					//Detect mode switch
					else if(reMode.IsMatch(arg))
					{
						int width  = Convert.ToInt32(reMode.Match(arg).Result("${w}"));
						int height = Convert.ToInt32(reMode.Match(arg).Result("${h}"));
						int pixeldepth = Convert.ToInt32(reMode.Match(arg).Result("${p}"));
						int refresh = Convert.ToInt32(reMode.Match(arg).Result("${r}"));
						SetTheatreVueMode(width, height, pixeldepth, refresh);
					}
				}
			}
			catch
			{
				return;
			}
		}

		#endregion

		private bool EnableTheatreVue(int x, int y, int width, int height)
		{
			const string constRegistryKeyTheatreVueActive = "Feature.TheatreVue.Active";

			try
			{
				if(!Features.TheatreVue.IsSupported())
					return false;

				Point point              = new Point(x, y);
				IAttachedOutput output   = null;
				// The point picks the nearest display. The output is then the last of that
				// display's outputs whose area contains the point, so a point outside every output
				// returns false.
				IAttachedDisplay display = AttachedDisplay.FromPointNearest(point);

				if(PowerDeskCompatibleDisplay.IsCompatible(display))
				{
					IPowerDeskCompatibleDisplay pddDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                    foreach(IAttachedOutput outputAttached in pddDisplay.AttachedOutputs)
					{
						if(outputAttached.Area.Contains(point))
						{
							output = outputAttached;
						}
					}
				}

				if(output == null)
					return false;

				IAttachedOutput[] selectedOutputs = new IAttachedOutput[1] { output };
                if(!Features.TheatreVue.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, selectedOutputs))
					return false;
				
				ITheatreVueDualHead theatreVue = TheatreVueDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
				if(theatreVue == null)
					return false;

				if(!theatreVue.SourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
					return false;

				// The rectangle is used as given, with x and y as its corner. A zero width or
				// height skips the apply, and the method returns false below.
				Rectangle sourceRect = new Rectangle(x, y, width, height);
				if(sourceRect.Width != 0 && sourceRect.Height != 0)
				{
					theatreVue.SourceAttributes.SourceRect     = sourceRect;
					theatreVue.DestinationAttributes.FilteringType      = theatreVue.DestinationAttributes.FilteringType;
					theatreVue.DestinationAttributes.SelectedMode       = theatreVue.DestinationAttributes.SelectedMode;
					theatreVue.DestinationAttributes.SelectedOrientation = theatreVue.DestinationAttributes.SelectedOrientation;

					if(!theatreVue.Active)
					{
						theatreVue.Active = true;
                    }

					// The active state is saved after the apply, whatever its result.
					bool result = Applier.Apply(theatreVue);
					Settings.UserSharedSettings.SettingsEditor.SetSettingEx(constRegistryKeyTheatreVueActive, theatreVue.Adapter, theatreVue.Active);
					return result;
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		private bool DisableTheatreVue()
		{
			const string constRegistryKeyTheatreVueActive = "Feature.TheatreVue.Active";

			try
			{
				ITheatreVueDualHead theatreVue = null;
			
				// Only the first supported adapter with an active instance is turned off, because
				// the method returns there. Other adapters stay as they are, and false is returned
				// when none is active.
				foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if(Features.TheatreVue.IsSupported(adapter))
					{
						theatreVue = TheatreVueDualHeadSingleton.GetInstance(adapter);
						
					    if(theatreVue != null && theatreVue.Active)
					    {
						    theatreVue.Active = false;
						    bool result = Applier.Apply(theatreVue);
                            Settings.UserSharedSettings.SettingsEditor.SetSettingEx(constRegistryKeyTheatreVueActive, theatreVue.Adapter, theatreVue.Active);
						    return result;
                        }
					}
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		private bool SetFiltering(TheatreVueFilteringType filteringType)
		{
			try
			{
				ITheatreVueDualHead theatreVue = null;
			
				// As with disabling, only the first supported adapter whose filtering can be
				// adjusted is changed.
				foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if(Features.TheatreVue.IsSupported(adapter))
					{
						theatreVue = TheatreVueDualHeadSingleton.GetInstance(adapter);
						
						if(theatreVue != null && theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType))
						{
							theatreVue.DestinationAttributes.FilteringType = filteringType;
							return Applier.Apply(theatreVue);
                        }
					}
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		private bool SetTheatreVueMode(int width, int height, int pixeldepth, int refresh)
		{
			try
			{
				ITheatreVueDualHead theatreVue = null;

				foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if(Features.TheatreVue.IsSupported(adapter))
					{
						theatreVue = TheatreVueDualHeadSingleton.GetInstance(adapter);

						// Only the first supported adapter that allows display mode changes gets
						// the new mode. Its four fields come straight from the switch and are not
						// checked here.
						if(theatreVue != null && theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.DisplayMode))
						{
							Mode mode = new Mode();
							mode.Size = new Size(width, height);
							mode.PixelDepth = pixeldepth;
							mode.Frequency = refresh;

							theatreVue.DestinationAttributes.SelectedMode = mode;
							return Applier.Apply(theatreVue);
                        }
					}
				}
			}
			catch
			{
				return false;
			}

			return false;
		}
	}
}
