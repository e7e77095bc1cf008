/*
 * Presents a two-output clone through ICloneDualHead, copying output 0 of an adapter to one
 * destination output by wrapping a general IClone built from those outputs. Every property, event
 * and IApplicable member forwards to the wrapped clone, so state lives only there.
 * CloneDualHeadSingleton always picks output 1 as the destination. It hands out one shared
 * instance per key through Singleton, which builds it with CreateClone on the first request.
 */
using System;
using Matrox.PowerDesk.Devices;


namespace Matrox.PowerDesk.Features
{
    #region Internal classes
    
    /// <summary>
    /// The private constructor prevents instances of this holder class; only the static factory is
    /// reachable.
    /// </summary>
    internal sealed class CloneDualHead
    {
        private CloneDualHead()
        {
        }

        public static ICloneDualHead FromAdapterAndDestOutput(IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
        {
            return new ICloneDualHeadImpl(adapter, destOutput);
        }

        private class ICloneDualHeadImpl : MarshalByRefObject, ICloneDualHead, IApplicable
        {
            private IClone mClone;

            #region Construction/Destruction
            public ICloneDualHeadImpl(IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
            {
                // The clone gets exactly one source, the attached form of output 0, and exactly
                // one destination. That is why the properties below read index 0 of Sources and
                // Destinations.
                mClone = Clone.FromOutputs(adapter, new IAttachedOutput[] { AttachedOutput.FromOutput(Output.FromAdapter(adapter, 0)) }, new IOutput[] { destOutput });
            }
            #endregion
            #region ICloneDualHead
            bool  ICloneDualHead.Active
            {
                get
                {
                    return mClone.Active;
                }
                set
                {
                    mClone.Active = value;
                }
            }

            IPowerDeskCompatibleAdapter  ICloneDualHead.Adapter
            {
                get
                {
                    return mClone.Adapter;
                }
            }

            IAttachedOutput  ICloneDualHead.Source
            {
                get
                {
                    return mClone.Sources[0];
                }
            }

            IOutput  ICloneDualHead.Destination
            {
                get
                {
                    return mClone.Destinations[0];
                }
            }

            ICloneDestinationAttributes  ICloneDualHead.DestinationAttributes
            {
                get
                {
                    return mClone.GetDestinationAttributes(mClone.Destinations[0]);
                }
            }

            /// <summary>
            /// Handlers are added to and removed from the wrapped clone's event, so subscribers
            /// receive the clone's own notifications.
            /// </summary>
            event FeatureChangeHandler  ICloneDualHead.CloneChanged
            {
                add
                {
                    mClone.CloneChanged += value;   // +=
                }

                remove
                {
                    mClone.CloneChanged -= value;   // -=
                }
            }
            #endregion
            #region IApplicable
            IStateApplier  IApplicable.StateApplier
            {
                get
                {
                    return mClone.StateApplier;
                }
            }

            IAttributesApplier[]  IApplicable.AttributesAppliers
            {
                get
                {
                    return mClone.AttributesAppliers;
                }
            }

            /// <summary>
            /// Completion is passed through unchanged, so the wrapped clone sees the apply result
            /// for its state and attributes.
            /// </summary>
            void  IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
            {
                mClone.OnCompletion(sender, stateApplied, attributesApplied);
            }
            #endregion
        }

    }
    #endregion
    #region CloneDualHeadSingleton       
    /// <summary>
    /// NB:  Singleton class using an IPowerDeskCompatibleAdapter as constraint, i.e. one feature per adapter.
    /// Use can use more than feature of this type by using the <see cref="Clone" /> class
    /// </summary>
    /// <remarks>
    /// IPowerDeskCompatibleAdapter interface implemented by an adapter that knows how to deal with Matrox ESCAPE interface info.
    /// </remarks>
    public sealed class CloneDualHeadSingleton
    {
        private CloneDualHeadSingleton()
        {
        }

        public static ICloneDualHead GetInstance(IPowerDeskCompatibleAdapter adapter)
        {
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            // The destination is always output index 1 of the adapter; a null result is reported
            // as ArgumentNullException for destOutput.
            IOutput destOutput = Output.FromAdapter(adapter, 1);
            if (destOutput == null)
            {
                throw new ArgumentNullException("destOutput");
            }

            // Compute full server type name, adapter desc and orientation
            string key = typeof(ICloneDualHead).ToString() + adapter.ToString() + destOutput.ToString();

            // The key joins the interface type name with the ToString text of the adapter and the
            // destination output, so any requests whose three strings join to the same text share
            // one instance. The argument array must keep the adapter first and the output second,
            // the order in which CreateClone casts them.
            return (ICloneDualHead)Singleton.GetInstance(key, new SingletonCreator(CreateClone), new object[] { new object[] { adapter, destOutput } });
        }

        public static MarshalByRefObject CreateClone(object[] args)
        {
            return (MarshalByRefObject)CloneDualHead.FromAdapterAndDestOutput((IPowerDeskCompatibleAdapter)args[0], (IOutput)args[1]);
        }

    }
    #endregion

}
