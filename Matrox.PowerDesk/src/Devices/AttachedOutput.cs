/*
 * Wraps desktop-attached IOutput objects as IAttachedOutput objects that also know their display
 * and their areas in desktop coordinates. All and FromPoint produce such wrappers. Each wrapper
 * finds its display by walking the output enumeration of every compatible display on the output's
 * adapter until an output index matches. The match is cached in a static Hashtable that all
 * wrappers share, and display or device change events clear it. Interface members check the
 * wrapped output before use and throw ApplicationException once it becomes invalid or detached.
 */
using System;
using System.Collections;
using System.Drawing;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Factory for IAttachedOutput objects
	/// </summary>
	public sealed class AttachedOutput
	{
		/// <summary>
		/// The private constructor leaves the static members as the only entry points.
		/// </summary>
		private AttachedOutput() {}

		public static IAttachedOutput[] All
		{
			get
			{
				ArrayList allAttachedOutputs = new ArrayList();
				// Only outputs reporting AttachedToDesktop are wrapped, and an empty array is
				// returned when none are.
				foreach (IOutput aOutput in Output.All)
				{
					if (aOutput.AttachedToDesktop)
					{
						allAttachedOutputs.Add(FromOutput(aOutput));
					}
				}

				// ToArray with an element type builds a typed array, which is what lets the cast
				// to IAttachedOutput[] succeed.
				return (IAttachedOutput[])allAttachedOutputs.ToArray(typeof(IAttachedOutput));
			}
		}

		/// <summary>
		/// Factory method - IAttachedOutput object for an output
		/// </summary>
		/// <param name="output">IOutput object</param>
		/// <returns>IAttachedOutput object</returns>
		public static IAttachedOutput FromOutput(IOutput output)
		{
			return new IAttachedOutputImpl(output);
		}

		/// <summary>
		/// Factory method: IAttachedOutput object from serialized object
		/// </summary>
		/// <param name="data">serialized object</param>
		/// <returns>IAttachedOutput object</returns>
		public static IAttachedOutput FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// The check is an exact type match, so any other object, even another IAttachedOutput
			// implementation, ends in the exception below.
			if (data.GetType().Equals(typeof(IAttachedOutputImpl)))
			{
				return (IAttachedOutput)data;
			}

			throw new ApplicationException("Unknown serialized type");
		}

		/// <summary>
		/// Factory method: IAttachedOutput object at location specified
		/// </summary>
		/// <param name="point">Location where output is located</param>
		/// <returns>IAttachedOutput object</returns>
		public static IAttachedOutput FromPoint(Point point)
		{
			// The point is compared against Area, which is offset into desktop coordinates, so
			// callers pass desktop coordinates.
			IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(AttachedDisplay.FromPoint(point));
			foreach (IAttachedOutput output in pdDisplay.AttachedOutputs)
			{
				if (output.Area.Contains(point))
				{
					return output;
				}
			}

			// This is reached when the display at the point has no attached output whose area
			// holds it.
			throw new ArgumentException("No attached output contains this point");
		}

		/// <summary>
		/// Marked serializable so an instance can be round-tripped and then accepted by
		/// FromSerializedObject.
		/// </summary>
		[Serializable()]
		class IAttachedOutputImpl : IAttachedOutput
		{
			private IOutput mOutput = null;

			private IPowerDeskCompatibleDisplay mDisplay;

			// stores output - display association
			private static Hashtable mAllOutputs;

			// initialize static fields
			static IAttachedOutputImpl()
			{
				// first chance notancion of display change
				mAllOutputs = new Hashtable();				
				// The handlers are static and are subscribed once per AppDomain, so every
				// configuration change empties the shared cache and forces fresh lookups.
				CustomSystemEvents.FirstChanceDisplayChanged += new EventHandler(DisplayChangedInternal);
				CustomSystemEvents.DeviceChanged += new CustomSystemEvents.DeviceChangedEventHandler(DeviceChangedInternal);
			}

			public static void DisplayChangedInternal(object sender, EventArgs e)
			{
				ClearCache();
			}

			public static void DeviceChangedInternal(object sender, CustomSystemEvents.DeviceChangedEventArgs e)
			{
				ClearCache();
			}

			private static void ClearCache()
			{
				if (mAllOutputs != null)
				{
					mAllOutputs.Clear();
				}
			}

			public IAttachedOutputImpl(IOutput output)
			{
				if (output == null)
				{
					throw new ArgumentNullException("output");
				}

				bool found = false;
				// The cache lookup is keyed by the IOutput, so it relies on that type's Equals and
				// GetHashCode.
				object display = mAllOutputs[output];
				if (display == null)
				{
					// iterates all power desk compatible displays
					foreach (IPowerDeskCompatibleDisplay candidateDisplay in output.PowerDeskCompatibleAdapter.PowerDeskCompatibleDisplays)
					{
						// builds output object
						EnumDisplayOutputs outputInfo = new EnumDisplayOutputs(candidateDisplay.Name);
						// Stepping EnumIndex moves to the next output of this display until
						// IndexValid turns false.
						while (outputInfo.IndexValid)
						{
							if (outputInfo.OutputIndex == output.Index)
							{
								mDisplay = candidateDisplay;
								mAllOutputs[output] = mDisplay;
								found = true;
								break;
							}

							outputInfo.EnumIndex++;
						}
					}

					// This throws when no display enumerates the output's index, so a constructed
					// wrapper always has a display.
					if (!found)
					{
						throw new ArgumentException("Output not attached");
					}
				}
				else
				{
					mDisplay = (IPowerDeskCompatibleDisplay)display;
				}

				mOutput = output;
				// Validation also runs on a cache hit, so a detached or invalid output fails here
				// as well.
				ValidateAttachedOutput();
			}

			public override string ToString()
			{
				return mDisplay + ", " + mOutput;
			}

			/// <summary>
			/// Equality and hashing come from the wrapped output, and src is handed on unchanged.
			/// </summary>
			public override bool Equals(object src)
			{
				return mOutput.Equals(src);
			}

			public override int GetHashCode()
			{
				return mOutput.GetHashCode();
			}

			/// <summary>
			/// Valid is forwarded without validation so it stays readable on a stale wrapper, while
			/// the members below throw first.
			/// </summary>
			bool IDevice.Valid { get { return mOutput.Valid; } }
			bool IOutput.Supported { get { return mOutput.Supported; } }
			IPowerDeskCompatibleAdapter IOutput.PowerDeskCompatibleAdapter { get { ValidateOutput(); return mOutput.PowerDeskCompatibleAdapter; } }
			IPowerDeskCompatibleMonitor IOutput.PowerDeskCompatibleMonitor { get { ValidateOutput(); return mOutput.PowerDeskCompatibleMonitor; } }
			bool IOutput.GammaRampPresent { get { ValidateOutput(); return mOutput.GammaRampPresent; } }
			bool IOutput.OverlayPresent { get { ValidateOutput(); return mOutput.OverlayPresent; } }
			bool IOutput.VideoRunning { get { ValidateOutput(); return mOutput.VideoRunning; } }
			int IOutput.Index { get { ValidateOutput(); return mOutput.Index; } }
			bool IOutput.AttachedToDesktop { get { ValidateOutput(); return mOutput.AttachedToDesktop; } }
			bool IOutput.UsableForDesktop { get { ValidateOutput(); return mOutput.UsableForDesktop; } }
			bool IOutput.UsableForFeatures { get { ValidateOutput(); return mOutput.UsableForFeatures; } }
			bool IOutput.UsedForFeature { get { ValidateOutput(); return mOutput.UsedForFeature; } }
			IRamDacInfo IOutput.RamDac { get { ValidateOutput(); return mOutput.RamDac; } }

			IPowerDeskCompatibleDisplay IAttachedOutput.PowerDeskCompatibleDisplay { get { ValidateAttachedOutput(); return mDisplay; } }

			/// <summary>
			/// OutputInfo gives the area relative to its display. For example, (0,0,1280,1024) on a
			/// display located at (1600,0) becomes (1600,0,1280,1024).
			/// </summary>
			Rectangle IAttachedOutput.Area
			{
				get
				{
					ValidateAttachedOutput();

					// builds output object
					OutputInfo info = new OutputInfo(mDisplay.Name, mOutput.Index);

					// builds area
					Rectangle area = info.Area;

					//Offset the area by the display area's location
					area.Offset(mDisplay.Area.Location);

					return area;
				}
			}

			Rectangle IAttachedOutput.VisibleArea
			{
				get
				{
					ValidateAttachedOutput();

					// builds output object
					OutputInfo info = new OutputInfo(mDisplay.Name, mOutput.Index);

					// builds area
					Rectangle area = info.VisibleArea;

					//Offset the area by the display area's location
					area.Offset(mDisplay.Area.Location);

					return area;
				}
			}

			Rectangle IAttachedOutput.WorkArea
			{
				get
				{
					ValidateAttachedOutput();

					// If the two rectangles don't overlap, Rectangle.Intersect returns
					// Rectangle.Empty.
					return Rectangle.Intersect(ThisIAttachedOutput.Area, mDisplay.WorkArea);
				}
			}

			private IAttachedOutput ThisIAttachedOutput
			{
				get
				{
					return this as IAttachedOutput;
				}
			}

			private void ValidateOutput()
			{
				if (!mOutput.Valid)
				{
					throw new ApplicationException("Invalid output: " + this);
				}
			}

			private void ValidateAttachedOutput()
			{
				// Valid is read through the interface, which forwards it to the wrapped output.
				if (!ThisIAttachedOutput.Valid || !mOutput.AttachedToDesktop)
				{
					throw new ApplicationException("Invalid attached output: " + this);
				}
			}
		}
	}
}
