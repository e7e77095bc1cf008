/*
 * Wraps the driver's monitor adjust feature for a single output. That output is used as both the
 * feature's source and its destination. Each getter checks the driver's supported mask before it
 * reads live values, and each setter checks the adjustable mask. Setters only store values in a
 * pending attribute set and mark it dirty. The values reach the driver when the applier chain
 * calls Test or Apply: the feature's state applier runs first, then this object as the last
 * attributes applier. OnCompletion raises the feature change notification that every wrapper of
 * the same feature instance shares.
 */
using System;
using System.Collections;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Features {
/// <summary>
/// Monitor Adjust feature
/// </summary>
/// <remarks>Use this class to manage outputs whose monitor image can be adjusted (position,
/// size, refresh rate and customizations).
/// </remarks>
public sealed class MonitorAdjust
{
	#region private constructor
	/// <summary>
	/// Only static members are used, so no instance is ever made.
	/// </summary>
	private MonitorAdjust(){}
	#endregion

    /// <summary>
    /// Is the feature supported by the adapter
    /// </summary>
    public static bool IsSupported(IPowerDeskCompatibleAdapter adapter)
    {
        // This reports only the driver's support for the feature type on the adapter, not whether
        // any output can take it now.
        return Feature.IsSupported(FeatureType.AdjustMonitor, adapter);
    }

	internal static IMonitorAdjust FromOutput(
		IPowerDeskCompatibleAdapter adapter, 
		IOutput output) {

		// Each call builds a new wrapper. Feature.FromOutputs reuses the driver's existing
		// instance on this output or creates an inactive one, and it throws when the driver
		// refuses. Two wrappers of the same output therefore share a handle but keep separate
		// staged attributes.
		return new IMonitorAdjustImpl(
			adapter, 
			output);
	}

    /// <summary>
    /// Wraps one monitor adjust feature. Attribute changes are staged in mSetAttribs and marked
    /// dirty, and reach the driver only when the applier chain calls Apply.
    /// </summary>
    private class IMonitorAdjustImpl : MarshalByRefObject, IMonitorAdjust, IApplicable, IAttributesApplier, IApplier 
    {
        private IFeature							mFeature;
        /// <summary>
        /// Holds the values staged by the setters until Apply sends them; Reset replaces it with a
        /// fresh set.
        /// </summary>
        private SetMonitorAdjustDestinationsAttributes	mSetAttribs;
        /// <summary>
        /// Every setter sets this; Apply and Reset clear it.
        /// </summary>
        private bool								mDirty = false;

        public IMonitorAdjustImpl(	IPowerDeskCompatibleAdapter	adapter,
							 IOutput						output) {
            // The same output is passed as both source and destination.
            mFeature = Feature.FromOutputs(
                FeatureType.AdjustMonitor,
                adapter,
                new Matrox.PowerDesk.Devices.IOutput[1] {output},
                new Matrox.PowerDesk.Devices.IOutput[1] {output});

            // This has to come after mFeature is assigned, because NewSetAttribs reads its
            // adapter, handle and destinations.
            mSetAttribs	= NewSetAttribs();
        }

        private SetMonitorAdjustDestinationsAttributes NewSetAttribs()
        {
            // The destination is a one-bit output mask; for output index 2 it is 1 << 2 = 4.
            return new SetMonitorAdjustDestinationsAttributes(
                mFeature.Adapter.SafeDisplay.Name,
                (uint)mFeature.Handle,
                Feature.OutputCombination.FromOutputs(
                    mFeature.Destinations));
        }

        private GetMonitorAdjustDestinationAttributes Current
        {
            get
            {
                // A new driver query is made on every read, for the output at Sources[0], which is
                // also the destination.
                return new GetMonitorAdjustDestinationAttributes(
                    mFeature.Adapter.SafeDisplay.Name,
                    (uint)mFeature.Handle,
                    mFeature.Sources[0].Index);
            }
        }

        #region IMonitorAdjust Members

        public bool Active
        {
            get { return mFeature.Active; }
            // This only stages the state in the feature; the state applier puts it into effect.
            set	{mFeature.Active = value;}
        }

        public IPowerDeskCompatibleAdapter Adapter
        {
            get	{return mFeature.Adapter;}
        }

        public IOutput Output
        {
            // The sources are read from the driver on each access.
            get	{return mFeature.Sources[0];}
        }

        public MonitorAdjustAttribute[] Supported
        {
            get
            {
                // The mask is queried anew on every call, so each IsSupported check and each
                // getter costs a driver call.
                FindFeatureDestinationSupportedAttributes supportedAttr =
                    new FindFeatureDestinationSupportedAttributes(
                        mFeature.Adapter.SafeDisplay.Name,
                        (uint)mFeature.Handle, 
                        Feature.OutputCombination.FromOutputs(mFeature.Destinations));
                return ToAttributes(supportedAttr.SupportedAttributes);
            }
        }

        public MonitorAdjustAttribute[] Adjustable
        {
            get
            {
                FindFeatureDestinationsAdjustableAttributes adjustAttr = 
                    new FindFeatureDestinationsAdjustableAttributes(
                        mFeature.Adapter.SafeDisplay.Name,
                        (uint)mFeature.Handle, 
                        Feature.OutputCombination.FromOutputs(mFeature.Destinations));
                return ToAttributes(adjustAttr.AdjustableAttributes);
            }
        }

        /// <summary>
        /// Each MonitorAdjustAttribute value is the driver's bit for that attribute.
        /// </summary>
        private static MonitorAdjustAttribute[] ToAttributes(int mask)
        {
            ArrayList list = new ArrayList();
            foreach (MonitorAdjustAttribute attrib in Enum.GetValues(typeof(MonitorAdjustAttribute)))
            {
                // An attribute is kept only when all of its bits are in the mask. For example, a
                // mask of 5 keeps a value of 4 but not a value of 2. A zero-valued attribute would
                // always match.
                if ((mask & (int)attrib) == (int)attrib)
                {
                    list.Add(attrib);
                }
            }
            return (MonitorAdjustAttribute[])list.ToArray(typeof(MonitorAdjustAttribute));
        }

        public bool IsSupported(MonitorAdjustAttribute attrib)
        {
            // This searches a freshly queried list; it goes through the interface because
            // Supported is defined there.
            foreach (MonitorAdjustAttribute anAttrib in ThisIMonitorAdjust.Supported)
            {
                if (anAttrib == attrib) return true;
            }
            return false;
        }

        public bool IsAdjustable(MonitorAdjustAttribute attrib)
        {
            foreach (MonitorAdjustAttribute anAttrib in ThisIMonitorAdjust.Adjustable)
            {
                if (anAttrib == attrib) return true;
            }
            return false;
        }

        public bool OnTop
        {
            get
            {
                // Reads the feature stack of the output, not of the handle.
                GetFeatureDestinationStack dstStack = 
                    new GetFeatureDestinationStack(
                        mFeature.Adapter.SafeDisplay.Name,
                        mFeature.Sources[0].Index);
                // On top means this feature's handle is first in the output's feature stack.
                return (dstStack.Features.IndexOf((uint)mFeature.Handle) == 0);
            }
            set
            {
                // Only true is accepted; assigning false throws.
                if (value == false)  throw new InvalidOperationException("Can't set the OnTop property to false");
                BringFeatureToTop bringToTop =
                    new BringFeatureToTop(
                        mFeature.Adapter.SafeDisplay.Name,
                        (uint)mFeature.Handle,
                        Feature.OutputCombination.FromOutputs(mFeature.Sources));
                // Unlike the attribute setters, this acts on the driver at once and is not staged
                // for the applier chain.
                bringToTop.Bring();
                // It succeeds only when the driver reports exactly the source output's mask as
                // brought to top; any other mask throws.
                if (bringToTop.DestinationsBroughtToTop != Feature.OutputCombination.FromOutputs(mFeature.Sources))
                    throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
            }
        }

        public bool CustomizationsInUse
        {
            get
            {
                // Unsupported attributes throw instead of returning a default value.
                if (ThisIMonitorAdjust.IsSupported(MonitorAdjustAttribute.CustomizationsInUse) == false)
                    throw new InvalidOperationException("CustomizationsInUse not supported");
                // This reads the driver's current value, not a staged one, so between a set and
                // Apply it still returns the old value.
                return Current.CustomizationsInUse;
            }
            set
            {
                if (ThisIMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.CustomizationsInUse) == false)
                    throw new InvalidOperationException("CustomizationsInUse not adjustable");
                // Staged only; nothing is sent until Apply.
                this.mSetAttribs.CustomizationsInUse = value;
                this.mDirty = true;
            }
        }

        public int RefreshRate
        {
            get
            {
                if (ThisIMonitorAdjust.IsSupported(MonitorAdjustAttribute.Refresh) == false)
                    throw new InvalidOperationException("RefreshRate not supported");
                return Current.Refresh;
            }
            set
            {
                if (ThisIMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.Refresh) == false)
                    throw new InvalidOperationException("RefreshRate not adjustable");
                this.mSetAttribs.Refresh = value;
                this.mDirty = true;
            }
        }

        public bool CurrentModeCustomized
        {
            get
            {
                if (ThisIMonitorAdjust.IsSupported(MonitorAdjustAttribute.CurrentModeCustomized) == false)
                    throw new InvalidOperationException("CurrentModeCustomized not supported");
                return Current.CurrentModeCustomized;
            }
            set
            {
                if (ThisIMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.CurrentModeCustomized) == false)
                    throw new InvalidOperationException("CurrentModeCustomized not adjustable");
                this.mSetAttribs.CurrentModeCustomized = value;
                this.mDirty = true;
            }
        }

        public bool OutsideWindowsPruning
        {
            get
            {
                if (ThisIMonitorAdjust.IsSupported(MonitorAdjustAttribute.OutsideWindowsPruning) == false)
                    throw new InvalidOperationException("OutsideWindowsPruning not supported");
                // This attribute has no setter and can only be read.
                return Current.OutsideWindowsPruning;
            }
        }

        /// <summary>
        /// Write only: the command is stored in the staged set and sent with it at Apply.
        /// </summary>
        public CustomizationCommand CustomizationCommand
        {
            set
            {
                if (ThisIMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.CustomizationCommand) == false)
                    throw new InvalidOperationException("CustomizationCommand not adjustable");
                // The enum values are the driver's command codes.
                this.mSetAttribs.CustomizationCommand = (int)value;
                this.mDirty = true;
            }
        }

        public ImageCommand ImageCommand
        {
            set
            {
                if (ThisIMonitorAdjust.IsAdjustable(MonitorAdjustAttribute.ImageCommand) == false)
                    throw new InvalidOperationException("ImageCommand not adjustable");
                this.mSetAttribs.ImageCommand = (int)value;
                this.mDirty = true;
            }
        }

        public event FeatureChangeHandler MonitorAdjustChanged
        {
            add
            {
                // Handlers are kept under the instance's type, adapter and outputs, so wrappers of
                // the same feature instance hear each other's changes.
                Feature.AttachFeatureChangeNotification(mFeature, value);
            }

            remove
            {
                Feature.DetachFeatureChangeNotification(mFeature, value);
            }
        }

        public IStateApplier StateApplier 
        {
            // With no updaters, GetIApplicable fills in no attributes. What comes back is the
            // feature's own activation-state applier.
            get {return mFeature.GetIApplicable(new IAttributesUpdater[0]).StateApplier;}
        }

        public IAttributesApplier[] AttributesAppliers 
        {
            get 
            {
                ArrayList list = new ArrayList();

                // The feature contributes its own attributes appliers first; Feature returns an
                // empty array for these.
                foreach (IAttributesApplier applier in mFeature.GetIApplicable(new IAttributesUpdater[0]).AttributesAppliers) {
                    list.Add(applier);
                }

                // Add our attribs applier last
                list.Add(this);

                // Because this object is last, its attributes are applied after any the feature
                // supplies.
                return (IAttributesApplier[])list.ToArray(typeof(IAttributesApplier));
            }
        }

        #endregion

        #region IApplicable Members
        /// <summary>
        /// Maps the two flags onto FeatureChanges just as the feature's own applicable does, then
        /// notifies every handler attached to this instance.
        /// </summary>
        void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied) {
            FeatureChanges changed = FeatureChanges.None;

            if (stateApplied)
                changed |= FeatureChanges.State;

            if (attributesApplied)
                changed |= FeatureChanges.Attributes;

            Feature.OnFeatureChange(mFeature, sender, changed);
        }
        #endregion

        #region IApplier Members

        bool IApplier.IsDirty 
        {
            get { return mDirty; }
        }

        bool IApplier.Test(out ICompletionTask[] tasks) {
            // Test sends the staged set in test mode and leaves mDirty set; the completion tasks
            // come from the driver's reply to this set.
            bool result	= this.mSetAttribs.Test();
            tasks	= CompletionTask.FromDriverData(
                mFeature.Adapter.SafeDisplay,
                mSetAttribs.CompletionTasks);

            return result;
        }

        bool IApplier.Apply(out ICompletionTask[] tasks) {
            bool result	= this.mSetAttribs.Apply();
            tasks	= CompletionTask.FromDriverData(
                mFeature.Adapter.SafeDisplay,
                mSetAttribs.CompletionTasks);

            // This is cleared even when Apply returns false; the staged values stay in mSetAttribs
            // until Reset.
            mDirty	= false;

            return result;
        }

        void IApplier.Reset() 
        {
            mDirty				= false;
            // Drops all staged values by starting a fresh set for the same handle and
            // destinations.
            this.mSetAttribs	= NewSetAttribs();
        }

        #endregion

        /// <summary>
        /// Returns this object as IMonitorAdjust, so the attribute checks go through its interface
        /// members.
        /// </summary>
        private IMonitorAdjust ThisIMonitorAdjust {
            get {
                return this;
            }
        }
    }
}
}
