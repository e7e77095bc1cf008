/*
 * Gives callers a zoom-specific view of the generic Feature layer. The static queries pass
 * FeatureType.Zoom to Feature for support, availability and valid source or destination
 * combinations, and turn plain source outputs into attached outputs. Active or newly built zoom
 * features are wrapped in IZoomImpl, which reads adapter, sources and destinations through the
 * wrapped IFeature and hands out cached attribute objects for each output. Attribute setters only
 * record values in pending driver requests. Through IApplicable those objects reach the feature's
 * state applier and attribute appliers; Apply sends the request and saves applied values in user
 * settings. Attribute reads prefer user settings over driver queries, and OnCompletion reports the
 * result back to Feature as change flags.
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
    /// Static front end for the zoom feature type. Its only constructor is private, so it is never
    /// instantiated, and every instance-level behaviour lives in the nested IZoomImpl.
    /// </summary>
    public sealed class Zoom
    {
	
        private Zoom()
        {
        }

        /// <summary>
        /// Asks Feature whether zoom is supported at all, without naming an adapter. The overloads
        /// below narrow the same query to one adapter, or to an adapter and a display setup.
        /// </summary>
        public static bool IsSupported()
        {
            return Feature.IsSupported(FeatureType.Zoom);
        }
    
        public static bool IsSupported(IPowerDeskCompatibleAdapter adapter)
        {
            return Feature.IsSupported(FeatureType.Zoom, adapter);
        }
    
        /// <summary>
        /// The arguments are passed on with setup before adapter, which is the reverse of this
        /// method's parameter order.
        /// </summary>
        public static bool IsSupported(IPowerDeskCompatibleAdapter adapter, DisplaySetup setup)
        {
            return Feature.IsSupported(FeatureType.Zoom, setup, adapter);
        }

        /// <summary>
        /// Availability is a query separate from support. Both are answered by Feature and nothing
        /// is cached here, so each call asks again.
        /// </summary>
        public static bool IsAvailable()
        {
            return Feature.IsAvailable(FeatureType.Zoom);
        }
    
        public static bool IsAvailable(IPowerDeskCompatibleAdapter adapter)
        {
            return Feature.IsAvailable(FeatureType.Zoom, adapter);
        }
        
        /// <summary>
        /// Runs the per-adapter overload for each adapter in PowerDeskCompatibleAdapter.All. With
        /// no adapters, the result is an empty array and not null.
        /// </summary>
        public static IAttachedOutput[][] GetAllSupportedSourceCombinations()
        {
            ArrayList combos = new ArrayList();
            
            foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
                combos.AddRange(Zoom.GetAllSupportedSourceCombinations(adapter));
            
            // The combinations of all adapters are joined into one list, so each entry belongs to
            // exactly one adapter.
            return (IAttachedOutput[][])combos.ToArray(typeof(IAttachedOutput[]));
        }
        
        /// <summary>
        /// Each combination from Feature arrives as plain IOutput values and is converted element
        /// by element through AttachedOutput.FromOutput, keeping order. The result therefore has
        /// the same number of combinations, and the same size for each, as Feature's list.
        /// </summary>
        public static IAttachedOutput[][] GetAllSupportedSourceCombinations(IPowerDeskCompatibleAdapter adapter)
        {
            ArrayList combos = new ArrayList();
            
            foreach (IOutput[] sources in Feature.GetAllSupportedSourceCombinations(FeatureType.Zoom, adapter))
            {
                ArrayList attachedSources = new ArrayList();
                foreach (IOutput source in sources) attachedSources.Add(AttachedOutput.FromOutput(source));
                // ToArray with an element type gives a typed IAttachedOutput[] rather than
                // object[], and the outer ToArray and cast to IAttachedOutput[][] depend on that.
                combos.Add((IAttachedOutput[])attachedSources.ToArray(typeof(IAttachedOutput)));
            }
            
            return (IAttachedOutput[][])combos.ToArray(typeof(IAttachedOutput[]));
        }
        
        /// <summary>
        /// Destinations are looked up for a given set of sources and come back as plain IOutput
        /// values, without the attached-output conversion applied to sources.
        /// </summary>
        public static IOutput[][] GetAllSupportedDestinationCombinations(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
        {
            return Feature.GetAllSupportedDestinationCombinations(FeatureType.Zoom, adapter, sources);
        }
        
        /// <summary>
        /// The adapter's full list of supported combinations is rebuilt on every call and nothing
        /// is cached, so each check repeats the Feature query and the conversion.
        /// </summary>
        public static bool IsSourceCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
        {
            // A combination is valid only when it equals one of the adapter's supported
            // combinations as an array. ArrayAlgos.Equals decides whether the order of sources
            // matters.
            foreach (IAttachedOutput[] combo in GetAllSupportedSourceCombinations(adapter))
                if (ArrayAlgos.Equals(combo, sources))
                    return true;
            
            return false;
        }
        
        /// <summary>
        /// Destination validity is left entirely to Feature, with no local list comparison like the
        /// source check above.
        /// </summary>
        public static bool IsDestinationCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
        {
            return Feature.IsDestinationCombinationValid(FeatureType.Zoom, adapter, sources, destinations);
        }
    
        /// <summary>
        /// Each active zoom feature reported by Feature gets a new IZoomImpl on every call. Pending
        /// attribute edits made through a wrapper from an earlier call are not visible in these new
        /// wrappers, because each wrapper has its own cache.
        /// </summary>
        internal static IZoom[] GetAllActiveInstances()
        {
            ArrayList zooms = new ArrayList();
            
            foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.Zoom))
                zooms.Add(new IZoomImpl(feature));
            
            return (IZoom[])zooms.ToArray(typeof(IZoom));
        }
        
        internal static IZoom[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
        {
            ArrayList zooms = new ArrayList();
            
            foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.Zoom, adapter))
                zooms.Add(new IZoomImpl(feature));
            
            return (IZoom[])zooms.ToArray(typeof(IZoom));
        }
    
        /// <summary>
        /// Creates a wrapper whose feature comes from Feature.FromOutputs. Unlike the IFeature
        /// constructor, this path makes no null or type check of its own.
        /// </summary>
        internal static IZoom FromOutputs(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
        {
            return new IZoomImpl(adapter, sources, destinations);
        }

        /// <summary>
        /// Adapts one IFeature to IZoom and IApplicable. Property reads go straight to the feature.
        /// Attribute objects are cached in two hash tables keyed by output, and the same objects
        /// feed both the state applier and the attribute appliers.
        /// </summary>
        private class IZoomImpl : IZoom, IApplicable
        {
	
            /// <summary>
            /// The wrapped feature is set once in either constructor. Every property, event,
            /// attribute request and applier built here goes through it.
            /// </summary>
            private IFeature mFeature;
            
            /// <summary>
            /// Attribute objects are created on demand and cached per output. Only attributes that
            /// have been requested take part in applying, through StateApplier and
            /// AttributesAppliers.
            /// </summary>
            private Hashtable mSourceAttributes = new Hashtable();
            /// <summary>
            /// Same caching rule for destinations, kept in a separate table keyed by the
            /// destination output.
            /// </summary>
            private Hashtable mDestinationAttributes = new Hashtable();
        
            public IZoomImpl(IFeature feature)
            {
                if (feature == null) throw new ArgumentNullException("feature");
                // Wrapping a feature of another type is rejected, since every attribute request
                // here is a zoom request.
                if (feature.Type != FeatureType.Zoom) throw new ArgumentException("Not a Zoom feature");
                
                mFeature = feature;
            }
        
            /// <summary>
            /// Builds the feature from outputs; any checking of the arguments is left to
            /// Feature.FromOutputs.
            /// </summary>
            public IZoomImpl(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
            {
                mFeature = Feature.FromOutputs(FeatureType.Zoom, adapter, sources, destinations);
            }
            
            /// <summary>
            /// Setting Active only passes the value on to the feature; no cached attributes are
            /// applied by this setter.
            /// </summary>
            bool IZoom.Active
            {
                get { return mFeature.Active; }
                set { mFeature.Active = value; }
            }
        
            IPowerDeskCompatibleAdapter IZoom.Adapter
            {
                get { return mFeature.Adapter; }
            }
        
            /// <summary>
            /// Builds a new array on every read by converting the feature's sources with
            /// AttachedOutput.FromOutput. Writing into the returned array therefore does not change
            /// the feature's own source list.
            /// </summary>
            IAttachedOutput[] IZoom.Sources
            {
                get 
                { 
                    ArrayList attachedSources = new ArrayList();
                    foreach (IOutput source in mFeature.Sources) attachedSources.Add(AttachedOutput.FromOutput(source));
                    return (IAttachedOutput[])attachedSources.ToArray(typeof(IAttachedOutput));
                }
            }
        
            /// <summary>
            /// Passes the feature's destinations through without conversion, unlike Sources.
            /// </summary>
            IOutput[] IZoom.Destinations
            {
                get { return mFeature.Destinations; }
            }
        
            /// <summary>
            /// The same attributes object is returned for the same source each time, so pending
            /// edits on it survive until Apply or Reset.
            /// </summary>
            IZoomSourceAttributes IZoom.GetSourceAttributes(IAttachedOutput source)
            {
                if (source == null) throw new ArgumentNullException("source");
                
                // Hashtable returns null for a missing key, and that null is the signal to create
                // the object. Keys match by the output's own Equals and GetHashCode.
                if (mSourceAttributes[source] == null)
                    mSourceAttributes[source] = SourceAttributes.FromOutput(this, source);
                
                return (IZoomSourceAttributes)mSourceAttributes[source];
            }
        
            /// <summary>
            /// Same create-once caching as for sources, in the destination table.
            /// </summary>
            IZoomDestinationAttributes IZoom.GetDestinationAttributes(IOutput destination)
            {
                if (destination == null) throw new ArgumentNullException("destination");
                
                if (mDestinationAttributes[destination] == null)
                    mDestinationAttributes[destination] = DestinationAttributes.FromOutput(this, destination);
                
                return (IZoomDestinationAttributes)mDestinationAttributes[destination];
            }
            
            IZoomMultipleSourcesAttributes IZoom.GetMultipleSourcesAttributes(IAttachedOutput[] sources)
            {
                // Multiple-source and multiple-destination attributes are not offered; callers get
                // null.
                return null;
            }
        
            IZoomMultipleDestinationsAttributes IZoom.GetMultipleDestinationsAttributes(IOutput[] destinations)
            {
                return null;
            }
        
            /// <summary>
            /// Subscribing and unsubscribing are forwarded to Feature for the wrapped feature; this
            /// wrapper keeps no handler list of its own.
            /// </summary>
            event FeatureChangeHandler IZoom.ZoomChanged
            {
                add { Feature.AttachFeatureChangeNotification(mFeature, value); }
                remove { Feature.DetachFeatureChangeNotification(mFeature, value); }
            }

            /// <summary>
            /// Built anew on every read from the attribute objects created so far. Outputs whose
            /// attributes were never requested add no updater, so an empty cache gives the feature
            /// an empty updater array.
            /// </summary>
            IStateApplier IApplicable.StateApplier
            {
                get
                {
                    // collect the attribute updaters of all sources and destinations
                    ArrayList updaters = new ArrayList();
                    updaters.AddRange(this.mSourceAttributes.Values);
                    updaters.AddRange(this.mDestinationAttributes.Values);

                    // The feature's state applier is built with the pending attribute updaters, so
                    // they are passed along with the state change.
                    return mFeature.GetIApplicable((IAttributesUpdater[])updaters.ToArray(typeof(IAttributesUpdater))).StateApplier;
                }
            }
            
            /// <summary>
            /// Asks the feature for its applicable with the same updater list that StateApplier
            /// uses, then appends this zoom's own attribute objects. Each cached attribute object
            /// therefore acts both as an updater passed to the feature and as an applier in this
            /// list.
            /// </summary>
            IAttributesApplier[] IApplicable.AttributesAppliers
            {
                get 
                {
                    ArrayList myAppliers = new ArrayList();
                    ArrayList updaters = new ArrayList();
                    updaters.AddRange(this.mSourceAttributes.Values);
                    updaters.AddRange(this.mDestinationAttributes.Values);
                    IApplicable baseApplicable = mFeature.GetIApplicable((IAttributesUpdater[])updaters.ToArray(typeof(IAttributesUpdater)));
                    // The base feature's appliers come first, then this zoom's source appliers,
                    // then its destination appliers.
                    foreach(IAttributesApplier appliers in baseApplicable.AttributesAppliers) myAppliers.Add(appliers);
                    
                    // add our own appliers.
                    myAppliers.AddRange(this.mSourceAttributes.Values);
                    myAppliers.AddRange(this.mDestinationAttributes.Values);
                    return (IAttributesApplier[])myAppliers.ToArray(typeof(IAttributesApplier));
                }
            }
            
            /// <summary>
            /// Runs after an apply pass. Feature.OnFeatureChange is called on every call with the
            /// wrapped feature, not this wrapper, and with the sender passed on unchanged.
            /// </summary>
            void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
            {
                FeatureChanges changes = FeatureChanges.None;
                // The change flags are combined, so a change listener can see state, attributes,
                // both or None.
                if (stateApplied) changes |= FeatureChanges.State;
                if (attributesApplied) changes |= FeatureChanges.Attributes;
                Feature.OnFeatureChange(this.mFeature, sender, changes);
            }

            /// <summary>
            /// Factory for source attribute objects. The private constructor keeps it static-only,
            /// and the implementing class stays hidden behind the interface.
            /// </summary>
            private sealed class SourceAttributes
            {
                private SourceAttributes()
                {
                }
                
                /// <summary>
                /// Each call creates a new object; the one-per-source rule is enforced by the
                /// caller through mSourceAttributes.
                /// </summary>
                public static IZoomSourceAttributes FromOutput(IZoomImpl zoom, IAttachedOutput output)
                {
                    return new IZoomSourceAttributesImpl(zoom, output);
                }
            
                /// <summary>
                /// Holds one source's zoom attributes. Reads come from user settings or the driver.
                /// Writes go into a pending SetZoomSourcesAttributes request plus dirty flags, and
                /// the IApplier members test, send or discard that request.
                /// </summary>
                private class IZoomSourceAttributesImpl : IZoomSourceAttributes, IAttributesApplier, IApplier, IAttributesUpdater
                {
            
                    private IZoomImpl                       mZoom;
                    private IAttachedOutput                 mOutput;
            
                    /// <summary>
                    /// The pending request covers the feature's whole source combination, not just
                    /// mOutput, because it is built from every source of the feature.
                    /// </summary>
                    private SetZoomSourcesAttributes        mSetAttribs;
            
                    /// <summary>
                    /// The dirty flags tell IsDirty and UpdateAttributes which attributes the
                    /// caller has set since the last Apply or Reset.
                    /// </summary>
                    private bool                            mPanningStyleDirty = false;
                    private bool                            mSourceRectDirty = false;
            
                    /// <summary>
                    /// Copies of the last values set, kept so that Apply can save them in user
                    /// settings; the request object holds the same values for the driver.
                    /// </summary>
                    private ZoomPanningStyle                mNewPanningStyle = ZoomPanningStyle.None;
                    private Rectangle                       mNewSourceRect = Rectangle.Empty;
                    
                    public IZoomSourceAttributesImpl(IZoomImpl zoom, IAttachedOutput output)
                    {
                        mZoom = zoom;
                        mOutput = output;
                        // Each setter writes into this one driver request, so several attributes
                        // changed before Apply go out together. Reset replaces it so that values
                        // from a discarded edit are not sent later.
                        mSetAttribs = new SetZoomSourcesAttributes(
                            mZoom.mFeature.Adapter.SafeDisplay.Name,
                            (uint)mZoom.mFeature.Handle,
                            Feature.OutputCombination.FromOutputs(mZoom.mFeature.Sources));
                    }

                    /// <summary>
                    /// A new FindFeatureSourceSupportedAttributes is built on every read for the
                    /// feature's whole source combination, so the result follows the current driver
                    /// answer. Example: a mask of 3 gives PanningStyle and SourceRect, 2 gives only
                    /// PanningStyle, and 0 gives an empty array.
                    /// </summary>
                    ZoomSourceAttribute[] IZoomSourceAttributes.Supported
                    {
                        get
                        {
                            FindFeatureSourceSupportedAttributes findSupported = new FindFeatureSourceSupportedAttributes(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                (uint)mZoom.mFeature.Handle,
                                 Feature.OutputCombination.FromOutputs(mZoom.mFeature.Sources));
                            ArrayList result = new ArrayList();
                            // Bit 2 of the driver mask means panning style and bit 1 means source
                            // rectangle. The same bits are read again after Apply to decide which
                            // values get stored per user.
                            if ((findSupported.SupportedAttributes & 2) == 2)
                                result.Add(ZoomSourceAttribute.PanningStyle);
                            if ((findSupported.SupportedAttributes & 1) == 1)
                                result.Add(ZoomSourceAttribute.SourceRect);
                            return (ZoomSourceAttribute[])result.ToArray(typeof(ZoomSourceAttribute));
                        }
                    }
            
                    /// <summary>
                    /// Uses the same bit mapping as Supported, but reads the adjustable mask. An
                    /// attribute can be supported for reading yet not adjustable, and then its
                    /// setter throws.
                    /// </summary>
                    ZoomSourceAttribute[] IZoomSourceAttributes.Adjustable
                    {
                        get
                        {
                            FindFeatureSourcesAdjustableAttributes findAdjustable = new FindFeatureSourcesAdjustableAttributes(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                (uint)mZoom.mFeature.Handle,
                                Feature.OutputCombination.FromOutputs(mZoom.mFeature.Sources));
                            ArrayList result = new ArrayList();
                            if ((findAdjustable.AdjustableAttributes & 2) == 2)
                                result.Add(ZoomSourceAttribute.PanningStyle);
                            if ((findAdjustable.AdjustableAttributes & 1) == 1)
                                result.Add(ZoomSourceAttribute.SourceRect);
                            return (ZoomSourceAttribute[])result.ToArray(typeof(ZoomSourceAttribute));
                        }
                    }

                    /// <summary>
                    /// Linear search over a freshly built Supported list, so each call repeats the
                    /// supported-attributes request.
                    /// </summary>
                    bool IZoomSourceAttributes.IsSupported(ZoomSourceAttribute attrib)
                    {
                        foreach(ZoomSourceAttribute supported in this.ThisIZoomSourceAttributes.Supported)
                            if(supported == attrib)
                                return true;
                        return false;
                    }

                    /// <summary>
                    /// Same search over a freshly built Adjustable list. The setters and
                    /// UpdateAttributes rely on this check before writing.
                    /// </summary>
                    bool IZoomSourceAttributes.IsAdjustable(ZoomSourceAttribute attrib)
                    {
                        foreach(ZoomSourceAttribute adjustable in this.ThisIZoomSourceAttributes.Adjustable)
                            if(adjustable == attrib)
                                return true;
                        return false;
                    }

                    ZoomPanningStyle IZoomSourceAttributes.PanningStyle
                    {
                        get
                        {
                            if(!this.ThisIZoomSourceAttributes.IsSupported(ZoomSourceAttribute.PanningStyle))
                                throw new InvalidOperationException("PanningStyle not supported");
                            
                            // A value saved for this feature instance in the user settings wins
                            // over the driver's current value. The driver is only asked when
                            // nothing has been stored yet.
                            ISettingsEditor settings = UserSettings.SettingsEditor;
                            object focusInstance = new Feature.FeatureInstance(mZoom.mFeature);
                            // The key is the setting name plus a FeatureInstance built from the
                            // feature, not from this source. All sources of one zoom therefore
                            // share one stored panning style.
                            object storedValue = settings.GetSettingEx("Feature.Zoom.PanningStyle", focusInstance);
                            if(storedValue != null)
                            {
                                return (ZoomPanningStyle)storedValue;
                            }
                            else
                            {                                    
                        // Unlike the Find requests, which cover the whole source combination, this
                        // request targets only this source's output index.
                        GetZoomSourceAttributes getSourceAttrib = 
                            new GetZoomSourceAttributes(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                (uint)mZoom.mFeature.Handle,
                                mOutput.Index);
                                return (ZoomPanningStyle)getSourceAttrib.PanningStyle;
                        }
                    }
                        // Setting only records the value in the pending request and marks it
                        // dirty; nothing reaches the driver until Apply. It throws when
                        // PanningStyle is not adjustable.
                        set
                        {
                            if(!this.ThisIZoomSourceAttributes.IsAdjustable(ZoomSourceAttribute.PanningStyle))
                                throw new InvalidOperationException("PanningStyle not adjustable");
                            
                            // The driver request carries the enum as an int.
                            mSetAttribs.PanningStyle = (int)value;
                            mNewPanningStyle = value;
                            mPanningStyleDirty = true;
                        }
                    }

                    Rectangle IZoomSourceAttributes.SourceRect
                    {
                        get
                        {
                            if(!this.ThisIZoomSourceAttributes.IsSupported(ZoomSourceAttribute.SourceRect))
                                throw new InvalidOperationException("SourceRect not supported");
                            
                            ISettingsEditor settings = UserSettings.SettingsEditor;
                            object focusInstance = new Feature.FeatureInstance(mZoom.mFeature);
                            object storedValue = settings.GetSettingEx("Feature.Zoom.SourceRect", focusInstance);
                            if(storedValue != null)
                            {
                                // The stored rectangle is the driver-relative one saved by Apply,
                                // so it gets the same display offset a driver value would.
                                // Example: (100,50) stored, with the display at (1280,0), reads
                                // back as (1380,50).
                                Rectangle stored = (Rectangle)storedValue;
                                // The offset uses this source's own display location.
                                stored.Offset(mOutput.PowerDeskCompatibleDisplay.Area.Location);
                                return stored;
                            }                        
                            else
                            {
                            GetZoomSourceAttributes getSourceAttrib = 
                                new GetZoomSourceAttributes(
                                    mZoom.mFeature.Adapter.SafeDisplay.Name,
                                    (uint)mZoom.mFeature.Handle,
                                    mOutput.Index);
                            // have to offset the value returned by the drv by the display location
                                Rectangle r = getSourceAttrib.SourceRect;
                                // The driver reports the rectangle relative to its display, so it
                                // is moved into desktop coordinates here. For example, with the
                                // display at (1280,0), a driver rect at (100,50) is returned as
                                // (1380,50).
                                r.Offset(mOutput.PowerDeskCompatibleDisplay.Area.Location);
                                return r;
                        }
                    }
                        set
                        {
                            if(!this.ThisIZoomSourceAttributes.IsAdjustable(ZoomSourceAttribute.SourceRect))
                                throw new InvalidOperationException("SourceRect not supported");
                            
                            // This reverses the getter's offset, using the display nearest to the
                            // rectangle and not necessarily this source's display. For example,
                            // (1380,50) on a display at (1280,0) is sent to the driver as
                            // (100,50).
                            Rectangle r = value;
                            IAttachedDisplay tmpDispl = AttachedDisplay.FromRectNearest(r);
                            Point p = tmpDispl.Area.Location;
                            r.Offset(-p.X, -p.Y);
                            
                            // Both the request and mNewSourceRect receive the driver-relative
                            // rectangle, and that form is what Apply saves to settings.
                            mSetAttribs.SourceRect = r;
                            mNewSourceRect = r;
                            mSourceRectDirty = true;
                        }
                    }
            
                    /// <summary>
                    /// True while any attribute set since the last Apply or Reset is still pending.
                    /// </summary>
                    bool IApplier.IsDirty
                    {
                        get { return (mPanningStyleDirty || mSourceRectDirty); }
                    }
            
                    /// <summary>
                    /// Calls Test on the pending request and converts its completion tasks for the
                    /// adapter's display. Unlike Apply, it leaves the dirty flags and user settings
                    /// untouched.
                    /// </summary>
                    bool IApplier.Test(out ICompletionTask[] tasks)
                    {
                        bool testResult = false;
                        
                        testResult = mSetAttribs.Test();
                        tasks = CompletionTask.FromDriverData(mZoom.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
                    
                        return testResult;
                    }

                    /// <summary>
                    /// mSetAttribs is not replaced here, so values written into it stay after
                    /// Apply; only Reset builds a fresh request.
                    /// </summary>
                    bool IApplier.Apply(out ICompletionTask[] tasks)
                    {
                        bool applyResult = false;
                        
                        applyResult = mSetAttribs.Apply();
                        tasks = CompletionTask.FromDriverData(mZoom.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
                        
                        // Dirty flags are cleared even when the driver's Apply returns false. Only
                        // attributes that the driver reports as applied are saved to the user
                        // settings.
                        mPanningStyleDirty = false;
                        mSourceRectDirty = false;
                        
                        ISettingsEditor settings = UserSettings.SettingsEditor;
                        // This is the same feature-level setting key the getters read, so a value
                        // saved here is what later reads return before any driver query.
                        object focusInstance = new Feature.FeatureInstance(mZoom.mFeature);
                        // Example: an applied mask of 2 saves only the panning style, 3 saves both
                        // values, and 0 saves nothing.
                        if((mSetAttribs.AppliedAttributes & 2) == 2)
                            settings.SetSettingEx("Feature.Zoom.PanningStyle", focusInstance, mNewPanningStyle);
                        if((mSetAttribs.AppliedAttributes & 1) == 1)
                            settings.SetSettingEx("Feature.Zoom.SourceRect", focusInstance, mNewSourceRect);
            
                        return applyResult;
                    }
            
                    /// <summary>
                    /// Discards pending edits by clearing the flags and replacing the request with
                    /// an empty one. mNewPanningStyle and mNewSourceRect are not cleared here.
                    /// </summary>
                    void IApplier.Reset()
                    {
                        mPanningStyleDirty = false;
                        mSourceRectDirty = false;
                        mSetAttribs = new SetZoomSourcesAttributes(
                            mZoom.mFeature.Adapter.SafeDisplay.Name,
                            (uint)mZoom.mFeature.Handle,
                            Feature.OutputCombination.FromOutputs(mZoom.mFeature.Sources));
                    }
                    
                    /// <summary>
                    /// Reading then writing the same property goes through the getter, which checks
                    /// settings first and then the driver, and through the setter, which also marks
                    /// the attribute dirty. Attributes that are not adjustable are skipped, so the
                    /// setter does not throw.
                    /// </summary>
                    void IAttributesUpdater.UpdateAttributes()
                    {
                        // Attributes not touched by the caller are written back with their current
                        // value, stored or from the driver. This makes the combined request carry
                        // the full state instead of leaving those fields unset.
                        if (this.ThisIZoomSourceAttributes.IsAdjustable(ZoomSourceAttribute.PanningStyle) && !mPanningStyleDirty)
                            this.ThisIZoomSourceAttributes.PanningStyle = this.ThisIZoomSourceAttributes.PanningStyle;
                            
                        if (this.ThisIZoomSourceAttributes.IsAdjustable(ZoomSourceAttribute.SourceRect) && !mSourceRectDirty)
                            this.ThisIZoomSourceAttributes.SourceRect = this.ThisIZoomSourceAttributes.SourceRect;
                    }
            
                    /// <summary>
                    /// Casts this to the interface so that explicit interface members can be called
                    /// from inside the class.
                    /// </summary>
                    private IZoomSourceAttributes ThisIZoomSourceAttributes
                    {
                        get { return this; }
                    }
                }
            
            }

            /// <summary>
            /// Factory for destination attribute objects; like the source factory, it is
            /// static-only and hides the implementing class.
            /// </summary>
            private sealed class DestinationAttributes
            {
                private DestinationAttributes()
                {
                }
                
                /// <summary>
                /// Each call creates a new object; the caller keeps one object per destination in
                /// mDestinationAttributes.
                /// </summary>
                public static IZoomDestinationAttributes FromOutput(IZoomImpl zoom, IOutput output)
                {
                    return new IZoomDestinationAttributesImpl(zoom, output);
                }
    
            
                /// <summary>
                /// One destination's zoom attributes. It uses the same pending-request pattern as
                /// the source class but with a single FilteringType attribute, plus an OnTop
                /// property that acts on the driver at once instead of waiting for Apply.
                /// </summary>
                private class IZoomDestinationAttributesImpl : IZoomDestinationAttributes, IAttributesApplier, IApplier, IAttributesUpdater
                {
            
                    private IZoomImpl               mZoom;

                    private IOutput             mOutput;
            
                    /// <summary>
                    /// The pending request covers every destination of the feature, not only
                    /// mOutput.
                    /// </summary>
                    private SetZoomDestinationsAttributes   mSetAttribs;
            
                    /// <summary>
                    /// Set by the FilteringType setter and cleared by Apply and Reset; IsDirty and
                    /// UpdateAttributes read it.
                    /// </summary>
                    private bool                mFilteringDirty = false;
            
                    private ZoomFilteringType   mNewFiltering = ZoomFilteringType.None;
                    
                    public IZoomDestinationAttributesImpl(IZoomImpl zoom, IOutput output)
                    {
                        mZoom = zoom;
                        mOutput = output;
                        mSetAttribs = new SetZoomDestinationsAttributes(
                            mZoom.mFeature.Adapter.SafeDisplay.Name,
                            (uint)mZoom.mFeature.Handle,
                            Feature.OutputCombination.FromOutputs(mZoom.mFeature.Destinations));
                    }
            
                    /// <summary>
                    /// Example: a supported mask of 1 or 3 yields FilteringType, while 2 yields an
                    /// empty array, because only bit 1 is checked.
                    /// </summary>
                    ZoomDestinationAttribute[] IZoomDestinationAttributes.Supported
                    {
                        get
                        {
                            FindFeatureDestinationSupportedAttributes findSupported = new FindFeatureDestinationSupportedAttributes(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                (uint)mZoom.mFeature.Handle,
                                 Feature.OutputCombination.FromOutputs(mZoom.mFeature.Destinations));
                            ArrayList result = new ArrayList();
                            // For destinations, bit 1 is the only bit read and it stands for the
                            // filtering type.
                            if ((findSupported.SupportedAttributes & 1) == 1)
                                result.Add(ZoomDestinationAttribute.FilteringType);
                            return (ZoomDestinationAttribute[])result.ToArray(typeof(ZoomDestinationAttribute));
                        }
                    }
            
                    /// <summary>
                    /// Uses the same bit test on the adjustable mask. If filtering is supported but
                    /// not adjustable, the setter throws and UpdateAttributes skips it.
                    /// </summary>
                    ZoomDestinationAttribute[] IZoomDestinationAttributes.Adjustable
                    {
                        get
                        {
                            FindFeatureDestinationsAdjustableAttributes findAdjustable = new FindFeatureDestinationsAdjustableAttributes(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                (uint)mZoom.mFeature.Handle,
                                Feature.OutputCombination.FromOutputs(mZoom.mFeature.Destinations));
                            ArrayList result = new ArrayList();
                            if ((findAdjustable.AdjustableAttributes & 1) == 1)
                                result.Add(ZoomDestinationAttribute.FilteringType);
                            return (ZoomDestinationAttribute[])result.ToArray(typeof(ZoomDestinationAttribute));
                        }
                    }

                    bool IZoomDestinationAttributes.IsSupported(ZoomDestinationAttribute attrib)
                    {
                        foreach(ZoomDestinationAttribute supported in this.ThisIZoomDestinationAttributes.Supported)
                            if(supported == attrib)
                                return true;
                        return false;
                    }

                    bool IZoomDestinationAttributes.IsAdjustable(ZoomDestinationAttribute attrib)
                    {
                        foreach(ZoomDestinationAttribute adjustable in this.ThisIZoomDestinationAttributes.Adjustable)
                            if(adjustable == attrib)
                                return true;
                        return false;
                    }

                    ZoomFilteringType IZoomDestinationAttributes.FilteringType
                    {
                        get
                        {
                            if(!this.ThisIZoomDestinationAttributes.IsSupported(ZoomDestinationAttribute.FilteringType))
                                throw new InvalidOperationException("FilteringType not supported");

                            ISettingsEditor settings = UserSettings.SettingsEditor;
                            // The stored value is keyed by the feature and not by the destination,
                            // so all destinations of one zoom share a single filtering value.
                            object focusInstance = new Feature.FeatureInstance(mZoom.mFeature);
                            // The stored per-user filtering value takes priority over what the
                            // driver reports for this destination.
                            object storedValue = settings.GetSettingEx("Feature.Zoom.Filtering", focusInstance);
                            if (storedValue != null)
                            {                            
                                return (ZoomFilteringType)storedValue;
                            }
                            else
                            {
                            // The driver fallback asks about only this destination's output index.
                            GetZoomDestinationAttributes getDestAttrib = 
                                new GetZoomDestinationAttributes(
                                    mZoom.mFeature.Adapter.SafeDisplay.Name,
                                    (uint)mZoom.mFeature.Handle,
                                    mOutput.Index);
                            return (ZoomFilteringType)(getDestAttrib.Filtering);
                            }
                        }
                        // Only records the value in the pending request and marks it dirty; the
                        // driver sees it at Apply.
                        set
                        {
                            if(!this.ThisIZoomDestinationAttributes.IsAdjustable(ZoomDestinationAttribute.FilteringType))
                                throw new InvalidOperationException("FilteringType not adjustable");
                            
                            mSetAttribs.Filtering = (int)value;
                            mNewFiltering = value;
                            mFilteringDirty = true;
                        }
                    }
                
                    bool IZoomDestinationAttributes.OnTop
                    {
                        get
                        {
                            // Reads the feature stack of this destination output alone, identified
                            // by the adapter's display name and the output index.
                            GetFeatureDestinationStack getFeatureStack = new GetFeatureDestinationStack(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                mOutput.Index);
                            ArrayList featureStack = getFeatureStack.Features;
                            // The handle is cast to uint, the same form used in every driver
                            // request in this class.
                            uint handle = (uint)mZoom.mFeature.Handle;
                            
                            // This is on top only when the feature handle is first in the
                            // destination's feature stack. It is false when the handle is absent.
                            return (featureStack.IndexOf(handle) == 0);
                        }
                        // Takes effect at once through a BringFeatureToTop request for all of the
                        // feature's destinations, not just this one. It bypasses the dirty flag,
                        // Test and Apply.
                        set
                        {
                            // can't set this to false based on the semantics of
                            // the escape .. when bringing a feature to the top,
                            // it seems that it is pretty safe to assume that the 
                            // top feature can't be 'not on top' ..
                            if (!value) 
                                throw new InvalidOperationException("Can't set the OnTop property to false");

                            BringFeatureToTop brintToTop = new BringFeatureToTop(
                                mZoom.mFeature.Adapter.SafeDisplay.Name,
                                (uint)mZoom.mFeature.Handle,
                                Feature.OutputCombination.FromOutputs(mZoom.mFeature.Destinations));

                            // Fails unless the driver reports that exactly this feature's
                            // destination combination was brought to the top.
                            if(brintToTop.DestinationsBroughtToTop != Feature.OutputCombination.FromOutputs(mZoom.mFeature.Destinations))
                                throw new ApplicationException("Bringing feature to the top of the feature stack failed.");
                        }
                    }
            
                    /// <summary>
                    /// Only the filtering edit counts; OnTop changes are never pending.
                    /// </summary>
                    bool IApplier.IsDirty
                    {
                        get { return (mFilteringDirty); }
                    }
            
                    /// <summary>
                    /// Calls Test on the pending destination request and converts its completion
                    /// tasks; the dirty flag and settings stay as they are.
                    /// </summary>
                    bool IApplier.Test(out ICompletionTask[] tasks)
                    {
                        bool testResult = false;
                        
                        testResult = mSetAttribs.Test();
                        tasks = CompletionTask.FromDriverData(mZoom.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
                    
                        return testResult;
                    }
            
                    /// <summary>
                    /// Like the source Apply, it keeps mSetAttribs, so only Reset starts a fresh
                    /// request.
                    /// </summary>
                    bool IApplier.Apply(out ICompletionTask[] tasks)
                    {
                        bool applyResult = false;
                        
                        applyResult = mSetAttribs.Apply();
                        tasks = CompletionTask.FromDriverData(mZoom.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
                        
                        // The dirty flag is cleared whatever the driver's result. Filtering is
                        // saved only when bit 1 is set in the applied mask.
                        mFilteringDirty = false;
                        
                        ISettingsEditor settings = UserSettings.SettingsEditor;
                        object focusInstance = new Feature.FeatureInstance(mZoom.mFeature);
                        // Example: an applied mask of 1 or 3 saves the filtering value, while 2 or
                        // 0 saves nothing.
                        if((mSetAttribs.AppliedAttributes & 1) == 1)
                            settings.SetSettingEx("Feature.Zoom.Filtering", focusInstance, mNewFiltering);
                        
                        return applyResult;
                    }
            
                    /// <summary>
                    /// Drops the pending filtering edit by clearing the flag and replacing the
                    /// request; mNewFiltering keeps its old value.
                    /// </summary>
                    void IApplier.Reset()
                    {
                        mFilteringDirty = false;
                        mSetAttribs = new SetZoomDestinationsAttributes(
                            mZoom.mFeature.Adapter.SafeDisplay.Name,
                            (uint)mZoom.mFeature.Handle,
                            Feature.OutputCombination.FromOutputs(mZoom.mFeature.Destinations));
                    }
                
                    /// <summary>
                    /// OnTop is not written back here, because it has no pending state and is never
                    /// part of the request.
                    /// </summary>
                    void IAttributesUpdater.UpdateAttributes()
                    {
                        // An untouched filtering value is written back so that the destination
                        // request always carries the current filtering.
                        if(this.ThisIZoomDestinationAttributes.IsAdjustable(ZoomDestinationAttribute.FilteringType) &&
                            !mFilteringDirty)
                            this.ThisIZoomDestinationAttributes.FilteringType = this.ThisIZoomDestinationAttributes.FilteringType;
                    }
            
                    /// <summary>
                    /// Casts this to the interface so that the explicit FilteringType and
                    /// Adjustable members can be reached from inside the class.
                    /// </summary>
                    private IZoomDestinationAttributes ThisIZoomDestinationAttributes
                    {
                        get { return this; }
                    }

                }

            }
        
        }
    
    }
    
}
