/*
 * Adapts the general WelviRia feature, which works on arrays of sources and destinations, to a
 * two-head form with exactly one source and one destination. The private implementation builds one
 * IWelviRia with the adapter's output 0 as source and the given output as destination. It forwards
 * every IWelviRiaDualHead and IApplicable member to that instance, using index 0 of the source and
 * destination arrays.
 */
using System;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features 
{
	/// <summary>
	/// Summary description for WelviRiaDualHead.
	/// </summary>
	internal sealed class WelviRiaDualHead
	{
		#region Private constructor
		private WelviRiaDualHead()
		{
		}
		#endregion

		#region Factory
		/// <summary>
		/// Each call builds a new object; sharing goes through WelviRiaDualHeadSingleton.
		/// </summary>
		public static IWelviRiaDualHead FromAdapterAndDestOutput(IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
		{
			return new IWelviRiaDualHeadImpl(adapter, destOutput);
		}

		/// <summary>
		/// Deriving from MarshalByRefObject lets the singleton creator return it as that type;
		/// IApplicable lets the applier drive it like the underlying feature.
		/// </summary>
		private class IWelviRiaDualHeadImpl : MarshalByRefObject, IWelviRiaDualHead, IApplicable
		{
			private IWelviRia mWelviRia;
			#region Constructor
			public IWelviRiaDualHeadImpl(IPowerDeskCompatibleAdapter adapter, IOutput destOutput)
			{
				// Output 0 is wrapped as an attached output because the source list takes attached
				// outputs, while the destination may be any output.
				this.mWelviRia = WelviRia.FromOutputs(
					adapter, 
					new IAttachedOutput[]{AttachedOutput.FromOutput(Output.FromAdapter(adapter, 0))},//Primary
					new IOutput[]{destOutput});
			}
			#endregion

			#region IWelviRiaDualHead implementation
			bool IWelviRiaDualHead.Active
			{
				get{return	this.mWelviRia.Active;}
				set{this.mWelviRia.Active = value;}
			}

			IPowerDeskCompatibleAdapter IWelviRiaDualHead.Adapter
			{
				get{return this.mWelviRia.Adapter;}
			}

			IAttachedOutput IWelviRiaDualHead.Source
			{
				get{return this.mWelviRia.Sources[0];}
			}

			IOutput IWelviRiaDualHead.Destination
			{
				get{return this.mWelviRia.Destinations[0];}
			}

			IWelviRiaSourceAttributes IWelviRiaDualHead.SourceAttributes
			{
				get{return this.mWelviRia.GetSourceAttributes(this.mWelviRia.Sources[0]);}
			}

			IWelviRiaDestinationAttributes IWelviRiaDualHead.DestinationAttributes
			{
				get{return this.mWelviRia.GetDestinationAttributes(this.mWelviRia.Destinations[0]);}
			}

			event FeatureChangeHandler IWelviRiaDualHead.WelviRiaChanged
			{
				// Handlers are registered on the wrapped feature's event, not stored in this
				// wrapper.
				add{this.mWelviRia.WelviRiaChanged += value;}
				remove{this.mWelviRia.WelviRiaChanged -= value;}
			}
			#endregion

			#region IApplicable implementation
			IStateApplier IApplicable.StateApplier
			{
				get{return this.mWelviRia.StateApplier;					}
			}

			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get{return this.mWelviRia.AttributesAppliers;}
			}

			void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
			{
				this.mWelviRia.OnCompletion(sender, stateApplied, attributesApplied);
			}
			#endregion
		}
		#endregion
	}
}
