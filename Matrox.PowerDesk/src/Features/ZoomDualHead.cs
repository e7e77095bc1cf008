using System;
using System.Collections;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{

    #region Zoom dual head

    // This internal class is used to cast a Zoom instance to IZoomDualHead.
    //
    // Note that the Zoom class cannot directly implement the IZoomDualHead interface
    // and only uses it as a way to ZoomDualHead class provides proper interface.
    // This may be a little bit odd (i.e. strange code maintenance) but it is the
    // only way to factorize code today.
    //
    // If we want to go without the cast, we would have to provide a dualhead implementation
    // that would be redundant with the Single implementation. It was prefered not to
    // make such redundancy and keep the type cast.
    internal sealed class ZoomDualHead
    {
        private ZoomDualHead() { }

        /// <summary>
        /// A new wrapper is created on every call. Callers share one instance only by going through
        /// ZoomDualHeadSingleton.
        /// </summary>
        public static IZoomDualHead FromAdapterAndDestOutput(
            IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
        {
            return new IZoomDualHeadImpl(adapter, destOutput);
        }

        // Nested implementation of the interface.
        //
        // Note that this implemenation uses the Cadillac-version of a Zoom instance set.
        private class IZoomDualHeadImpl : MarshalByRefObject, IZoomDualHead, IApplicable
        {
            private IZoom mZoom;

            public IZoomDualHeadImpl(IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
            {
                // The source is always output 0 of the adapter, and the destination is the one
                // output passed in.
                mZoom = Zoom.FromOutputs(
                    adapter, // First source is primary
                    new IAttachedOutput[] {AttachedOutput.FromOutput(
                        Output.FromAdapter(adapter, 0))},
                    new IOutput[] {destOutput});
            }

            bool IZoomDualHead.Active
            {
                get { return mZoom.Active; }
                set { mZoom.Active = value; }
            }

            IPowerDeskCompatibleAdapter IZoomDualHead.Adapter
            {
                get { return mZoom.Adapter; }
            }

            IAttachedOutput IZoomDualHead.Source
            {
                // Index 0 is valid because exactly one source and one destination are given at
                // construction.
                get { return mZoom.Sources[0]; }
            }

            IOutput IZoomDualHead.Destination
            {
                get { return mZoom.Destinations[0]; }
            }

            float IZoomDualHead.DestinationAspectRatio
            {
                // This falls back to 4/3, about 1.333, unless fixed resolution is on for the first
                // usable output.
                get
                {
                    // Default return value is a 4by3 aspect ratio
                    float aspectRatio = (float) 4 / 3; 

                    try
                    {
                        // Features adjust should be supported on hardware supporting freescaling
                        // which should all be PD-compatible adapter, at least non-legacy family ones
                        if (FeaturesAdjust.IsSupported(mZoom.Adapter))
                        {
                            // Only the first output usable for features is checked
                            foreach (IOutput output in mZoom.Adapter.Outputs)
                            {
                                // If output isn't usable, its own FeaturesAdjuster will
                                // not provide any valid DisplayMode adjust
                                if (output.UsableForFeatures)
                                {
                                    // We need to get the features adjusters of the output in
                                    // order to determine if it is on fixed-res
                                    IFeaturesAdjuster features =
                                        FeaturesAdjusterSingleton.GetInstance(
                                        mZoom.Adapter, output);

                                    if (features.DestinationAttributes.IsSupported(
                                        FeaturesAdjustDestinationAttribute.FixedResolution) &&
                                        features.DestinationAttributes.FixedResolution ==
                                        FeaturesAdjustFixedResolution.On &&
                                        features.DestinationAttributes.IsSupported(
                                        FeaturesAdjustDestinationAttribute.DisplayMode))
                                    {
                                        // When using fixed-res, we may find the exact destination
                                        // aspect ratio easily using the current set DisplayMode
                                        DisplayModeEx displayMode =
                                            features.DestinationAttributes.SelectedMode;

                                        // For example, a 1920x1200 display mode gives 1.6. A
                                        // height of 0 would give infinity in float arithmetic
                                        // rather than an exception.
                                        aspectRatio = (float)displayMode.iDisplayWidth /
                                           (float)displayMode.iDisplayHeight;

                                        break; // Found, stop browsing
                                    }

                                    // Only the first output usable for features is checked. If it
                                    // is not on fixed resolution, the result stays at 4/3.
                                    break;
                                }

                            }

                        }
                    }
                    catch(Exception ex)
                    {
                        Log.WriteException(ex);
                    }

                    return aspectRatio;
                }
            }

            IZoomSourceAttributes IZoomDualHead.SourceAttributes
            {
                get { return mZoom.GetSourceAttributes(mZoom.Sources[0]); }
            }

            IZoomDestinationAttributes IZoomDualHead.DestinationAttributes
            {
                get { return mZoom.GetDestinationAttributes(mZoom.Destinations[0]); }
            }

            event FeatureChangeHandler IZoomDualHead.ZoomChanged
			{
				add 
				{
					mZoom.ZoomChanged += value; 
				}
				remove 
				{ 
					mZoom.ZoomChanged -= value; 
				}
			}

            IStateApplier IApplicable.StateApplier
            {
                get { return mZoom.StateApplier; }
            }

            IAttributesApplier[] IApplicable.AttributesAppliers
            {
                get { return mZoom.AttributesAppliers; }
            }

            void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
            {
                mZoom.OnCompletion(sender, stateApplied, attributesApplied);
            }
        }

        #endregion
    }

	#region Zoom dual head singleton

    // Singleton-creatable Zoom instance set
    public sealed class ZoomDualHeadSingleton
    {
        // Hide default constructor -> layman cannot create instance from this class
        private ZoomDualHeadSingleton() {}

        /// <summary>
        /// The destination is the first output usable for features. If no such output exists, this
        /// throws, and callers must be prepared for that.
        /// </summary>
        public static IZoomDualHead GetInstance(IPowerDeskCompatibleAdapter adapter)
        {
            // Sanity check
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            // Destination output is the first output usable for features
            IOutput destOutput = null;
            foreach (IOutput output in adapter.Outputs)
            {
                if (output.UsableForFeatures)
                {
                    destOutput = output;
                    break;
                }
            }

            if (destOutput == null)
            {
                throw new ArgumentNullException("destOutput");
            }

            // Key words
            string key =
 				typeof(IZoomDualHead).ToString() + adapter.ToString() + destOutput.ToString();


            // Create the object using the function instantiator below
            SingletonCreator creator = new SingletonCreator(CreateZoom);

            // Instantiation arguments
            object[] args = new object[] { new object[] { adapter, destOutput } };

            return (IZoomDualHead)Singleton.GetInstance(key, creator, args);
        }

        public static IZoomDualHead[] GetAllActiveInstances()
        {
            ArrayList activeInstances = new ArrayList();

            foreach (IZoom activeInstance in Zoom.GetAllActiveInstances())
            {
                // Use GetInstance to promote to dual head
                activeInstances.Add(GetInstance(activeInstance.Adapter));
            }

            return (IZoomDualHead[])
                activeInstances.ToArray(typeof(IZoomDualHead));
        }

        public static IZoomDualHead[] GetAllActiveInstances(
            IPowerDeskCompatibleAdapter adapter)
        {
            ArrayList activeInstances = new ArrayList();

            foreach (IZoom activeInstance in Zoom.GetAllActiveInstances(adapter))
            {
                // Use GetInstance to promote to dual head
                activeInstances.Add(GetInstance(activeInstance.Adapter));

            }

            return (IZoomDualHead[])
                activeInstances.ToArray(typeof(IZoomDualHead));
        }

        // Function instantiator for the singleton pattern
        public static MarshalByRefObject CreateZoom(object[] args)
        {
            return (MarshalByRefObject)ZoomDualHead.FromAdapterAndDestOutput(
                (IPowerDeskCompatibleAdapter)args[0], (IOutput)args[1]);
        }
    }

    #endregion
}
