/*
 * Builds a monitor-adjustment change for a set of destinations and hands it to a
 * SetFeatureDestinationsAttributes request. Each setter writes its value into the input block at a
 * fixed offset and ORs that attribute's bit into the mask word at offset 24. The mask therefore
 * records every attribute assigned since construction. Test, Reset and Apply pass straight through
 * to the request, and AppliedAttributes and CompletionTasks read what the request reports. Setters
 * must run before Apply or Test for their values to be in the input block when the call is made.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	public class SetMonitorAdjustDestinationsAttributes
	{
		/// <summary>
		/// Mask bits ORed into offset 24 by the setters. They have the same values as in
		/// GetMonitorAdjustDestinationAttributes.
		/// </summary>
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_CUSTUMIZATIONINUSE						=(1<<0);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_REFRESH									=(1<<1);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_CURRENTMODECUSTOMIZED					=(1<<2);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_OUTSIDEWINDOWSPRUNING					=(1<<3);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_CUSTOMIZATIONCOMMAND					=(1<<4);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_IMAGECOMMAND									=(1<<5);

		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_NONE				= 0;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_SAVE				= 1;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_DELETE				= 2;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_RESTORE				= 3;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_RESET				= 4;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_SAVE_SNAPSHOT		= 5;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_RESTORE_SNAPSHOT	= 6;

		public const Int32 MONITOR_IMAGECOMMAND_NOOP						= 0;
		public const Int32 MONITOR_IMAGECOMMAND_MOVELEFT					= 1;
		public const Int32 MONITOR_IMAGECOMMAND_MOVERIGHT					= 2;
		public const Int32 MONITOR_IMAGECOMMAND_MOVEUP						= 3;
		public const Int32 MONITOR_IMAGECOMMAND_MOVEDOWN					= 4;
		public const Int32 MONITOR_IMAGECOMMAND_SHRINKHORZ					= 5;
		public const Int32 MONITOR_IMAGECOMMAND_EXPANDHORZ					= 6;
		public const Int32 MONITOR_IMAGECOMMAND_SHRINKVERT					= 7;
		public const Int32 MONITOR_IMAGECOMMAND_EXPANDVERT					= 8;
	
		/// <summary>
		/// fDestinations is passed unchanged to the request, unlike the single destination index
		/// the get classes take.
		/// </summary>
		public SetMonitorAdjustDestinationsAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		fDestinations
		) {
			mpoAttributes = new SetFeatureDestinationsAttributes(psAttachedDisplayName,hFeature,fDestinations);
		}
		/// <summary>
		/// Returns the request's result unchanged. The U1 attribute marshals it as one byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Test()
		{
			return mpoAttributes.Test();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Reset()
		{
			return mpoAttributes.Reset();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Apply()
		{
			return mpoAttributes.Apply();
		}
		public gcDrvCompletionTask[] CompletionTasks
		{
			get{ return mpoAttributes.CompletionTasks;}
		}
		/// <summary>
		/// The first Int32 of the output block, read on each access. Compare it against the
		/// ATTRIBID bits to see which attributes the request reports.
		/// </summary>
		public unsafe Int32 AppliedAttributes
		{
			get{return *(Int32*)mpoAttributes.mpoOut;}
		}
		/// <summary>
		/// Write-only. True stores 1 and false stores 0 at offset 28, and the bit is set either
		/// way, so assigning false still includes the attribute.
		/// </summary>
		public unsafe Boolean CustomizationsInUse
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 28)		= ( value ? 0x00000001 : 0x00000000 );
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_MONITOR_CUSTUMIZATIONINUSE;
			}
		}
		/// <summary>
		/// Offset 32 takes the value as given, with no range check.
		/// </summary>
		public unsafe Int32 Refresh
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 32)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_MONITOR_REFRESH;
			}
		}
		public unsafe Boolean CurrentModeCustomized
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 36)		= ( value ? 0x00000001 : 0x00000000 );
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_MONITOR_CURRENTMODECUSTOMIZED;
			}
		}
		/// <summary>
		/// Offset 44 takes a MONITOR_CUSTOMIZATIONCOMMAND value. Assigning twice keeps only the
		/// last value, while the mask bit stays set.
		/// </summary>
		public unsafe Int32 CustomizationCommand
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 44)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_MONITOR_CUSTOMIZATIONCOMMAND;
			}
		}
		/// <summary>
		/// Offset 48 takes a MONITOR_IMAGECOMMAND value, such as MOVELEFT (1).
		/// </summary>
		public unsafe Int32 ImageCommand
		{
			set{
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 48)		= value;
				*(Int32*)((byte*) mpoAttributes.mpoIn  + 24)		|= ATTRIBID_DEST_ADJUST_MONITOR_IMAGECOMMAND;
			}
		}
		/// <summary>
		/// The request that owns the mpoIn and mpoOut blocks every member reads or writes.
		/// </summary>
		private SetFeatureDestinationsAttributes					mpoAttributes;

	//	end class SetMonitorAdjustDestinationsAttributes
	}
//	end namespace
}
