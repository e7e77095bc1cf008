/*
 * Reads monitor-adjustment attributes for one destination from the output block of a
 * GetFeatureDestinationAttributes query. The constructor builds that query from the display name,
 * feature handle and destination index. Each property then reads one 32-bit field at a fixed byte
 * offset in the shared output block, from 4 up to 24. Flag properties turn a nonzero field into
 * true, and numeric properties return the raw field. Nothing is cached, so every access reads the
 * block again.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	public class GetMonitorAdjustDestinationAttributes
	{
		/// <summary>
		/// Single-bit attribute identifiers, 1 through 32. They are in the same order as the fields
		/// the properties read at offsets 4 through 24.
		/// </summary>
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_CUSTUMIZATIONINUSE						=(1<<0);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_REFRESH									=(1<<1);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_CURRENTMODECUSTOMIZED					=(1<<2);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_OUTSIDEWINDOWSPRUNING					=(1<<3);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_CUSTOMIZATIONCOMMAND					=(1<<4);
		public const Int32 ATTRIBID_DEST_ADJUST_MONITOR_IMAGECOMMAND									=(1<<5);

		/// <summary>
		/// Values the CustomizationCommand field may hold. The getter returns the raw Int32 and
		/// does not check it against this list.
		/// </summary>
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_NONE				= 0;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_SAVE				= 1;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_DELETE				= 2;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_RESTORE				= 3;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_RESET				= 4;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_SAVE_SNAPSHOT		= 5;
		public const Int32 MONITOR_CUSTOMIZATIONCOMMAND_RESTORE_SNAPSHOT	= 6;

		/// <summary>
		/// Values the ImageCommand field may hold, from NOOP (0) to EXPANDVERT (8).
		/// </summary>
		public const Int32 MONITOR_IMAGECOMMAND_NOOP						= 0;
		public const Int32 MONITOR_IMAGECOMMAND_MOVELEFT					= 1;
		public const Int32 MONITOR_IMAGECOMMAND_MOVERIGHT					= 2;
		public const Int32 MONITOR_IMAGECOMMAND_MOVEUP						= 3;
		public const Int32 MONITOR_IMAGECOMMAND_MOVEDOWN					= 4;
		public const Int32 MONITOR_IMAGECOMMAND_SHRINKHORZ					= 5;
		public const Int32 MONITOR_IMAGECOMMAND_EXPANDHORZ					= 6;
		public const Int32 MONITOR_IMAGECOMMAND_SHRINKVERT					= 7;
		public const Int32 MONITOR_IMAGECOMMAND_EXPANDVERT					= 8;
	
		public GetMonitorAdjustDestinationAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		iDestination
		) {
			// Every property reads through this one query object, so all of them reflect the same
			// output block.
			mpoAttributes = new GetFeatureDestinationAttributes(psAttachedDisplayName,hFeature,iDestination);
		}
		public unsafe Boolean CustomizationsInUse
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				// Offset 0 is not read here, and the fields start at 4. Any nonzero value gives
				// true, not only 1.
				return 0 != *(Int32*)((byte*)mpoAttributes.mpoOut + 4); 
			}
		}
		public unsafe Int32 Refresh
		{
			get {
				return *(Int32*)((byte*)mpoAttributes.mpoOut + 8); 
			}
		}
		public unsafe Boolean CurrentModeCustomized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				return 0 != *(Int32*)((byte*)mpoAttributes.mpoOut + 12); 
			}
		}
		public unsafe Boolean OutsideWindowsPruning
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				return 0 != *(Int32*)((byte*)mpoAttributes.mpoOut + 16); 
			}
		}
		public unsafe Int32 CustomizationCommand
		{
			get {
				return *(Int32*)((byte*)mpoAttributes.mpoOut + 20); 
			}
		}
		public unsafe Int32 ImageCommand
		{
			get {
				return *(Int32*)((byte*)mpoAttributes.mpoOut + 24); 
			}
		}
		/// <summary>
		/// The query whose mpoOut block every getter dereferences.
		/// </summary>
		private GetFeatureDestinationAttributes	mpoAttributes;
	//	end clas GetMonitorAdjustDestinationAttributes
	}
//	end namespace
}
