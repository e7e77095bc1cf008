/*
 * Wraps the generic Feature layer for the AdjustFeatures feature type. Static helpers report
 * support and availability, list the source and destination output combinations an adapter allows,
 * and return IFeaturesAdjust objects, either for active instances or built from chosen outputs.
 * Each object delegates state, adapter and outputs to an underlying IFeature and creates one
 * attributes object per destination output when it is first requested. Those attribute objects
 * stage fixed-resolution and display-mode changes in a driver request, which the apply pipeline
 * tests and applies through the IApplicable and IApplier members. A successful apply is also
 * stored in user settings, and the getters read that stored value before the driver's.
 */
namespace Matrox.PowerDesk.Features {
  using System;
  using System.Collections;
  using Matrox.PowerDesk;
  using Matrox.PowerDesk.Devices;
  using Matrox.PowerDesk.Escapes;
  using Matrox.PowerDesk.Settings;

  public sealed class FeaturesAdjust
  {
    /// <summary>
    /// The private constructor leaves the static members as the only way to use the class.
    /// </summary>
    private FeaturesAdjust()
    { }

    #region Support

    public static bool IsSupported()
    {
      return Feature.IsSupported(FeatureType.AdjustFeatures);
    }

    public static bool IsSupported(IPowerDeskCompatibleAdapter adapter)
    {
      return Feature.IsSupported(FeatureType.AdjustFeatures, adapter);
    }

    public static bool IsSupported(IPowerDeskCompatibleAdapter adapter, DisplaySetup setup)
    {
      return Feature.IsSupported(FeatureType.AdjustFeatures, setup, adapter);
    }

    public static bool IsAvailable()
    {
      return Feature.IsAvailable(FeatureType.AdjustFeatures);
    }

    public static bool IsAvailable(IPowerDeskCompatibleAdapter adapter)
    {
      return Feature.IsAvailable(FeatureType.AdjustFeatures, adapter);
    }
    #endregion

    #region Outputs combinations

    public static IOutput[][] GetAllSupportedSourceCombinations()
    {
      // Adds the combinations of each adapter to one flat list; an adapter with none adds nothing,
      // so with no adapters the result is an empty array.
      ArrayList result=new ArrayList();

      foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All) {
        result.AddRange(GetAllSupportedSourceCombinations(adapter));
      }

      return (IOutput[][])result.ToArray(typeof(IOutput[]));
    }

    public static IOutput[][] GetAllSupportedSourceCombinations(IPowerDeskCompatibleAdapter adapter)
    {
      ArrayList	result=new ArrayList();

      // Copies the enumerated combinations into a typed IOutput[][] for the caller.
      foreach(IOutput[] combination in Feature.GetAllSupportedSourceCombinations(FeatureType.AdjustFeatures, adapter)) {
        result.Add(combination);
      }

      return (IOutput[][])result.ToArray(typeof(IOutput[]));
    }

    public static IOutput[][] GetAllSupportedDestinationCombinations(IPowerDeskCompatibleAdapter adapter, IOutput[] sources)
    {
      return Feature.GetAllSupportedDestinationCombinations(FeatureType.AdjustFeatures, adapter, sources);
    }

    public static bool IsSourceCombinationValid(IPowerDeskCompatibleAdapter adapter, IOutput[] sources)
    {
      foreach(IOutput[] combination in GetAllSupportedSourceCombinations(adapter)) {
        // Returns true on the first supported combination that ArrayAlgos.Equals matches; an
        // adapter with no supported combinations gives false.
        if (ArrayAlgos.Equals(combination, sources)) return true;
      }
      return false;
    }

    public static bool IsDestinationCombinationValid(IPowerDeskCompatibleAdapter adapter, IOutput[] sources, IOutput[] destinations)
    {
      return Feature.IsDestinationCombinationValid(FeatureType.AdjustFeatures, adapter, sources, destinations);
    }
    #endregion

    #region Advanced/Internal

    /// <summary>
    /// Returns all FeaturesAdjust currently enabled.
    /// </summary>
    internal static IFeaturesAdjust[] GetAllActiveInstances()
    {
      ArrayList list=new ArrayList();

      // Wraps each active IFeature; the wrapper constructor throws on null or on any other feature
      // type.
      foreach(IFeature feature in Feature.GetAllActiveInstances(FeatureType.AdjustFeatures)) {
        list.Add(new IFeaturesAdjustImpl(feature));
      }

      return (IFeaturesAdjust[])list.ToArray(typeof(IFeaturesAdjust));
    }

