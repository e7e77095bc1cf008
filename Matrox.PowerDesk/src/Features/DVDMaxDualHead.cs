/*
 * Exposes a DVDMax feature reduced to one source and one destination on a single adapter.
 * DVDMaxDualHeadSingleton picks the destination, builds a key from the interface, adapter and
 * output text, and asks Singleton for an instance, passing CreateDVDMax as the creator.
 * CreateDVDMax unpacks the adapter and destination and calls FromAdapterAndDestOutput. The
 * returned inner object forwards every property, event and apply call to the wrapped DVDMax
 * object.
 */
using System;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features {
	internal sealed class DVDMaxDualHead {
		private DVDMaxDualHead() {

		}

		public static IDVDMaxDualHead FromAdapterAndDestOutput(
			IPowerDeskCompatibleAdapter adapter,
			IOutput destOutput) {

			return new IDVDMaxDualHeadImpl(
				adapter,
				destOutput);
		}

        private class IDVDMaxDualHeadImpl : MarshalByRefObject, IDVDMaxDualHead, IApplicable {
			private IDVDMax mDVDMax;

			public IDVDMaxDualHeadImpl(
				IPowerDeskCompatibleAdapter	adapter,
				IOutput						destOutput) {

				// The source is always output 0 of the same adapter, wrapped as an attached
				// output, and only one destination is given, so the members below read index 0.
				mDVDMax = PowerDesk.Features.DVDMax.FromOutputs(
					adapter, 
                    new IAttachedOutput[] {Devices.AttachedOutput.FromOutput(Devices.Output.FromAdapter(adapter, 0))},
					new IOutput[]{destOutput});
			}

			bool IDVDMaxDualHead.Active {
				get {return mDVDMax.Active;}
				set {mDVDMax.Active = value;}
			}
			IPowerDeskCompatibleAdapter IDVDMaxDualHead.Adapter {
				get {return mDVDMax.Adapter;}
            }
            IAttachedOutput IDVDMaxDualHead.Source {
                get { return mDVDMax.Sources[0]; }
            }
			IOutput IDVDMaxDualHead.Destination {
				get {return mDVDMax.Destinations[0];}
			}
			IDVDMaxSourceAttributes IDVDMaxDualHead.SourceAttributes {
				get {return mDVDMax.GetSourceAttributes(mDVDMax.Sources[0]);}
			}
			IDVDMaxDestinationAttributes IDVDMaxDualHead.DestinationAttributes {
				get {return mDVDMax.GetDestinationAttributes(mDVDMax.Destinations[0]);}
			}

			event FeatureChangeHandler IDVDMaxDualHead.DVDMaxChanged {
				add {mDVDMax.DVDMaxChanged += value;}
				remove {mDVDMax.DVDMaxChanged -= value;}
			}

			IStateApplier IApplicable.StateApplier {
				get {return mDVDMax.StateApplier;}
			}
			IAttributesApplier[] IApplicable.AttributesAppliers {
				get {return mDVDMax.AttributesAppliers;}
			}
			/// <summary>
			/// Completion is passed through unchanged to the wrapped feature.
			/// </summary>
			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied) {
				mDVDMax.OnCompletion(sender, stateApplied, attributesApplied);
			}
		}
	}

	public sealed class DVDMaxDualHeadSingleton {
		private DVDMaxDualHeadSingleton() {
		}

		public static IDVDMaxDualHead GetInstance(IPowerDeskCompatibleAdapter adapter) {
			if (adapter == null)
				throw new ArgumentNullException("adapter");

			// The destination is the first output, in adapter order, flagged usable for features;
			// if none is, the method throws before any instance is made.
			IOutput destOutput = null;
			foreach (IOutput output in adapter.Outputs) {
				if (output.UsableForFeatures) {
					destOutput = output;
					break;
				}
			}

			if (destOutput == null)
				throw new ArgumentNullException("destOutput");

			// Get destination feature singleton instance
			string className = typeof(IDVDMaxDualHead).ToString() + adapter.ToString() + destOutput.ToString();

			SingletonCreator creator = new SingletonCreator(
				CreateDVDMax);

			// The adapter and destination pair is nested inside a one-element outer array.
			object[] args;
			args = new object[1] {
									 new object[]{
													 adapter,
													 destOutput}};

			return (IDVDMaxDualHead)Singleton.GetInstance(className, creator, args);
		}

		/// <summary>
		/// Expects the adapter at position 0 and the destination at position 1; either cast throws
		/// if the types differ.
		/// </summary>
		public static MarshalByRefObject CreateDVDMax(object[] args) {
			IPowerDeskCompatibleAdapter	adapter		= (IPowerDeskCompatibleAdapter)args[0];
			IOutput						destOutput	= (IOutput					)args[1];

			return (MarshalByRefObject)DVDMaxDualHead.FromAdapterAndDestOutput(adapter, destOutput);
		}
	}
}
