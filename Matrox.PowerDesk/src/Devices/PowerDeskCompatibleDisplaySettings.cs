/*
 * Exposes one display's driver attributes as a settings object. Getters read live values by
 * building a fresh GetDisplayAttributes query for just the requested id. Setters only stage values
 * into a single SetDisplayAttributes buffer and raise a dirty flag. Staged changes reach the
 * driver only when Test or Apply is called through IApplier, and Reset discards them by building a
 * new buffer. Every getter first checks IsSupported and every setter checks IsAdjustable, throwing
 * InvalidOperationException on failure. Change listeners are registered with Notifications under a
 * fixed key plus the display, and are fired from OnCompletion.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Escapes;


namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Static factory holder: the private constructor leaves FromDisplay as the only way to obtain
	/// settings, and the real work happens in the nested implementation class.
	/// </summary>
	public sealed class PowerDeskCompatibleDisplaySettings
	{
		private PowerDeskCompatibleDisplaySettings()
		{
		}

		/// <summary>
		/// Each call returns a new wrapper with its own staged buffer and dirty flag, so two
		/// wrappers for the same display do not share pending changes.
		/// </summary>
		public static IPowerDeskCompatibleDisplaySettings FromDisplay( IPowerDeskCompatibleDisplay display )
		{
			return new IPowerDeskCompatibleDisplaySettingsImpl( display );
		}


		/// <summary>
		/// All interface members are implemented explicitly, so callers must cast to IApplicable or
		/// IApplier to reach the apply machinery, and the class itself must cast to reach its own
		/// members.
		/// </summary>
		private class IPowerDeskCompatibleDisplaySettingsImpl : IPowerDeskCompatibleDisplaySettings, IApplicable, IAttributesApplier, IApplier
		{
			public IPowerDeskCompatibleDisplaySettingsImpl( IPowerDeskCompatibleDisplay display )
			{
				if( display == null )
					throw new ArgumentNullException( "display" );
				mDisplay = display;

				// The write buffer is keyed by the display name captured here; Reset rebuilds it
				// with the same name.
				mSetAttribs = new SetDisplayAttributes( display.Name );
			}


			#region IPowerDeskCompatibleDisplaySettings Members

			IPowerDeskCompatibleDisplay IPowerDeskCompatibleDisplaySettings.Display
			{ 
				get { return mDisplay; }
			}


			/// <summary>
			/// No result is cached: each call builds a new query object with the id cast to int, so
			/// each property access costs at least two driver queries, the check and the read.
			/// </summary>
			bool IPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId id )
			{
				IsDisplayAttributeSupported attrib = new IsDisplayAttributeSupported(mDisplay.Name, (int)id);
				return attrib.Supported;
			}


			/// <summary>
			/// Adjustable is checked separately from supported; setters consult only this, while
			/// getters consult only IsSupported.
			/// </summary>
			bool IPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId id )
			{
				IsDisplayAttributeAdjustable attrib = new IsDisplayAttributeAdjustable(mDisplay.Name, (int)id);
				return attrib.Adjustable;
			}


			bool IPowerDeskCompatibleDisplaySettings.LargeCursor
			{
				get
				{
					// Getters and setters below all follow this shape: a capability check that
					// throws InvalidOperationException, then either a one-id query or a staged
					// write.
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.LargeCursors ) )
						throw new InvalidOperationException( "Large cursors not supported" );

					// Passing a single-element id array limits the query to this one attribute.
					// The staged value in mSetAttribs is never consulted, so an unapplied set is
					// not visible here.
					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.LargeCursors} );
					return attribs.LargeCursors;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.LargeCursors ) )
						throw new InvalidOperationException( "Large cursors not adjustable" );

					// Only the pending buffer changes here; nothing is sent to the driver until
					// IApplier.Apply runs.
					mSetAttribs.LargeCursors = value;
					// Marks the wrapper as holding changes, which IApplier.IsDirty reports until
					// Apply or Reset clears it.
					mDirty = true;
				}
			}


			bool IPowerDeskCompatibleDisplaySettings.ColorCursor
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.ColorCursors ) )
						throw new InvalidOperationException( "Color cursors not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.ColorCursors} );
					return attribs.ColorCursors;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.ColorCursors ) )
						throw new InvalidOperationException( "Color cursors not adjustable" );

					mSetAttribs.ColorCursors = value;
					mDirty = true;
				}
			}


			bool IPowerDeskCompatibleDisplaySettings.AlphaCursor
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.AlphaCursors ) )
						throw new InvalidOperationException( "Alpha cursors not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.AlphaCursors} );
					return attribs.AlphaCursors;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.AlphaCursors ) )
						throw new InvalidOperationException( "Alpha cursors not adjustable" );

					mSetAttribs.AlphaCursors = value;
					mDirty = true;
				}
			}


			bool IPowerDeskCompatibleDisplaySettings.DeviceBitmapCaching
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching ) )
						throw new InvalidOperationException( "Device bitmap caching not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching} );
					return attribs.DeviceBitmapCaching;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching ) )
						throw new InvalidOperationException( "Device bitmap caching not adjustable" );

					mSetAttribs.DeviceBitmapCaching = value;
					mDirty = true;
				}
			}


			bool IPowerDeskCompatibleDisplaySettings.AlternateFillPolygons
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons ) )
						throw new InvalidOperationException( "Alternate fill polygons not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons} );
					return attribs.AlternateFillPolygons;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons ) )
						throw new InvalidOperationException( "Alternate fill polygons not adjustable" );

					mSetAttribs.AlternateFillPolygons = value;
					mDirty = true;
				}
			}


			PivotOrientation IPowerDeskCompatibleDisplaySettings.PivotOrientation
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.PivotOrientation ) )
						throw new InvalidOperationException( "Pivot orientation not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.PivotOrientation} );
					// The driver returns a raw int, which is cast directly to the enum.
					return (PivotOrientation) attribs.PivotOrientation;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.PivotOrientation ) )
						throw new InvalidOperationException( "Pivot orientation not adjustable" );

					// SupportedPivotOrientations runs its own IsSupported check and driver query.
					// If the id is adjustable but not reported as supported, that getter throws
					// InvalidOperationException here instead of this line throwing
					// ArgumentException.
					if( Array.IndexOf(ThisIPowerDeskCompatibleDisplaySettings.SupportedPivotOrientations, value) == -1 )
						throw new ArgumentException( "Not a supported pivot orientation" );

					// The enum is stored as its int value, matching the int the getter casts back.
					mSetAttribs.PivotOrientation = (int)value;
					mDirty = true;
				}
			}


			PivotOrientation[] IPowerDeskCompatibleDisplaySettings.SupportedPivotOrientations
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.PivotOrientation ) )
						throw new InvalidOperationException( "Pivot orientation not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.PivotOrientation} );
					
					// Removes duplicates while keeping first-seen order. For example, a driver
					// list of 0, 1, 1, 3 yields 0, 1, 3. Contains compares the boxed enum values
					// with Equals.
					ArrayList pivotOrientations = new ArrayList();
					foreach( PivotOrientation pivotOrientation in attribs.SupportedPivotOrientations )
						if( !pivotOrientations.Contains( pivotOrientation ) )
							pivotOrientations.Add( pivotOrientation );

					// ToArray with the element type produces a typed PivotOrientation array that
					// the cast can accept.
					return (PivotOrientation[]) pivotOrientations.ToArray( typeof( PivotOrientation ) );
				}
			}


			PivotStyle IPowerDeskCompatibleDisplaySettings.PivotStyle
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.PivotStyle ) )
						throw new InvalidOperationException( "Pivot Style not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.PivotStyle} );
					return (PivotStyle) attribs.PivotStyle;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.PivotStyle ) )
						throw new InvalidOperationException( "Pivot Style not adjustable" );

					// Same membership rule as the pivot orientation setter, checked against a
					// freshly queried, de-duplicated list.
					if( Array.IndexOf(ThisIPowerDeskCompatibleDisplaySettings.SupportedPivotStyles, value) == -1 )
						throw new ArgumentException( "Not a supported pivot Style" );

					mSetAttribs.PivotStyle = (int)value;
					mDirty = true;
				}
			}


			PivotStyle[] IPowerDeskCompatibleDisplaySettings.SupportedPivotStyles
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.PivotStyle ) )
						throw new InvalidOperationException( "Pivot Style not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.PivotStyle} );
					
					ArrayList pivotStyles = new ArrayList();
					foreach( PivotStyle pivotStyle in attribs.SupportedPivotStyles )
						if( !pivotStyles.Contains( pivotStyle ) )
							pivotStyles.Add( pivotStyle );

					// The de-duplicated list is returned in the order the driver reported it.
					return (PivotStyle[]) pivotStyles.ToArray( typeof( PivotStyle ) );
				}
			}


			UseGrayPalette IPowerDeskCompatibleDisplaySettings.UseGrayPalette
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.UseGrayPalette ) )
						throw new InvalidOperationException( "Use gray palette not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.UseGrayPalette} );
					return (UseGrayPalette) attribs.UseGrayPalette;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.UseGrayPalette ) )
						throw new InvalidOperationException( "Use gray palette not adjustable" );

					// Unlike the pivot setters, any enum value is staged here; the only check is
					// IsAdjustable.
					mSetAttribs.UseGrayPalette = (int)value;
					mDirty = true;
				}
			}


			GrayPaletteMode IPowerDeskCompatibleDisplaySettings.GrayPaletteMode
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode ) )
						throw new InvalidOperationException( "Gray palette mode not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode} );
					return (GrayPaletteMode) attribs.GrayPaletteMode;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode ) )
						throw new InvalidOperationException( "Gray palette mode not adjustable" );

					// Staged without checking SupportedGrayPaletteModes; only IsAdjustable guards
					// this value.
					mSetAttribs.GrayPaletteMode = (int)value;
					mDirty = true;
				}
			}


			GrayPaletteMode[] IPowerDeskCompatibleDisplaySettings.SupportedGrayPaletteModes
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode ) )
						throw new InvalidOperationException( "Gray palette not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.GrayPaletteMode} );
					
					ArrayList grayPaletteModes = new ArrayList();
					foreach( GrayPaletteMode grayPaletteMode in attribs.SupportedGrayPaletteModes )
						if( !grayPaletteModes.Contains( grayPaletteMode ) )
							grayPaletteModes.Add( grayPaletteMode );

					// Same first-seen de-duplication as the pivot lists.
					return (GrayPaletteMode[]) grayPaletteModes.ToArray( typeof( GrayPaletteMode ) );
				}
			}


			UseKiloGray IPowerDeskCompatibleDisplaySettings.UseKiloGray
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.UseKiloGray ) )
						throw new InvalidOperationException( "Use kilo gray not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.UseKiloGray} );
					return (UseKiloGray) attribs.UseKiloGray;
				}

				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.UseKiloGray ) )
						throw new InvalidOperationException( "Use kilo gray not adjustable" );

					mSetAttribs.UseKiloGray = (int)value;
					mDirty = true;
				}
			}


			UseColors IPowerDeskCompatibleDisplaySettings.UseColors
			{
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.UseColors ) )
						throw new InvalidOperationException( "Use colors not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.UseColors} );
					return (UseColors) attribs.UseColors;
				}
				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.UseColors ) )
						throw new InvalidOperationException( "Use colors not adjustable" );

					mSetAttribs.UseColors = (int)value;
					mDirty = true;
				}
			}


			bool IPowerDeskCompatibleDisplaySettings.UseEdgeOverlapAdjustments
			{
				get 
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.UseEdgeOverlapAdjustments ) )
						throw new InvalidOperationException( "Use edge adjustements not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.UseEdgeOverlapAdjustments} );
					// Only whether adjustments are in use is reported here; the per-edge values
					// come from the EdgeOverlap properties below.
					return attribs.UseEdgeOverlapAdjustments;
				}
				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.UseEdgeOverlapAdjustments ) )
						throw new InvalidOperationException( "Use edge adjustements not adjustable" );

					mSetAttribs.UseEdgeOverlapAdjustments = value;
					mDirty = true;
				}
			}


			/// <summary>
			/// Read-only: the interface exposes no setter, so the reference mode can be queried but
			/// not staged.
			/// </summary>
			DisplayMode IPowerDeskCompatibleDisplaySettings.EdgeOverlapReferenceMode
			{
				get 
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapReferenceMode ) )
						throw new InvalidOperationException( "Edge overlap reference mode not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.EdgeOverlapReferenceMode} );
					return attribs.EdgeOverlapReferenceMode;
				}
			}


			EdgeOverlap IPowerDeskCompatibleDisplaySettings.EdgeOverlapA
			{
				get 
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapA ) )
						throw new InvalidOperationException( "Edge overlap A not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.EdgeOverlapA} );
					// The EdgeOverlap struct or object is returned as the attribute query holds
					// it, with no conversion.
					return attribs.OverlapA;
				}
				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapA ) )
						throw new InvalidOperationException( "Edge overlap A not adjustable" );

					// The whole EdgeOverlap value is staged at once; there is no per-field update.
					mSetAttribs.OverlapA = value;
					mDirty = true;
				}
			}


			EdgeOverlap IPowerDeskCompatibleDisplaySettings.EdgeOverlapB
			{
				get 
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapB ) )
						throw new InvalidOperationException( "Edge overlap B not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.EdgeOverlapB} );
					return attribs.OverlapB;
				}
				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapB ) )
						throw new InvalidOperationException( "Edge overlap B not adjustable" );

					mSetAttribs.OverlapB = value;
					mDirty = true;
				}
			}


			EdgeOverlap IPowerDeskCompatibleDisplaySettings.EdgeOverlapC
			{
				get 
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapC ) )
						throw new InvalidOperationException( "Edge overlap C not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.EdgeOverlapC} );
					return attribs.OverlapC;
				}
				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapC ) )
						throw new InvalidOperationException( "Edge overlap C not adjustable" );

					mSetAttribs.OverlapC = value;
					mDirty = true;
				}
			}


			EdgeOverlap IPowerDeskCompatibleDisplaySettings.EdgeOverlapM
			{
				get 
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapM ) )
						throw new InvalidOperationException( "Edge overlap M not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.EdgeOverlapM} );
					return attribs.OverlapM;
				}
				set
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.EdgeOverlapM ) )
						throw new InvalidOperationException( "Edge overlap M not adjustable" );

					mSetAttribs.OverlapM = value;
					mDirty = true;
				}
			}


			/// <summary>
			/// Read-only. This property is checked and queried under the ReorderSupport id.
			/// </summary>
			bool IPowerDeskCompatibleDisplaySettings.ReorderingSupport
			{	
				get
				{
					if( !ThisIPowerDeskCompatibleDisplaySettings.IsSupported( PowerDeskCompatibleDisplaySettingsId.ReorderSupport ) )
						throw new InvalidOperationException( "Reordering outputs support not supported" );

					GetDisplayAttributes attribs = new GetDisplayAttributes( mDisplay.Name, new PowerDeskCompatibleDisplaySettingsId[]{PowerDeskCompatibleDisplaySettingsId.ReorderSupport} );
					return attribs.ReorderingSupport;
				}
			}


			/// <summary>
			/// Subscriptions are stored by Notifications under the key and the display, not in this
			/// wrapper, so any wrapper for the same display can remove a handler that another
			/// wrapper added.
			/// </summary>
			event DisplaySettingsChangeHandler IPowerDeskCompatibleDisplaySettings.DisplaySettingsChanged
			{
				add
				{
					// The key string must match the one passed to Notifications.Notify in
					// OnCompletion, or listeners are never called.
					Notifications.Add( "Notifications.DisplaySettings.Change", mDisplay, value );
				}
				
				remove
				{
					Notifications.Remove( "Notifications.DisplaySettings.Change", mDisplay, value );
				}
			}





			#endregion


			#region IApplicable Members

			/// <summary>
			/// Only attribute changes are handled: no state applier is supplied, and the single
			/// attributes applier is this object.
			/// </summary>
			IStateApplier IApplicable.StateApplier
			{ 
				get { return null; }
			}


			IAttributesApplier[] IApplicable.AttributesAppliers
			{ 
				get { return new IAttributesApplier[]{this}; }
			}


			/// <summary>
			/// Listeners fire only when something was actually applied. The sender is forwarded as
			/// the lone argument.
			/// </summary>
			void IApplicable.OnCompletion( object sender, bool stateApplied, bool attributesApplied )
			{
				if( stateApplied || attributesApplied )
					Notifications.Notify( "Notifications.DisplaySettings.Change", mDisplay, new object[]{sender} );
			}

			#endregion


			#region IApplier Members

			/// <summary>
			/// True after any successful setter call; Test leaves it set, while Apply and Reset
			/// clear it.
			/// </summary>
			bool IApplier.IsDirty
			{ 
				get { return mDirty; }
			}


			/// <summary>
			/// Runs a test on the staged values without clearing the dirty flag or the buffer, so
			/// Apply can follow with the same values. The driver's completion tasks are cast and
			/// wrapped for this display.
			/// </summary>
			bool IApplier.Test( out ICompletionTask[] tasks )
			{
				bool success = false;
				success = mSetAttribs.Test( );
				// CompletionTasks is cast to the driver task array type before conversion, so it
				// must hold that type.
				tasks = CompletionTask.FromDriverData( mDisplay, (gcDrvCompletionTask[]) mSetAttribs.CompletionTasks );
				return success;
			}


			/// <summary>
			/// Sends the staged values to the driver and converts its completion tasks as Test
			/// does.
			/// </summary>
			bool IApplier.Apply( out ICompletionTask[] tasks )
			{
				bool success = false;
				success = mSetAttribs.Apply( );
				tasks = CompletionTask.FromDriverData( mDisplay, (gcDrvCompletionTask[]) mSetAttribs.CompletionTasks );
				// The flag is cleared whatever Apply returned. The buffer is not rebuilt, so its
				// staged values remain in place until Reset.
				mDirty = false;
				return success;
			}


			/// <summary>
			/// Discards every staged value by replacing the buffer, rather than clearing it, and
			/// clears the dirty flag.
			/// </summary>
			void IApplier.Reset()
			{
				mDirty = false;
				mSetAttribs = new SetDisplayAttributes( mDisplay.Name );
			}

			#endregion


			/// <summary>
			/// Explicit interface members cannot be called on this directly, so property and method
			/// bodies go through this typed self-reference.
			/// </summary>
			private IPowerDeskCompatibleDisplaySettings ThisIPowerDeskCompatibleDisplaySettings
			{ 
				get { return this; }
			}


			/// <summary>
			/// Set once in the constructor and never null; its Name keys every query and the
			/// buffer, and the display itself keys notifications.
			/// </summary>
			private IPowerDeskCompatibleDisplay mDisplay;
			/// <summary>
			/// False until a setter stages a value.
			/// </summary>
			private bool mDirty;
			/// <summary>
			/// Holds pending writes. It is replaced, not cleared, by Reset.
			/// </summary>
			private SetDisplayAttributes mSetAttribs;
		}
	}
}
