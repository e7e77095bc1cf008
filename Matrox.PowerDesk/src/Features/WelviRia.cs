/*
 * Exposes the WelviRia feature by forwarding support, availability and combination queries to the
 * generic Feature layer, turning each IOutput into an IAttachedOutput along the way. Active or
 * newly built features are wrapped in a private adapter that creates one attribute object per
 * source or destination output on first request and keeps it for later calls. Each attribute
 * getter reads the user shared settings first, keyed by the adapter's UniqueId and the feature
 * instance, and asks the driver only when nothing is stored. Each setter only queues the value in
 * a pending driver command and marks it dirty. When the wrapper is applied through IApplicable,
 * its attribute objects are handed over both as updaters and as appliers, and applied values are
 * written back to the settings.
 */
using System;
using System.Collections;
using System.Drawing;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Static entry point for the WelviRia feature. It covers support and availability checks, valid
	/// output combinations and access to active instances.
	/// </summary>
	public sealed class WelviRia
	{
		/// <summary>
		/// Private, so the class cannot be instantiated; every member is static.
		/// </summary>
		private WelviRia()
		{
		}

		public static bool IsSupported()
		{
			return Feature.IsSupported(FeatureType.WelviRia);
		}

		public static bool IsSupported(IPowerDeskCompatibleAdapter adapter)
		{
			return Feature.IsSupported(FeatureType.WelviRia, adapter);
		}

		/// <summary>
		/// Feature.IsSupported takes the setup before the adapter, so the argument order differs
		/// from this method's parameters.
		/// </summary>
		public static bool IsSupported(IPowerDeskCompatibleAdapter adapter, DisplaySetup setup)
		{
			return Feature.IsSupported(FeatureType.WelviRia, setup, adapter);
		}

		public static bool IsAvailable()
		{
			return Feature.IsAvailable(FeatureType.WelviRia);
		}

		public static bool IsAvailable(IPowerDeskCompatibleAdapter adapter)
		{
			return Feature.IsAvailable(FeatureType.WelviRia, adapter);
		}

		/// <summary>
		/// Concatenates the per-adapter results over PowerDeskCompatibleAdapter.All, so the result
		/// does not record which adapter a combination came from; with no adapters the result is an
		/// empty array.
		/// </summary>
		public static IAttachedOutput[][] GetAllSupportedSourceCombinations()
		{
			ArrayList l_combinations = new ArrayList();
			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				l_combinations.AddRange(GetAllSupportedSourceCombinations(adapter));
			}
			// ToArray(Type) builds an array whose element type is IAttachedOutput[], which the
			// cast needs; the plain ToArray() returns object[] and the cast would throw.
			return (IAttachedOutput[][])l_combinations.ToArray(typeof(IAttachedOutput[]));
		}

		/// <summary>
		/// Converts each combination from Feature one output at a time and keeps the original order
		/// of outputs and of combinations.
		/// </summary>
		public static IAttachedOutput[][] GetAllSupportedSourceCombinations(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList l_combinations = new ArrayList();
			foreach (IOutput[] combination in Feature.GetAllSupportedSourceCombinations(FeatureType.WelviRia, adapter))
			{
				ArrayList l_outputs = new ArrayList();
				foreach (IOutput output in combination)
				{
					l_outputs.Add(AttachedOutput.FromOutput(output));
				}
				l_combinations.Add(l_outputs.ToArray(typeof(IAttachedOutput)));
			}
			return (IAttachedOutput[][])l_combinations.ToArray(typeof(IAttachedOutput[]));
		}

		public static IOutput[][] GetAllSupportedDestinationCombinations(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
		{
			return Feature.GetAllSupportedDestinationCombinations(FeatureType.WelviRia, adapter, sources);
		}

		/// <summary>
		/// Rebuilds the whole list of supported combinations on every call and returns true at the
		/// first one ArrayAlgos.Equals matches; an adapter with no supported combinations always
		/// gives false.
		/// </summary>
		public static bool IsSourceCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
		{
			foreach (IAttachedOutput[] validCombination in GetAllSupportedSourceCombinations(adapter))
			{
				if (ArrayAlgos.Equals(validCombination, sources))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsDestinationCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
		{
			return Feature.IsDestinationCombinationValid(FeatureType.WelviRia, adapter, sources, destinations);
		}

		/// <summary>
		/// Wraps each active WelviRia feature in a new IWelviRiaImpl. Attribute objects cached on an
		/// earlier wrapper are not shared with these.
		/// </summary>
		internal static IWelviRia[] GetAllActiveInstances()
		{
			ArrayList l_welviRias = new ArrayList();
			foreach (IFeature WelviRia in Feature.GetAllActiveInstances(FeatureType.WelviRia))
			{
				l_welviRias.Add(new IWelviRiaImpl(WelviRia));
			}
			return (IWelviRia[])l_welviRias.ToArray(typeof(IWelviRia));
		}

		internal static IWelviRia[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList l_welviRias = new ArrayList();
			foreach (IFeature WelviRia in Feature.GetAllActiveInstances(FeatureType.WelviRia, adapter))
			{
				l_welviRias.Add(new IWelviRiaImpl(WelviRia));
			}
			return (IWelviRia[])l_welviRias.ToArray(typeof(IWelviRia));
		}

		/// <summary>
		/// Builds a new wrapper around a feature made by Feature.FromOutputs from these outputs.
		/// </summary>
		internal static IWelviRia FromOutputs(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
		{
			return new IWelviRiaImpl(adapter, sources, destinations);
		}

		/// <summary>
		/// Adapts a generic IFeature to IWelviRia. It also keeps one attribute object per output, so
		/// pending edits made through them are gathered when the feature is applied.
		/// </summary>
		private class IWelviRiaImpl : IWelviRia, IApplicable
		{
			private IFeature mFeature;
			/// <summary>
			/// Keyed by the output passed to GetSourceAttributes; Hashtable matches keys by Equals
			/// and GetHashCode, so two equal output objects share one attribute object.
			/// </summary>
			private Hashtable mSourceAttributes = new Hashtable();
			private Hashtable mDestinationAttributes = new Hashtable();

			public IWelviRiaImpl(IFeature feature)
			{
				if (feature == null) throw new ArgumentNullException("feature");
				// Rejects features of any other type, because every attribute call below sends
				// WelviRia-specific driver requests.
				if (feature.Type != FeatureType.WelviRia) throw new ArgumentException("Not a WelviRia feature");
				mFeature = feature;
			}

			/// <summary>
			/// Needs no type check, because the feature is requested with FeatureType.WelviRia.
			/// </summary>
			public IWelviRiaImpl(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
			{
				mFeature = Feature.FromOutputs(FeatureType.WelviRia, adapter, sources, destinations);
			}

			bool IWelviRia.Active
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

			IPowerDeskCompatibleAdapter IWelviRia.Adapter
			{
				get
				{
					return mFeature.Adapter;
				}
			}

			/// <summary>
			/// Builds new IAttachedOutput objects on every read, so using them as attribute keys
			/// depends on how the outputs compare for equality.
			/// </summary>
			IAttachedOutput[] IWelviRia.Sources
			{
				get
				{
					ArrayList l_outputs = new ArrayList();
					foreach (IOutput output in mFeature.Sources)
					{
						l_outputs.Add(AttachedOutput.FromOutput(output));
					}
					return (IAttachedOutput[])l_outputs.ToArray(typeof(IAttachedOutput));
				}
			}

			IOutput[] IWelviRia.Destinations
			{
				get
				{
					return mFeature.Destinations;
				}
			}

			IWelviRiaSourceAttributes IWelviRia.GetSourceAttributes(IAttachedOutput source)
			{
				if (source == null) throw new ArgumentNullException("source");
				// The Hashtable indexer returns null for a missing key, which is how absence is
				// detected. Returning the same object on later calls lets edits made in separate
				// calls add up in one pending command.
				if (mSourceAttributes[source] == null) mSourceAttributes[source] = SourceAttributes.FromOutput(this, source);
				return (IWelviRiaSourceAttributes)mSourceAttributes[source];
			}

			IWelviRiaDestinationAttributes IWelviRia.GetDestinationAttributes(IOutput destination)
			{
				if (destination == null) throw new ArgumentNullException("destination");
				if (mDestinationAttributes[destination] == null) mDestinationAttributes[destination] = DestinationAttributes.FromOutput(this, destination);
				return (IWelviRiaDestinationAttributes)mDestinationAttributes[destination];
			}

			/// <summary>
			/// Handlers are attached to and detached from the wrapped feature through Feature, so
			/// they follow the feature and not this wrapper object.
			/// </summary>
			event FeatureChangeHandler IWelviRia.WelviRiaChanged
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

			/// <summary>
			/// Only attribute objects already created through GetSourceAttributes or
			/// GetDestinationAttributes are passed as updaters; outputs never asked for add
			/// nothing.
			/// </summary>
			IStateApplier IApplicable.StateApplier
			{
				get
				{
					ArrayList attributesUpdaters = new ArrayList();
					attributesUpdaters.AddRange(mSourceAttributes.Values);
					attributesUpdaters.AddRange(mDestinationAttributes.Values);
					return mFeature.GetIApplicable((IAttributesUpdater[])attributesUpdaters.ToArray(typeof(IAttributesUpdater))).StateApplier;
				}
			}

			/// <summary>
			/// Puts the appliers of the feature's own IApplicable first, then every cached source
			/// attribute object, then every destination one; order within each Hashtable is not
			/// defined.
			/// </summary>
			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get
				{
					ArrayList appliers = new ArrayList();
					ArrayList updaters = new ArrayList();
					updaters.AddRange(mSourceAttributes.Values);
					updaters.AddRange(mDestinationAttributes.Values);
					IApplicable stateFeature = mFeature.GetIApplicable((IAttributesUpdater[])updaters.ToArray(typeof(IAttributesUpdater)));
					foreach (IAttributesApplier applier in stateFeature.AttributesAppliers)
					{
						appliers.Add(applier);
					}
					appliers.AddRange(mSourceAttributes.Values);
					appliers.AddRange(mDestinationAttributes.Values);
					return (IAttributesApplier[])appliers.ToArray(typeof(IAttributesApplier));
				}
			}

			/// <summary>
			/// Folds the two flags into FeatureChanges bits, e.g. state only gives State and both
			/// give State|Attributes; with both false, OnFeatureChange is still raised with None.
			/// </summary>
			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
			{
				FeatureChanges change = FeatureChanges.None;
				if (stateApplied) change |= FeatureChanges.State;
				if (attributesApplied) change |= FeatureChanges.Attributes;
				Feature.OnFeatureChange(mFeature, sender, change);
			}

			/// <summary>
			/// Factory holder with a private constructor; FromOutput is its only way in.
			/// </summary>
			private sealed class SourceAttributes
			{
				private SourceAttributes()
				{
				}

				public static IWelviRiaSourceAttributes FromOutput(IWelviRiaImpl welviRia, IAttachedOutput output)
				{
					return new IWelviRiaSourceAttributesImpl(welviRia, output);
				}

				/// <summary>
				/// Keeps one pending SetWelviRiaSourcesAttributes command, a dirty flag, and the
				/// display-relative rect that is saved to the settings after an apply.
				/// </summary>
				private class IWelviRiaSourceAttributesImpl : IWelviRiaSourceAttributes, IAttributesApplier, IApplier, IAttributesUpdater
				{
					private IWelviRiaImpl mWelviRia;
					private IAttachedOutput mOutput;
					private SetWelviRiaSourcesAttributes mSetAttribs;
					private bool mSourceRectDirty = false;
					private Rectangle mNewSourceRect = Rectangle.Empty;

					public IWelviRiaSourceAttributesImpl(IWelviRiaImpl welviRia, IAttachedOutput output)
					{
						mWelviRia = welviRia;
						mOutput = output;
						// The command covers the feature's whole source combination and is
						// addressed by the adapter's SafeDisplay name and the feature handle cast
						// to uint.
						mSetAttribs = new SetWelviRiaSourcesAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Sources));
					}

					WelviRiaSourceAttribute[] IWelviRiaSourceAttributes.Supported
					{
						get
						{
							FindFeatureSourceSupportedAttributes GetAttrs = new FindFeatureSourceSupportedAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Sources));
							ArrayList attrs = new ArrayList();
							// Bit 0x0001 of the driver mask stands for SourceRect. Every read
							// sends a new driver query, and nothing is cached.
							if ((GetAttrs.SupportedAttributes & 0x0001) == 1)
							{
								attrs.Add(WelviRiaSourceAttribute.SourceRect);
							}
							return (WelviRiaSourceAttribute[])attrs.ToArray(typeof(WelviRiaSourceAttribute));
						}
					}

					WelviRiaSourceAttribute[] IWelviRiaSourceAttributes.Adjustable
					{
						get
						{
							FindFeatureSourcesAdjustableAttributes GetAttrs = new FindFeatureSourcesAdjustableAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Sources));
							ArrayList attrs = new ArrayList();
							if ((GetAttrs.AdjustableAttributes & 0x0001) == 1)
							{
								attrs.Add(WelviRiaSourceAttribute.SourceRect);
							}
							return (WelviRiaSourceAttribute[])attrs.ToArray(typeof(WelviRiaSourceAttribute));
						}
					}

					/// <summary>
					/// Re-reads Supported through the interface-typed self property, so every check
					/// queries the driver again.
					/// </summary>
					bool IWelviRiaSourceAttributes.IsSupported(WelviRiaSourceAttribute attrib)
					{
						foreach (WelviRiaSourceAttribute supported in ThisIWelviRiaSourceAttributes.Supported)
						{
							if (supported == attrib)
								return true;
						}
						return false;
					}

					bool IWelviRiaSourceAttributes.IsAdjustable(WelviRiaSourceAttribute attrib)
					{
						foreach (WelviRiaSourceAttribute adjustable in ThisIWelviRiaSourceAttributes.Adjustable)
						{
							if (adjustable == attrib)
								return true;
						}
						return false;
					}

					/// <summary>
					/// Returns desktop coordinates. Example: a stored rect (10,20,100,50) on an
					/// output whose display starts at (1280,0) comes back as (1290,20,100,50). The
					/// driver fallback asks for this output's index and is shifted in the same way.
					/// </summary>
					Rectangle IWelviRiaSourceAttributes.SourceRect
					{
						get
						{
							if (!ThisIWelviRiaSourceAttributes.IsSupported(WelviRiaSourceAttribute.SourceRect)) throw new InvalidOperationException("SourceRect not supported");
							ISettingsEditor settings = UserSharedSettings.SettingsEditor;
							object featureInstance = new Feature.FeatureInstance(mWelviRia.mFeature);
							// A value stored per adapter (by UniqueId) and per feature instance
							// takes precedence over what the driver reports. It is stored
							// display-relative and shifted back into desktop coordinates.
							object storedRect = ((ISettingsReader)settings).GetSettingEx(String.Concat("Feature.WelviRia.SourceRect.", mWelviRia.mFeature.Adapter.UniqueId), featureInstance);
							if (storedRect != null)
							{
								Rectangle savedRect = (Rectangle)storedRect;
								savedRect.Offset(mOutput.PowerDeskCompatibleDisplay.Area.Location);
								return savedRect;
							}
							GetWelviRiaSourceAttributes GetAttrs = new GetWelviRiaSourceAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, mOutput.Index);
							Rectangle SourceRect = GetAttrs.SourceRect;
							SourceRect.Offset(mOutput.PowerDeskCompatibleDisplay.Area.Location);
							return SourceRect;
						}
						// Makes the rect relative to the display nearest to it. Example:
						// (1290,20,100,50) with the nearest display at (1280,0) becomes
						// (10,20,100,50). The getter shifts by this output's own display instead,
						// so the two round-trip only when these are the same display.
						set
						{
							if (!ThisIWelviRiaSourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect)) throw new InvalidOperationException("SourceRect not adjustable");
							Rectangle SourceRect = value;
							IAttachedDisplay display = AttachedDisplay.FromRectNearest(SourceRect);
							Point TopLeft = display.Area.Location;
							SourceRect.Offset(-TopLeft.X, -TopLeft.Y);
							mSetAttribs.SourceRect = SourceRect;
							mNewSourceRect = SourceRect;
							mSourceRectDirty = true;
						}
					}

					/// <summary>
					/// True from a SourceRect write until Apply or Reset.
					/// </summary>
					bool IApplier.IsDirty
					{
						get
						{
							return mSourceRectDirty;
						}
					}

					/// <summary>
					/// Runs the pending command's Test and turns its driver completion tasks into
					/// ICompletionTask objects; the dirty flag and the pending values are left as
					/// they are.
					/// </summary>
					bool IApplier.Test(out ICompletionTask[] tasks)
					{
						bool bStatus = false;
						bStatus = mSetAttribs.Test();
						tasks = CompletionTask.FromDriverData(mWelviRia.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						return bStatus;
					}

					/// <summary>
					/// Clears the dirty flag whatever the driver returns. The rect is saved when
					/// bit 0x0001 of AppliedAttributes is set, and this step does not look at
					/// bStatus. The command itself is kept, so its values stay queued.
					/// </summary>
					bool IApplier.Apply(out ICompletionTask[] tasks)
					{
						bool bStatus = false;
						bStatus = mSetAttribs.Apply();
						tasks = CompletionTask.FromDriverData(mWelviRia.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						mSourceRectDirty = false;
						ISettingsEditor settings = UserSharedSettings.SettingsEditor;
						object featureInstance = new Feature.FeatureInstance(mWelviRia.mFeature);
						if ((mSetAttribs.AppliedAttributes & 0x0001) == 1)
						{
							settings.SetSettingEx(String.Concat("Feature.WelviRia.SourceRect.", mWelviRia.mFeature.Adapter.UniqueId), featureInstance, mNewSourceRect);
						}
						return bStatus;
					}

					/// <summary>
					/// Drops pending values by building a fresh command for the current source
					/// combination.
					/// </summary>
					void IApplier.Reset()
					{
						mSourceRectDirty = false;
						mSetAttribs = new SetWelviRiaSourcesAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Matrox.PowerDesk.Features.Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Sources));
					}

					/// <summary>
					/// Skipped while the rect is dirty, so a value the caller has set is not
					/// overwritten by the stored or driver value.
					/// </summary>
					void IAttributesUpdater.UpdateAttributes()
					{
						if (ThisIWelviRiaSourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect) && !mSourceRectDirty)
						{
							// Reading and writing back the current value queues it in the pending
							// command and marks it dirty, so the next apply re-sends it. A rect
							// read from settings is on the desktop like one from the driver.
							ThisIWelviRiaSourceAttributes.SourceRect = ThisIWelviRiaSourceAttributes.SourceRect;
						}
					}

					/// <summary>
					/// Returns this typed as the interface, so the explicitly implemented members
					/// can be called from inside the class.
					/// </summary>
					private IWelviRiaSourceAttributes ThisIWelviRiaSourceAttributes
					{
						get
						{
							return this;
						}
					}
				}
			}

			/// <summary>
			/// Factory holder like SourceAttributes, for destination outputs.
			/// </summary>
			private sealed class DestinationAttributes
			{
				private DestinationAttributes()
				{
				}

				public static IWelviRiaDestinationAttributes FromOutput(IWelviRiaImpl WelviRia, IOutput output)
				{
					return new IWelviRiaDestinationAttributesImpl(WelviRia, output);
				}

				/// <summary>
				/// Tracks filtering and mode on their own, each with a dirty flag and the value to
				/// save after a successful apply.
				/// </summary>
				private class IWelviRiaDestinationAttributesImpl : IWelviRiaDestinationAttributes, IAttributesApplier, IApplier, IAttributesUpdater
				{
					private IWelviRiaImpl mWelviRia;
					private IOutput mOutput;
					private SetWelviRiaDestinationsAttributes mSetAttribs;
					private bool mModeDirty = false;
					private bool mFilteringDirty = false;
					/// <summary>
					/// Saved only when bit 0x0002 of AppliedAttributes is set, which needs a
					/// SelectedMode write before the apply.
					/// </summary>
					private Mode mNewMode = new Mode();
					private WelviRiaFilteringType mNewFiltering = WelviRiaFilteringType.None;

					public IWelviRiaDestinationAttributesImpl(IWelviRiaImpl WelviRia, IOutput output)
					{
						mWelviRia = WelviRia;
						mOutput = output;
						// The command covers the feature's whole destination combination, not only
						// this output.
						mSetAttribs = new SetWelviRiaDestinationsAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Destinations));
					}

					WelviRiaDestinationAttribute[] IWelviRiaDestinationAttributes.Supported
					{
						get
						{
							FindFeatureDestinationSupportedAttributes GetAttrs = new FindFeatureDestinationSupportedAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Destinations));
							ArrayList attrs = new ArrayList();
							// Bit 0x0001 means FilteringType and bit 0x0002 means DisplayMode;
							// each masked value is compared with the bit itself. Example: a mask
							// of 3 gives both, and 2 gives only DisplayMode.
							if ((GetAttrs.SupportedAttributes & 0x0001) == 1)
							{
								attrs.Add(WelviRiaDestinationAttribute.FilteringType);
							}
							if ((GetAttrs.SupportedAttributes & 0x0002) == 2)
							{
								attrs.Add(WelviRiaDestinationAttribute.DisplayMode);
							}
							return (WelviRiaDestinationAttribute[])attrs.ToArray(typeof(WelviRiaDestinationAttribute));
						}
					}

					WelviRiaDestinationAttribute[] IWelviRiaDestinationAttributes.Adjustable
					{
						get
						{
							FindFeatureDestinationsAdjustableAttributes GetAttrs = new FindFeatureDestinationsAdjustableAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Destinations));
							ArrayList attrs = new ArrayList();
							if ((GetAttrs.AdjustableAttributes & 0x0001) == 1)
							{
								attrs.Add(WelviRiaDestinationAttribute.FilteringType);
							}
							if ((GetAttrs.AdjustableAttributes & 0x0002) == 2)
							{
								attrs.Add(WelviRiaDestinationAttribute.DisplayMode);
							}
							return (WelviRiaDestinationAttribute[])attrs.ToArray(typeof(WelviRiaDestinationAttribute));
						}
					}

					bool IWelviRiaDestinationAttributes.IsSupported(WelviRiaDestinationAttribute attrib)
					{
						foreach (WelviRiaDestinationAttribute supported in ThisIWelviRiaDestinationAttributes.Supported)
						{
							if (supported == attrib)
								return true;
						}
						return false;
					}

					bool IWelviRiaDestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute attrib)
					{
						foreach (WelviRiaDestinationAttribute adjustable in ThisIWelviRiaDestinationAttributes.Adjustable)
						{
							if (adjustable == attrib)
								return true;
						}
						return false;
					}

					/// <summary>
					/// A stored filtering value wins; otherwise the driver's int for this output
					/// index is cast to the enum. Unlike SourceRect, no coordinates are shifted.
					/// </summary>
					WelviRiaFilteringType IWelviRiaDestinationAttributes.FilteringType
					{
						get
						{
							if (!ThisIWelviRiaDestinationAttributes.IsSupported(WelviRiaDestinationAttribute.FilteringType)) throw new InvalidOperationException("FilteringType not supported");
							ISettingsEditor settings = UserSharedSettings.SettingsEditor;
							object featureInstance = new Feature.FeatureInstance(mWelviRia.mFeature);
							object storedFiltering = ((ISettingsReader)settings).GetSettingEx(String.Concat("Feature.WelviRia.Filtering.", mWelviRia.mFeature.Adapter.UniqueId), featureInstance);
							if (storedFiltering != null)
							{
								return (WelviRiaFilteringType)storedFiltering;
							}
							GetWelviRiaDestinationAttributes GetAttrs = new GetWelviRiaDestinationAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, mOutput.Index);
							return (WelviRiaFilteringType)GetAttrs.Filtering;
						}
						// Queues the enum as its int value in the pending command; nothing reaches
						// the driver until Apply.
						set
						{
							if (!ThisIWelviRiaDestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.FilteringType)) throw new InvalidOperationException("FilteringType not adjustable");
							mSetAttribs.Filtering = (int)value;
							mNewFiltering = value;
							mFilteringDirty = true;
						}
					}

					/// <summary>
					/// Copies each driver DisplayMode into a Mode, keeping width, height, pixel
					/// depth and refresh rate in driver order; an empty driver list gives an empty
					/// array.
					/// </summary>
					Mode[] IWelviRiaDestinationAttributes.SupportedModes
					{
						get
						{
							if (!ThisIWelviRiaDestinationAttributes.IsSupported(WelviRiaDestinationAttribute.DisplayMode)) throw new InvalidOperationException("SupportedModes not supported");
							GetWelviRiaDestinationAttributes GetAttrs = new GetWelviRiaDestinationAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, mOutput.Index);
							Mode[] modes = new Mode[GetAttrs.SupportedModes.Length];
							for (int i = 0; i < GetAttrs.SupportedModes.Length; i++)
							{
								DisplayMode mode = ((DisplayMode[])GetAttrs.SupportedModes)[i];
								modes[i].Size = new Size(mode.iDisplayWidth, mode.iDisplayHeight);
								modes[i].PixelDepth = mode.iPixelDepth;
								modes[i].Frequency = mode.iRefreshRate;
							}
							return modes;
						}
					}

					Mode IWelviRiaDestinationAttributes.SelectedMode
					{
						get
						{
							if (!ThisIWelviRiaDestinationAttributes.IsSupported(WelviRiaDestinationAttribute.DisplayMode)) throw new InvalidOperationException("SelectedMode not supported");
							// The driver is queried before the settings are read, so this call is
							// made even when a stored mode is returned.
							GetWelviRiaDestinationAttributes GetAttrs = new GetWelviRiaDestinationAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, mOutput.Index);
							ISettingsEditor settings = UserSharedSettings.SettingsEditor;
							object featureInstance = new Feature.FeatureInstance(mWelviRia.mFeature);
							object storedMode = ((ISettingsReader)settings).GetSettingEx(String.Concat("Feature.WelviRia.Mode.", mWelviRia.mFeature.Adapter.UniqueId), featureInstance);
							if (storedMode != null)
							{
								return (Mode)storedMode;
							}
							Mode selectedMode = new Mode();
							selectedMode.Size = new Size(GetAttrs.SelectedMode.iDisplayWidth, GetAttrs.SelectedMode.iDisplayHeight);
							selectedMode.PixelDepth = GetAttrs.SelectedMode.iPixelDepth;
							selectedMode.Frequency = GetAttrs.SelectedMode.iRefreshRate;
							return selectedMode;
						}
						// Accepts only a mode that ArrayList.Contains finds among SupportedModes,
						// matched by Mode's Equals. Example: 1920x1080 at 32 bpp and 60 Hz is
						// accepted only if the driver lists exactly that mode. The setter sends
						// driver queries for both the adjustable and the supported checks.
						set
						{
							if (!ThisIWelviRiaDestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.DisplayMode)) throw new InvalidOperationException("SelectedMode not adjustable");
							ArrayList supportedModes = new ArrayList(ThisIWelviRiaDestinationAttributes.SupportedModes);
							if (!supportedModes.Contains(value)) throw new InvalidOperationException("SelectedMode not in supported modes.");
							mNewMode = value;
							DisplayMode mode = new DisplayMode();
							mode.iDisplayWidth = mNewMode.Size.Width;
							mode.iDisplayHeight = mNewMode.Size.Height;
							mode.iPixelDepth = mNewMode.PixelDepth;
							mode.iRefreshRate = mNewMode.Frequency;
							mSetAttribs.SelectedMode = mode;
							mModeDirty = true;
						}
					}

					/// <summary>
					/// True while either attribute has a queued value.
					/// </summary>
					bool IApplier.IsDirty
					{
						get
						{
							return (mFilteringDirty || mModeDirty);
						}
					}

					bool IApplier.Test(out ICompletionTask[] tasks)
					{
						bool bStatus = false;
						bStatus = mSetAttribs.Test();
						tasks = CompletionTask.FromDriverData(mWelviRia.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						return bStatus;
					}

					/// <summary>
					/// Both dirty flags are cleared even on failure, but the settings are written
					/// only when bStatus is true, each value under its own applied bit. Example:
					/// AppliedAttributes 2 saves the mode and not the filtering.
					/// </summary>
					bool IApplier.Apply(out ICompletionTask[] tasks)
					{
						bool bStatus = false;
						bStatus = mSetAttribs.Apply();
						tasks = CompletionTask.FromDriverData(mWelviRia.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
						mFilteringDirty = false;
						mModeDirty = false;
						if (bStatus)
						{
							ISettingsEditor settings = UserSharedSettings.SettingsEditor;
							object featureInstance = new Feature.FeatureInstance(mWelviRia.mFeature);
							if ((mSetAttribs.AppliedAttributes & 0x0001) == 1)
							{
								settings.SetSettingEx(String.Concat("Feature.WelviRia.Filtering.", mWelviRia.mFeature.Adapter.UniqueId), featureInstance, mNewFiltering);
							}
							if ((mSetAttribs.AppliedAttributes & 0x0002) == 2)
							{
								settings.SetSettingEx(String.Concat("Feature.WelviRia.Mode.", mWelviRia.mFeature.Adapter.UniqueId), featureInstance, mNewMode);
							}
						}
						return bStatus;
					}

					/// <summary>
					/// Drops both pending values by building a fresh command for the current
					/// destination combination.
					/// </summary>
					void IApplier.Reset()
					{
						mFilteringDirty = false;
						mModeDirty = false;
						mSetAttribs = new SetWelviRiaDestinationsAttributes(mWelviRia.mFeature.Adapter.SafeDisplay.Name, (uint)mWelviRia.mFeature.Handle, Matrox.PowerDesk.Features.Feature.OutputCombination.FromOutputs(mWelviRia.mFeature.Destinations));
					}

					/// <summary>
					/// Writes each adjustable attribute back to itself unless the caller already
					/// changed it, so the command carries both values. If a stored mode is no
					/// longer among the supported modes, the SelectedMode write-back throws
					/// InvalidOperationException.
					/// </summary>
					void IAttributesUpdater.UpdateAttributes()
					{
						if (ThisIWelviRiaDestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.FilteringType) && !mFilteringDirty)
						{
							ThisIWelviRiaDestinationAttributes.FilteringType = ThisIWelviRiaDestinationAttributes.FilteringType;
						}
						if (ThisIWelviRiaDestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.DisplayMode) && !mModeDirty)
						{
							ThisIWelviRiaDestinationAttributes.SelectedMode = ThisIWelviRiaDestinationAttributes.SelectedMode;
						}
					}

					/// <summary>
					/// Interface-typed self reference, needed to reach the explicit interface
					/// members.
					/// </summary>
					private IWelviRiaDestinationAttributes ThisIWelviRiaDestinationAttributes
					{
						get
						{
							return this;
						}
					}
				}
			}
		}
	}
}
