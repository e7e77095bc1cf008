using System;
using System.Collections;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// The driver's features (Desktop, Clone, DVDMax, Zoom, ...) seen through their handles. A
	/// feature instance is one feature type on one combination of source outputs and one of
	/// destination outputs of an adapter; the feature classes (Zoom, Clone, ...) all work through
	/// the IFeature this class hands out.
	/// </summary>
	public sealed class Feature
	{
		private Feature()
		{
		}

		private const string ChangeNotification = "Notifications.Feature.Change";

		#region Support and availability
		/// <summary>
		/// True when at least one adapter supports the feature.
		/// </summary>
		public static bool IsSupported(FeatureType type)
		{
			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				if (IsSupported(type, adapter))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsSupported(FeatureType type, IPowerDeskCompatibleAdapter adapter)
		{
			if (adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}

			GetFeatureSupport support = new GetFeatureSupport(adapter.SafeDisplay.Name, (int)type);
			return support.Supported;
		}

		/// <summary>
		/// Whether the feature is supported once the adapter uses the given display setup: the
		/// adapter must support it and the setup must reserve at least one of the adapter's
		/// outputs for features.
		/// </summary>
		public static bool IsSupported(FeatureType type, DisplaySetup setup, IPowerDeskCompatibleAdapter adapter)
		{
			if (setup == null)
			{
				throw new ArgumentNullException("setup");
			}

			if (!IsSupported(type, adapter))
			{
				return false;
			}

			return (setup.fOutputsReservedForFeatures & OutputCombination.FromOutputs(adapter.Outputs)) != 0;
		}

		/// <summary>
		/// True when at least one adapter has the feature available.
		/// </summary>
		public static bool IsAvailable(FeatureType type)
		{
			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				if (IsAvailable(type, adapter))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A supported feature is available when the driver currently offers at least one source
		/// combination for it.
		/// </summary>
		public static bool IsAvailable(FeatureType type, IPowerDeskCompatibleAdapter adapter)
		{
			return IsSupported(type, adapter) && GetAllSupportedSourceCombinations(type, adapter).Length > 0;
		}
		#endregion

		#region Output combinations
		/// <summary>
		/// Each combination of outputs the driver supports as the feature's sources; empty when
		/// the feature can't be had on the adapter.
		/// </summary>
		public static IOutput[][] GetAllSupportedSourceCombinations(FeatureType type, IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList combinations = new ArrayList();

			// The driver answers for a feature handle, so a handle is made for the question only.
			CreateFeatureHandle create = new CreateFeatureHandle(adapter.SafeDisplay.Name, (int)type);
			if (create.HandleValid)
			{
				try
				{
					GetFeatureSupportedSources supported = new GetFeatureSupportedSources(adapter.SafeDisplay.Name, create.FeatureHandle);
					foreach (int combination in supported.SourcesCombinations)
					{
						combinations.Add(OutputCombination.ToOutputs(adapter, combination));
					}
				}
				finally
				{
					new DestroyFeatureHandle(adapter.SafeDisplay.Name, create.FeatureHandle).Destroy();
				}
			}

			return (IOutput[][])combinations.ToArray(typeof(IOutput[]));
		}

		/// <summary>
		/// Each combination of outputs the driver supports as the feature's destinations when it
		/// uses the given sources.
		/// </summary>
		public static IOutput[][] GetAllSupportedDestinationCombinations(FeatureType type, IPowerDeskCompatibleAdapter adapter, IOutput[] sources)
		{
			ArrayList combinations = new ArrayList();

			CreateFeatureHandle create = new CreateFeatureHandle(adapter.SafeDisplay.Name, (int)type);
			if (create.HandleValid)
			{
				try
				{
					// The destinations the driver offers depend on the sources of the handle.
					UpdateFeatureOutputs update = new UpdateFeatureOutputs(adapter.SafeDisplay.Name, create.FeatureHandle);
					update.Sources = OutputCombination.FromOutputs(sources);
					update.Apply();

					GetFeatureSupportedDestinations supported = new GetFeatureSupportedDestinations(adapter.SafeDisplay.Name, create.FeatureHandle);
					foreach (int combination in supported.DestinationsCombinations)
					{
						combinations.Add(OutputCombination.ToOutputs(adapter, combination));
					}
				}
				finally
				{
					new DestroyFeatureHandle(adapter.SafeDisplay.Name, create.FeatureHandle).Destroy();
				}
			}

			return (IOutput[][])combinations.ToArray(typeof(IOutput[]));
		}

		/// <summary>
		/// Whether the destinations, in any order, are one of the combinations the driver supports
		/// with these sources.
		/// </summary>
		public static bool IsDestinationCombinationValid(FeatureType type, IPowerDeskCompatibleAdapter adapter, IOutput[] sources, IOutput[] destinations)
		{
			int wanted = OutputCombination.FromOutputs(destinations);

			foreach (IOutput[] combination in GetAllSupportedDestinationCombinations(type, adapter, sources))
			{
				if (OutputCombination.FromOutputs(combination) == wanted)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region IFeature factories
		/// <summary>
		/// The activated instances of the feature on all adapters.
		/// </summary>
		internal static IFeature[] GetAllActiveInstances(FeatureType type)
		{
			ArrayList features = new ArrayList();

			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				features.AddRange(GetAllActiveInstances(type, adapter));
			}

			return (IFeature[])features.ToArray(typeof(IFeature));
		}

		/// <summary>
		/// The activated instances of the feature on an adapter.
		/// </summary>
		internal static IFeature[] GetAllActiveInstances(FeatureType type, IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList features = new ArrayList();

			GetFeatureInstanceHandles instances = new GetFeatureInstanceHandles(adapter.SafeDisplay.Name, (int)type);
			foreach (uint handle in instances.FeatureHandles)
			{
				GetFeatureInfo info = new GetFeatureInfo(adapter.SafeDisplay.Name, handle);
				if (info.HandleValid && info.FeatureEnabled)
				{
					features.Add(new IFeatureImpl(type, adapter, (int)handle));
				}
			}

			return (IFeature[])features.ToArray(typeof(IFeature));
		}

		/// <summary>
		/// The instance of the feature on these outputs: the driver's existing instance when there
		/// is one, else a new one, not activated.
		/// </summary>
		internal static IFeature FromOutputs(FeatureType type, IPowerDeskCompatibleAdapter adapter, IOutput[] sources, IOutput[] destinations)
		{
			if (adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}
			if (sources == null)
			{
				throw new ArgumentNullException("sources");
			}
			if (destinations == null)
			{
				throw new ArgumentNullException("destinations");
			}

			string name = adapter.SafeDisplay.Name;
			int sourcesCombination = OutputCombination.FromOutputs(sources);
			int destinationsCombination = OutputCombination.FromOutputs(destinations);

			GetFeatureInstanceHandles instances = new GetFeatureInstanceHandles(name, (int)type);
			foreach (uint handle in instances.FeatureHandles)
			{
				GetFeatureInfo info = new GetFeatureInfo(name, handle);
				if (info.HandleValid && info.Sources == sourcesCombination && info.Destinations == destinationsCombination)
				{
					return new IFeatureImpl(type, adapter, (int)handle);
				}
			}

			CreateFeatureHandle create = new CreateFeatureHandle(name, (int)type);
			if (!create.HandleValid)
			{
				throw new ApplicationException("The driver could not create a " + type + " feature.");
			}

			UpdateFeatureOutputs update = new UpdateFeatureOutputs(name, create.FeatureHandle);
			update.Sources = sourcesCombination;
			update.Destinations = destinationsCombination;
			if (!update.Apply())
			{
				new DestroyFeatureHandle(name, create.FeatureHandle).Destroy();
				throw new ApplicationException("The " + type + " feature does not support these outputs.");
			}

			return new IFeatureImpl(type, adapter, (int)create.FeatureHandle);
		}

		/// <summary>
		/// The feature instance the driver knows under this handle.
		/// </summary>
		internal static IFeature FromHandle(IPowerDeskCompatibleAdapter adapter, int handle)
		{
			GetFeatureInfo info = new GetFeatureInfo(adapter.SafeDisplay.Name, (uint)handle);
			if (!info.HandleValid)
			{
				throw new ArgumentException("Invalid feature handle: " + handle, "handle");
			}

			return new IFeatureImpl((FeatureType)info.FeatureType, adapter, handle);
		}
		#endregion

		#region Change notification
		/// <summary>
		/// Handlers are kept per feature instance, so every object working on the same feature
		/// instance hears its changes.
		/// </summary>
		internal static void AttachFeatureChangeNotification(IFeature feature, FeatureChangeHandler handler)
		{
			Notifications.Add(ChangeNotification, new FeatureInstance(feature), handler);
		}

		internal static void DetachFeatureChangeNotification(IFeature feature, FeatureChangeHandler handler)
		{
			Notifications.Remove(ChangeNotification, new FeatureInstance(feature), handler);
		}

		internal static void OnFeatureChange(IFeature feature, object sender, FeatureChanges changes)
		{
			Notifications.Notify(ChangeNotification, new FeatureInstance(feature), new object[] { sender, changes });
		}
		#endregion

		#region OutputCombination
		/// <summary>
		/// The driver names a combination of outputs by a mask with one bit per output index.
		/// </summary>
		public sealed class OutputCombination
		{
			private OutputCombination()
			{
			}

			public static int FromOutputs(IOutput[] outputs)
			{
				int combination = 0;
				foreach (IOutput output in outputs)
				{
					combination |= 1 << output.Index;
				}
				return combination;
			}

			public static IOutput[] ToOutputs(IPowerDeskCompatibleAdapter adapter, int combination)
			{
				ArrayList outputs = new ArrayList();
				foreach (IOutput output in adapter.Outputs)
				{
					if ((combination & (1 << output.Index)) != 0)
					{
						outputs.Add(output);
					}
				}
				return (IOutput[])outputs.ToArray(typeof(IOutput));
			}
		}
		#endregion

		#region FeatureInstance
		/// <summary>
		/// Names a feature instance by its type, adapter and outputs, not by its handle, so that
		/// the name stays the same from one run to the next: settings are stored under it and
		/// change handlers are kept under it.
		/// </summary>
		[Serializable]
		public class FeatureInstance
		{
			private FeatureType mType;
			private string mAdapterId;
			private int mSources;
			private int mDestinations;

			internal FeatureInstance(IFeature feature)
			{
				if (feature == null)
				{
					throw new ArgumentNullException("feature");
				}

				mType = feature.Type;
				mAdapterId = feature.Adapter.UniqueId;
				mSources = OutputCombination.FromOutputs(feature.Sources);
				mDestinations = OutputCombination.FromOutputs(feature.Destinations);
			}

			public override bool Equals(object src)
			{
				FeatureInstance other = src as FeatureInstance;
				if (other == null)
				{
					return false;
				}

				return mType == other.mType
					&& mAdapterId == other.mAdapterId
					&& mSources == other.mSources
					&& mDestinations == other.mDestinations;
			}

			public override int GetHashCode()
			{
				return mType.GetHashCode() ^ mAdapterId.GetHashCode() ^ (mSources << 8) ^ (mDestinations << 16);
			}

			public override string ToString()
			{
				return mType + " " + mAdapterId + " " + mSources + "/" + mDestinations;
			}
		}
		#endregion

		#region IFeature implementation
		[Serializable]
		private class IFeatureImpl : IFeature
		{
			private FeatureType mType;
			private IPowerDeskCompatibleAdapter mAdapter;
			private int mHandle;

			internal bool mActiveDirty = false;
			internal bool mNewActive = false;

			public IFeatureImpl(FeatureType type, IPowerDeskCompatibleAdapter adapter, int handle)
			{
				mType = type;
				mAdapter = adapter;
				mHandle = handle;
			}

			public override string ToString()
			{
				return mType + " (" + mHandle + ") on " + mAdapter;
			}

			public override bool Equals(object src)
			{
				IFeature other = src as IFeature;
				if (other == null)
				{
					return false;
				}
				return mHandle == other.Handle && mAdapter.Equals(other.Adapter);
			}

			public override int GetHashCode()
			{
				return mAdapter.GetHashCode() ^ mHandle;
			}

			internal GetFeatureInfo Info
			{
				get { return new GetFeatureInfo(mAdapter.SafeDisplay.Name, (uint)mHandle); }
			}

			#region IFeature
			FeatureType IFeature.Type
			{
				get { return mType; }
			}

			int IFeature.Handle
			{
				get { return mHandle; }
			}

			/// <summary>
			/// A state set here is pending until the state applier applies it.
			/// </summary>
			bool IFeature.Active
			{
				get
				{
					if (mActiveDirty)
					{
						return mNewActive;
					}
					GetFeatureInfo info = Info;
					return info.HandleValid && info.FeatureEnabled;
				}
				set
				{
					mNewActive = value;
					mActiveDirty = true;
				}
			}

			IPowerDeskCompatibleAdapter IFeature.Adapter
			{
				get { return mAdapter; }
			}

			IOutput[] IFeature.Sources
			{
				get { return OutputCombination.ToOutputs(mAdapter, Info.Sources); }
				set { UpdateOutputs(OutputCombination.FromOutputs(value), Info.Destinations); }
			}

			IOutput[] IFeature.Destinations
			{
				get { return OutputCombination.ToOutputs(mAdapter, Info.Destinations); }
				set { UpdateOutputs(Info.Sources, OutputCombination.FromOutputs(value)); }
			}

			IApplicable IFeature.GetIApplicable(IAttributesUpdater[] updaters)
			{
				// When the feature is about to be activated, the attributes are all filled in, so
				// that they are applied with it.
				if (mActiveDirty && mNewActive)
				{
					foreach (IAttributesUpdater updater in updaters)
					{
						updater.UpdateAttributes();
					}
				}
				return new FeatureApplicable(this);
			}
			#endregion

			#region IApplicable
			IStateApplier IApplicable.StateApplier
			{
				get { return new FeatureApplicable(this); }
			}

			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get { return new IAttributesApplier[0]; }
			}

			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
			{
				((IApplicable)new FeatureApplicable(this)).OnCompletion(sender, stateApplied, attributesApplied);
			}
			#endregion

			private void UpdateOutputs(int sources, int destinations)
			{
				UpdateFeatureOutputs update = new UpdateFeatureOutputs(mAdapter.SafeDisplay.Name, (uint)mHandle);
				update.Sources = sources;
				update.Destinations = destinations;
				if (!update.Apply())
				{
					throw new ApplicationException("The " + mType + " feature does not support these outputs.");
				}
			}
		}

		/// <summary>
		/// Applies a feature's activation state; the feature itself has no attributes, those
		/// belong to the feature classes.
		/// </summary>
		private class FeatureApplicable : IApplicable, IStateApplier, IApplier
		{
			private IFeatureImpl mFeature;

			public FeatureApplicable(IFeatureImpl feature)
			{
				mFeature = feature;
			}

			private IFeature ThisIFeature
			{
				get { return mFeature; }
			}

			private SetFeatureActivatedState NewSetState()
			{
				SetFeatureActivatedState setState = new SetFeatureActivatedState(ThisIFeature.Adapter.SafeDisplay.Name, (uint)ThisIFeature.Handle);
				setState.FeatureState = ThisIFeature.Active;
				return setState;
			}

			private ICompletionTask[] Tasks(SetFeatureActivatedState setState)
			{
				return CompletionTask.FromDriverData(ThisIFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])setState.CompletionTasks.ToArray(typeof(gcDrvCompletionTask)));
			}

			#region IApplicable
			IStateApplier IApplicable.StateApplier
			{
				get { return this; }
			}

			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get { return new IAttributesApplier[0]; }
			}

			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
			{
				FeatureChanges changes = FeatureChanges.None;
				if (stateApplied)
				{
					changes |= FeatureChanges.State;
				}
				if (attributesApplied)
				{
					changes |= FeatureChanges.Attributes;
				}
				Feature.OnFeatureChange(mFeature, sender, changes);
			}
			#endregion

			#region IStateApplier
			bool IStateApplier.State
			{
				get { return ThisIFeature.Active; }
			}

			bool IApplier.IsDirty
			{
				get { return mFeature.mActiveDirty; }
			}

			bool IApplier.Test(out ICompletionTask[] tasks)
			{
				SetFeatureActivatedState setState = NewSetState();
				bool result = setState.Test();
				tasks = Tasks(setState);
				return result;
			}

			bool IApplier.Apply(out ICompletionTask[] tasks)
			{
				SetFeatureActivatedState setState = NewSetState();
				bool result = setState.Apply();
				tasks = Tasks(setState);
				return result;
			}

			void IApplier.Reset()
			{
				mFeature.mActiveDirty = false;
			}
			#endregion
		}
		#endregion
	}
}
