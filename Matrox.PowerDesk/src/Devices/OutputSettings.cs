/*
 * Exposes driver-level settings of one display output, currently the TV standard. Reads and
 * support checks query the driver afresh on every call. Writes are only staged in a
 * SetOutputAttributes buffer and marked dirty. The IApplier members later test or commit that
 * buffer. Reset discards it, and OnCompletion raises the change notification for the output.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Only a factory holder: the private constructor blocks instances, so callers go through
	/// FromOutput.
	/// </summary>
	public sealed class OutputSettings
	{
		private OutputSettings()
		{
		}

		public static IOutputSettings FromOutput( IOutput output )
		{
			// Each call builds a new wrapper with its own staged buffer and dirty flag, so values
			// staged through one wrapper are not visible through another.
			return (IOutputSettings) new IOutputSettingsImpl( output );
		}

		private class IOutputSettingsImpl : IOutputSettings, IApplicable, IAttributesApplier, IApplier
		{
			public IOutputSettingsImpl( IOutput output )
			{
				if ( output == null )
					throw new ArgumentNullException( "output" );

				mOutput = output;
				// The pending write set is keyed by the adapter's display name and the output
				// index. Setters accumulate into it until Apply or Reset.
				mSetAttribs = new SetOutputAttributes( output.PowerDeskCompatibleAdapter.SafeDisplay.Name, output.Index );
			}

			IOutput IOutputSettings.Output
			{
				get
				{
					return mOutput;
				}
			}

			bool IOutputSettings.IsSupported( OutputSettingsId id )
			{
				IsOutputAttributeSupported iosSupported = new IsOutputAttributeSupported( mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, (int) id, mOutput.Index );
				return iosSupported.Supported;
			}

			bool IOutputSettings.IsAdjustable( OutputSettingsId id )
			{
				IsOutputAttributeAdjustable iosAdjustable = new IsOutputAttributeAdjustable( mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, (int) id, mOutput.Index );
				return iosAdjustable.Adjustable;
			}

			TVStandard[] IOutputSettings.SupportedTVStandards
			{
				get
				{
					// Support is re-queried from the driver on every access; nothing is cached.
					if ( !ThisIOutputSettings.IsSupported( OutputSettingsId.TVStandard ) )
						throw new InvalidOperationException( "TV Standard is not supported" );

					OutputSettingsId[] attribNames = new OutputSettingsId[]{ OutputSettingsId.TVStandard };
					GetOutputAttributes getOutputSupportedTVStandards = new GetOutputAttributes( mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index, attribNames );
					ArrayList supportedTVStds = new ArrayList();
					// The driver reports standards as integers, which are cast to the enum one by
					// one.
					foreach ( Int32 standard in getOutputSupportedTVStandards.SupportedTVStandards )
						supportedTVStds.Add( (TVStandard) standard );
					return (TVStandard[]) supportedTVStds.ToArray( typeof( TVStandard ) );
				}
			}

			TVStandard IOutputSettings.TVStandard
			{
				get
				{
					if ( !ThisIOutputSettings.IsSupported( OutputSettingsId.TVStandard ) )
						throw new InvalidOperationException( "TV Standard not supported" );

					OutputSettingsId[] attribNames = new OutputSettingsId[]{ OutputSettingsId.TVStandard };
					GetOutputAttributes getOutputTVStandard = new GetOutputAttributes( mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index, attribNames );
					return (TVStandard) getOutputTVStandard.TVStandard;
				}

				set
				{
					if ( !ThisIOutputSettings.IsAdjustable( OutputSettingsId.TVStandard ) )
						throw new InvalidOperationException( "TV Standard not adjustable" );

					// The value must be in the list the driver reports for this output. That is
					// the third driver query made by the setter.
					if ( Array.IndexOf( ThisIOutputSettings.SupportedTVStandards, value ) == -1 )
						throw new ArgumentException( "Not a supported TV Standard" );

					// Only staged here; the hardware keeps its old standard until Apply runs.
					mSetAttribs.TVStandard = (int) value;
					mDirty = true;
				}
			}

			event OutputSettingsChangeHandler IOutputSettings.OutputSettingsChanged
			{
				add
				{
					// Handlers are registered under the output object rather than this wrapper,
					// with the same name that OnCompletion notifies.
					Notifications.Add( "Notifications.OutputSettings.Change", mOutput, (Delegate) value );
				}

				remove
				{
					Notifications.Remove( "Notifications.OutputSettings.Change", mOutput, (Delegate) value );
				}
			}

			IStateApplier IApplicable.StateApplier
			{
				get
				{
					// No state applier is offered, so only the attribute path below is used.
					return null;
				}
			}

			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get
				{
					return new IAttributesApplier[]{ this };
				}
			}

			void IApplicable.OnCompletion( object sender, bool stateApplied, bool attributesApplied )
			{
				// Subscribers are notified only when the state or the attributes were actually
				// applied.
				if ( !( stateApplied || attributesApplied ) )
					return;

				Notifications.Notify( "Notifications.OutputSettings.Change", mOutput, new object[]{sender} );
			}

			bool IApplier.IsDirty
			{
				get
				{
					return mDirty;
				}
			}

			bool IApplier.Test( out ICompletionTask[] tasks )
			{
				bool t = false;

				// Test checks the staged values without committing them, yet still reports the
				// completion tasks the driver returned.
				t = mSetAttribs.Test();

				tasks = CompletionTask.FromDriverData( mOutput.PowerDeskCompatibleAdapter.SafeDisplay, (gcDrvCompletionTask[]) mSetAttribs.CompletionTasks );

				return t;
			}

			bool IApplier.Apply( out ICompletionTask[] tasks )
			{
				bool t = false;

				t = mSetAttribs.Apply();

				tasks = CompletionTask.FromDriverData( mOutput.PowerDeskCompatibleAdapter.SafeDisplay, (gcDrvCompletionTask[]) mSetAttribs.CompletionTasks );

				// The dirty flag is cleared even when Apply returns false.
				mDirty = false;

				return t;
			}

			void IApplier.Reset()
			{
				mDirty = false;
				// A fresh buffer replaces the old one, dropping every staged value.
				mSetAttribs = new SetOutputAttributes( mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index );
			}

			/// <summary>
			/// Casts to the interface so the explicitly implemented members can be called from
			/// inside the class.
			/// </summary>
			private IOutputSettings ThisIOutputSettings
			{
				get
				{
					return this;
				}
			}

			private IOutput mOutput;
			private SetOutputAttributes mSetAttribs;
			private bool mDirty;
		}
	}
}