    internal static IFeaturesAdjust[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
    {
      ArrayList list=new ArrayList();

      foreach(IFeature feature in Feature.GetAllActiveInstances(FeatureType.AdjustFeatures, adapter)) {
        list.Add(new IFeaturesAdjustImpl(feature));
      }

      return (IFeaturesAdjust[])list.ToArray(typeof(IFeaturesAdjust));
    }

    internal static IFeaturesAdjust FromOutputs(IPowerDeskCompatibleAdapter adapter, IOutput[] sources, IOutput[] destinations)
    {
      // Builds a wrapper around a feature created for the given outputs rather than one of the
      // active instances.
      return new IFeaturesAdjustImpl(adapter, sources, destinations);
    }
    #endregion

    /// <summary>
    /// Adapts an IFeature to IFeaturesAdjust and keeps the per-output attribute objects, so values
    /// staged in them last until the apply pipeline consumes them.
    /// </summary>
    private class IFeaturesAdjustImpl: IFeaturesAdjust, IApplicable
    {
      private IFeature mFeature;
      private Hashtable mSourceAttributes      =new Hashtable();
      /// <summary>
      /// Keyed by destination output; each value is an attributes object that also serves as an
      /// updater and an applier.
      /// </summary>
      private Hashtable mDestinationAttributes =new Hashtable();

      public IFeaturesAdjustImpl(IFeature feature)
      {
        if (feature==null)                          throw new ArgumentNullException("feature");
        // Only AdjustFeatures features are accepted, so every later delegation assumes that type.
        if (feature.Type !=FeatureType.AdjustFeatures)  throw new ArgumentException("Not a FeaturesAdjust feature");

        this.mFeature = feature;
      }

      public IFeaturesAdjustImpl(IPowerDeskCompatibleAdapter adapter, IOutput[] sources, IOutput[] destinations)
      {
        // No type check is needed here, because the feature is requested as AdjustFeatures.
        mFeature = Feature.FromOutputs(FeatureType.AdjustFeatures, adapter, sources, destinations);
      }

      #region IFeaturesAdjust Members

      bool IFeaturesAdjust.Active
      {
        get { return mFeature.Active; }
        set { mFeature.Active=value; }
      }

      IPowerDeskCompatibleAdapter IFeaturesAdjust.Adapter
      {
        get { return mFeature.Adapter; }
      }

      IOutput[] IFeaturesAdjust.Sources
      {
        get { 
          // Builds a new IOutput array from the feature's sources on every read.
          ArrayList list=new ArrayList();

          foreach(IOutput output in mFeature.Sources) {
            list.Add(output);
          }

          return (IOutput[])list.ToArray(typeof(IOutput));
        }
      }

      IOutput[] IFeaturesAdjust.Destinations
      {
        get { return mFeature.Destinations; }
      }

      IFeaturesAdjustDestinationAttributes IFeaturesAdjust.GetDestinationAttributes(IOutput destination)
      {
        if (destination==null) throw new ArgumentNullException("destination");
      
        // Creates the attributes object on the first request for a destination and returns the
        // same object afterwards, so values staged through its setters are kept between calls.
        if (mDestinationAttributes[destination]==null) {
          mDestinationAttributes[destination]=DestinationAttributes.FromOutput(this, destination);
        }

        return (IFeaturesAdjustDestinationAttributes)mDestinationAttributes[destination];
      }

      event FeatureChangeHandler IFeaturesAdjust.FeaturesAdjustChanged
      {
        add    { Feature.AttachFeatureChangeNotification(mFeature, value); }
        remove { Feature.DetachFeatureChangeNotification(mFeature, value); }
      }
      #endregion

      #region IApplicable Members

      IStateApplier IApplicable.StateApplier
      {
        get {
          ArrayList list=new ArrayList();
          // Hands every cached attribute object to the feature as an updater and returns the state
          // applier of the IApplicable built from them.
          list.AddRange(mSourceAttributes.Values);
          list.AddRange(mDestinationAttributes.Values);
          return mFeature.GetIApplicable((IAttributesUpdater[])list.ToArray(typeof(IAttributesUpdater))).StateApplier;
        }
      }

      IAttributesApplier[] IApplicable.AttributesAppliers
      {
        get {
          ArrayList appliers=new ArrayList();          
          ArrayList updaters=new ArrayList();

          updaters.AddRange(mSourceAttributes.Values);
          updaters.AddRange(mDestinationAttributes.Values);

          IApplicable applicable=mFeature.GetIApplicable((IAttributesUpdater[])updaters.ToArray(typeof(IAttributesUpdater)));

          // The feature's own appliers come first in the array and the cached attribute objects
          // follow, so a caller walking the array in order runs the attribute appliers last.
          foreach(IAttributesApplier applier in applicable.AttributesAppliers) {
            appliers.Add(applier);
          }

          appliers.AddRange(mSourceAttributes.Values);
          appliers.AddRange(mDestinationAttributes.Values);

          return (IAttributesApplier[])appliers.ToArray(typeof(IAttributesApplier));
        }
      }

      void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
      {
        // Maps the two flags to FeatureChanges bits: state only gives State, both give
        // State|Attributes, neither gives None. The notification is sent in every case, None
        // included.
        FeatureChanges changes=FeatureChanges.None;
        if (stateApplied     ) changes|=FeatureChanges.State;
        if (attributesApplied) changes|=FeatureChanges.Attributes;

        Feature.OnFeatureChange(mFeature, sender, changes);
      }
      #endregion

      /// <summary>
      /// Holds only the factory method; the private constructor prevents instances.
      /// </summary>
      private sealed class DestinationAttributes {
        private DestinationAttributes() {}

        public static IFeaturesAdjustDestinationAttributes FromOutput(IFeaturesAdjustImpl featuresAdjust, IOutput output) {
          return new IFeaturesAdjustDestinationAttributesImpl(featuresAdjust, output);
        }
        
        /// <summary>
        /// Attributes of one destination output. It asks the driver which attributes are supported
        /// and what their current values are, stages changes in mSetAttribs and applies them.
        /// </summary>
        private class IFeaturesAdjustDestinationAttributesImpl : IFeaturesAdjustDestinationAttributes, IAttributesApplier, IApplier, IAttributesUpdater {
          private IFeaturesAdjustImpl mFeaturesAdjust;
          private IOutput mOutput;

          /// <summary>
          /// The driver request that accumulates staged values; Reset replaces it with a new, empty
          /// one.
          /// </summary>
          private SetFeatureAdjustDestinationsAttributes mSetAttribs;
      
          /// <summary>
          /// Set by a setter and cleared by Apply or Reset; IsDirty reports either flag.
          /// </summary>
          private bool mModeDirty;
          private bool mFixedResolutionDirty;
          
          // values to put into the right registry key when the attributes are applied.
          private DisplayModeEx mNewMode=new DisplayModeEx();
          /// <summary>
          /// Copies of the staged values, written to user settings only after a successful Apply.
          /// </summary>
          private FeaturesAdjustFixedResolution mNewFixedResolution=FeaturesAdjustFixedResolution.Off;

          public IFeaturesAdjustDestinationAttributesImpl(IFeaturesAdjustImpl featuresAdjust, IOutput output) {
            this.mFeaturesAdjust = featuresAdjust;
            this.mOutput         = output;

            // The set request covers the feature's whole destination combination, not only
            // mOutput.
            this.mSetAttribs     = new SetFeatureAdjustDestinationsAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeaturesAdjust.mFeature.Destinations));
          }

          #region IFeaturesAdjustDestinationAttributes Members

          FeaturesAdjustDestinationAttribute[] IFeaturesAdjustDestinationAttributes.Supported
          {
            get { 
              // The driver is queried on every read. Bit 0x1 stands for FixedResolution and bit
              // 0x2 for DisplayMode, so a mask of 0x3 gives both and 0x2 gives only DisplayMode.
              FindFeatureDestinationSupportedAttributes attributes=new FindFeatureDestinationSupportedAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeaturesAdjust.mFeature.Destinations));
              
              ArrayList list=new ArrayList();

              if ((attributes.SupportedAttributes & 0x1)==0x1) list.Add(FeaturesAdjustDestinationAttribute.FixedResolution);
              if ((attributes.SupportedAttributes & 0x2)==0x2) list.Add(FeaturesAdjustDestinationAttribute.DisplayMode);

              return (FeaturesAdjustDestinationAttribute[])list.ToArray(typeof(FeaturesAdjustDestinationAttribute));
            }
          }

