using System;
using System.Collections;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Features
{

    #region TheatreVue dual head

    // This internal class is used to cast a TheatreVue instance to ITheatreVueDualHead.
    //
    // Note that the TheatreVue class cannot directly implement the ITheatreVueDualHead interface
    // and only uses it as a way to TheatreVueDualHead class provides proper interface.
    // This may be a little bit odd (i.e. strange code maintenance) but it is the
    // only way to factorize code today.
    //
    // If we want to go without the cast, we would have to provide a dualhead implementation
    // that would be redundant with the Single implementation. It was prefered not to
    // make such redundancy and keep the type cast.
    internal sealed class TheatreVueDualHead
    {
        private TheatreVueDualHead() { }

        /// <summary>
        /// A new wrapper is created on every call. Callers share one instance only by going through
        /// TheatreVueDualHeadSingleton.
        /// </summary>
        public static ITheatreVueDualHead FromAdapterAndDestOutput(
            IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
        {
            return new ITheatreVueDualHeadImpl(adapter, destOutput);
        }

        // Nested implementation of the interface.
        //
        // Note that this implemenation uses the Cadillac-version of a TheatreVue instance set.
        private class ITheatreVueDualHeadImpl : MarshalByRefObject, ITheatreVueDualHead, IApplicable
        {
            private ITheatreVue mTheatreVue;

            public ITheatreVueDualHeadImpl(IPowerDeskCompatibleAdapter adapter,
                IOutput destOutput)
            {
                // The source is always output 0 of the adapter, and the destination is the output
                // passed in.
                mTheatreVue = TheatreVue.FromOutputs(
                    adapter, // First source is primary
                    new IAttachedOutput[] {AttachedOutput.FromOutput(
                        Output.FromAdapter(adapter, 0))},
                    new IOutput[] {destOutput});
            }

            bool ITheatreVueDualHead.Active
            {
                get { return mTheatreVue.Active; }
                set { mTheatreVue.Active = value; }
            }

            IPowerDeskCompatibleAdapter ITheatreVueDualHead.Adapter
            {
                get { return mTheatreVue.Adapter; }
            }

            IAttachedOutput ITheatreVueDualHead.Source
            {
                // Index 0 is valid because exactly one source and one destination are given at
                // construction.
                get { return mTheatreVue.Sources[0]; }
            }

            IOutput ITheatreVueDualHead.Destination
            {
                get { return mTheatreVue.Destinations[0]; }
            }

            ITheatreVueSourceAttributes ITheatreVueDualHead.SourceAttributes
            {
                get { return mTheatreVue.GetSourceAttributes(mTheatreVue.Sources[0]); }
            }

            ITheatreVueDestinationAttributes ITheatreVueDualHead.DestinationAttributes
            {
                get { return mTheatreVue.GetDestinationAttributes(mTheatreVue.Destinations[0]); }
            }

            event FeatureChangeHandler ITheatreVueDualHead.TheatreVueChanged
            {
                add
                {
                    mTheatreVue.TheatreVueChanged += value;
                }
                remove
                {
                    mTheatreVue.TheatreVueChanged -= value;
                }
            }

            IStateApplier IApplicable.StateApplier
            {
                get { return mTheatreVue.StateApplier; }
            }

            IAttributesApplier[] IApplicable.AttributesAppliers
            {
                get { return mTheatreVue.AttributesAppliers; }
            }

            void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
            {
                mTheatreVue.OnCompletion(sender, stateApplied, attributesApplied);
            }

        }

        #endregion
    }

    #region TheatreVue dual head singleton

    // Singleton-creatable TheatreVue instance set
    public sealed class TheatreVueDualHeadSingleton
    {
        // Hide default constructor -> layman cannot create instance from this class
        private TheatreVueDualHeadSingleton() { }

        public static ITheatreVueDualHead GetInstance(
            IPowerDeskCompatibleAdapter adapter)
        {
            // Sanity check
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            // Secondary output is the second output for now
            IOutput destOutput = Output.FromAdapter(adapter, 1);
            if (destOutput == null)
            {
                throw new ArgumentNullException("destOutput");
            }

            // Key words
            string key =
                typeof(ITheatreVueDualHead).ToString() + adapter.ToString() + destOutput.ToString();


            // Create the object using the function instantiator below
            SingletonCreator creator = new SingletonCreator(CreateTheatreVue);

            // Instantiation arguments
            object[] args = new object[] { new object[] { adapter, destOutput } };

            return (ITheatreVueDualHead)Singleton.GetInstance(key, creator, args);
        }

        public static ITheatreVueDualHead[] GetAllActiveInstances()
        {
            ArrayList activeInstances = new ArrayList();

            foreach (ITheatreVue activeInstance in TheatreVue.GetAllActiveInstances())
            {
                // Use GetInstance to promote to dual head
                activeInstances.Add(GetInstance(activeInstance.Adapter));
            }

            return (ITheatreVueDualHead[])
                activeInstances.ToArray(typeof(ITheatreVueDualHead));
        }

        public static ITheatreVueDualHead[] GetAllActiveInstances(
            IPowerDeskCompatibleAdapter adapter)
        {
            ArrayList activeInstances = new ArrayList();

            foreach (ITheatreVue activeInstance in TheatreVue.GetAllActiveInstances(adapter))
            {
                // Use GetInstance to promote to dual head
                activeInstances.Add(GetInstance(activeInstance.Adapter));

            }

            return (ITheatreVueDualHead[])
                activeInstances.ToArray(typeof(ITheatreVueDualHead));
        }

        // Function instantiator for the singleton pattern
        public static MarshalByRefObject CreateTheatreVue(object[] args)
        {
            return (MarshalByRefObject)TheatreVueDualHead.FromAdapterAndDestOutput(
                (IPowerDeskCompatibleAdapter)args[0], (IOutput)args[1]);
        }
    }
    #endregion
}
