/*
 * Wraps the driver's DVDMax video feature for one program: the static methods forward support,
 * availability and combination queries to Feature with FeatureType.DVDMax, and wrap active or new
 * IFeature objects in IDVDMaxImpl. Each IDVDMaxImpl keeps one attributes object per source and per
 * destination output in two Hashtables; those objects stage new values in a driver set request,
 * mark themselves dirty, and save to user settings the values the driver reports as applied. Their
 * getters read a saved user setting first and fall back to a driver query. Through IApplicable the
 * wrapper hands all cached attributes objects to the feature as updaters and appliers, and
 * OnCompletion turns the applied flags into a feature change notification.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;
using dev = Matrox.PowerDesk.Devices;
using stg = Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Feature class interface.
	/// </summary>
	public sealed class DVDMax
	{
		/// <summary>
		/// Only static members and nested types are exposed, so no instance of the outer class is
		/// ever created.
		/// </summary>
		private DVDMax() {}

		/// <summary>
		/// Checks whether or not the DVDMax feature is supported on the compatible adapters of the current computer.
		/// </summary>
		/// <returns>
		/// True if supported on at least one of the adapter's of the current system, false otherwise.
		/// </returns>
		public static bool IsSupported()
		{
			// True when the feature is supported on at least one adapter of the system, as decided
			// by Feature.
			return Feature.IsSupported(FeatureType.DVDMax);
		}


		/// <summary>
		/// Checks whether or not the DVDMax feature is supported on a given adapter.
		/// </summary>
		/// <param name="adapter">THe adapter to check for support for the feature.</param>
		/// <returns>
		/// True if supported on the adapter, false otherwise.
		/// </returns>
		public static bool IsSupported(dev.IPowerDeskCompatibleAdapter adapter)
		{
			return Feature.IsSupported(FeatureType.DVDMax, adapter);
		}


		/// <summary>
		/// Checks whether or not the DVDMax feature is supported on a given adapter display setup.
		/// </summary>
		/// <param name="adapter">THe adapter to check for support for the feature.</param>
		/// <returns>
		/// True if supported on the adapter display setup, false otherwise.
		/// </returns>
		public static bool IsSupported(dev.IPowerDeskCompatibleAdapter adapter, DisplaySetup setup)
		{
			// Note the argument order Feature expects: the setup comes before the adapter.
			return Feature.IsSupported(FeatureType.DVDMax, setup, adapter);
		}


		/// <summary>
		/// Checks whether or not the DVDMax feature is available on a given adapter.
		/// </summary>
		/// <returns>
		/// True if available on at least one of the adapter's of the current system, false otherwise.
		/// </returns>
		public static bool IsAvailable() 
		{
			return Feature.IsAvailable(FeatureType.DVDMax);
		}


		/// <summary>
		/// Checks whether or not the DVDMax feature is available on the available on a given adapter.
		/// </summary>
		/// <param name="adapter">The adapter to check for availability of the feature.</param>
		/// <returns>
		/// True if available on the adapter, false otherwise.
		/// </returns>
		public static bool IsAvailable(dev.IPowerDeskCompatibleAdapter adapter) 
		{
			return Feature.IsAvailable(FeatureType.DVDMax, adapter);
		}


		/// <summary>
		/// Returns all possible source combinations for the DVDMax feature across all adapters.
		/// </summary>
		/// <returns>
		/// The source combinations across all adapters.
		/// </returns>
		public static dev.IAttachedOutput[][] GetAllSupportedSourceCombinations()
		{
			// Concatenates the per-adapter results in the order PowerDeskCompatibleAdapter.All
			// yields the adapters; each inner array is one combination, and nothing in the result
			// records which adapter it came from.
			ArrayList combs = new ArrayList();

			foreach (dev.IPowerDeskCompatibleAdapter adapter in dev.PowerDeskCompatibleAdapter.All) 
			{
				// AddRange adds each inner array as one element, so the combinations stay separate
				// rather than being flattened into single outputs.
				combs.AddRange(GetAllSupportedSourceCombinations(adapter));
			}

			// The element type passed to ToArray must be the array type IAttachedOutput[] so the
			// cast to a jagged array succeeds.
			return (dev.IAttachedOutput[][])combs.ToArray(typeof(dev.IAttachedOutput[]));
		}


		/// <summary>
		/// Returns all possible source combinations for the DVDMax feature on a given adapter.
		/// </summary>
		/// <param name="adapter">The adapter to retrieve the source combinations for.</param>
		/// <returns>
		/// The source combinations for the adapter.
		/// </returns>
		public static dev.IAttachedOutput[][] GetAllSupportedSourceCombinations(dev.IPowerDeskCompatibleAdapter adapter)
		{
			const FeatureType type = FeatureType.DVDMax;

			ArrayList supportedSourceCombinations = new ArrayList();

			// Each raw combination is a list of plain outputs; they are converted one by one into
			// attached outputs so callers can pass a result straight back as the sources argument
			// of the other methods.
			dev.IOutput[][] rawData = Feature.GetAllSupportedSourceCombinations(type, adapter);

			foreach (dev.IOutput[] outputs in rawData)
			{
				ArrayList comb = new ArrayList();

				foreach (dev.IOutput output in outputs)
				{
					comb.Add(dev.AttachedOutput.FromOutput(output));
				}

				// A combination with no outputs yields an empty array rather than being skipped,
				// and the order of outputs within each combination is kept.
				supportedSourceCombinations.Add((dev.IAttachedOutput[])comb.ToArray(typeof(dev.IAttachedOutput)));
			}

			// If Feature returns no combinations, the result is an empty outer array, never null.
			return (dev.IAttachedOutput[][])supportedSourceCombinations.ToArray(typeof(dev.IAttachedOutput[]));
		}


		/// <summary>
		/// Returns all possible destination combinations for the DVDMax feature on a given adapter.
		/// </summary>
		/// <param name="adapter">The adapter to retrieve the destination combinations for.</param>
		/// <returns>
		/// The destination combinations for the adapter.
		/// </returns>
		public static dev.IOutput[][] GetAllSupportedDestinationCombinations(dev.IPowerDeskCompatibleAdapter adapter, dev.IAttachedOutput[] sources)
		{
			// Unlike the source query, the destinations come back as plain outputs and are not
			// converted.
			return Feature.GetAllSupportedDestinationCombinations(FeatureType.DVDMax, adapter, sources);
		}


		/// <summary>
		/// Returns whether the source combination is valid for the DVDMax feature on the given adapter.
		/// </summary>
		/// <param name="adapter">The adapter to test the source combination onto.</param>
		/// <param name="sources">The source combination to test.</param>
		/// <returns>
		/// True if the combination is valid, false otherwise.
		/// </returns>
		public static bool IsSourceCombinationValid(dev.IPowerDeskCompatibleAdapter adapter, dev.IAttachedOutput[] sources)
		{
			// Rebuilds the whole list of supported combinations on every call and returns true on
			// the first candidate that ArrayAlgos.Equals reports as equal to sources; no match,
			// including an empty list, gives false.
			foreach (dev.IAttachedOutput[] candidate in GetAllSupportedSourceCombinations(adapter))
			{
				if (ArrayAlgos.Equals(candidate, sources))
					return true;
			}
			return false;
		}


		/// <summary>
		/// Returns whether the destination combination is valid for the DVDMax feature on the given adapter.
		/// </summary>
		/// <param name="adapter">The adapter to test the destination combination onto.</param>
		/// <param name="sources">The source combination of this destination combination to test.</param>
		/// <param name="destinations">The destination combination to test.</param>
		/// <returns>
		/// True if the combination is valid, false otherwise.
		/// </returns>
		public static bool IsDestinationCombinationValid(dev.IPowerDeskCompatibleAdapter adapter, dev.IAttachedOutput[] sources, dev.IOutput[] destinations)
		{
			return Feature.IsDestinationCombinationValid(FeatureType.DVDMax, adapter, sources, destinations);
		}


		/// <summary>
		/// Returns all the current active IDVDMax instances on all output adapter.
		/// </summary>
		/// <returns>The active IDVDMax instances.</returns>
		internal static IDVDMax[] GetAllActiveInstances() 
		{
			ArrayList list = new ArrayList();
			// Every call creates new wrappers, so each wrapper starts with empty attribute caches
			// and staged changes made through one wrapper are not seen through another wrapper
			// around the same feature.
			foreach (IFeature qFeature in Feature.GetAllActiveInstances(FeatureType.DVDMax)) 
			{
				// The IDVDMaxImpl constructor throws if Feature ever hands back an instance whose
				// type is not DVDMax.
				list.Add(new IDVDMaxImpl(qFeature));
			}

			return (IDVDMax[])list.ToArray(typeof(IDVDMax));
		}


		/// <summary>
		/// Returns all the current active IDVDMax instances on a specific output display adapter.
		/// </summary>
		/// <returns>The active IDVDMax instances.</returns>
		internal static IDVDMax[] GetAllActiveInstances(dev.IPowerDeskCompatibleAdapter adapter) 
		{
			ArrayList list = new ArrayList();
			foreach (IFeature qFeature in Feature.GetAllActiveInstances(FeatureType.DVDMax, adapter)) 
			{
				list.Add(new IDVDMaxImpl(qFeature));
			}

			return (IDVDMax[])list.ToArray(typeof(IDVDMax));
		}


		/// <summary>
		/// Returns an IDVDMax instance from a given pair of source and destinations.
		/// </summary>
		/// <remarks>
		/// If the corresponding IDVDMax instance already exists, it is returned. Otherwise
		/// a new object will be returned.
		/// </remarks>
		/// <param name="adapter">The adapter on which the source and destination belong to.</param>
		/// <param name="sources">The IDisplaySource to mirror.</param>
		/// <param name="destinations">The IDisplayDestination to mirror to.</param>
		/// <returns>The corresponding IDVDMax instance.</returns>
		internal static IDVDMax FromOutputs(dev.IPowerDeskCompatibleAdapter adapter, dev.IAttachedOutput[] sources, dev.IOutput[] destinations) 
		{
			// The wrapper is new on every call; whether the underlying IFeature is new or reused
			// is decided by Feature.FromOutputs.
			return new IDVDMaxImpl(adapter, sources, destinations);
		}
		
		/// <summary>
		/// Adapts an IFeature of type DVDMax to IDVDMax, and implements IApplicable so the feature
		/// and its per-output attributes objects can be tested, applied and reported together.
		/// </summary>
		private class IDVDMaxImpl : IDVDMax, IApplicable
		{
			#region Constructors

			public IDVDMaxImpl(IFeature feature) 
			{
				// Null and non-DVDMax features are rejected here, so every other member can assume
				// mFeature is a DVDMax feature.
				if (feature == null)
					throw new ArgumentNullException("feature");
				if (feature.Type != FeatureType.DVDMax)
					throw new ArgumentException("Not a DVDMax feature");

				this.mFeature = feature;
			}

			
			public IDVDMaxImpl(dev.IPowerDeskCompatibleAdapter adapter, dev.IAttachedOutput[] sources, dev.IOutput[] destinations)
			{
				// Unlike the other constructor, there is no argument check here; validation is
				// left to Feature.FromOutputs.
				this.mFeature = Feature.FromOutputs(FeatureType.DVDMax, adapter, sources, destinations);
			}

			#endregion

			
			#region IDVDMax Members

			bool IDVDMax.Active
			{
				get
				{
					// Reads and writes go straight to the underlying feature; nothing is cached in
					// the wrapper.
					return this.mFeature.Active;
				}

				set
				{
					this.mFeature.Active = value;
				}
			}


			dev.IPowerDeskCompatibleAdapter IDVDMax.Adapter
			{
				get
				{
					return this.mFeature.Adapter;
				}
			}


			dev.IAttachedOutput[] IDVDMax.Sources
			{
				get
				{
					// A new array of attached outputs is built from the feature's plain source
					// outputs on every read, so changing the returned array does not affect the
					// feature.
					ArrayList ret = new ArrayList();

					foreach (dev.IOutput output in this.mFeature.Sources)
					{
						ret.Add(dev.AttachedOutput.FromOutput(output));
					}

					return (dev.IAttachedOutput[])ret.ToArray(typeof(dev.IAttachedOutput));
				}
			}


			dev.IOutput[] IDVDMax.Destinations
			{
				get
				{
					return this.mFeature.Destinations;
				}
			}


			IDVDMaxSourceAttributes IDVDMax.GetSourceAttributes(dev.IAttachedOutput source)
			{
				if (source == null)
					throw new ArgumentNullException("source");

				// Lazily creates one attributes object per source key, as the Hashtable compares
				// keys, and keeps it; staged values and dirty flags therefore survive between
				// calls for the same source and are later collected by the IApplicable members.
				if (this.mSourceAttributes[source] == null)
					this.mSourceAttributes[source] = SourceAttributes.FromOutput(this, source);

				return (IDVDMaxSourceAttributes)(this.mSourceAttributes[source]);
			}


			IDVDMaxDestinationAttributes IDVDMax.GetDestinationAttributes(dev.IOutput destination)
			{
				if (destination == null)
					throw new ArgumentNullException("destination");

				// Same caching rule as for sources: the first request for a destination creates
				// its attributes object and later requests return that same object with its
				// pending changes.
				if (this.mDestinationAttributes[destination] == null)
					this.mDestinationAttributes[destination] = DestinationAttributes.FromOutput(this, destination);

				return (IDVDMaxDestinationAttributes)(this.mDestinationAttributes[destination]);
			}


			IDVDMaxMultipleSourcesAttributes IDVDMax.GetMultipleSourcesAttributes(dev.IAttachedOutput[] sources)
			{
				return null;
			}


			IDVDMaxMultipleDestinationsAttributes IDVDMax.GetMultipleDestinationsAttributes(dev.IOutput[] destinations)
			{
				return null;
			}


			event FeatureChangeHandler IDVDMax.DVDMaxChanged {
				add {
					// Handlers are registered with Feature against the underlying feature object
					// rather than stored in this wrapper, so a handler attached through one
					// wrapper is detached by passing the same delegate and feature.
					Feature.AttachFeatureChangeNotification(this.mFeature, value);
				}

				remove {
					Feature.DetachFeatureChangeNotification(this.mFeature, value);
				}
			}

			#endregion


			#region IApplicable Members

			IStateApplier IApplicable.StateApplier
			{
				get
				{
					// Every cached source and destination attributes object is passed to the
					// feature as an updater; outputs whose attributes were never requested have no
					// object and are not included.
					ArrayList attributesToAppliers = new ArrayList();
					attributesToAppliers.AddRange(this.mSourceAttributes.Values);
					attributesToAppliers.AddRange(this.mDestinationAttributes.Values);

					// The ToArray cast requires every Hashtable value to implement
					// IAttributesUpdater, which both nested attributes classes do.
					return this.mFeature.GetIApplicable((IAttributesUpdater[])attributesToAppliers.ToArray(typeof(IAttributesUpdater))).StateApplier;
				}
			}


			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get
				{
					ArrayList aaps = new ArrayList();
					ArrayList attributesToAppliers = new ArrayList();
					attributesToAppliers.AddRange(this.mSourceAttributes.Values);
					attributesToAppliers.AddRange(this.mDestinationAttributes.Values);

					// The feature's own appliers come first in the returned array, followed by the
					// source and then the destination attributes objects of this wrapper.
					IApplicable list = this.mFeature.GetIApplicable((IAttributesUpdater[])attributesToAppliers.ToArray(typeof(IAttributesUpdater)));

					foreach (IAttributesApplier ap in list.AttributesAppliers)
					{
						aaps.Add(ap);
					}

					// The same cached objects are added again here, this time as appliers, so
					// their Test and Apply run alongside the feature's.
					aaps.AddRange(this.mSourceAttributes.Values);
					aaps.AddRange(this.mDestinationAttributes.Values);

					return (IAttributesApplier[])aaps.ToArray(typeof(IAttributesApplier));
				}
			}


			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
			{
				// generates the feature change flags
				FeatureChanges changes = FeatureChanges.None;

				// Example: stateApplied true and attributesApplied false give changes == State, so
				// listeners only see a state change; both false still raise a notification with
				// None.
				if (stateApplied) 
					changes |= FeatureChanges.State;
				if (attributesApplied)
					changes |= FeatureChanges.Attributes;

				Feature.OnFeatureChange(this.mFeature, sender, changes);
			}

			#endregion

			/// <summary>
			/// The wrapped feature; set once by a constructor and shared with every nested
			/// attributes object through their mDVDMax reference.
			/// </summary>
			private IFeature			mFeature;
			/// <summary>
			/// Source attributes objects keyed by the attached output passed to
			/// GetSourceAttributes; filled lazily, never cleared.
			/// </summary>
			private Hashtable			mSourceAttributes		= new Hashtable();
			/// <summary>
			/// Destination attributes objects keyed by the output passed to
			/// GetDestinationAttributes; filled lazily, never cleared.
			/// </summary>
			private Hashtable			mDestinationAttributes	= new Hashtable();

			private sealed class SourceAttributes
			{
				/// <summary>
				/// Private so instances are only made through the FromOutput factory.
				/// </summary>
				private SourceAttributes()
				{
				}

				public static IDVDMaxSourceAttributes FromOutput(IDVDMaxImpl dvdMax, dev.IAttachedOutput output)
				{
					return new IDVDMaxSourceAttributesImpl(dvdMax, output);
				}

				/// <summary>
				/// Holds the source attributes of one DVDMax instance: reads come from user
				/// settings or the driver per source output, writes are staged into one set request
				/// covering the whole source combination until Apply.
				/// </summary>
				private class IDVDMaxSourceAttributesImpl : IDVDMaxSourceAttributes, IAttributesApplier, IApplier, IAttributesUpdater
				{
					public IDVDMaxSourceAttributesImpl(IDVDMaxImpl dvdMax, dev.IAttachedOutput output)
					{
						this.mDVDMax = dvdMax;
						this.mOutput = output;
						// The set request is addressed by display name, the feature handle cast to
						// uint and the combination of all feature sources, not just mOutput; Reset
						// rebuilds it the same way.
						this.mSetAttribs = new SetDVDMaxSourcesAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Sources));
					}


					#region IDVDMaxSourceAttributes Members

					DVDMaxSourceAttribute[] IDVDMaxSourceAttributes.Supported 
					{
						get 
						{
							// A new driver query is made on every read; nothing is cached, so
							// IsSupported and each property getter query the driver again.
							FindFeatureSourceSupportedAttributes supportedAttribs = new FindFeatureSourceSupportedAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Sources));
							
							ArrayList attribs = new ArrayList();
							// Each attribute is listed when all its bits are set in the returned
							// mask; the result order is always PreserveAspectRatio,
							// PreserveCropping, SyncMethod, ChangeFieldOrder. Example: a mask with
							// only the PreserveCropping and SyncMethod bits gives those two in
							// that order.
							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxSourceAttribute.PreserveAspectRatio) == (int)DVDMaxSourceAttribute.PreserveAspectRatio)
							{	
								attribs.Add(DVDMaxSourceAttribute.PreserveAspectRatio);
							}
							
							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxSourceAttribute.PreserveCropping) == (int)DVDMaxSourceAttribute.PreserveCropping)
							{
								attribs.Add(DVDMaxSourceAttribute.PreserveCropping);
							}
							
							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxSourceAttribute.SyncMethod) == (int)DVDMaxSourceAttribute.SyncMethod)
							{
								attribs.Add(DVDMaxSourceAttribute.SyncMethod);
							}

							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxSourceAttribute.ChangeFieldOrder) == (int)DVDMaxSourceAttribute.ChangeFieldOrder)
							{
								attribs.Add(DVDMaxSourceAttribute.ChangeFieldOrder);
							}

							return (DVDMaxSourceAttribute[])attribs.ToArray(typeof(DVDMaxSourceAttribute));
						}
					}


					DVDMaxSourceAttribute[] IDVDMaxSourceAttributes.Adjustable 
					{
						get 
						{
							// Same bit test as Supported, but against the adjustable mask; setters
							// consult this list, getters consult the supported one.
							FindFeatureSourcesAdjustableAttributes adjustableAttribs = new FindFeatureSourcesAdjustableAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Sources));
							
							ArrayList attribs = new ArrayList();
							if ((adjustableAttribs.AdjustableAttributes & (int)DVDMaxSourceAttribute.PreserveAspectRatio) == (int)DVDMaxSourceAttribute.PreserveAspectRatio)
							{	
								attribs.Add(DVDMaxSourceAttribute.PreserveAspectRatio);
							}
							
							if ((adjustableAttribs.AdjustableAttributes & (int)DVDMaxSourceAttribute.PreserveCropping) == (int)DVDMaxSourceAttribute.PreserveCropping)
							{
								attribs.Add(DVDMaxSourceAttribute.PreserveCropping);
							}
							
							if ((adjustableAttribs.AdjustableAttributes & (int)DVDMaxSourceAttribute.SyncMethod) == (int)DVDMaxSourceAttribute.SyncMethod)
							{
								attribs.Add(DVDMaxSourceAttribute.SyncMethod);
							}

							if ((adjustableAttribs.AdjustableAttributes & (int)DVDMaxSourceAttribute.ChangeFieldOrder) == (int)DVDMaxSourceAttribute.ChangeFieldOrder)
							{
								attribs.Add(DVDMaxSourceAttribute.ChangeFieldOrder);
							}

							return (DVDMaxSourceAttribute[])attribs.ToArray(typeof(DVDMaxSourceAttribute));
						}
					}

					bool IDVDMaxSourceAttributes.IsSupported(DVDMaxSourceAttribute attrib)
					{
						// Linear search over a freshly queried list; the interface-typed self
						// reference is needed because the members are implemented explicitly.
						foreach (DVDMaxSourceAttribute sa in this.ThisIDVDMaxSourceAttributes.Supported)
						{
							if (sa == attrib)
								return true;
						}

						return false;
					}

					bool IDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute attrib)
					{
						foreach (DVDMaxSourceAttribute sa in this.ThisIDVDMaxSourceAttributes.Adjustable)
						{
							if (sa == attrib)
								return true;
						}

						return false;
					}

					DVDMaxPreserveAspectRatioMethod IDVDMaxSourceAttributes.PreserveAspectRatio
					{
						get
						{
							// Reading an unsupported attribute throws rather than returning a
							// default.
							if (!this.ThisIDVDMaxSourceAttributes.IsSupported(DVDMaxSourceAttribute.PreserveAspectRatio))
								throw new InvalidOperationException("PreserveAspectRatio not supported");

							ISettingsEditor editor = UserSettings.SettingsEditor;

							// Test the local configuration (that is not applied)
							object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);
							// The setting is stored per feature instance; this class writes it
							// only in Apply, so a value found here was accepted by the driver
							// earlier, and the unboxing cast works because Apply stores the enum
							// value itself.
							object localSetting = editor.GetSettingEx("Feature.DVDMax.PreserveAspectRatio", instanceSettings);
							if (localSetting != null)
								return (DVDMaxPreserveAspectRatioMethod)localSetting;

							// With no saved setting, the value is read from the driver for this
							// single source output, addressed by its index.
							GetDVDMaxSourceAttributes attribs = new GetDVDMaxSourceAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, this.mOutput.Index);
							return (DVDMaxPreserveAspectRatioMethod)attribs.PreserveAspectRatio;
						}

						set
						{
							// Nothing is sent to the driver here: the value is staged in
							// mSetAttribs, remembered for saving after Apply, and the dirty flag
							// makes IsDirty true.
							if (!this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.PreserveAspectRatio))
								throw new InvalidOperationException("PreserveAspectRatio not adjustable");

							this.mSetAttribs.PreserveAspectRatio = (int)value;
							this.mNewPreserveAspectRatio = value;
							this.mPreserveAspectDirty = true;
						}
					}

					bool IDVDMaxSourceAttributes.PreserveCropping
					{
						get
						{
							if (!this.ThisIDVDMaxSourceAttributes.IsSupported(DVDMaxSourceAttribute.PreserveCropping))
								throw new InvalidOperationException("PreserveCropping not supported");

							ISettingsEditor editor = UserSettings.SettingsEditor;

							// Test the local configuration (that is not applied)
							object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);
							object localSetting = editor.GetSettingEx("Feature.DVDMax.PreserveCropping", instanceSettings);
							if (localSetting != null)
								return (bool)localSetting;

							GetDVDMaxSourceAttributes attribs = new GetDVDMaxSourceAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, this.mOutput.Index);
							// Unlike the enum attributes, the driver value is already bool and is
							// returned without conversion.
							return attribs.PreserveCropping;
						}

						set
						{
							if (!this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.PreserveCropping))
								throw new InvalidOperationException("PreserveCropping not adjustable");

							this.mSetAttribs.PreserveCropping = value;
							this.mNewPreserveCropping = value;
							this.mPreserveCroppingDirty = true;
						}
					}
					

					DVDMaxSyncMethod IDVDMaxSourceAttributes.SyncMethod
					{
						get
						{
							if (!this.ThisIDVDMaxSourceAttributes.IsSupported(DVDMaxSourceAttribute.SyncMethod))
								throw new InvalidOperationException("SyncMethod not supported");

							ISettingsEditor editor = UserSettings.SettingsEditor;

							// Test the local configuration (that is not applied)
							object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);
							object localSetting = editor.GetSettingEx("Feature.DVDMax.SyncMethod", instanceSettings);
							if (localSetting != null)
								return (DVDMaxSyncMethod)localSetting;

							GetDVDMaxSourceAttributes attribs = new GetDVDMaxSourceAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, this.mOutput.Index);
							return (DVDMaxSyncMethod)attribs.SyncMethod;
						}

						set
						{
							if (!this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.SyncMethod))
								throw new InvalidOperationException("SyncMethod not adjustable");

							// Staged as an int in the request; mNewSyncMethod keeps the enum form
							// so Apply can save it with its own type.
							this.mSetAttribs.SyncMethod = (int)value;
							this.mNewSyncMethod = value;
							this.mSyncMethodDirty = true;
						}
					}


					bool IDVDMaxSourceAttributes.ChangeFieldOrder
					{
						get
						{
							if (!this.ThisIDVDMaxSourceAttributes.IsSupported(DVDMaxSourceAttribute.ChangeFieldOrder))
								throw new InvalidOperationException("ChangeFieldOrder not supported");

							ISettingsEditor editor = UserSettings.SettingsEditor;

							// Test the local configuration (that is not applied)
							object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);
							object localSetting = editor.GetSettingEx("Feature.DVDMax.ChangeFieldOrder", instanceSettings);
							if (localSetting != null)
								return (bool)localSetting;

							GetDVDMaxSourceAttributes attribs = new GetDVDMaxSourceAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, this.mOutput.Index);
							return (bool)attribs.ChangeFieldOrder;
						}

						set
						{
							if (!this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.ChangeFieldOrder))
								throw new InvalidOperationException("ChangeFieldOrder not adjustable");

							this.mSetAttribs.ChangeFieldOrder = value;
							this.mNewChangeFieldOrder = value;
							this.mChangeFieldOrderDirty = true;
						}
					}
				

					#endregion


					#region IDVDMaxSourceAttributesApplier Members

					/// <summary>
					/// True as soon as any one of the four source attributes has been set since the
					/// last Apply or Reset.
					/// </summary>
					bool IApplier.IsDirty
					{
						get
						{
							return this.mPreserveAspectDirty || this.mPreserveCroppingDirty || this.mSyncMethodDirty || mChangeFieldOrderDirty;
						}
					}


					bool IApplier.Test(out ICompletionTask[] tasks) 
					{
						bool ret = false;
						// Asks the driver whether the staged request would succeed; dirty flags
						// and saved settings are left untouched, so Apply can still follow.
						ret = this.mSetAttribs.Test();
						// Completion tasks reported by the driver for the request are wrapped for
						// the adapter's display and handed back to the caller whatever the result.
						tasks = CompletionTask.FromDriverData((dev.IDisplay)this.mDVDMax.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])this.mSetAttribs.CompletionTasks);

						return ret;
					}


					bool IApplier.Apply(out ICompletionTask[] tasks) 
					{
						bool ret = false;
						// Dirty flags below are cleared whether or not the driver accepted the
						// request, so a failed Apply still leaves IsDirty false.
						ret = this.mSetAttribs.Apply();
						tasks = CompletionTask.FromDriverData((dev.IDisplay)this.mDVDMax.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])this.mSetAttribs.CompletionTasks);

						this.mPreserveAspectDirty = false;
						this.mPreserveCroppingDirty = false;
						this.mSyncMethodDirty = false;
						this.mChangeFieldOrderDirty = false;

						// Update user settings
						ISettingsEditor editor = UserSettings.SettingsEditor;
						object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);

						// use features that were applied. this could have changed by sending the set of data down
						if ((this.mSetAttribs.AppliedAttributes & (int)DVDMaxSourceAttribute.PreserveAspectRatio) == (int)DVDMaxSourceAttribute.PreserveAspectRatio)
						{
							editor.SetSettingEx("Feature.DVDMax.PreserveAspectRatio", instanceSettings, this.mNewPreserveAspectRatio);
						}

						if ((this.mSetAttribs.AppliedAttributes & (int)DVDMaxSourceAttribute.PreserveCropping) == (int)DVDMaxSourceAttribute.PreserveCropping)
						{
							editor.SetSettingEx("Feature.DVDMax.PreserveCropping", instanceSettings, this.mNewPreserveCropping);
						}

						if ((this.mSetAttribs.AppliedAttributes & (int)DVDMaxSourceAttribute.SyncMethod) == (int)DVDMaxSourceAttribute.SyncMethod)
						{
							editor.SetSettingEx("Feature.DVDMax.SyncMethod", instanceSettings, this.mNewSyncMethod);
						}

						if ((this.mSetAttribs.AppliedAttributes & (int)DVDMaxSourceAttribute.ChangeFieldOrder) == (int)DVDMaxSourceAttribute.ChangeFieldOrder)
						{
							editor.SetSettingEx("Feature.DVDMax.ChangeFieldOrder", instanceSettings, this.mNewChangeFieldOrder);
						}

						return ret;
					}


					void IApplier.Reset() 
					{
						// Drops staged values by replacing the request object; the mNew fields
						// keep their last values but are only saved after a later setter call and
						// Apply.
						this.mPreserveAspectDirty = false;
						this.mPreserveCroppingDirty = false;
						this.mSyncMethodDirty = false;
						this.mChangeFieldOrderDirty = false;
						this.mSetAttribs = new SetDVDMaxSourcesAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Sources));
					}

					
					void IAttributesUpdater.UpdateAttributes()
					{
						// For each adjustable attribute the caller has not set, the current value
						// (saved setting or driver) is written back through the setter; this puts
						// it into mSetAttribs and marks it dirty, so the next request carries
						// every adjustable value, not just the ones changed.
						if (this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.PreserveAspectRatio) && !this.mPreserveAspectDirty)
							this.ThisIDVDMaxSourceAttributes.PreserveAspectRatio = this.ThisIDVDMaxSourceAttributes.PreserveAspectRatio;

						if (this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.PreserveCropping) && !this.mPreserveCroppingDirty)
							this.ThisIDVDMaxSourceAttributes.PreserveCropping = this.ThisIDVDMaxSourceAttributes.PreserveCropping;

						if (this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.SyncMethod) && !this.mSyncMethodDirty)
							this.ThisIDVDMaxSourceAttributes.SyncMethod = this.ThisIDVDMaxSourceAttributes.SyncMethod;

						if (this.ThisIDVDMaxSourceAttributes.IsAdjustable(DVDMaxSourceAttribute.ChangeFieldOrder) && !this.mChangeFieldOrderDirty)
							this.ThisIDVDMaxSourceAttributes.ChangeFieldOrder = this.ThisIDVDMaxSourceAttributes.ChangeFieldOrder;
					}

					#endregion


					/// <summary>
					/// Lets the class call its own explicitly implemented interface members, which
					/// are not reachable through plain this.
					/// </summary>
					private IDVDMaxSourceAttributes ThisIDVDMaxSourceAttributes
					{
						get
						{
							return this;
						}
					}

					/// <summary>
					/// Owning wrapper; used for the feature handle, adapter, source list and
					/// settings key.
					/// </summary>
					private IDVDMaxImpl					mDVDMax;
					/// <summary>
					/// Output whose index addresses the per-output driver reads in the getters.
					/// </summary>
					private dev.IAttachedOutput			mOutput;
					/// <summary>
					/// Pending driver request holding staged values; replaced by Reset.
					/// </summary>
					private SetDVDMaxSourcesAttributes	mSetAttribs;
					/// <summary>
					/// Dirty flags, one per attribute; set by the setters and cleared by Apply and
					/// Reset.
					/// </summary>
					private bool						mPreserveAspectDirty		= false;
					private bool						mPreserveCroppingDirty		= false;
					private bool						mChangeFieldOrderDirty		= false;
					private bool						mSyncMethodDirty			= false;
					/// <summary>
					/// Last values given to the setters; saved to user settings in Apply for the
					/// applied bits. Initial values are used only if an applied bit was never
					/// staged here.
					/// </summary>
					private DVDMaxPreserveAspectRatioMethod	mNewPreserveAspectRatio	= DVDMaxPreserveAspectRatioMethod.DontPreserve;
					private bool						mNewPreserveCropping		= true;
					private bool						mNewChangeFieldOrder		= true;
					private DVDMaxSyncMethod			mNewSyncMethod				= DVDMaxSyncMethod.OnLockUnlock;
				}
			}

			private sealed class DestinationAttributes
			{
				private DestinationAttributes()
				{
				}

				public static IDVDMaxDestinationAttributes FromOutput(IDVDMaxImpl dvdMax, dev.IOutput output)
				{
					return new IDVDMaxDestinationAttributesImpl(dvdMax, output);
				}

				/// <summary>
				/// Holds the destination attributes of one DVDMax instance; works like the source
				/// class, but its request covers the feature's destination combination and it also
				/// reports video running and stacking order.
				/// </summary>
				private class IDVDMaxDestinationAttributesImpl : IDVDMaxDestinationAttributes, IAttributesApplier, IApplier, IAttributesUpdater
				{
					public IDVDMaxDestinationAttributesImpl(IDVDMaxImpl dvdMax, dev.IOutput output)
					{
						this.mDVDMax = dvdMax;
						this.mOutput = output;
						this.mSetAttribs = new SetDVDMaxDestinationsAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Destinations));
					}


					#region IDVDMaxDestinationAttributes Members

					DVDMaxDestinationAttribute[] IDVDMaxDestinationAttributes.Supported 
					{
						get 
						{
							// A new driver query on each read, for the whole destination
							// combination; the result order is always AspectRatio, VideoRunning,
							// ToggleStream.
							FindFeatureDestinationSupportedAttributes supportedAttribs = new FindFeatureDestinationSupportedAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Destinations));
							
							ArrayList attribs = new ArrayList();
							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxDestinationAttribute.AspectRatio) == (int)DVDMaxDestinationAttribute.AspectRatio)
							{	
								attribs.Add(DVDMaxDestinationAttribute.AspectRatio);
							}
							
							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxDestinationAttribute.VideoRunning) == (int)DVDMaxDestinationAttribute.VideoRunning)
							{
								attribs.Add(DVDMaxDestinationAttribute.VideoRunning);
							}
							
							if ((supportedAttribs.SupportedAttributes & (int)DVDMaxDestinationAttribute.ToggleStream) == (int)DVDMaxDestinationAttribute.ToggleStream)
							{
								attribs.Add(DVDMaxDestinationAttribute.ToggleStream);
							}

							return (DVDMaxDestinationAttribute[])attribs.ToArray(typeof(DVDMaxDestinationAttribute));
						}
					}


					DVDMaxDestinationAttribute[] IDVDMaxDestinationAttributes.Adjustable 
					{
						get 
						{
							// Only AspectRatio and ToggleStream are tested here, so VideoRunning
							// is never reported as adjustable and has no setter.
							FindFeatureDestinationsAdjustableAttributes adjustableAttribs = new FindFeatureDestinationsAdjustableAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Destinations));
							
							ArrayList attribs = new ArrayList();
							if ((adjustableAttribs.AdjustableAttributes & (int)DVDMaxDestinationAttribute.AspectRatio) == (int)DVDMaxDestinationAttribute.AspectRatio)
							{	
								attribs.Add(DVDMaxDestinationAttribute.AspectRatio);
							}
							
							if ((adjustableAttribs.AdjustableAttributes & (int)DVDMaxDestinationAttribute.ToggleStream) == (int)DVDMaxDestinationAttribute.ToggleStream)
							{
								attribs.Add(DVDMaxDestinationAttribute.ToggleStream);
							}

							return (DVDMaxDestinationAttribute[])attribs.ToArray(typeof(DVDMaxDestinationAttribute));
						}
					}


					bool IDVDMaxDestinationAttributes.IsSupported(DVDMaxDestinationAttribute attrib)
					{
						foreach (DVDMaxDestinationAttribute da in this.ThisIDVDMaxDestinationAttributes.Supported)
						{
							if (da == attrib)
								return true;
						}

						return false;
					}

					
					bool IDVDMaxDestinationAttributes.IsAdjustable(DVDMaxDestinationAttribute attrib)
					{
						foreach (DVDMaxDestinationAttribute da in this.ThisIDVDMaxDestinationAttributes.Adjustable)
						{
							if (da == attrib)
								return true;
						}

						return false;
					}


					DVDMaxAspectRatio IDVDMaxDestinationAttributes.AspectRatio
					{
						get
						{
							if (!this.ThisIDVDMaxDestinationAttributes.IsSupported(DVDMaxDestinationAttribute.AspectRatio))
								throw new InvalidOperationException("AspectRatio not supported");

							ISettingsEditor editor = UserSettings.SettingsEditor;

							// Test the local configuration (that is not applied)
							object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);
							// Saved settings take precedence over the driver, as for the source
							// attributes; the key is shared across destinations of the same
							// feature instance.
							object localSetting = editor.GetSettingEx("Feature.DVDMax.AspectRatio", instanceSettings);
							if (localSetting != null)
								return (DVDMaxAspectRatio)localSetting;

							GetDVDMaxDestinationAttributes attribs = new GetDVDMaxDestinationAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, this.mOutput.Index);
							return (DVDMaxAspectRatio)attribs.AspectRatio;
						}

						set
						{
							if (!this.ThisIDVDMaxDestinationAttributes.IsAdjustable(DVDMaxDestinationAttribute.AspectRatio))
								throw new InvalidOperationException("AspectRatio not adjustable");

							this.mSetAttribs.AspectRatio = (int)value;
							this.mNewAspectRatio = value;
							this.mAspectRatioDirty = true;
						}
					} 


					bool IDVDMaxDestinationAttributes.VideoRunning
					{
						get
						{
							if (!this.ThisIDVDMaxDestinationAttributes.IsSupported(DVDMaxDestinationAttribute.VideoRunning))
								throw new InvalidOperationException("VideoRunning not supported");

							GetDVDMaxDestinationAttributes attribs = new GetDVDMaxDestinationAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, this.mOutput.Index);
							// Read straight from the driver each time with no settings lookup; any
							// nonzero value means true.
							return attribs.VideoRunning != 0 ? true : false;
						}
					}

					bool IDVDMaxDestinationAttributes.OnTop
					{
						get
						{
							// Queries the order of features stacked on this destination output.
							GetFeatureDestinationStack featureStack = new GetFeatureDestinationStack(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, this.mOutput.Index);

							ArrayList stack = featureStack.Features;

							uint featureH = (uint)this.mDVDMax.mFeature.Handle;
							// True only when this feature's handle is first in the stack;
							// ArrayList.IndexOf compares with Equals, so a match needs the stack
							// entries to be boxed uint values like featureH.
							return stack.IndexOf(featureH) == 0;
						}

						set
						{
							// Only bringing the feature to the top is supported; there is no
							// request to move it down.
							if (!value)
								throw new InvalidOperationException("Can't set the OnTop property to false");

							// Acts immediately instead of being staged: the result is read right
							// after construction, and no dirty flag or Apply is involved.
							BringFeatureToTop bringTop = new BringFeatureToTop(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Destinations));
							
							// Any difference between the destinations reported as brought to top
							// and the feature's full destination combination is reported as a
							// failure.
							if (bringTop.DestinationsBroughtToTop != Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Destinations))
								throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
						}
					}


					bool IDVDMaxDestinationAttributes.ToggleStream
					{
						// Write-only: the value is staged like AspectRatio but, unlike it, is not
						// saved to user settings by Apply.
						set
						{
							if (!this.ThisIDVDMaxDestinationAttributes.IsAdjustable(DVDMaxDestinationAttribute.ToggleStream))
								throw new InvalidOperationException("ToggleStream not adjustable");

							this.mSetAttribs.ToggleStream = value;
							this.mNewToggleStream = value;
							this.mToggleStreamDirty = true;
						}
					} 

					#endregion


					#region IDVDMaxDestinationAttributesApplier Members

					bool IApplier.IsDirty
					{
						get
						{
							// Only staged AspectRatio and ToggleStream count as pending changes;
							// OnTop and VideoRunning never make the object dirty.
							return this.mAspectRatioDirty || this.mToggleStreamDirty;
						}
					}

					
					bool IApplier.Test(out ICompletionTask[] tasks) 
					{
						bool ret = false;
						// Same contract as the source Test: asks the driver about the staged
						// request and reports its completion tasks without changing state.
						ret = this.mSetAttribs.Test();
						tasks = CompletionTask.FromDriverData((dev.IDisplay)this.mDVDMax.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])this.mSetAttribs.CompletionTasks);

						return ret;
					}


					bool IApplier.Apply(out ICompletionTask[] tasks) 
					{
						bool ret = false;
						ret = this.mSetAttribs.Apply();
						tasks = CompletionTask.FromDriverData((dev.IDisplay)this.mDVDMax.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])this.mSetAttribs.CompletionTasks);

						// Cleared whatever the driver result, as in the source Apply.
						this.mAspectRatioDirty = false;
						this.mToggleStreamDirty = false;

						// Update user settings
						ISettingsEditor editor = UserSettings.SettingsEditor;
						object instanceSettings = new Feature.FeatureInstance(this.mDVDMax.mFeature);

						// use features that were applied. this could have changed by sending the set of data down
						if ((this.mSetAttribs.AppliedAttributes & (int)DVDMaxDestinationAttribute.AspectRatio) == (int)DVDMaxDestinationAttribute.AspectRatio)
						{
							editor.SetSettingEx("Feature.DVDMax.AspectRatio", instanceSettings, this.mNewAspectRatio);
						}

						return ret;
					}


					void IApplier.Reset() 
					{
						this.mAspectRatioDirty = false;
						this.mToggleStreamDirty = false;
						// Discards staged values by building a fresh request for the destination
						// combination.
						this.mSetAttribs = new SetDVDMaxDestinationsAttributes(this.mDVDMax.mFeature.Adapter.SafeDisplay.Name, (uint)this.mDVDMax.mFeature.Handle, Feature.OutputCombination.FromOutputs(this.mDVDMax.mFeature.Destinations));
					}

					
					void IAttributesUpdater.UpdateAttributes()
					{
						// Both refreshes run only when AspectRatio is adjustable; an unchanged
						// AspectRatio is written back with its current value, and an unset
						// ToggleStream is staged as false.
						if (this.ThisIDVDMaxDestinationAttributes.IsAdjustable(DVDMaxDestinationAttribute.AspectRatio))
						{
							if (!this.mAspectRatioDirty)
								this.ThisIDVDMaxDestinationAttributes.AspectRatio = this.ThisIDVDMaxDestinationAttributes.AspectRatio;

							if (!this.mToggleStreamDirty)
								this.ThisIDVDMaxDestinationAttributes.ToggleStream = false;
						}
					}

					#endregion


					/// <summary>
					/// Interface-typed self reference so explicitly implemented members can be
					/// called from inside the class.
					/// </summary>
					private IDVDMaxDestinationAttributes ThisIDVDMaxDestinationAttributes
					{
						get
						{
							return this;
						}
					}

					/// <summary>
					/// Owning wrapper; supplies the feature handle, adapter and destination list
					/// for every driver request.
					/// </summary>
					private IDVDMaxImpl				mDVDMax;
					/// <summary>
					/// Destination output whose index addresses the per-output reads and the
					/// feature stack query.
					/// </summary>
					private dev.IOutput				mOutput;
					/// <summary>
					/// Pending driver request for the destination combination; replaced by Reset.
					/// </summary>
					private SetDVDMaxDestinationsAttributes mSetAttribs;
					/// <summary>
					/// Set by the matching setters and cleared by Apply and Reset; together they
					/// form IsDirty.
					/// </summary>
					private bool					mAspectRatioDirty			= false;
					private bool					mToggleStreamDirty			= false;
					/// <summary>
					/// Last AspectRatio given to the setter, saved after Apply when applied; the
					/// initial value only matters if the bit is applied without a setter call.
					/// </summary>
					private DVDMaxAspectRatio		mNewAspectRatio				= DVDMaxAspectRatio.Aspect4x3;
					/// <summary>
					/// Last ToggleStream given to the setter; kept alongside the staged request but
					/// not written to user settings.
					/// </summary>
					private bool					mNewToggleStream			= true;
				}
			}
		}
	}
}