          FeaturesAdjustDestinationAttribute[] IFeaturesAdjustDestinationAttributes.Adjustable
          {
            get { 
              FindFeatureDestinationsAdjustableAttributes attributes=new FindFeatureDestinationsAdjustableAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeaturesAdjust.mFeature.Destinations));
              
              ArrayList list=new ArrayList();

              if ((attributes.AdjustableAttributes & 0x1)==0x1) list.Add(FeaturesAdjustDestinationAttribute.FixedResolution);
              if ((attributes.AdjustableAttributes & 0x2)==0x2) list.Add(FeaturesAdjustDestinationAttribute.DisplayMode);

              return (FeaturesAdjustDestinationAttribute[])list.ToArray(typeof(FeaturesAdjustDestinationAttribute));
            }
          }

          bool IFeaturesAdjustDestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute attrib)
          {
            // Reads Supported, so each check makes a new driver query.
            foreach(FeaturesAdjustDestinationAttribute entry in ThisIFeaturesAdjustDestinationAttributes.Supported) {
              if (entry==attrib) return true;
            }

            return false;
          }

          bool IFeaturesAdjustDestinationAttributes.IsAdjustable(FeaturesAdjustDestinationAttribute attrib)
          {
            // Reads Adjustable, which also queries the driver each time.
            foreach(FeaturesAdjustDestinationAttribute entry in ThisIFeaturesAdjustDestinationAttributes.Adjustable) {
              if (entry==attrib) return true;
            }

            return false;
          }

          FeaturesAdjustFixedResolution IFeaturesAdjustDestinationAttributes.FixedResolution
          {
            get {
              // A value saved in user settings for this feature instance takes precedence; the
              // driver is asked only when no setting exists.
              if (!ThisIFeaturesAdjustDestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.FixedResolution)) throw new InvalidOperationException("Apply customizations not supported");
            
              // now try to get the attribs from the registry.
              ISettingsEditor editor=UserSettings.SettingsEditor;
              object searchCriteria=new Feature.FeatureInstance(mFeaturesAdjust.mFeature);
              object resultValue=editor.GetSettingEx("Feature.FeaturesAdjust.FixedResolution", searchCriteria);

              if (resultValue!=null) {
                return (FeaturesAdjustFixedResolution)resultValue;
              }

              // look it up at the driver level.
              GetFeatureAdjustDestinationAttributes attributes=new GetFeatureAdjustDestinationAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, mOutput.Index);

              // The driver read is per output, using mOutput.Index.
              return (FeaturesAdjustFixedResolution)attributes.FixedResolution;
            }
            set {
              // Adjustable is checked here, not Supported, so a value can be readable yet refused
              // on write.
              if (!ThisIFeaturesAdjustDestinationAttributes.IsAdjustable(FeaturesAdjustDestinationAttribute.FixedResolution)) throw new InvalidOperationException("Apply customization not adjustable");
            
              // Only stages the value; nothing reaches the driver until Apply.
              mSetAttribs.FixedResolution=(int)value;
              mNewFixedResolution        =value;
              mFixedResolutionDirty      =true;
            }
          }

          DisplayModeEx[] IFeaturesAdjustDestinationAttributes.SupportedModes
          {
            get {
              if (!ThisIFeaturesAdjustDestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.DisplayMode)) throw new InvalidOperationException("SupportedModes not supported");

              GetFeatureAdjustDestinationAttributes attributes=new GetFeatureAdjustDestinationAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, mOutput.Index);

              // Copies the driver's modes into a new typed array.
              ArrayList list=new ArrayList(attributes.SupportedModes);

              return (DisplayModeEx[])list.ToArray(typeof(DisplayModeEx));
            }
          }

          DisplayModeEx IFeaturesAdjustDestinationAttributes.SelectedMode
          {
            get {
              if (!ThisIFeaturesAdjustDestinationAttributes.IsSupported(FeaturesAdjustDestinationAttribute.DisplayMode)) throw new InvalidOperationException("SelectedMode not supported");

              // The driver is queried before the settings lookup, even when a stored setting is
              // then returned.
              GetFeatureAdjustDestinationAttributes attributes=new GetFeatureAdjustDestinationAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, mOutput.Index);

              // now try to get the attribs from the registry.
              ISettingsEditor editor=UserSettings.SettingsEditor;
              object searchCriteria=new Feature.FeatureInstance(mFeaturesAdjust.mFeature);
              object resultValue=editor.GetSettingEx("Feature.FeaturesAdjust.Mode", searchCriteria);
                
              if (resultValue!=null) {
                return (DisplayModeEx)resultValue;
              }

              return attributes.SelectedMode;
            }
            set {
              if (!ThisIFeaturesAdjustDestinationAttributes.IsAdjustable(FeaturesAdjustDestinationAttribute.DisplayMode)) throw new InvalidOperationException("SelectedMode not adjustable");

              // Validates against a new driver list using ArrayList.Contains, which compares with
              // DisplayModeEx.Equals; a mode not in the list throws and stages nothing.
              ArrayList supportedModes=new ArrayList(ThisIFeaturesAdjustDestinationAttributes.SupportedModes);

              if (!supportedModes.Contains(value)) {
                throw new InvalidOperationException("SelectedMode not in supported modes.");
              }

              mSetAttribs.SelectedMode=value;
              mNewMode=value;
              mModeDirty=true;
            }
          }
          #endregion

          #region IApplier Members

          bool IApplier.IsDirty
          {
            // True while either attribute holds a staged value not yet applied or reset.
            get { return mFixedResolutionDirty || mModeDirty; }
          }

          bool IApplier.Test(out ICompletionTask[] tasks)
          {
            bool result=false;

            // state
            result=mSetAttribs.Test();

            // Completion tasks come from the same request's driver data after Test, converted for
            // the adapter's display.
            tasks=CompletionTask.FromDriverData(mFeaturesAdjust.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

            return result;
          }

          bool IApplier.Apply(out ICompletionTask[] tasks)
          {
            bool result=false;

            // state
            result=mSetAttribs.Apply();

            // Tasks are read after Apply, so they describe the applied request.
            tasks=CompletionTask.FromDriverData(mFeaturesAdjust.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

            // reset flags
            mFixedResolutionDirty=false;
            // The flags are cleared whether or not Apply succeeded, while mSetAttribs keeps its
            // staged values until Reset.
            mModeDirty=false;

            if (result) {
              // save the attributes in the registry
              ISettingsEditor editor=UserSettings.SettingsEditor;
              object searchCriteria=new Feature.FeatureInstance(mFeaturesAdjust.mFeature);

              // Saves only the attributes the driver reports as applied (0x1 fixed resolution, 0x2
              // mode); later getter reads return these saved values.
              if ((mSetAttribs.AppliedAttributes & 0x1)==0x1) editor.SetSettingEx("Feature.FeaturesAdjust.FixedResolution", searchCriteria, mNewFixedResolution);
              if ((mSetAttribs.AppliedAttributes & 0x2)==0x2) editor.SetSettingEx("Feature.FeaturesAdjust.Mode", searchCriteria, mNewMode);
            }

            return result;
          }

          void IApplier.Reset()
          {
            mFixedResolutionDirty=false;
            mModeDirty=false;

            // A new request discards every staged value.
            mSetAttribs=new SetFeatureAdjustDestinationsAttributes(mFeaturesAdjust.mFeature.Adapter.SafeDisplay.Name, (uint)mFeaturesAdjust.mFeature.Handle, Feature.OutputCombination.FromOutputs(mFeaturesAdjust.mFeature.Destinations));
          }
          #endregion

          #region IAttributesUpdater Members

          void IAttributesUpdater.UpdateAttributes()
          {
            // Each adjustable attribute without a staged value has its current value read and
            // assigned back, so the request carries full values. The setters mark it dirty, so
            // IsDirty is true afterwards.
            if (ThisIFeaturesAdjustDestinationAttributes.IsAdjustable(FeaturesAdjustDestinationAttribute.FixedResolution)
              && !mFixedResolutionDirty) {
              ThisIFeaturesAdjustDestinationAttributes.FixedResolution = ThisIFeaturesAdjustDestinationAttributes.FixedResolution;
            }
            if (ThisIFeaturesAdjustDestinationAttributes.IsAdjustable(FeaturesAdjustDestinationAttribute.DisplayMode) 
              && !mModeDirty) {
              ThisIFeaturesAdjustDestinationAttributes.SelectedMode = ThisIFeaturesAdjustDestinationAttributes.SelectedMode;
            }
          }
          #endregion

          /// <summary>
          /// Casts to the interface so that the explicit implementations can call each other.
          /// </summary>
          private IFeaturesAdjustDestinationAttributes ThisIFeaturesAdjustDestinationAttributes
          {
            get { return this; }
          }
        }
      }
    }
  }
}
