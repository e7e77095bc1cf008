/*
 * Exposes the TheatreVue feature by passing support, availability and combination queries to the
 * generic Feature layer with FeatureType.TheatreVue, and by wrapping each feature instance in a
 * private ITheatreVueImpl. That wrapper hands out one cached attribute object per source or
 * destination output. Each object reads current values from saved user settings first and the
 * driver second, and collects changes in a driver request object plus dirty flags. When the
 * feature is applied, the wrapper gives every cached attribute object to the feature's
 * GetIApplicable as an updater and also lists them as appliers, so clean attributes are refreshed
 * before Test or Apply sends the requests. Values the driver reports as applied are then written
 * to user shared settings, keyed by setting name, adapter UniqueId and feature instance, and
 * completion is forwarded as a feature change notification.
 */
namespace Matrox.PowerDesk.Features
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Drawing;

    using Matrox.PowerDesk.Settings;
    using Matrox.PowerDesk.Devices;
    using Matrox.PowerDesk.Escapes;

    using Boolean = System.Boolean;
    using String = System.String;

    /// <summary>
    /// provides TheatreVue feature services
    /// </summary>
    public sealed class TheatreVue
    {
        // ----------------------------------------------------------------- //
        /// <summary>
        /// hide constructor (static class)
        /// </summary>
        // ----------------------------------------------------------------- //
        private TheatreVue()
        {
        }


        // ----------------------------------------------------------------- //
        //  System checkers
        // ----------------------------------------------------------------- //
        #region System checkers

        // ----------------------------------------------------------------- //
        public static Boolean IsSupported()
        {
            // Adapter-less overload: the answer comes entirely from Feature.IsSupported for the
            // TheatreVue type, so any rule about which adapters count lives there, not here.
            return Feature.IsSupported(FeatureType.TheatreVue);
        }


        // ----------------------------------------------------------------- //
        public static Boolean IsSupported(IPowerDeskCompatibleAdapter adapter)
        {
            // Same check narrowed to one adapter; the adapter is passed through unchanged.
            return Feature.IsSupported(FeatureType.TheatreVue, adapter);
        }


        // ----------------------------------------------------------------- //
        public static Boolean IsSupported(IPowerDeskCompatibleAdapter adapter, DisplaySetup setup)
        {
            // This method takes the adapter before the setup, but Feature.IsSupported receives the
            // setup before the adapter; keep this argument order when editing the call.
            return Feature.IsSupported(FeatureType.TheatreVue, setup, adapter);
        }


        // ----------------------------------------------------------------- //
        public static Boolean IsAvailable()
        {
            // Availability is asked of Feature separately from support, and this class does not
            // combine the two, so callers that need both must call both methods.
            return Feature.IsAvailable(FeatureType.TheatreVue);
        }


        // ----------------------------------------------------------------- //
        public static Boolean IsAvailable(IPowerDeskCompatibleAdapter adapter)
        {
            // Per-adapter availability, handed unchanged to Feature with the TheatreVue type.
            return Feature.IsAvailable(FeatureType.TheatreVue, adapter);
        }
        #endregion

        // ----------------------------------------------------------------- //
        //  Combination helpers
        // ----------------------------------------------------------------- //
        #region Combination helpers

        // ----------------------------------------------------------------- //
        public static IAttachedOutput[][] GetAllSupportedSourceCombinations()
        {
            // Each element added to this list is one whole combination, an IAttachedOutput array,
            // not a single output.
            ArrayList combinations = new ArrayList();

            // Adapters are visited in the order PowerDeskCompatibleAdapter.All yields them, and
            // the result keeps that order; equal combinations found on two adapters are both kept,
            // since nothing here removes duplicates.
            foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
            {
                // AddRange copies the elements of the returned array of arrays, so the list grows
                // by one entry per combination. For example, two adapters returning 2 and 3
                // combinations give a result of length 5.
                combinations.AddRange(GetAllSupportedSourceCombinations(adapter));
            }
            // Combines the lists from all adapters into one array. It is empty when no adapter
            // supports the feature.
            return (IAttachedOutput[][]) combinations.ToArray(typeof(IAttachedOutput[]));
        }


        // ----------------------------------------------------------------- //
        public static IAttachedOutput[][] GetAllSupportedSourceCombinations(IPowerDeskCompatibleAdapter adapter)
        {
            // Outer list: one entry per supported combination, in the order Feature returns them.
            ArrayList combinations = new ArrayList();
            // Feature works in plain IOutput arrays; this loop converts each one to the
            // attached-output form that the public methods return.
            foreach (IOutput[] outputCombination in Feature.GetAllSupportedSourceCombinations(FeatureType.TheatreVue, adapter))
            {
                // Inner list for the current combination; output order inside it is kept, which
                // matters for the ordered comparison in IsSourceCombinationValid.
                ArrayList combination = new ArrayList();
                foreach (IOutput output in outputCombination)
                {
                    // Each output is wrapped as an attached output so callers can reach its
                    // display.
                    combination.Add(AttachedOutput.FromOutput(output));
                }
                // ToArray with element type IAttachedOutput yields a typed IAttachedOutput[]; an
                // untyped ToArray would give object[] elements that cannot be stored in the typed
                // outer array built below.
                combinations.Add((IAttachedOutput[]) combination.ToArray(typeof(IAttachedOutput)));
            }
            // When Feature lists no combinations for the adapter, the result is an empty array
            // rather than null.
            return (IAttachedOutput[][]) combinations.ToArray(typeof(IAttachedOutput[]));
        }


        // ----------------------------------------------------------------- //
        public static IOutput[][] GetAllSupportedDestinationCombinations(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
        {
            // Destinations depend on the chosen sources; both are forwarded unchanged, and the
            // returned arrays stay as plain IOutput, unlike the source lists, which are wrapped.
            return Feature.GetAllSupportedDestinationCombinations(FeatureType.TheatreVue, adapter, sources);
        }


        // ----------------------------------------------------------------- //
        public static Boolean IsSourceCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources)
        {
            // Every call rebuilds and re-wraps the whole source list from Feature, so nothing is
            // cached between calls and the answer follows the current list.
            foreach (IAttachedOutput[] sourceCombination in GetAllSupportedSourceCombinations(adapter))
            {
                // The order matters: a combination is valid only if it equals one the driver
                // lists, element by element, in the same order.
                if (ArrayAlgos.Equals(sourceCombination, sources))
                {
                    // Returns on the first combination that matches; later combinations are not
                    // examined.
                    return true;
                }
            }
            // Reached when no listed combination matches, which includes an adapter that lists
            // none at all.
            return false;
        }


        // ----------------------------------------------------------------- //
        public static Boolean IsDestinationCombinationValid(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
        {
            // Checking destinations is left wholly to Feature; no local ordered comparison is done
            // here as it is for sources.
            return Feature.IsDestinationCombinationValid(FeatureType.TheatreVue, adapter, sources, destinations);
        }
        #endregion


        // ----------------------------------------------------------------- //
        internal static ITheatreVue[] GetAllActiveInstances()
        {
            // Collects one wrapper per active TheatreVue instance across all adapters.
            ArrayList theatreVue = new ArrayList();

            // Each call creates new wrappers, so attribute caches and pending edits held by
            // wrappers from an earlier call are not carried into these.
            foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.TheatreVue))
            {
                // The ITheatreVueImpl constructor rejects a null feature and any feature whose
                // Type is not TheatreVue, so an unexpected instance from Feature would throw here.
                theatreVue.Add(new ITheatreVueImpl(feature));
            }
            // Typed ToArray gives ITheatreVue[]; the array is empty when no instance is active.
            return (ITheatreVue[]) theatreVue.ToArray(typeof(ITheatreVue));
        }


        // ----------------------------------------------------------------- //
        internal static ITheatreVue[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
        {
            ArrayList theatreVue = new ArrayList();

            // Same as the overload above, but Feature is asked only for instances on the given
            // adapter.
            foreach (IFeature feature in Feature.GetAllActiveInstances(FeatureType.TheatreVue, adapter))
            {
                theatreVue.Add(new ITheatreVueImpl(feature));
            }
            return (ITheatreVue[]) theatreVue.ToArray(typeof(ITheatreVue));
        }


        // ----------------------------------------------------------------- //
        internal static ITheatreVue FromOutputs(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
        {
            // Wraps a feature built from explicit outputs rather than an existing instance; the
            // constructor used here skips the null and type checks of the other constructor.
            return new ITheatreVueImpl(adapter, sources, destinations);
        }


        //
        // internal interface to client interface mapping implementation
        //
        #region ITheatreVueImpl implementation

        private class ITheatreVueImpl : ITheatreVue, IApplicable
        {
            /// <summary>
            /// Underlying feature; every driver request built by the attribute objects takes its
            /// adapter display name, handle and source or destination list from it.
            /// </summary>
            private IFeature mFeature;
            /// <summary>
            /// Maps a source output to its attribute object. Entries are never removed, so an
            /// object and its pending changes live as long as this wrapper.
            /// </summary>
            private Hashtable mSourceAttributes = new Hashtable();
            /// <summary>
            /// Same mapping for destination outputs, kept in its own table apart from the sources.
            /// </summary>
            private Hashtable mDestinationAttributes = new Hashtable();


            // ------------------------------------------------------------- //
            public ITheatreVueImpl(IFeature feature)
            {
                if (feature == null)
                {
                    throw new ArgumentNullException("feature");
                }
                // Guards against wrapping another feature type, because every attribute query
                // assumes TheatreVue escapes.
                if (feature.Type != FeatureType.TheatreVue)
                {
                    throw new ArgumentException("Not a TheatreVue feature");
                }
                mFeature = feature;
            }


            // ------------------------------------------------------------- //
            public ITheatreVueImpl(IPowerDeskCompatibleAdapter adapter, IAttachedOutput[] sources, IOutput[] destinations)
            {
                // Builds the feature straight from the given outputs. No null checks are made
                // here.
                mFeature = Feature.FromOutputs(FeatureType.TheatreVue, adapter, sources, destinations);
            }


            #region ITheatreVue implementation

            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            Boolean ITheatreVue.Active
            {
                // Reads the feature's current active state directly.
                get { return mFeature.Active; }
                // Setting Active goes straight to the feature; it does not pass through the
                // IApplicable path or the cached attribute objects.
                set { mFeature.Active = value; }
            }


            IPowerDeskCompatibleAdapter ITheatreVue.Adapter
            {
                get
                {
                    // Forwards the feature's adapter; attribute objects also reach it through
                    // mFeature to build driver requests.
                    return mFeature.Adapter;
                }
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            IAttachedOutput[] ITheatreVue.Sources
            {
                get
                {
                    ArrayList sources = new ArrayList();
                    // A new array of new wrappers is built on every get, so callers should not
                    // expect the same element instances between reads.
                    foreach (IOutput output in mFeature.Sources)
                    {
                        sources.Add(AttachedOutput.FromOutput(output));
                    }
                    return (IAttachedOutput[]) sources.ToArray(typeof(IAttachedOutput));
                }
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            IOutput[] ITheatreVue.Destinations
            {
                // Destinations are returned as the feature's own IOutput array, without wrapping.
                get { return mFeature.Destinations; }
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            ITheatreVueSourceAttributes ITheatreVue.GetSourceAttributes(IAttachedOutput source)
            {
                if (source == null)
                {
                    throw new ArgumentNullException("source");
                }
                // Attribute objects are created once per source and cached. They hold the pending
                // changes, so later calls get the same object. Keys use the outputs' own equality.
                if (mSourceAttributes[source] == null)
                {
                    // The attribute object is given this wrapper, and through it reaches mFeature
                    // for the adapter, handle and source list of every driver request.
                    mSourceAttributes[source] = SourceAttributes.FromOutput(this, source);
                }
                return (ITheatreVueSourceAttributes) mSourceAttributes[source];
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            ITheatreVueDestinationAttributes ITheatreVue.GetDestinationAttributes(IOutput destination)
            {
                if (destination == null)
                {
                    throw new ArgumentNullException("destination");
                }
                // Destination attribute objects are cached per destination in the same way, so
                // pending edits survive between calls.
                if (mDestinationAttributes[destination] == null)
                {
                    // Created on first request; the destination object builds its own driver
                    // request for all destinations when it is constructed.
                    mDestinationAttributes[destination] = DestinationAttributes.FromOutput(this, destination);
                }
                return (ITheatreVueDestinationAttributes) mDestinationAttributes[destination];
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            event FeatureChangeHandler ITheatreVue.TheatreVueChanged
            {
                // Subscriptions are registered with Feature against mFeature, so this wrapper
                // keeps no delegate list of its own; OnCompletion below raises changes through the
                // same Feature path.
                add { Feature.AttachFeatureChangeNotification(mFeature, value); }
                // Removal goes through the same Feature registration keyed by mFeature.
                remove { Feature.DetachFeatureChangeNotification(mFeature, value); }
            }
            #endregion


            #region IApplicable implementation

            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            IStateApplier IApplicable.StateApplier
            {
                get
                {
                    // Every cached attribute object is passed as an updater, so the feature can
                    // refresh clean attributes before the state applier runs.
                    ArrayList updaters = new ArrayList();
                    // Only attribute objects already created by GetSourceAttributes or
                    // GetDestinationAttributes take part, so an output never asked for is not
                    // refreshed. Hashtable.Values has no defined order, so updater order among
                    // outputs is unspecified.
                    updaters.AddRange(mSourceAttributes.Values);
                    updaters.AddRange(mDestinationAttributes.Values);

                    // The state applier is fetched fresh on each read, built from the current set
                    // of attribute objects.
                    return mFeature.GetIApplicable((IAttributesUpdater[]) updaters.ToArray(typeof(IAttributesUpdater))).StateApplier;
                }
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            IAttributesApplier[] IApplicable.AttributesAppliers
            {
                get
                {
                    ArrayList appliers = new ArrayList();
                    ArrayList updaters = new ArrayList();

                    updaters.AddRange(mSourceAttributes.Values);
                    updaters.AddRange(mDestinationAttributes.Values);

                    // The updater list is rebuilt as in StateApplier, so both properties see the
                    // same attribute objects as long as no new ones are created between the reads.
                    IApplicable applicable = mFeature.GetIApplicable((IAttributesUpdater[]) updaters.ToArray(typeof(IAttributesUpdater)));

                    // The feature's own appliers come first. The per-output attribute objects
                    // follow, so they are applied after them.
                    foreach (IAttributesApplier applier in applicable.AttributesAppliers)
                    {
                        appliers.Add(applier);
                    }
                    // Attribute objects implement IAttributesApplier themselves, so they are added
                    // directly; all sources come before all destinations.
                    appliers.AddRange(mSourceAttributes.Values);
                    appliers.AddRange(mDestinationAttributes.Values);

                    // Typed ToArray gives IAttributesApplier[]; with no cached attribute objects
                    // the array holds only the feature's own appliers.
                    return (IAttributesApplier[]) appliers.ToArray(typeof(IAttributesApplier));
                }
            }


            // ------------------------------------------------------------- //
            //
            // ------------------------------------------------------------- //
            void IApplicable.OnCompletion(Object sender, bool stateApplied, bool attributesApplied)
            {
                // Starts empty and gains one flag per part that was applied. For example,
                // stateApplied true and attributesApplied false yields State only; both true
                // yields State combined with Attributes.
                FeatureChanges changes = FeatureChanges.None;
                if (stateApplied)
                {
                    changes |= FeatureChanges.State;
                }
                if (attributesApplied)
                {
                    changes |= FeatureChanges.Attributes;
                }
                // Forwards the completion as a change notification. A flag is set only for the
                // parts that were applied; if neither was, the value is None.
                Feature.OnFeatureChange(mFeature, sender, changes);
            }
            #endregion


            //
            // feature sources/destinations attributes interfaces implementation
            //
            //
            #region SourceAttributes implementation

            /// <summary>
            /// TheatreVueSources.Attributes container
            /// </summary>
            private sealed class SourceAttributes
            {
                // --------------------------------------------------------- //
                /// <summary>
                /// hide constructor (static class)
                /// </summary>
                // --------------------------------------------------------- //
                private SourceAttributes()
                {
                }


                // --------------------------------------------------------- //
                /// <summary>
                /// create an nested attributes object from the tv source output
                /// </summary>
                /// <param name="output">output object attached to the module</param>
                /// <returns>attributes object</returns>
                // --------------------------------------------------------- //
                public static ITheatreVueSourceAttributes FromOutput(ITheatreVueImpl theatreVue, IAttachedOutput output)
                {
                    // Only factory for source attribute objects; the implementation class is
                    // private, so callers see only ITheatreVueSourceAttributes.
                    return new ITheatreVueSourceAttributesImpl(theatreVue, output);
                }


                #region ITheatreVueSourceAttributesImpl implementation

                /// <summary>
                /// TheatreVue Source attributes dedicated implementation
                /// </summary>
                private class ITheatreVueSourceAttributesImpl : ITheatreVueSourceAttributes, IAttributesApplier, IApplier, IAttributesUpdater
                {
                    // ------------------------------------------------- //
                    /// <summary>
                    /// create a attributes class implemenation
                    /// associated with a given tv source output.
                    /// </summary>
                    /// <param name="output">output object attached
                    /// to the module</param>
                    // ------------------------------------------------- //
                    public ITheatreVueSourceAttributesImpl(ITheatreVueImpl theatreVue, IAttachedOutput output)
                    {
                        // Back reference used for mFeature access in every driver query and
                        // settings key.
                        mTheatreVue = theatreVue;
                        // This output's Index selects the source in driver reads, and its
                        // display's location turns rectangles into desktop coordinates in the
                        // getter.
                        mOutput = output;
                        // Targets all sources of the feature together, not just this output. The
                        // getters read per output through mOutput.Index.
                        mSetAttribs = new SetTheatreVueSourcesAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Matrox.PowerDesk.Features.Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Sources));
                    }


                    #region generic info getters

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueSourceAttribute[] ITheatreVueSourceAttributes.Supported
                    {
                        get
                        {
                            // A new query object is built on every get, so the result reflects the
                            // driver at the moment of the call.
                            FindFeatureSourceSupportedAttributes supportedInfo = new FindFeatureSourceSupportedAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Matrox.PowerDesk.Features.Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Sources));

                            // The list ends up empty or holding SourceRect alone.
                            ArrayList supportedAttribs = new ArrayList();

                            // Only SourceRect is reported, even if the driver sets other bits.
                            if ((supportedInfo.SupportedAttributes & (uint) TheatreVueSourceAttribute.SourceRect) == (uint) TheatreVueSourceAttribute.SourceRect)
                            {
                                supportedAttribs.Add(TheatreVueSourceAttribute.SourceRect);
                            }

                            // Empty array, not null, when SourceRect is not reported.
                            return (TheatreVueSourceAttribute[]) supportedAttribs.ToArray(typeof (TheatreVueSourceAttribute));
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueSourceAttribute[] ITheatreVueSourceAttributes.Adjustable
                    {
                        get
                        {
                            // Same inputs as the supported query, but asks which attributes may be
                            // changed; supported and adjustable are separate sets from the driver.
                            FindFeatureSourcesAdjustableAttributes adjustableInfo = new FindFeatureSourcesAdjustableAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Matrox.PowerDesk.Features.Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Sources));

                            ArrayList adjustableAttribs = new ArrayList();

                            // Full-mask test, as for Supported: every bit of SourceRect must be
                            // present.
                            if ((adjustableInfo.AdjustableAttributes & (uint) TheatreVueSourceAttribute.SourceRect) == (uint) TheatreVueSourceAttribute.SourceRect)
                            {
                                adjustableAttribs.Add(TheatreVueSourceAttribute.SourceRect);
                            }
                            return (TheatreVueSourceAttribute[]) adjustableAttribs.ToArray(typeof (TheatreVueSourceAttribute));
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean ITheatreVueSourceAttributes.IsSupported(TheatreVueSourceAttribute attrib)
                    {
                        // Queries the driver each time and is not cached, so support may change
                        // between calls.
                        foreach (TheatreVueSourceAttribute supportedAttrib in ThisITheatreVueSourceAttributes.Supported)
                        {
                            if (supportedAttrib == attrib)
                            {
                                return true;
                            }
                        }
                        // Also false when Supported is empty.
                        return false;
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean ITheatreVueSourceAttributes.IsAdjustable(TheatreVueSourceAttribute attrib)
                    {
                        // Like IsSupported, each call runs the adjustable query through the
                        // Adjustable property; the setter and UpdateAttributes both rely on this
                        // check.
                        foreach (TheatreVueSourceAttribute adjustableAttrib in ThisITheatreVueSourceAttributes.Adjustable)
                        {
                            if (adjustableAttrib == attrib)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                    #endregion


                    #region specific attrib getters/setters

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Rectangle ITheatreVueSourceAttributes.SourceRect
                    {
                        get
                        {
                            // The getter needs SourceRect only to be supported; adjustability is
                            // checked in the setter.
                            if (!ThisITheatreVueSourceAttributes.IsSupported(TheatreVueSourceAttribute.SourceRect))
                            {
                                throw new InvalidOperationException("SourceRect not supported");
                            }
                            // get saved value
                            ISettingsEditor settings = UserSharedSettings.SettingsEditor;
                            // The key object is built anew on each read and in Apply, always from
                            // the same feature.
                            Object key = new Feature.FeatureInstance(mTheatreVue.mFeature);
                            // A saved value takes precedence over the driver. The key combines the
                            // setting name, the adapter's UniqueId and this feature instance, so
                            // each adapter and feature keeps its own rectangle.
                            Object value = settings.GetSettingEx("Feature.TheatreVue.SourceRect." + mTheatreVue.mFeature.Adapter.UniqueId, key);
                            if (value != null)
                            {
                                // Saved rectangles were stored display-relative by the setter.
                                // Offsetting by this source's display location restores desktop
                                // coordinates; for example, saved (0,0,800,600) with the display
                                // at (1280,0) reads as (1280,0,800,600).
                                Rectangle savedRect = (Rectangle) value;
                                savedRect.Offset(mOutput.PowerDeskCompatibleDisplay.Area.Location);
                                return savedRect;
                            }

                            // query driver
                            GetTheatreVueSourceAttributes theatreVueSources = new GetTheatreVueSourceAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, mOutput.Index);

                            // The driver is read only when no saved value exists; the request
                            // picks this source by its Index.
                            Rectangle sourceRect = theatreVueSources.SourceRect;
                            // The driver gives the rectangle relative to the source display.
                            // Offsetting by that display's location turns it into desktop
                            // coordinates. For example, driver (0,0,800,600) on a display at
                            // (1280,0) becomes (1280,0,800,600).
                            sourceRect.Offset(mOutput.PowerDeskCompatibleDisplay.Area.Location);
                            return sourceRect;
                        }
                        set
                        {
                            // Changing needs SourceRect to be adjustable, a separate driver query
                            // from the supported check the getter uses.
                            if (!ThisITheatreVueSourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
                            {
                                throw new InvalidOperationException("SourceRect not adjustable");
                            }

                            Rectangle sourceRect = value;
                            // The display nearest the new rectangle sets the origin to subtract; a
                            // rectangle overlapping two displays is measured against whichever one
                            // FromRectNearest picks.
                            IAttachedDisplay display = AttachedDisplay.FromRectNearest(sourceRect);
                            Point point = display.Area.Location;

                            // This undoes the getter's offset before the value goes to the driver.
                            // The display is chosen as the one nearest the rectangle, not from
                            // mOutput, so a rectangle placed over another display is made relative
                            // to that display. For example, (1280,0,800,600) over a display at
                            // (1280,0) is stored as (0,0,800,600).
                            sourceRect.Offset(-point.X, -point.Y);

                            // The rectangle is only recorded in the request here; nothing reaches
                            // the driver until Test or Apply.
                            mSetAttribs.SourceRect = sourceRect;
                            // The saved setting holds this display-relative rectangle, and the
                            // getter adds the offset back to saved values. A rectangle read
                            // from settings or from the driver is therefore on the desktop.
                            mNewSourceRect = sourceRect;
                            // Marks the object dirty, so IsDirty reports a pending change and
                            // UpdateAttributes leaves this value alone.
                            mSourceRectDirty = true;
                        }
                    }
                    #endregion


                    #region IApplier implementation

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean IApplier.IsDirty
                    {
                        // SourceRect is the only attribute that can be pending for a source.
                        get { return mSourceRectDirty; }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean IApplier.Test(out ICompletionTask[] tasks)
                    {
                        // The result is false until the driver test reports otherwise. Tasks come
                        // from the same request object.
                        Boolean status = false; // pessimistic
                        // Test runs the pending request without the settings or flag updates that
                        // Apply performs.
                        status = mSetAttribs.Test();
                        // Completion tasks reported by the request are converted for the adapter's
                        // display whether the test passed or not.
                        tasks = CompletionTask.FromDriverData(mTheatreVue.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
                        return status;
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean IApplier.Apply(out ICompletionTask[] tasks)
                    {
                        Boolean status = false;
                        // Sends every attribute recorded in mSetAttribs for all sources of the
                        // feature.
                        status = mSetAttribs.Apply();
                        tasks = CompletionTask.FromDriverData(mTheatreVue.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

                        // Source changes are cleared and saved even when the driver call fails;
                        // only the AppliedAttributes bits decide what gets stored.
                        mSourceRectDirty = false;

                        ISettingsEditor settingsEditor = UserSharedSettings.SettingsEditor;
                        Object key = new Feature.FeatureInstance(mTheatreVue.mFeature);

                        // Saves mNewSourceRect, the display-relative rectangle, only when the
                        // driver lists SourceRect among the applied attributes; otherwise the
                        // previous saved value stays.
                        if ((mSetAttribs.AppliedAttributes & (uint) TheatreVueSourceAttribute.SourceRect) == (uint) TheatreVueSourceAttribute.SourceRect)
                        {
                            settingsEditor.SetSettingEx("Feature.TheatreVue.SourceRect." + mTheatreVue.mFeature.Adapter.UniqueId, key, mNewSourceRect);
                        }

                        // Returns the driver result; the saving above does not change it.
                        return status;
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    void IApplier.Reset()
                    {
                        // Reset clears the flag but leaves mNewSourceRect holding the last value
                        // set; it is written to settings only when a later Apply reports
                        // SourceRect applied.
                        mSourceRectDirty = false;
                        // Starts a fresh request, so pending values are dropped and the next apply
                        // sends only the attributes set again.
                        mSetAttribs = new SetTheatreVueSourcesAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Sources));
                    }
                    #endregion


                    #region IAttributesUpdater implementation

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    void IAttributesUpdater.UpdateAttributes()
                    {
                        // Only adjustable attributes are refreshed; if SourceRect is not
                        // adjustable the setter would throw, so the refresh is skipped.
                        if (ThisITheatreVueSourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
                        {
                            if (!mSourceRectDirty)
                            {
                                // Writes the current value back through the setter so a clean
                                // attribute still lands in mSetAttribs with its dirty flag set.
                                // The value comes from the saved setting when one exists,
                                // otherwise from the driver. Without this, applying the feature
                                // would send only the attributes the caller touched.
                                ThisITheatreVueSourceAttributes.SourceRect = ThisITheatreVueSourceAttributes.SourceRect;
                            }
                        }
                    }
                    #endregion


                    /// <summary>
                    /// Typed view of this object, needed because the interface members are
                    /// implemented explicitly and cannot be called by name otherwise.
                    /// </summary>
                    private ITheatreVueSourceAttributes ThisITheatreVueSourceAttributes
                    {
                        get { return this; }
                    }


                    /// <summary>
                    /// Owning wrapper, passed in by the factory.
                    /// </summary>
                    private ITheatreVueImpl mTheatreVue;
                    private IAttachedOutput mOutput;
                    /// <summary>
                    /// Pending driver request covering all sources; Reset replaces it.
                    /// </summary>
                    private SetTheatreVueSourcesAttributes mSetAttribs;
                    /// <summary>
                    /// True between a set and the next Apply or Reset.
                    /// </summary>
                    private bool mSourceRectDirty;
                    /// <summary>
                    /// Display-relative rectangle from the last set; Rectangle.Empty until then.
                    /// </summary>
                    private Rectangle mNewSourceRect = Rectangle.Empty;
                }
                #endregion
            }
            #endregion


            #region DestinationAttributes implementation

            /// <summary>
            /// TheatreVueDestination.Attributes container
            /// </summary>
            private sealed class DestinationAttributes
            {
                // --------------------------------------------------------- //
                /// <summary>
                /// hide constructor (static class)
                /// </summary>
                // --------------------------------------------------------- //
                private DestinationAttributes()
                {
                }


                // --------------------------------------------------------- //
                /// <summary>
                /// create an nested attributes object from the tv destination output
                /// </summary>
                /// <param name="output">output object attached to the module</param>
                /// <returns>attributes object</returns>
                // --------------------------------------------------------- //
                public static ITheatreVueDestinationAttributes FromOutput(ITheatreVueImpl theatreVue, IOutput output)
                {
                    // Only factory for destination attribute objects, keeping the implementation
                    // private.
                    return new ITheatreVueDestinationAttributesImpl(theatreVue, output);
                }


                #region ITheatreVueDestinationAttributesImpl

                /// <summary>
                /// TheatreVue Destination attributes dedicated implementation
                /// </summary>
                private class ITheatreVueDestinationAttributesImpl : ITheatreVueDestinationAttributes, IAttributesApplier, IApplier, IAttributesUpdater
                {
                    // ------------------------------------------------- //
                    /// <summary>
                    /// create a attributes class implemenation
                    /// associated with a given tv destination output.
                    /// </summary>
                    /// <param name="output">output object attached
                    /// to the module</param>
                    // ------------------------------------------------- //
                    public ITheatreVueDestinationAttributesImpl(ITheatreVueImpl theatreVue, IOutput output)
                    {
                        mTheatreVue = theatreVue;
                        mOutput = output;
                        // One request covers all destinations of the feature, while the getters
                        // pick this output by its Index.
                        mSetAttribs = new SetTheatreVueDestinationsAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Destinations));
                    }


                    #region generic info getters

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueDestinationAttribute[] ITheatreVueDestinationAttributes.Supported
                    {
                        get
                        {
                            // Fresh query on each get, built from the adapter display name,
                            // feature handle and destination list.
                            FindFeatureDestinationSupportedAttributes supportedInfo = new FindFeatureDestinationSupportedAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Destinations));

                            // Ends with zero to three entries, in the fixed order FilteringType,
                            // DisplayMode, Orientation.
                            ArrayList supportedAttribs = new ArrayList();

                            // Each attribute is tested as a full bit mask, so a partial match is
                            // not counted.
                            if ((supportedInfo.SupportedAttributes & (uint) TheatreVueDestinationAttribute.FilteringType) == (uint) TheatreVueDestinationAttribute.FilteringType)
                            {
                                supportedAttribs.Add(TheatreVueDestinationAttribute.FilteringType);
                            }
                            if ((supportedInfo.SupportedAttributes & (uint) TheatreVueDestinationAttribute.DisplayMode) == (uint) TheatreVueDestinationAttribute.DisplayMode)
                            {
                                supportedAttribs.Add(TheatreVueDestinationAttribute.DisplayMode);
                            }
                            if ((supportedInfo.SupportedAttributes & (uint) TheatreVueDestinationAttribute.Orientation) == (uint) TheatreVueDestinationAttribute.Orientation)
                            {
                                supportedAttribs.Add(TheatreVueDestinationAttribute.Orientation);
                            }

                            // Empty array when the driver reports none of the three.
                            return (TheatreVueDestinationAttribute[]) supportedAttribs.ToArray(typeof (TheatreVueDestinationAttribute));
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueDestinationAttribute[] ITheatreVueDestinationAttributes.Adjustable
                    {
                        get
                        {
                            // Adjustable is a separate driver query from Supported, over the same
                            // destination list.
                            FindFeatureDestinationsAdjustableAttributes adjustableInfo = new FindFeatureDestinationsAdjustableAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Destinations));

                            ArrayList adjustableAttribs = new ArrayList();

                            if ((adjustableInfo.AdjustableAttributes & (uint) TheatreVueDestinationAttribute.FilteringType) == (uint) TheatreVueDestinationAttribute.FilteringType)
                            {
                                adjustableAttribs.Add(TheatreVueDestinationAttribute.FilteringType);
                            }
                            if ((adjustableInfo.AdjustableAttributes & (uint) TheatreVueDestinationAttribute.DisplayMode) == (uint) TheatreVueDestinationAttribute.DisplayMode)
                            {
                                adjustableAttribs.Add(TheatreVueDestinationAttribute.DisplayMode);
                            }
                            if ((adjustableInfo.AdjustableAttributes & (uint) TheatreVueDestinationAttribute.Orientation) == (uint) TheatreVueDestinationAttribute.Orientation)
                            {
                                adjustableAttribs.Add(TheatreVueDestinationAttribute.Orientation);
                            }
                            // Same fixed order as Supported.
                            return (TheatreVueDestinationAttribute[]) adjustableAttribs.ToArray(typeof (TheatreVueDestinationAttribute));
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean ITheatreVueDestinationAttributes.IsSupported(TheatreVueDestinationAttribute attrib)
                    {
                        // Each check runs the Supported query again, so a getter that calls
                        // IsSupported pays for one driver query before its own read.
                        foreach (TheatreVueDestinationAttribute supportedAttrib in ThisITheatreVueDestinationAttributes.Supported)
                        {
                            if (supportedAttrib == attrib)
                            {
                                return true;
                            }
                        }
                        return false;
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean ITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute attrib)
                    {
                        // Each IsAdjustable call runs the Adjustable query; the setters and
                        // UpdateAttributes depend on it.
                        foreach (TheatreVueDestinationAttribute adjustableAttrib in ThisITheatreVueDestinationAttributes.Adjustable)
                        {
                            if (adjustableAttrib == attrib)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                    #endregion


                    #region specific attrib getters/setters

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueFilteringType ITheatreVueDestinationAttributes.FilteringType
                    {
                        get
                        {
                            // Getters require only support; the setters below require
                            // adjustability.
                            if (!ThisITheatreVueDestinationAttributes.IsSupported(TheatreVueDestinationAttribute.FilteringType))
                            {
                                throw new InvalidOperationException("FilteringType not supported");
                            }

                            // get saved value
                            ISettingsEditor settings = UserSharedSettings.SettingsEditor;
                            Object key = new Feature.FeatureInstance(mTheatreVue.mFeature);
                            // A saved filtering value, if any, is returned without asking the
                            // driver; Apply stored it under the adapter's UniqueId.
                            Object value = settings.GetSettingEx("Feature.TheatreVue.Filtering." + mTheatreVue.mFeature.Adapter.UniqueId, key);
                            if (value != null)
                            {
                                // Unboxes the stored value as TheatreVueFilteringType.
                                return (TheatreVueFilteringType) value;
                            }

                            // query driver
                            GetTheatreVueDestinationAttributes theatreVueDestinations = new GetTheatreVueDestinationAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, mOutput.Index);

                            // Cast straight from the driver's integer, so unknown values pass
                            // through unchecked.
                            return (TheatreVueFilteringType) theatreVueDestinations.Filtering;
                        }
                        set
                        {
                            if (!ThisITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType))
                            {
                                throw new InvalidOperationException("FilteringType not adjustable");
                            }

                            // The request takes the integer form, while mNewFiltering keeps the
                            // enum form for saving after Apply.
                            mSetAttribs.Filtering = (int) value;
                            mNewFiltering = value;
                            // Keeps UpdateAttributes from replacing this value before Apply.
                            mFilteringDirty = true;
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Mode[] ITheatreVueDestinationAttributes.SupportedModes
                    {
                        get
                        {
                            // Mode lists belong to the DisplayMode attribute, so the same support
                            // check guards them.
                            if (!ThisITheatreVueDestinationAttributes.IsSupported(TheatreVueDestinationAttribute.DisplayMode))
                            {
                                throw new InvalidOperationException("SupportedModes not supported");
                            }
                            // query driver
                            GetTheatreVueDestinationAttributes theatreVueDestinations = new GetTheatreVueDestinationAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, mOutput.Index);

                            // The result is sized to the driver's list, so an empty driver list
                            // gives an empty array and the setter then rejects every mode.
                            Mode[] supportedModes = new Mode[theatreVueDestinations.SupportedModes.Length];

                            for (int ix = 0; ix < theatreVueDestinations.SupportedModes.Length; ++ix)
                            {
                                // Each driver entry is unboxed as DisplayMode and mapped field by
                                // field: width and height to Size, then pixel depth and refresh
                                // rate.
                                DisplayMode mode = (DisplayMode)theatreVueDestinations.SupportedModes.GetValue(ix);

                                // Mode is filled in place through the array element. That only
                                // sticks if Mode is a value type, which the field assignments on
                                // an indexed element require.
                                supportedModes[ix].Size = new Size(mode.iDisplayWidth, mode.iDisplayHeight);
                                supportedModes[ix].PixelDepth = mode.iPixelDepth;
                                supportedModes[ix].Frequency = mode.iRefreshRate;
                            }
                            return supportedModes;
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Mode ITheatreVueDestinationAttributes.SelectedMode
                    {
                        get
                        {
                            // SelectedMode shares the DisplayMode support check with
                            // SupportedModes.
                            if (!ThisITheatreVueDestinationAttributes.IsSupported(TheatreVueDestinationAttribute.DisplayMode))
                            {
                                throw new InvalidOperationException("SelectedMode not supported");
                            }

                            // query escape
                            GetTheatreVueDestinationAttributes theatreVueDestinations = new GetTheatreVueDestinationAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, mOutput.Index);

                            // get saved value
                            ISettingsEditor settings = UserSharedSettings.SettingsEditor;
                            Object key = new Feature.FeatureInstance(mTheatreVue.mFeature);
                            // The driver request above is built before this lookup, so it runs
                            // even when a saved mode is returned.
                            Object value = settings.GetSettingEx("Feature.TheatreVue.Mode." + mTheatreVue.mFeature.Adapter.UniqueId, key);
                            if (value != null)
                            {
                                // A saved mode takes precedence; it is not checked against
                                // SupportedModes here, only when it is reassigned through the
                                // setter.
                                return (Mode) value;
                            }

                            // Built with the same field mapping that SupportedModes uses for each
                            // entry.
                            Mode selectedMode = new Mode();
                            selectedMode.Size = new Size(theatreVueDestinations.SelectedMode.iDisplayWidth, theatreVueDestinations.SelectedMode.iDisplayHeight);
                            selectedMode.PixelDepth = theatreVueDestinations.SelectedMode.iPixelDepth;
                            selectedMode.Frequency = theatreVueDestinations.SelectedMode.iRefreshRate;
                            return selectedMode;
                        }
                        set
                        {
                            if (!ThisITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.DisplayMode))
                            {
                                throw new InvalidOperationException("SelectedMode not adjustable");
                            }

                            // ArrayList.Contains uses Equals, so the mode must match a supported
                            // mode on size, pixel depth and frequency.
                            ArrayList modes = new ArrayList(ThisITheatreVueDestinationAttributes.SupportedModes);
                            // Rejects a mode that matches none of the supported ones; for example,
                            // with only 1024x768, 32 bits, 60 listed, a value of 1024x768, 32
                            // bits, 75 throws.
                            if (!modes.Contains(value))
                            {
                                throw new InvalidOperationException("SelectedMode not in supported modes.");
                            }

                            // The Mode form is kept for saving; the request receives a DisplayMode
                            // built from it.
                            mNewMode = value;
                            DisplayMode mode = new DisplayMode();
                            mode.iDisplayHeight = mNewMode.Size.Height;
                            mode.iDisplayWidth = mNewMode.Size.Width;
                            mode.iPixelDepth = mNewMode.PixelDepth;
                            mode.iRefreshRate = mNewMode.Frequency;
                            // The mode stays in the request until Test or Apply sends it.
                            mSetAttribs.SelectedMode = mode;
                            mModeDirty = true;
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueOrientation[] ITheatreVueDestinationAttributes.SupportedOrientations
                    {
                        get
                        {
                            // Orientation lists share the Orientation support check with
                            // SelectedOrientation.
                            if (!ThisITheatreVueDestinationAttributes.IsSupported(TheatreVueDestinationAttribute.Orientation))
                            {
                                throw new InvalidOperationException("SupportedOrientations not supported");
                            }
                            // query driver
                            GetTheatreVueDestinationAttributes theatreVueDestinations = new GetTheatreVueDestinationAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, mOutput.Index);

                            // Sized to the driver list; an empty list means the setter rejects
                            // every value.
                            TheatreVueOrientation[] supportedOrientations = new TheatreVueOrientation[theatreVueDestinations.SupportedOrientations.Length];

                            for (int i = 0; i < theatreVueDestinations.SupportedOrientations.Length; ++i)
                            {
                                // Driver values are cast without checking, so the list follows the
                                // driver's order.
                                supportedOrientations[i] = (TheatreVueOrientation)(int) theatreVueDestinations.SupportedOrientations.GetValue(i);
                            }
                            return supportedOrientations;
                        }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    TheatreVueOrientation ITheatreVueDestinationAttributes.SelectedOrientation
                    {
                        get
                        {
                            if (!ThisITheatreVueDestinationAttributes.IsSupported(TheatreVueDestinationAttribute.Orientation))
                            {
                                throw new InvalidOperationException("SelectedOrientation not supported");
                            }

                            // get saved value
                            ISettingsEditor settings = UserSharedSettings.SettingsEditor;
                            Object key = new Feature.FeatureInstance(mTheatreVue.mFeature);
                            // A saved orientation wins over the driver, as for filtering and mode.
                            Object value = settings.GetSettingEx("Feature.TheatreVue.SelectedOrientation." + mTheatreVue.mFeature.Adapter.UniqueId, key);
                            if (value != null)
                            {
                                return (TheatreVueOrientation) value;
                            }

                            // query driver
                            GetTheatreVueDestinationAttributes theatreVueDestinations = new GetTheatreVueDestinationAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, mOutput.Index);

                            // The driver value is cast directly to the enum.
                            return (TheatreVueOrientation) theatreVueDestinations.SelectedOrientation;
                        }
                        set
                        {
                            // A change needs Orientation to be adjustable and then to appear in
                            // SupportedOrientations, which is one more driver read.
                            if (!ThisITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.Orientation))
                            {
                                throw new InvalidOperationException("SelectedOrientation not adjustable");
                            }

                            ArrayList orientations = new ArrayList(ThisITheatreVueDestinationAttributes.SupportedOrientations);
                            // The orientation must be one of those the driver currently reports.
                            if (!orientations.Contains(value))
                            {
                                throw new InvalidOperationException("SelectedOrientation not in supported orientations.");
                            }

                            // The integer form goes to the request; mNewOrientation keeps the enum
                            // for saving.
                            mSetAttribs.SelectedOrientation = (int) value;
                            mNewOrientation = value;
                            mOrientationDirty = true;
                        }
                    }
                    #endregion


                    #region IApplier implementation

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean IApplier.IsDirty
                    {
                        // The object counts as dirty if any of the three attributes has a pending
                        // change.
                        get { return mFilteringDirty || mOrientationDirty || mModeDirty; }
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean IApplier.Test(out ICompletionTask[] tasks)
                    {
                        // Tests the pending destination request; no flags or settings change.
                        Boolean status = false; // pessimistic
                        status = mSetAttribs.Test();
                        // Tasks are converted whatever the test result.
                        tasks = CompletionTask.FromDriverData(mTheatreVue.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);
                        return status;
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    Boolean IApplier.Apply(out ICompletionTask[] tasks)
                    {
                        Boolean status = false;
                        // Sends the pending request for all destinations.
                        status = mSetAttribs.Apply();
                        tasks = CompletionTask.FromDriverData(mTheatreVue.mFeature.Adapter.SafeDisplay, (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

                        mFilteringDirty = false;
                        mOrientationDirty = false;
                        mModeDirty = false;

                        // Destination settings are stored only after a successful apply, and only
                        // for the attributes the driver reports as applied. Dirty flags are
                        // cleared whether or not it succeeded.
                        if (status == true)
                        {
                            ISettingsEditor settingsEditor = UserSharedSettings.SettingsEditor;
                            Object key = new Feature.FeatureInstance(mTheatreVue.mFeature);
                            // Each attribute is saved only if its bit is in AppliedAttributes. For
                            // example, if filtering and orientation are reported applied but mode
                            // is not, those two are saved and the stored mode stays as before.
                            if ((mSetAttribs.AppliedAttributes & (uint) TheatreVueDestinationAttribute.FilteringType) == (uint) TheatreVueDestinationAttribute.FilteringType)
                            {
                                settingsEditor.SetSettingEx("Feature.TheatreVue.Filtering." + mTheatreVue.mFeature.Adapter.UniqueId, key, mNewFiltering);
                            }
                            if ((mSetAttribs.AppliedAttributes & (uint) TheatreVueDestinationAttribute.DisplayMode) == (uint) TheatreVueDestinationAttribute.DisplayMode)
                            {
                                settingsEditor.SetSettingEx("Feature.TheatreVue.Mode." + mTheatreVue.mFeature.Adapter.UniqueId, key, mNewMode);
                            }
                            if ((mSetAttribs.AppliedAttributes & (uint) TheatreVueDestinationAttribute.Orientation) == (uint) TheatreVueDestinationAttribute.Orientation)
                            {
                                settingsEditor.SetSettingEx("Feature.TheatreVue.SelectedOrientation." + mTheatreVue.mFeature.Adapter.UniqueId, key, mNewOrientation);
                            }
                        }
                        // Returns the driver result unchanged by the saving above.
                        return status;
                    }


                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    void IApplier.Reset()
                    {
                        // Clearing the flags lets UpdateAttributes refresh these attributes from
                        // saved or driver values again; the mNew fields keep their last values.
                        mFilteringDirty = false;
                        mOrientationDirty = false;
                        mModeDirty = false;
                        // Discards pending destination values by replacing the request object.
                        mSetAttribs = new SetTheatreVueDestinationsAttributes(mTheatreVue.mFeature.Adapter.SafeDisplay.Name, (uint) mTheatreVue.mFeature.Handle, Feature.OutputCombination.FromOutputs(mTheatreVue.mFeature.Destinations));
                    }
                    #endregion


                    #region IAttributesUpdater implementation

                    // ------------------------------------------------- //
                    //
                    // ------------------------------------------------- //
                    void IAttributesUpdater.UpdateAttributes()
                    {
                        // Refresh order is filtering, mode, orientation; each step reads through
                        // the getter, which prefers saved settings to the driver.
                        if (ThisITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType))
                        {
                            if (!mFilteringDirty)
                            {
                                // Writes the current filtering back through the setter so an
                                // untouched attribute still goes to the driver on apply.
                                // Attributes the caller already changed are skipped, so their
                                // pending values are kept.
                                ThisITheatreVueDestinationAttributes.FilteringType = ThisITheatreVueDestinationAttributes.FilteringType;
                            }
                        }
                        if (ThisITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.DisplayMode))
                        {
                            if (!mModeDirty)
                            {
                                // Reassigning the current mode runs the supported-mode check
                                // again. If a saved mode is no longer in SupportedModes, the
                                // setter throws here.
                                ThisITheatreVueDestinationAttributes.SelectedMode = ThisITheatreVueDestinationAttributes.SelectedMode;
                            }
                        }
                        if (ThisITheatreVueDestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.Orientation))
                        {
                            if (!mOrientationDirty)
                            {
                                // The same pattern holds for orientation: a saved orientation that
                                // the driver no longer lists makes the setter throw.
                                ThisITheatreVueDestinationAttributes.SelectedOrientation = ThisITheatreVueDestinationAttributes.SelectedOrientation;
                            }
                        }
                    }
                    #endregion


                    /// <summary>
                    /// Typed self view for calling the explicitly implemented interface members.
                    /// </summary>
                    private ITheatreVueDestinationAttributes ThisITheatreVueDestinationAttributes
                    {
                        get { return this; }
                    }


                    /// <summary>
                    /// Owning wrapper, passed in by the factory.
                    /// </summary>
                    private ITheatreVueImpl mTheatreVue;
                    /// <summary>
                    /// Destination whose Index selects the driver entry in the getters.
                    /// </summary>
                    private IOutput mOutput;
                    /// <summary>
                    /// Pending request for all destinations; Reset replaces it.
                    /// </summary>
                    private SetTheatreVueDestinationsAttributes mSetAttribs;
                    /// <summary>
                    /// One dirty flag per attribute; each is set by its setter and cleared by Apply
                    /// or Reset.
                    /// </summary>
                    private bool mFilteringDirty;
                    private bool mOrientationDirty;
                    private bool mModeDirty;
                    /// <summary>
                    /// Holds a default Mode until a mode is set, and is saved only when the driver
                    /// reports the mode as applied.
                    /// </summary>
                    private Mode mNewMode = new Mode();
                    /// <summary>
                    /// Default orientation until a value is set; saved only when the driver reports
                    /// Orientation applied.
                    /// </summary>
                    private TheatreVueOrientation mNewOrientation = TheatreVueOrientation.NotRotated;
                    /// <summary>
                    /// Default filtering until a value is set; saved only when the driver reports
                    /// FilteringType applied.
                    /// </summary>
                    private TheatreVueFilteringType mNewFiltering = TheatreVueFilteringType.None;
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
