/*
 * Exposes the clone display feature as a static facade over the generic Feature layer, always
 * passing FeatureType.Clone and turning the raw IOutput sources it returns into IAttachedOutput
 * wrappers. Active clones and clones built from chosen outputs are wrapped in the nested
 * ICloneImpl, which forwards state, adapter and destinations to its IFeature and caches one
 * attribute object per destination. Those attribute objects stage Method and AllowPrescale changes
 * in a driver escape object and track which ones are dirty. The IApplicable members hand them to
 * the feature as updaters and appliers. After Apply, applied values are saved to user settings
 * keyed by output index, and the getters read those settings before asking the driver.
 */
using System;
using System.Collections;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Static-only holder; the private constructor keeps it from being instantiated.
	/// </summary>
	public sealed class Clone
	{
		private Clone()
		{
		}

		#region Static Methods.

		/// <summary>
		/// Asks the Feature layer whether clone is supported at all; the overload below narrows the
		/// question to one adapter.
		/// </summary>
		public static bool IsSupported()
		{
			return Feature.IsSupported(FeatureType.Clone);
		}

		public static bool IsSupported(IPowerDeskCompatibleAdapter adapter)
		{
			return Feature.IsSupported(FeatureType.Clone, adapter);
		}

		/// <summary>
		/// Delegates to Feature.IsAvailable for FeatureType.Clone; how availability differs from
		/// support is decided there.
		/// </summary>
		public static bool IsAvailable()
		{
			return Feature.IsAvailable(FeatureType.Clone);
		}

		public static bool IsAvailable(IPowerDeskCompatibleAdapter adapter)
		{
			return Feature.IsAvailable(FeatureType.Clone, adapter);
		}

		/// <summary>
		/// Concatenates the per-adapter source combinations of every compatible adapter in adapter
		/// order; with no adapters the result is an empty array.
		/// </summary>
		public static IAttachedOutput[][] GetAllSupportedSourceCombinations()
		{
			//
			// Loop through every adapters...
			//
			ArrayList sourceCombinations = new ArrayList();
			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				sourceCombinations.AddRange(GetAllSupportedSourceCombinations(adapter));
			}

			// ToArray with element type IAttachedOutput[] yields a jagged array whose entries are
			// the arrays built by the per-adapter overload.
			return (IAttachedOutput[][])sourceCombinations.ToArray(typeof(IAttachedOutput[]));
		}

		/// <summary>
		/// Converts each IOutput combination from Feature into an IAttachedOutput array through
		/// AttachedOutput.FromOutput, keeping the order of combinations and of outputs inside each.
		/// Example: driver combinations {A} and {A,B} become two arrays of lengths 1 and 2.
		/// </summary>
		public static IAttachedOutput[][] GetAllSupportedSourceCombinations(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList combinations = new ArrayList();

			foreach (IOutput[] combination in Feature.GetAllSupportedSourceCombinations(FeatureType.Clone, adapter))
			{
				ArrayList attachedOutputsCombination = new ArrayList();
				foreach (IOutput output in combination)
				{
					attachedOutputsCombination.Add(AttachedOutput.FromOutput(output));
				}
				combinations.Add((IAttachedOutput[])attachedOutputsCombination.ToArray(typeof(IAttachedOutput)));
			}
			return (IAttachedOutput[][])combinations.ToArray(typeof(IAttachedOutput[]));
		}

		/// <summary>
		/// Destinations are passed through as IOutput, without the AttachedOutput conversion
		/// applied to sources.
		/// </summary>
		public static IOutput[][] GetAllSupportedDestinationCombinations(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
		{
			return Feature.GetAllSupportedDestinationCombinations(FeatureType.Clone, adapter, sources);
		}

		/// <summary>
		/// Rebuilds the adapter's source combinations on each call and returns true at the first
		/// one ArrayAlgos.Equals reports equal to sources; returns false when none matches,
		/// including when the adapter reports no combinations.
		/// </summary>
		public static bool IsSourceCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
		{
			foreach (IAttachedOutput[] combination in GetAllSupportedSourceCombinations(adapter))
			{
				if (ArrayAlgos.Equals(combination, sources))
				{
					return true;
				}
			}

			return false;
		}
	
		public static bool IsDestinationCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
		{
			return Feature.IsDestinationCombinationValid(FeatureType.Clone, adapter, sources, destinations);
		}
		
		/// <summary>
		/// Wraps every active clone IFeature in a new ICloneImpl on each call, so destination
		/// attribute caches are not shared between the results of two calls.
		/// </summary>
		internal static IClone[] GetAllActiveInstances()
		{
			ArrayList clones = new ArrayList();
			foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.Clone))
			{
				clones.Add(new ICloneImpl(feature));
			}

			return (IClone[])clones.ToArray(typeof(IClone));
		}

		internal static IClone[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList clones = new ArrayList();
			foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.Clone, adapter))
			{
				clones.Add(new ICloneImpl(feature));
			}

			return (IClone[])clones.ToArray(typeof(IClone));
		}
		
		/// <summary>
		/// The IFeature comes from Feature.FromOutputs for these outputs rather than from an active
		/// instance.
		/// </summary>
		internal static IClone FromOutputs(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
		{
			return new ICloneImpl(adapter, sources, destinations);
		}

		#endregion

		#region Private class

		/// <summary>
		/// Adapts an IFeature to IClone and IApplicable; mFeature is set once in either constructor
		/// and every member reads through it.
		/// </summary>
		private class ICloneImpl : IClone, IApplicable
		{
			public ICloneImpl(IFeature feature)
			{
				if (feature == null)
				{
					throw new ArgumentNullException("feature");
				}
				// Rejects features of other types so the wrapper never presents a non-clone
				// feature as a clone.
				if (feature.Type != FeatureType.Clone)
				{
					throw new ArgumentException("Not a clone feature");
				}

				mFeature = feature;
			}

			public ICloneImpl(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
			{
				// The feature built by Feature.FromOutputs is stored as returned.
				mFeature = PowerDesk.Features.Feature.FromOutputs(FeatureType.Clone, adapter, sources, destinations);
			}
			#region IClone Members
		
			bool IClone.Active
			{
				get
				{
					return mFeature.Active;
				}
				set
				{
					mFeature.Active = value;
				}
			}
			
			IPowerDeskCompatibleAdapter IClone.Adapter
			{
				get
				{
					return mFeature.Adapter;
				}
			}
			
			/// <summary>
			/// Builds a new array on every read by converting each of the feature's source outputs,
			/// so callers always get a fresh array.
			/// </summary>
			IAttachedOutput[] IClone.Sources
			{
				get
				{
					ArrayList sources = new System.Collections.ArrayList();
					foreach (IOutput output in mFeature.Sources)
					{
						sources.Add(AttachedOutput.FromOutput(output));
					}
					return (IAttachedOutput[])sources.ToArray(typeof(IAttachedOutput));
				}
			}
			
			IOutput[] IClone.Destinations
			{
				get
				{
					return mFeature.Destinations;
				}
			}
			
			/// <summary>
			/// Lazily creates one attribute object per destination and caches it, so repeated calls
			/// for the same output return the same object with its staged changes; a null
			/// destination throws before the hashtable is touched.
			/// </summary>
			ICloneDestinationAttributes IClone.GetDestinationAttributes(IOutput destination)
			{
				if (destination == null)
				{
					throw new ArgumentNullException("destination");
				}
				// Hashtable returns null for a missing key, which means no attribute object exists
				// yet for this destination.
				if (mDestinationAttributes[destination] == null)
				{
					mDestinationAttributes[destination] = ICloneImpl.DestinationAttributes.FromOutput(this, destination);
				}
				return (ICloneDestinationAttributes)mDestinationAttributes[destination];
			}
			
			ICloneMultipleDestinationsAttributes IClone.GetMultipleDestinationsAttributes(IOutput[] destinations)
			{
				return null;
			}

			/// <summary>
			/// Handlers are registered with the Feature layer against mFeature rather than stored
			/// in this wrapper.
			/// </summary>
			event FeatureChangeHandler IClone.CloneChanged
			{
				add
				{
					Feature.AttachFeatureChangeNotification(mFeature, value);
				}
				remove
				{
					Feature.DetachFeatureChangeNotification(mFeature, value);
				}
			}
			#endregion
			
			#region IApplicable Members
			/// <summary>
			/// Passes every cached destination attribute object as an IAttributesUpdater to the
			/// feature's GetIApplicable and returns that applier's StateApplier; only destinations
			/// already requested through GetDestinationAttributes take part.
			/// </summary>
			IStateApplier IApplicable.StateApplier
			{
				get
				{
					//
					// Create ArrayList based on DestinationAttributesHashtable.
					//
					ArrayList attributesUpdaters = new ArrayList();
					// Hashtable values come out in hashtable order, not in the order the
					// destinations were requested.
					attributesUpdaters.AddRange(mDestinationAttributes.Values);
				
					//
					// Request state applier for the feature.
					//
					return ((IApplicable)mFeature.GetIApplicable((IAttributesUpdater[])attributesUpdaters.ToArray(typeof(IAttributesUpdater)))).StateApplier;
				}
			}

			/// <summary>
			/// Returns the feature's own attribute appliers first, then every cached destination
			/// attribute object, which is itself an IAttributesApplier; with no cached destinations
			/// only the feature's appliers are returned.
			/// </summary>
			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get
				{
					ArrayList appliers = new ArrayList();

					//
					// Create ArrayList based on DestinationAttributesHashtable.
					//
					ArrayList attributesUpdaters = new ArrayList();
					attributesUpdaters.AddRange(mDestinationAttributes.Values);
				
					//
					// Request attribute appliers for the feature.
					//
					IApplicable feature = (IApplicable)mFeature.GetIApplicable((IAttributesUpdater[])attributesUpdaters.ToArray(typeof(IAttributesUpdater)));
					foreach (IAttributesApplier applier in feature.AttributesAppliers)
					{
						appliers.Add(applier);
					}
					
					//
					// Return all appliers.
					//
					appliers.AddRange(mDestinationAttributes.Values);
					return (IAttributesApplier[])appliers.ToArray(typeof(IAttributesApplier));
				}
			}
			
			/// <summary>
			/// Folds the two flags into a FeatureChanges mask and reports it for mFeature with the
			/// original sender. Example: stateApplied true and attributesApplied false gives State
			/// alone; both false still reports None.
			/// </summary>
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

			#region private members
			/// <summary>
			/// The wrapped clone feature; every property, attribute query and driver call here and
			/// in the nested attribute classes takes its adapter and handle from it.
			/// </summary>
			IFeature mFeature;
			/// <summary>
			/// Maps each destination IOutput to its attribute object; filled by
			/// GetDestinationAttributes and read by the IApplicable members.
			/// </summary>
			Hashtable mDestinationAttributes = new Hashtable();
			#endregion

			#region private class
			/// <summary>
			/// Static factory with a private constructor; FromOutput is the only way to build the
			/// per-destination attribute object.
			/// </summary>
			private sealed class DestinationAttributes
			{
				private DestinationAttributes()
				{
				}

				public static ICloneDestinationAttributes FromOutput(ICloneImpl clone, IOutput output)
				{
					return new ICloneDestinationAttributesImpl(clone, output);
				}

				#region private class
				/// <summary>
				/// One object per destination output serves as the public attribute view, the
				/// applier driven by the apply machinery and the updater that seeds unchanged
				/// values.
				/// </summary>
				private class ICloneDestinationAttributesImpl : ICloneDestinationAttributes, IAttributesApplier, IApplier, IAttributesUpdater
				{
					/// <summary>
					/// Builds the driver escape object at once for an output combination holding
					/// only this destination, keyed by display name and feature handle cast to
					/// uint; setters stage values in it until Apply or Reset.
					/// </summary>
					public ICloneDestinationAttributesImpl(ICloneImpl clone, IOutput output)
					{
						//
						// Keep track of containing ICloneImpl.
						//
						mClone = clone;

						//
						// Keep track of managed IAttachedOutput.
						//
						mOutput = output;

						//
						// Create internal SetCloneDestinationsAttributes driver object.
						//
						mSetAttribs = new Escapes.SetCloneDestinationsAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(new IOutput[] {mOutput}));
					}
					#region ICloneDestinationAttributes
					/// <summary>
					/// Queries the driver on each read for all of the clone's destinations, mapping
					/// bit value 2 to AllowPrescale and bit value 1 to Method. Example: a value of
					/// 3 yields both, AllowPrescale first; 0 yields an empty array.
					/// </summary>
					CloneDestinationAttribute[] ICloneDestinationAttributes.Supported
					{
						get
						{
							Escapes.FindFeatureDestinationSupportedAttributes attribs = new Escapes.FindFeatureDestinationSupportedAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(mClone.mFeature.Destinations));

							ArrayList attribList = new ArrayList();
							if ((attribs.SupportedAttributes&2) == 2)
							{
								attribList.Add(CloneDestinationAttribute.AllowPrescale);
							}
							if ((attribs.SupportedAttributes&1) == 1)
							{
								attribList.Add(CloneDestinationAttribute.Method);
							}
							return (CloneDestinationAttribute[])attribList.ToArray(typeof(CloneDestinationAttribute));
						}
					}
				
					/// <summary>
					/// Same bit mapping as Supported, but the driver query covers only this
					/// destination's output.
					/// </summary>
					CloneDestinationAttribute[] ICloneDestinationAttributes.Adjustable
					{
						get
						{
							
							Escapes.FindFeatureDestinationsAdjustableAttributes attribs = new Escapes.FindFeatureDestinationsAdjustableAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(new IOutput[] {mOutput}));

							ArrayList attribList = new ArrayList();
							if ((attribs.AdjustableAttributes&2) == 2)
							{
								attribList.Add(CloneDestinationAttribute.AllowPrescale);
							}
							if ((attribs.AdjustableAttributes&1) == 1)
							{
								attribList.Add(CloneDestinationAttribute.Method);
							}
							return (CloneDestinationAttribute[])attribList.ToArray(typeof(CloneDestinationAttribute));
						}
					}
				
					/// <summary>
					/// Rebuilds the Supported list on every call and searches it linearly.
					/// </summary>
					bool ICloneDestinationAttributes.IsSupported(CloneDestinationAttribute attrib)
					{
						foreach (CloneDestinationAttribute attribute in ThisICloneDestinationAttributes.Supported)
						{
							if (attribute == attrib)
							{
								return true;
							}
						}
						return false;
					}
				
					bool ICloneDestinationAttributes.IsAdjustable(CloneDestinationAttribute attrib)
					{
						foreach (CloneDestinationAttribute attribute in ThisICloneDestinationAttributes.Adjustable)
						{
							if (attribute == attrib)
							{
								return true;
							}
						}
						return false;
					}

					/// <summary>
					/// Reads the value saved by an earlier Apply from user settings, scoped to this
					/// feature instance, and asks the driver only when nothing is saved. A value
					/// staged by the setter but not yet applied is not returned. Throws when Method
					/// is not in Supported.
					/// </summary>
					CloneMethod ICloneDestinationAttributes.Method
					{
						get
						{
							if (ThisICloneDestinationAttributes.IsSupported(CloneDestinationAttribute.Method))
							{
								//
								// Get in the settings database.
								//
								Settings.ISettingsEditor userSettings = Matrox.PowerDesk.Settings.UserSettings.SettingsEditor;
								object feature = new PowerDesk.Features.Feature.FeatureInstance(this.mClone.mFeature);
								// Example: for an output whose Index is 1 the key is
								// Feature.Clone.Method.1.
								object method = userSettings.GetSettingEx("Feature.Clone.Method." + mOutput.Index, feature);
								if (method != null)
								{
									return (CloneMethod)method;
								}

								//
								// Else, retrieve from driver.
								//
								else
								{
									Escapes.GetCloneDestinationAttributes attribs = new Escapes.GetCloneDestinationAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, this.mOutput.Index);
									return (CloneMethod)attribs.Method;
								}
							}
							else
							{
								throw new InvalidOperationException("CloneMethod not supported");
							}
						}
						// Only stages the value: it goes into the driver object and mNewMethod,
						// and mMethodDirty makes IsDirty true. Nothing reaches the driver or
						// settings until Apply. Throws when Method is not adjustable.
						set
						{
							if (ThisICloneDestinationAttributes.IsAdjustable(CloneDestinationAttribute.Method))
							{
								mSetAttribs.Method = (int)value;

								//
								// Keep track of new values.
								//
								mNewMethod = value;
								mMethodDirty = true;	
							}
							else
							{
								throw new InvalidOperationException("CloneMethod not adjustable");
							}
						}
					}
				
					/// <summary>
					/// Same lookup order as Method: saved setting first, then the driver; throws
					/// when AllowPrescale is not supported.
					/// </summary>
					bool ICloneDestinationAttributes.AllowPrescale
					{
						get
						{
							if (ThisICloneDestinationAttributes.IsSupported(CloneDestinationAttribute.AllowPrescale))
							{

								//
								// Get in the settings database.
								//
								Settings.ISettingsEditor userSettings = Matrox.PowerDesk.Settings.UserSettings.SettingsEditor;
								object feature = new PowerDesk.Features.Feature.FeatureInstance(this.mClone.mFeature);
								// Example: for an output whose Index is 1 the key is
								// Feature.Clone.AllowPrescale.1.
								object prescale = userSettings.GetSettingEx("Feature.Clone.AllowPrescale." + mOutput.Index, feature);
								if (prescale != null)
								{
									return (bool)prescale;
								}

								//
								// Else, retrieve from adapter.
								//
								else
								{
									Escapes.GetCloneDestinationAttributes attribs = new Escapes.GetCloneDestinationAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, this.mOutput.Index);
									return attribs.AllowPreScale;
								}
							}
							else
							{
								throw new InvalidOperationException("AllowPreScale not supported");
							}
						}
						// Stages into the driver object and mNewAllowPrescale only; throws when
						// AllowPrescale is not adjustable.
						set
						{
							if (ThisICloneDestinationAttributes.IsAdjustable(CloneDestinationAttribute.AllowPrescale))
							{
								mSetAttribs.AllowPreScale = value;

								//
								// Keep track of new values.
								//
								mNewAllowPrescale = value;
								mAllowPrescaleDirty = true;	
							}
							else
							{
								throw new InvalidOperationException("AllowPrescale not adjustable");
							}
						}
					}						
				
					/// <summary>
					/// True only when this clone's handle is the first entry of the feature stack
					/// for this output; a handle absent from the stack gives IndexOf -1 and so
					/// false.
					/// </summary>
					bool ICloneDestinationAttributes.OnTop
					{
						get
						{
							Escapes.GetFeatureDestinationStack stack = new Escapes.GetFeatureDestinationStack(mClone.mFeature.Adapter.SafeDisplay.Name, mOutput.Index);
							ArrayList features = stack.Features;
						
							uint handle = (uint)mClone.mFeature.Handle;
							return features.IndexOf(handle) == 0;
						}
						// Accepts only true and asks the driver to raise the feature on all of the
						// clone's destinations, not only this output; throws ApplicationException
						// when the reported raised destinations differ from those requested.
						set
						{
							if (!value)
							{
								throw new InvalidOperationException("Can't set thje OnTop property to false");
							}

							Escapes.BringFeatureToTop attribs = new Escapes.BringFeatureToTop(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, Features.Feature.OutputCombination.FromOutputs(mClone.mFeature.Destinations));
							if (attribs.DestinationsBroughtToTop != PowerDesk.Features.Feature.OutputCombination.FromOutputs(mClone.mFeature.Destinations))
							{
								throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
							}
						}
					}
					#endregion
					
					#region IApplier
					/// <summary>
					/// True while either staged attribute waits for Apply; Apply and Reset clear
					/// both flags.
					/// </summary>
					bool IApplier.IsDirty
					{
						get
						{
							return mMethodDirty || mAllowPrescaleDirty;
						}
					}
				
					/// <summary>
					/// Runs the driver object's test pass and converts its completion tasks for the
					/// adapter's display; dirty flags and settings are left as they are.
					/// </summary>
					bool IApplier.Test(out ICompletionTask[] tasks)
					{
						bool testOnly = false;
					
						//
						// Test.
						//
						testOnly = mSetAttribs.Test();
					
						tasks = CompletionTask.FromDriverData((IDisplay)mClone.mFeature.Adapter.SafeDisplay, (Escapes.gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						return testOnly;
					}
				
					/// <summary>
					/// Commits the staged values, clears both dirty flags, then saves to user
					/// settings only the attributes reported in AppliedAttributes, using the same
					/// bit values as Supported.
					/// </summary>
					bool IApplier.Apply(out ICompletionTask[] tasks)
					{
						bool testOnly = false;
					
						//
						// Apply.
						//
						testOnly = mSetAttribs.Apply();
					
						tasks = CompletionTask.FromDriverData((IDisplay)mClone.mFeature.Adapter.SafeDisplay, (Escapes.gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						mMethodDirty = false;
						mAllowPrescaleDirty = false;

						//
						// Save to the setting database.
						//
						Settings.ISettingsEditor userSettings = Matrox.PowerDesk.Settings.UserSettings.SettingsEditor;
						// Example: AppliedAttributes 3 writes both the Method and AllowPrescale
						// keys, 1 writes only Method, 0 writes nothing.
						object feature = new PowerDesk.Features.Feature.FeatureInstance(this.mClone.mFeature);
						
						//
						// Method apply?
						//
						if ((this.mSetAttribs.AppliedAttributes & 1) == 1)
						{
							userSettings.SetSettingEx("Feature.Clone.Method." + mOutput.Index, feature, mNewMethod);
						}

						//
						// Prescale apply?
						//
						if ((this.mSetAttribs.AppliedAttributes & 2) == 2)
						{
							userSettings.SetSettingEx("Feature.Clone.AllowPrescale." + mOutput.Index, feature, mNewAllowPrescale);
						}

						return testOnly;
					}
				
					/// <summary>
					/// Drops staged values by rebuilding the driver object for this destination.
					/// mNewMethod and mNewAllowPrescale keep their last values but
					/// are no longer marked dirty.
					/// </summary>
					void IApplier.Reset()
					{
						mMethodDirty = false;
						mAllowPrescaleDirty = false;

						//
						// Create internal SetCloneDestinationsAttributes driver object.
						//
						mSetAttribs = new Escapes.SetCloneDestinationsAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(new IOutput[] {mOutput}));
					}
				
					#endregion
					#region IAttributesUpdater
					/// <summary>
					/// For each adjustable attribute with no staged value, reads the current value
					/// (settings first, then driver) and writes it back through the setter, so the
					/// driver object carries present values for the whole batch. Afterwards both
					/// dirty flags are true for every adjustable attribute.
					/// </summary>
					void IAttributesUpdater.UpdateAttributes()
					{
						//
						// Get method.
						//
						if (ThisICloneDestinationAttributes.IsAdjustable(CloneDestinationAttribute.Method))
						{
							if (!mMethodDirty)
							{
								// Self-assignment routes the getter's value through the setter; it
								// is skipped when dirty so a staged value is not overwritten.
								ThisICloneDestinationAttributes.Method = ThisICloneDestinationAttributes.Method;
							}
						}

						//
						// Get prescale.
						//
						if (ThisICloneDestinationAttributes.IsAdjustable(CloneDestinationAttribute.AllowPrescale))
						{
							if (!mAllowPrescaleDirty)
							{
								ThisICloneDestinationAttributes.AllowPrescale = ThisICloneDestinationAttributes.AllowPrescale;
							}
						}
					}
				
					#endregion
					#region private members
					/// <summary>
					/// Driver escape object for this single destination; Reset replaces it, so
					/// staged values live only in the current instance.
					/// </summary>
					private Escapes.SetCloneDestinationsAttributes mSetAttribs;
					
					//
					// Keep track of the containing ICloneImpl to access the feature.
					//
					private ICloneImpl mClone;
					/// <summary>
					/// The managed destination; its Index forms the settings keys and selects the
					/// per-output driver queries.
					/// </summary>
					private Matrox.PowerDesk.Devices.IOutput mOutput;
					
					/// <summary>
					/// Returns this as the interface so the class can call its own explicitly
					/// implemented members.
					/// </summary>
					private ICloneDestinationAttributes ThisICloneDestinationAttributes
					{
						get
						{
							return this;
						}
					}

					/// <summary>
					/// Staged values and their flags; mNewMethod and mNewAllowPrescale keep their
					/// last values after Apply or Reset and reach settings only through Apply.
					/// </summary>
					private bool mMethodDirty = false;
					private CloneMethod mNewMethod = CloneMethod.Performance;
					private bool mAllowPrescaleDirty = false;
					private bool mNewAllowPrescale = false;
					#endregion

				}
				#endregion
			}

			/// <summary>
			/// Static factory for the attribute object that covers a set of destinations together.
			/// </summary>
			private sealed class MultipleDestinationsAttributes
			{
				private MultipleDestinationsAttributes()
				{
				}
				public static ICloneMultipleDestinationsAttributes FromOutputs(ICloneImpl clone, IOutput[] outputs)
				{
					return new ICloneMultipleDestinationsAttributesImpl(clone, outputs);
				}
			
				#region private class
				/// <summary>
				/// Multi-destination counterpart: one driver object for the whole output
				/// combination, one dirty flag, no getters for Method or AllowPrescale, no settings
				/// writes and no IAttributesUpdater role.
				/// </summary>
				private class ICloneMultipleDestinationsAttributesImpl : ICloneMultipleDestinationsAttributes, IAttributesApplier, IApplier
				{
					public ICloneMultipleDestinationsAttributesImpl(ICloneImpl clone, IOutput[] outputs)
					{
						//
						// Keep track of containing ICloneImpl.
						//
						mClone = clone;

						//
						// Keep track of managed outputs.
						//
						mOutputs = outputs;

						//
						// Create internal SetCloneDestinationsAttributes driver object.
						//
						mSetAttribs = new Escapes.SetCloneDestinationsAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(outputs));
					}

					#region ICloneMultipleDestinationsAttributes
					/// <summary>
					/// Supported and Adjustable both query the driver for the whole combination
					/// with the same bit mapping as the single-destination object.
					/// </summary>
					CloneDestinationAttribute[] ICloneMultipleDestinationsAttributes.Supported
					{
						get
						{
							Escapes.FindFeatureDestinationSupportedAttributes attribs = new Escapes.FindFeatureDestinationSupportedAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(mOutputs));

							ArrayList attribList = new ArrayList();
							if ((attribs.SupportedAttributes&2) == 2)
							{
								attribList.Add(CloneDestinationAttribute.AllowPrescale);
							}
							if ((attribs.SupportedAttributes&1) == 1)
							{
								attribList.Add(CloneDestinationAttribute.Method);
							}
							return (CloneDestinationAttribute[])attribList.ToArray(typeof(CloneDestinationAttribute));
						}
					}
				
					CloneDestinationAttribute[] ICloneMultipleDestinationsAttributes.Adjustable
					{
						get
						{
							
							Escapes.FindFeatureDestinationsAdjustableAttributes attribs = new Escapes.FindFeatureDestinationsAdjustableAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(mOutputs));
							ArrayList attribList = new ArrayList();
							if ((attribs.AdjustableAttributes&2) == 2)
							{
								attribList.Add(CloneDestinationAttribute.AllowPrescale);
							}
							if ((attribs.AdjustableAttributes&1) == 1)
							{
								attribList.Add(CloneDestinationAttribute.Method);
							}
							return (CloneDestinationAttribute[])attribList.ToArray(typeof(CloneDestinationAttribute));
						}
					}
				
					bool ICloneMultipleDestinationsAttributes.IsSupported(CloneDestinationAttribute attrib)
					{
						foreach (CloneDestinationAttribute attribute in ThisICloneMultipleDestinationsAttributes.Supported)
						{
							if (attribute == attrib)
							{
								return true;
							}
						}
						return false;
					}
				
					bool ICloneMultipleDestinationsAttributes.IsAdjustable(CloneDestinationAttribute attrib)
					{
						foreach (CloneDestinationAttribute attribute in ThisICloneMultipleDestinationsAttributes.Adjustable)
						{
							if (attribute == attrib)
							{
								return true;
							}
						}
						return false;
					}

					/// <summary>
					/// Write-only; stages into the driver object and sets mDirty, throwing when
					/// Method is not adjustable.
					/// </summary>
					CloneMethod ICloneMultipleDestinationsAttributes.Method
					{
						set
						{
							if (ThisICloneMultipleDestinationsAttributes.IsAdjustable(CloneDestinationAttribute.Method))
							{
								mSetAttribs.Method = (int)value;
								mDirty = true;
							}
							else
							{
								throw new InvalidOperationException("CloneMethod not adjustable");
							}
						}
					}
				
					bool ICloneMultipleDestinationsAttributes.AllowPrescale
					{
						set
						{
							if (ThisICloneMultipleDestinationsAttributes.IsAdjustable(CloneDestinationAttribute.AllowPrescale))
							{
								mSetAttribs.AllowPreScale = value;
								mDirty = true;
							}
							else
							{
								throw new InvalidOperationException("AllowPrescale not adjustable");
							}
						}
					}						
				
					/// <summary>
					/// True only when the clone heads the feature stack of every output; the loop
					/// keeps querying after a false. An empty output set returns true.
					/// </summary>
					bool ICloneMultipleDestinationsAttributes.OnTop
					{
						get
						{
							bool onTop = true;

							//
							// AllOnTop = true, 
							//		if for all destinations a IsOnTop(dest) = true.
							//
							foreach (IOutput output in mOutputs)
							{
								Escapes.GetFeatureDestinationStack stack = new Escapes.GetFeatureDestinationStack(mClone.mFeature.Adapter.SafeDisplay.Name, output.Index);
								ArrayList features = stack.Features;
						
								uint handle = (uint)mClone.mFeature.Handle;
								onTop = onTop && features.IndexOf(handle) == 0;
							}
							return onTop;
						}
						// Accepts only true and raises the feature on exactly these outputs,
						// throwing when the driver reports a different set.
						set
						{
							if (!value)
							{
								throw new InvalidOperationException("Can't set thje OnTop property to false");
							}

							Escapes.BringFeatureToTop attribs = new Escapes.BringFeatureToTop(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, Features.Feature.OutputCombination.FromOutputs(mOutputs));
							if (attribs.DestinationsBroughtToTop != PowerDesk.Features.Feature.OutputCombination.FromOutputs(mOutputs))
							{
								throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
							}
						}
					}
					#endregion

					#region IApplier
					/// <summary>
					/// A single flag for both attributes; cleared by Apply and Reset.
					/// </summary>
					bool IApplier.IsDirty
					{
						get
						{
							return mDirty;
						}
					}
				
					bool IApplier.Test(out ICompletionTask[] tasks)
					{
						bool testOnly = false;
					
						//
						// Test.
						//
						testOnly = mSetAttribs.Test();
					
						tasks = CompletionTask.FromDriverData((IDisplay)mClone.mFeature.Adapter.SafeDisplay, (Escapes.gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						return testOnly;
					}
				
					/// <summary>
					/// Commits the staged values and clears mDirty; unlike the single-destination
					/// Apply, nothing is written to user settings.
					/// </summary>
					bool IApplier.Apply(out ICompletionTask[] tasks)
					{
						bool testOnly = false;
					
						//
						// Apply.
						//
						testOnly = mSetAttribs.Apply();
					
						tasks = CompletionTask.FromDriverData((IDisplay)mClone.mFeature.Adapter.SafeDisplay, (Escapes.gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						mDirty = false;
						return testOnly;
					}
				
					/// <summary>
					/// Discards staged values by replacing the driver object for the same outputs.
					/// </summary>
					void IApplier.Reset()
					{
						mDirty = false;

						//
						// Create internal SetCloneDestinationsAttributes driver object.
						//
						mSetAttribs = new Escapes.SetCloneDestinationsAttributes(mClone.mFeature.Adapter.SafeDisplay.Name, (uint)mClone.mFeature.Handle, PowerDesk.Features.Feature.OutputCombination.FromOutputs(mOutputs));
					}
				
					#endregion
					#region private members
					private Escapes.SetCloneDestinationsAttributes mSetAttribs;
					
					//
					// Keep track of the containing ICloneImpl to access the feature.
					//
					private ICloneImpl mClone;
					/// <summary>
					/// Kept as given; the output combination is rebuilt from it for each driver
					/// query.
					/// </summary>
					private Matrox.PowerDesk.Devices.IOutput[] mOutputs;
					
					private ICloneMultipleDestinationsAttributes ThisICloneMultipleDestinationsAttributes
					{
						get
						{
							return this;
						}
					}

					private bool mDirty = false;
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
