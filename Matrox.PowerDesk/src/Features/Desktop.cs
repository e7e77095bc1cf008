using System;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using System.Collections;

namespace Matrox.PowerDesk.Features
{
	internal sealed class Desktop
	{
		private Desktop ()
		{
		}

		#region IDesktop Factories
		/// <summary>
		/// Initializes the class for use by checking if the driver supports the feature.
		/// </summary>
		/// <returns>True if the feature is supported, otherwise false.</returns>
		public static bool IsSupported ()
		{
			return Feature.IsSupported ( FeatureType.Desktop );
		}

		public static bool IsSupported ( IPowerDeskCompatibleAdapter adapter )
		{
			return Feature.IsSupported ( FeatureType.Desktop , adapter );
		}

		/// <summary>
		/// Initializes the class for use by checking if the driver has enough available
		/// resources to support the feature.
		/// </summary>
		/// <returns>True if the feature is available, otherwise false.</returns>
		public static bool IsAvailable ()
		{
			return Feature.IsAvailable ( FeatureType.Desktop );
		}

		public static bool IsAvailable ( IPowerDeskCompatibleAdapter adapter )
		{
			return Feature.IsAvailable ( FeatureType.Desktop , adapter );
		}

		/// <summary>
		/// Gathers supported outputs across all adapters; the result is an empty array when none
		/// qualify.
		/// </summary>
		public static IAttachedOutput[] GetAllSupportedOutputs ()
		{
			ArrayList supportedOutputs = new ArrayList ();

			foreach ( IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All )
			{
				supportedOutputs.AddRange ( GetAllSupportedOutputs ( adapter ) );
			}

			return (IAttachedOutput[])supportedOutputs.ToArray ( typeof ( IAttachedOutput ) );
		}

		public static IAttachedOutput[] GetAllSupportedOutputs ( IPowerDeskCompatibleAdapter adapter )
		{
			ArrayList supportedOutputs = new ArrayList ();

			IOutput[][] sourceCombinations = Feature.GetAllSupportedSourceCombinations ( FeatureType.Desktop , adapter );

			foreach ( IOutput[] sourceCombination in sourceCombinations )
			{
				// Only single-output source combinations count as desktop outputs; combinations of
				// several outputs are skipped.
				if ( sourceCombination.Length == 1 )
				{
					supportedOutputs.Add ( AttachedOutput.FromOutput ( sourceCombination[0] ) );
				}
			}

			return (IAttachedOutput[])supportedOutputs.ToArray ( typeof ( IAttachedOutput ) );
		}

		/// <summary>
		/// Rebuilds the supported list on each call and matches it with Equals.
		/// </summary>
		public static bool IsOutputValid ( IPowerDeskCompatibleAdapter adapter, IAttachedOutput output )
		{
			foreach ( IAttachedOutput attachedOutput in GetAllSupportedOutputs ( adapter ) )
			{
				if ( attachedOutput.Equals ( output ) )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Creates an instance of the IDesktop interface
		/// </summary>
		/// <returns>The desktop instance for the given output.</returns>
		public static IDesktop FromOutput( IPowerDeskCompatibleAdapter adapter, IAttachedOutput output )
		{
			return new IDesktopImpl(adapter,output);
		}
		#endregion

		#region IDesktop implementation		
		private class IDesktopImpl : MarshalByRefObject, IDesktop
		{
			// All the actual work is done in this object
			private IFeature mFeature;

			#region IDesktop creation
			public IDesktopImpl ( IPowerDeskCompatibleAdapter adapter , IAttachedOutput output )
			{
				// The one output serves as both the attached output and the source.
				mFeature = Feature.FromOutputs ( FeatureType.Desktop , 
					adapter , 
					new IAttachedOutput[] { output } ,
					new IOutput[] { output } );
			}
			#endregion
		
			#region IDesktop property accessors
			public IPowerDeskCompatibleAdapter Adapter
			{
				get
				{
					return mFeature.Adapter;
				}
			}

			public IAttachedOutput Output
			{
				get
				{
					// The desktop has exactly one source, set at creation.
					return AttachedOutput.FromOutput ( mFeature.Sources[0] );
				}
			}

			/// <summary>
			/// Asks the driver for the current stack on each read. Index 0 is the top, and a handle
			/// not found gives -1, which reads as false.
			/// </summary>
			public bool OnTop
			{
				get
				{
					// escape to get the top desktop
					GetFeatureDestinationStack getFeatureDestinationStack = new GetFeatureDestinationStack ( mFeature.Adapter.SafeDisplay.Name , mFeature.Sources[0].Index );

					// if we have the the first index in the returned array of desktops it means that it is the destination on top
					return ( getFeatureDestinationStack.Features.IndexOf ( (uint)mFeature.Handle ) == 0 );
				}
				set
				{
					// Only true is accepted; there is no way to push a desktop down directly.
					if ( !value )
					{
						throw new InvalidOperationException ( "Can't set the OnTop property to false" );
					}

					// escape to bring the destination on top
					BringFeatureToTop bringFeatureToTop = new BringFeatureToTop ( 
						mFeature.Adapter.SafeDisplay.Name , (uint)mFeature.Handle , 
						Feature.OutputCombination.FromOutputs ( mFeature.Sources ) );

					bringFeatureToTop.Bring ();

					// The destinations brought to the top must equal this desktop's sources,
					// otherwise the request counts as failed.
					if ( bringFeatureToTop.DestinationsBroughtToTop != Feature.OutputCombination.FromOutputs ( mFeature.Sources ) )
					{
						throw new ApplicationException ( "Bringing feature to the top of the feature stack failed." );
					}
				}
			}
			#endregion
			#region IDesktop event accessor
			/// <summary>
			/// Handlers are forwarded to the feature; to detach one, pass the same delegate that
			/// was added.
			/// </summary>
			public event Matrox.PowerDesk.Features.FeatureChangeHandler DesktopChanged
			{
				add
				{
					Feature.AttachFeatureChangeNotification ( mFeature , value );
				}
				remove
				{
					Feature.DetachFeatureChangeNotification ( mFeature , value );
				}
			}
			#endregion
		}
		#endregion
	}
}
