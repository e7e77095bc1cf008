/*
 * Wraps the PixelTouch feature, which magnifies one attached output onto itself. The static
 * methods find which outputs qualify and wrap either active features or a new one in
 * IPixelTouchImpl. On that wrapper, getters build a new Get request on each read and never look at
 * staged values. Setters only write into two staged Set requests, one for source attributes and
 * one for destination attributes, and mark which one is dirty. The apply pipeline then calls
 * IApplier.Test or Apply, which send only the dirty requests, and OnCompletion reports the outcome
 * through Feature.OnFeatureChange.
 */
using System;
using System.Collections;
using System.Drawing;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// PixelTouch feature: magnifies the image of one attached output on that same output.
	/// </summary>
	public sealed class PixelTouch
	{
		/// <summary>
		/// Only the static members are meant to be used, so no instance of the outer class can be
		/// made.
		/// </summary>
		private PixelTouch()
		{
		}

		public static bool IsSupported()
		{
			return Feature.IsSupported(FeatureType.PixelTouch);
		}

		/// <summary>
		/// An output is valid when the driver supports PixelTouch with that output alone as source.
		/// </summary>
		public static bool IsOutputValid(IAttachedOutput output)
		{
			if (output == null)
			{
				throw new ArgumentNullException("output");
			}

			// Only single-source combinations count. A combination that pairs this output with
			// another output does not make it valid.
			foreach (IOutput[] sources in Feature.GetAllSupportedSourceCombinations(FeatureType.PixelTouch, output.PowerDeskCompatibleAdapter))
			{
				if (sources.Length == 1 && sources[0].Equals(output))
				{
					return true;
				}
			}
			return false;
		}

		internal static IPixelTouch[] GetAllActiveInstances()
		{
			ArrayList pixelTouches = new ArrayList();

			// Each active feature gets its own new wrapper. With no active instances the result is
			// an empty array, not null.
			foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.PixelTouch))
				pixelTouches.Add(new IPixelTouchImpl(feature));

			return (IPixelTouch[])pixelTouches.ToArray(typeof(IPixelTouch));
		}

		internal static IPixelTouch[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList pixelTouches = new ArrayList();

			foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.PixelTouch, adapter))
				pixelTouches.Add(new IPixelTouchImpl(feature));

			return (IPixelTouch[])pixelTouches.ToArray(typeof(IPixelTouch));
		}

		/// <summary>
		/// The wrapper gets its feature from Feature.FromOutputs, with this output as the only
		/// source and destination. The output is not checked with IsOutputValid here.
		/// </summary>
		internal static IPixelTouch FromOutput(IAttachedOutput output)
		{
			return new IPixelTouchImpl(output);
		}

		/// <summary>
		/// Source attributes (zoom factor, origin) and destination attributes (zoom type, panning
		/// style) are staged in their own driver requests and applied together.
		/// </summary>
		private class IPixelTouchImpl : MarshalByRefObject, IPixelTouch, IApplicable, IAttributesApplier, IApplier
		{
			/// <summary>
			/// Staged requests hold written values until IApplier.Apply. The two dirty flags decide
			/// which of them Test and Apply actually send.
			/// </summary>
			private IFeature							mFeature;
			private SetPixelTouchSourcesAttributes		mSetSourceAttribs;
			private SetPixelTouchDestinationsAttributes	mSetDestinationAttribs;
			private bool								mSourceDirty = false;
			private bool								mDestinationDirty = false;

			public IPixelTouchImpl(IFeature feature)
			{
				if (feature == null) throw new ArgumentNullException("feature");
				// A feature of another type would give wrong handles and indexes to every
				// PixelTouch request, so it is refused up front.
				if (feature.Type != FeatureType.PixelTouch) throw new ArgumentException("Not a PixelTouch feature");

				mFeature = feature;
				NewSetAttribs();
			}

			public IPixelTouchImpl(IAttachedOutput output)
			{
				if (output == null) throw new ArgumentNullException("output");

				// The output is both the source and the destination.
				mFeature = Feature.FromOutputs(FeatureType.PixelTouch, output.PowerDeskCompatibleAdapter, new IOutput[] { output }, new IOutput[] { output });
				NewSetAttribs();
			}

			/// <summary>
			/// Builds fresh staged requests for the feature's current sources and destinations.
			/// Reset calls this to drop any values that were staged but not applied.
			/// </summary>
			private void NewSetAttribs()
			{
				mSetSourceAttribs = new SetPixelTouchSourcesAttributes(
					mFeature.Adapter.SafeDisplay.Name,
					(uint)mFeature.Handle,
					Feature.OutputCombination.FromOutputs(mFeature.Sources));
				mSetDestinationAttribs = new SetPixelTouchDestinationsAttributes(
					mFeature.Adapter.SafeDisplay.Name,
					(uint)mFeature.Handle,
					Feature.OutputCombination.FromOutputs(mFeature.Destinations));
			}

			private GetPixelTouchSourceAttributes SourceAttribs
			{
				// A new request is built on every read, and only the first source's index is used,
				// so repeated getter calls each build their own request.
				get { return new GetPixelTouchSourceAttributes(mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, mFeature.Sources[0].Index); }
			}

			private GetPixelTouchDestinationAttributes DestinationAttribs
			{
				get { return new GetPixelTouchDestinationAttributes(mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, mFeature.Destinations[0].Index); }
			}

			/// <summary>
			/// Each PixelTouchAttribute value is the driver's bit for that attribute, whether it
			/// is a source or a destination attribute.
			/// </summary>
			private static PixelTouchAttribute[] ToAttributes(int mask)
			{
				ArrayList list = new ArrayList();
				foreach (PixelTouchAttribute attrib in Enum.GetValues(typeof(PixelTouchAttribute)))
				{
					// An attribute is kept only when all of its bits are set in the mask. For
					// example, with a mask of 6, an attribute whose value is 2 is kept and one
					// whose value is 1 is not.
					if ((mask & (int)attrib) == (int)attrib)
					{
						list.Add(attrib);
					}
				}
				return (PixelTouchAttribute[])list.ToArray(typeof(PixelTouchAttribute));
			}

			/// <summary>
			/// Explicit interface members are only reachable through the interface, so this cast
			/// lets the class call its own Supported, IsSupported and IsAdjustable.
			/// </summary>
			private IPixelTouch ThisIPixelTouch
			{
				get { return this; }
			}

			#region IPixelTouch
			bool IPixelTouch.Active
			{
				get { return mFeature.Active; }
				set { mFeature.Active = value; }
			}

			IPowerDeskCompatibleAdapter IPixelTouch.Adapter
			{
				get { return mFeature.Adapter; }
			}

			IAttachedOutput IPixelTouch.Output
			{
				// PixelTouch uses a single output, so the first source stands for it.
				get { return AttachedOutput.FromOutput(mFeature.Sources[0]); }
			}

			PixelTouchAttribute[] IPixelTouch.Supported
			{
				get
				{
					FindFeatureSourceSupportedAttributes sources = new FindFeatureSourceSupportedAttributes(
						mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeature.Sources));
					FindFeatureDestinationSupportedAttributes destinations = new FindFeatureDestinationSupportedAttributes(
						mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeature.Destinations));
					// The source and destination masks are OR-ed together, so one list covers both
					// kinds of attribute. Two Find requests are built on every read.
					return ToAttributes(sources.SupportedAttributes | destinations.SupportedAttributes);
				}
			}

			PixelTouchAttribute[] IPixelTouch.Adjustable
			{
				get
				{
					FindFeatureSourcesAdjustableAttributes sources = new FindFeatureSourcesAdjustableAttributes(
						mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeature.Sources));
					FindFeatureDestinationsAdjustableAttributes destinations = new FindFeatureDestinationsAdjustableAttributes(
						mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeature.Destinations));
					return ToAttributes(sources.AdjustableAttributes | destinations.AdjustableAttributes);
				}
			}

			bool IPixelTouch.IsSupported(PixelTouchAttribute attrib)
			{
				// Every checked getter and setter comes through here or IsAdjustable, so each of
				// them rebuilds the Supported or Adjustable list first.
				return Array.IndexOf(ThisIPixelTouch.Supported, attrib) != -1;
			}

			bool IPixelTouch.IsAdjustable(PixelTouchAttribute attrib)
			{
				return Array.IndexOf(ThisIPixelTouch.Adjustable, attrib) != -1;
			}

			bool IPixelTouch.OnTop
			{
				get
				{
					GetFeatureDestinationStack stack = new GetFeatureDestinationStack(mFeature.Adapter.SafeDisplay.Name, mFeature.Destinations[0].Index);
					// On top means this feature's handle sits at index 0 of the first
					// destination's feature stack.
					return (stack.Features.IndexOf((uint)mFeature.Handle) == 0);
				}
				set
				{
					// Only true is accepted. The feature can be raised to the top but never
					// lowered through this property.
					if (!value)
						throw new InvalidOperationException("Can't set the OnTop property to false");

					BringFeatureToTop bringToTop = new BringFeatureToTop(
						mFeature.Adapter.SafeDisplay.Name, (uint)mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeature.Destinations));
					bringToTop.Bring();
					// The destinations the driver reports as raised must match the full
					// destination combination. Anything short of that throws, even after Bring has
					// run.
					if (bringToTop.DestinationsBroughtToTop != Feature.OutputCombination.FromOutputs(mFeature.Destinations))
						throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
				}
			}

			PixelTouchZoomFactor[] IPixelTouch.SupportedZooms
			{
				get
				{
					if (!ThisIPixelTouch.IsSupported(PixelTouchAttribute.Zoom))
						throw new InvalidOperationException("Zoom not supported");

					// The driver gives a mask whose bits are the zoom factors themselves.
					int zooms = SourceAttribs.SupportedZoomFactors;
					ArrayList list = new ArrayList();
					foreach (PixelTouchZoomFactor zoom in Enum.GetValues(typeof(PixelTouchZoomFactor)))
					{
						if ((zooms & (int)zoom) == (int)zoom)
							list.Add(zoom);
					}
					return (PixelTouchZoomFactor[])list.ToArray(typeof(PixelTouchZoomFactor));
				}
			}

			PixelTouchZoomFactor IPixelTouch.CurrentZoom
			{
				get
				{
					if (!ThisIPixelTouch.IsSupported(PixelTouchAttribute.Zoom))
						throw new InvalidOperationException("Zoom not supported");
					return (PixelTouchZoomFactor)SourceAttribs.ZoomFactor;
				}
				set
				{
					if (!ThisIPixelTouch.IsAdjustable(PixelTouchAttribute.Zoom))
						throw new InvalidOperationException("Zoom not adjustable");
					// Only the staged request changes. The driver sees the value once
					// IApplier.Apply runs, and the getter keeps returning the driver's value until
					// then.
					mSetSourceAttribs.ZoomFactor = (int)value;
					mSourceDirty = true;
				}
			}

			Point IPixelTouch.Origin
			{
				get
				{
					if (!ThisIPixelTouch.IsSupported(PixelTouchAttribute.Origin))
						throw new InvalidOperationException("Origin not supported");
					return SourceAttribs.Origin;
				}
				set
				{
					if (!ThisIPixelTouch.IsAdjustable(PixelTouchAttribute.Origin))
						throw new InvalidOperationException("Origin not adjustable");
					mSetSourceAttribs.Origin = value;
					mSourceDirty = true;
				}
			}

			PixelTouchPanningStyle IPixelTouch.PanningStyle
			{
				get
				{
					if (!ThisIPixelTouch.IsSupported(PixelTouchAttribute.PanningStyle))
						throw new InvalidOperationException("PanningStyle not supported");
					return (PixelTouchPanningStyle)DestinationAttribs.PanningStyle;
				}
				set
				{
					if (!ThisIPixelTouch.IsAdjustable(PixelTouchAttribute.PanningStyle))
						throw new InvalidOperationException("PanningStyle not adjustable");
					// Panning style and zoom type go to the destination request, so setting either
					// one leaves source attributes unsent.
					mSetDestinationAttribs.PanningStyle = (int)value;
					mDestinationDirty = true;
				}
			}

			PixelTouchZoomType[] IPixelTouch.SupportedZoomTypes
			{
				get
				{
					if (!ThisIPixelTouch.IsSupported(PixelTouchAttribute.Type))
						throw new InvalidOperationException("Type not supported");

					int types = DestinationAttribs.SupportedZoomTypes;
					ArrayList list = new ArrayList();
					foreach (PixelTouchZoomType type in Enum.GetValues(typeof(PixelTouchZoomType)))
					{
						if ((types & (int)type) == (int)type)
							list.Add(type);
					}
					return (PixelTouchZoomType[])list.ToArray(typeof(PixelTouchZoomType));
				}
			}

			PixelTouchZoomType IPixelTouch.ZoomType
			{
				get
				{
					if (!ThisIPixelTouch.IsSupported(PixelTouchAttribute.Type))
						throw new InvalidOperationException("Type not supported");
					return (PixelTouchZoomType)DestinationAttribs.ZoomType;
				}
				set
				{
					if (!ThisIPixelTouch.IsAdjustable(PixelTouchAttribute.Type))
						throw new InvalidOperationException("Type not adjustable");
					mSetDestinationAttribs.ZoomType = (int)value;
					mDestinationDirty = true;
				}
			}

			event FeatureChangeHandler IPixelTouch.PixelTouchChanged
			{
				// Handlers are registered with Feature for this feature, not held by the wrapper,
				// so a second wrapper over the same feature can remove them.
				add { Feature.AttachFeatureChangeNotification(mFeature, value); }
				remove { Feature.DetachFeatureChangeNotification(mFeature, value); }
			}
			#endregion

			#region IApplicable
			IStateApplier IApplicable.StateApplier
			{
				// The underlying feature's IApplicable is asked with no attribute updaters, and
				// only its state applier is used.
				get { return mFeature.GetIApplicable(new IAttributesUpdater[0]).StateApplier; }
			}

			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get
				{
					ArrayList list = new ArrayList();
					list.AddRange(mFeature.GetIApplicable(new IAttributesUpdater[0]).AttributesAppliers);
					// This wrapper is added after the feature's own attribute appliers, so staged
					// PixelTouch attributes go through in the same pass.
					list.Add(this);
					return (IAttributesApplier[])list.ToArray(typeof(IAttributesApplier));
				}
			}

			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
			{
				FeatureChanges changes = FeatureChanges.None;
				if (stateApplied) changes |= FeatureChanges.State;
				// The flags turn into FeatureChanges. For example, state not applied and
				// attributes applied gives Attributes alone. Both false still notifies, with None.
				if (attributesApplied) changes |= FeatureChanges.Attributes;
				Feature.OnFeatureChange(mFeature, sender, changes);
			}
			#endregion

			#region IApplier
			bool IApplier.IsDirty
			{
				get { return mSourceDirty || mDestinationDirty; }
			}

			bool IApplier.Test(out ICompletionTask[] tasks)
			{
				bool result = true;
				ArrayList allTasks = new ArrayList();

				// With neither flag set, nothing is sent, the result stays true and the task list
				// is empty.
				if (mSourceDirty)
				{
					// The request call comes before && result, so the destination request is still
					// tested after the source test fails.
					result = mSetSourceAttribs.Test() && result;
					allTasks.AddRange(CompletionTask.FromDriverData(mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetSourceAttribs.CompletionTasks));
				}
				if (mDestinationDirty)
				{
					result = mSetDestinationAttribs.Test() && result;
					allTasks.AddRange(CompletionTask.FromDriverData(mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetDestinationAttribs.CompletionTasks));
				}

				tasks = (ICompletionTask[])allTasks.ToArray(typeof(ICompletionTask));
				return result;
			}

			bool IApplier.Apply(out ICompletionTask[] tasks)
			{
				bool result = true;
				ArrayList allTasks = new ArrayList();

				if (mSourceDirty)
				{
					result = mSetSourceAttribs.Apply() && result;
					allTasks.AddRange(CompletionTask.FromDriverData(mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetSourceAttribs.CompletionTasks));
				}
				if (mDestinationDirty)
				{
					result = mSetDestinationAttribs.Apply() && result;
					allTasks.AddRange(CompletionTask.FromDriverData(mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetDestinationAttribs.CompletionTasks));
				}

				// Both flags are cleared even when a request failed, so a failed value is not sent
				// again unless it is set again. The staged requests keep their values until Reset.
				mSourceDirty = false;
				mDestinationDirty = false;

				tasks = (ICompletionTask[])allTasks.ToArray(typeof(ICompletionTask));
				return result;
			}

			void IApplier.Reset()
			{
				mSourceDirty = false;
				mDestinationDirty = false;
				// The flags alone would leave old values staged in the requests, so the requests
				// are rebuilt too.
				NewSetAttribs();
			}
			#endregion
		}
	}
}
