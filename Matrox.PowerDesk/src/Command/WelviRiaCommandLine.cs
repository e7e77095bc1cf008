using System;
using System.Drawing;
using System.Text.RegularExpressions;

using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Command
{
	/// <summary>
	/// Command line handler for WelviRia.
	/// </summary>
	[CommandLineOrder(5)]
	public class WelviRiaCommandLine : MarshalByRefObject, ICommandLine
	{

		public WelviRiaCommandLine()
		{
		}

		#region ICommandLine Members

		/// <summary>
		/// Arguments are handled in order, and each is tested against Enable, Disable, Filtering
		/// and Mode in that sequence. The patterns are not anchored, so they match anywhere inside
		/// an argument. Any exception stops the remaining arguments silently.
		/// </summary>
		void ICommandLine.ParseCommandLine(string[] args)
		{
			try
			{
				Regex reEnableWelviRia  = new System.Text.RegularExpressions.Regex(@"/EnableWelviRia[(](?<x>\d+),(?<y>\d+),(?<cx>\d+),(?<cy>\d+)[)]",
					System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
				Regex reDisableWelviRia = new System.Text.RegularExpressions.Regex(@"/DisableWelviRia[(]?[)]?",
					System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
				Regex reFiltering = new Regex(@"/WelviRiaFiltering[(](?<FilteringStyle>\w*)[)]",
					System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
				Regex reWelviRiaMode = new Regex(@"/WelviRiaMode[(](?<w>\d+)x(?<h>\d+)x(?<p>\d+)@(?<r>\d+)[)]",
					System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

				foreach (string sArg in args)
				{
					if (reEnableWelviRia.IsMatch(sArg))
					{
						// \d+ guarantees digits, but a value too large for Int32 makes Convert
						// throw, which ends parsing.
						int x = Convert.ToInt32(reEnableWelviRia.Match(sArg).Result("${x}"));
						int y = Convert.ToInt32(reEnableWelviRia.Match(sArg).Result("${y}"));
						int width  = Convert.ToInt32(reEnableWelviRia.Match(sArg).Result("${cx}"));
						int height = Convert.ToInt32(reEnableWelviRia.Match(sArg).Result("${cy}"));
						EnableWelviRia(x, y, width, height);
					}
					else if (reDisableWelviRia.IsMatch(sArg))
					{
						DisableWelviRia();
					}
					else if (reFiltering.IsMatch(sArg))
					{
						string mode = reFiltering.Match(sArg).Result("${FilteringStyle}");
						// The regex ignores case and so does this comparison. Names other than
						// the two handled are ignored.
						if (String.Compare(mode, WelviRiaFilteringType.None.ToString(), true) == 0)
						{
							SetFiltering(WelviRiaFilteringType.None);
						}
						else if (String.Compare(mode, WelviRiaFilteringType.Bilinear.ToString(), true) == 0)
						{
							SetFiltering(WelviRiaFilteringType.Bilinear);
						}

					}
					else if (reWelviRiaMode.IsMatch(sArg))
					{
						int width = Convert.ToInt32(reWelviRiaMode.Match(sArg).Result("${w}"));
						int height = Convert.ToInt32(reWelviRiaMode.Match(sArg).Result("${h}"));
						int depth = Convert.ToInt32(reWelviRiaMode.Match(sArg).Result("${p}"));
						int refresh = Convert.ToInt32(reWelviRiaMode.Match(sArg).Result("${r}"));
						SetWelviRiaMode(width, height, depth, refresh);
					}
				}
			}
			catch
			{
			}
		}

		private bool EnableWelviRia(int x, int y, int width, int height)
		{
			try
			{
				// Enable WelviRia only if supported
				if (!WelviRia.IsSupported())
				{
					return false;
				}

				// Get a point used to identify which graphic board to use
				Point point = new Point(x, y);

				// browse all graphics boards to find a capable one
				IAttachedOutput output = null;
				// The nearest display is taken, but an output is chosen only if it actually
				// contains the point. If several outputs contain it, the last one wins.
				IAttachedDisplay display = AttachedDisplay.FromPointNearest(point);
				if (PowerDeskCompatibleDisplay.IsCompatible(display))
				{
					IPowerDeskCompatibleDisplay adapter = PowerDeskCompatibleDisplay.FromDisplay(display);
					foreach (IAttachedOutput candidate in adapter.AttachedOutputs)
					{
						if (candidate.Area.Contains(point))
						{
							output = candidate;
						}
					}
				}

				//If an output was found
				if (output == null)
					return false;

				//If the source combination of the inputs (which in this case is only one monitor) is valid
				IPowerDeskCompatibleAdapter adapterInfo = output.PowerDeskCompatibleAdapter;
				IAttachedOutput[] curSource = {output};
				if (!WelviRia.IsSourceCombinationValid(adapterInfo, curSource))
					return false;

				//Get an instance of WelviRia for that board
				IWelviRiaDualHead welviRia = WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
				if (welviRia == null)
					return false;

				//If source rectangle is not editable, return.
				if (!welviRia.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect))
					return false;

				//Set the new source rectangle
				Rectangle sourceRect = new Rectangle(x, y, width, height);
				// A rectangle with zero width or height changes nothing and returns false.
				if (sourceRect.Width != 0 && sourceRect.Height != 0)
				{

					welviRia.SourceAttributes.SourceRect = sourceRect;

					//Resets FilteringTYpe and DisplayMode to their current settings in order for the specified rectangle to be handled correctly.
					welviRia.DestinationAttributes.FilteringType = welviRia.DestinationAttributes.FilteringType;
					welviRia.DestinationAttributes.SelectedMode = welviRia.DestinationAttributes.SelectedMode;


					//Enable WelviRia on that instance
					if (!welviRia.Active)
					{
						welviRia.Active = true;
					}

					//Apply new status
					bool bSucceeded = Applier.Apply(welviRia);

					//Save into settings
					UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", welviRia.Adapter, welviRia.Active);

					return (bSucceeded);

				}
			}
			catch
			{
				return false;
			}
			//Failed to satisfy a condition.
			return false;
		}

		private bool DisableWelviRia()
		{
			IWelviRiaDualHead welviRia = null;
			try
			{
				// iterates all adapter for WelviRia
				foreach (IPowerDeskCompatibleAdapter adapterInfo in PowerDeskCompatibleAdapter.All)
				{
					// skips cards not supporting WelviRia
					if (WelviRia.IsSupported(adapterInfo))
					{
						// retrieves instance of WelviRia
						welviRia = WelviRiaDualHeadSingleton.GetInstance(adapterInfo);
						if (welviRia != null && welviRia.Active)
						{
							// sets new status
							welviRia.Active = false;

							bool bSucceeded = Applier.Apply(welviRia);

							// saves into settings
							UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", welviRia.Adapter, welviRia.Active);

							return (bSucceeded);
						}
					}
				}
			}
			catch
			{
				return false;
			}

			//No board to disable.
			return false;
		}

		private bool SetFiltering(WelviRiaFilteringType filteringType)
		{
			IWelviRiaDualHead welviRia = null;

			try
			{
				// iterates all adapter for WelviRia
				foreach (IPowerDeskCompatibleAdapter adapterInfo in PowerDeskCompatibleAdapter.All)
				{
					if (WelviRia.IsSupported(adapterInfo))
					{
						// retrieves instance of WelviRia
						welviRia = WelviRiaDualHeadSingleton.GetInstance(adapterInfo);
						if (welviRia != null && (welviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.FilteringType)))
						{
							// sets new status
							welviRia.DestinationAttributes.FilteringType = filteringType;

							// Only the first adapter that allows adjusting filtering is changed.
							return Applier.Apply(welviRia);

						}

					}

				}
			}
			catch
			{
				return false;
			}

			//No adapterInfo to change its filter.
			return false;

		}

		private bool SetWelviRiaMode(int width, int height, int pixeldepth, int refresh)
		{
			IWelviRiaDualHead welviRia = null;
			Mode mode;

			try
			{
				// iterates all adapter for WelviRia
				foreach (IPowerDeskCompatibleAdapter adapterInfo in PowerDeskCompatibleAdapter.All)
				{
					if (WelviRia.IsSupported(adapterInfo))
					{
						// retrieves instance of WelviRia
						welviRia = WelviRiaDualHeadSingleton.GetInstance(adapterInfo);
						if (welviRia != null && (welviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.DisplayMode)))
						{
							// sets new status
							mode = new Mode();
							mode.Size = new System.Drawing.Size(width, height);
							mode.PixelDepth = pixeldepth;
							mode.Frequency = refresh;

							// Only the first adapter that allows adjusting the display mode gets
							// the new mode.
							welviRia.DestinationAttributes.SelectedMode = mode;

							return Applier.Apply(welviRia);

						}

					}

				}

			}
			catch
			{
				return false;
			}

			//No adapterInfo to change its welviria mode.
			return false;

		}

		#endregion
	}
}
