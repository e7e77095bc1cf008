/*
 * Reads TheatreVue destination attributes from the output block of a
 * GetFeatureDestinationAttributes query. The block holds the filtering value at offset 4, a table
 * of 64 mode slots of 16 bytes each from offset 8, the selected mode at 1032, four orientation
 * slots at 1048 and the selected orientation at 1064. The list properties scan their table twice.
 * The first pass counts slots whose first Int32 is nonzero, and the second copies those slots in
 * order into an array of exactly that size, so empty slots are dropped and the order is kept.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetTheatreVueDestinationAttributes
	{

		public const Int32 ATTRIBID_DEST_THEATREVUE_FILTERING				= 1 << 0;
		public const Int32 ATTRIBID_DEST_THEATREVUE_MODE					= 1 << 1;
		public const Int32 ATTRIBID_DEST_THEATREVUE_ORIENTATION				= 1 << 2;

		/// <summary>
		/// Orientation codes start at 1, so a zero in an orientation slot can be skipped as empty
		/// by SupportedOrientations.
		/// </summary>
		public const Int32 THEATREVUE_ORIENTATION_0							= 1;
		public const Int32 THEATREVUE_ORIENTATION_90						= 2;
		public const Int32 THEATREVUE_ORIENTATION_180						= 3;
		public const Int32 THEATREVUE_ORIENTATION_270						= 4;

		public const Int32	THEATREVUE_FILTERING_NONE						= 1 << 0;
		public const Int32	THEATREVUE_FILTERING_BILINEAR					= 1 << 1;

		public GetTheatreVueDestinationAttributes(
			String		psAttachedDisplayName,
			UInt32		hFeature,
			Int32		iDestination
		) {
			mpoAttributes = new GetFeatureDestinationAttributes(psAttachedDisplayName,hFeature,iDestination);
		}
		public unsafe Int32 Filtering
		{
			get {
				return *(Int32*)((byte*) mpoAttributes.mpoOut + 4 ); 
			}
		}
		/// <summary>
		/// Each slot holds width, height, pixel depth and refresh rate as four Int32s, and a zero
		/// width marks an empty slot. For example, with nonzero widths only in slots 0 and 5, the
		/// count pass finds 2. The copy pass then fills index 0 from bytes 8 to 23 and index 1 from
		/// bytes 88 to 103.
		/// </summary>
		public unsafe Array SupportedModes
		{
			get {
				Int32 iSpots;
				Int32 i, j;
				DisplayMode[] rgtoModes;
				
				iSpots = 0;
				unsafe
				{GetFeatureDestinationAttributesOut * pTry;		
					
					pTry = (GetFeatureDestinationAttributesOut*)((byte *)mpoAttributes.mpoOut + 8);
					// 64 slots of 16 bytes cover bytes 8 to 1031, ending just before the selected
					// mode at 1032.
					for ( i= 0; i<64; i++) 
					{
						if (*(Int32*) pTry != 0)
							iSpots++;
						// The pointer advances by 16 bytes through a byte cast, not by the size of
						// the struct type it is declared as.
						pTry = (GetFeatureDestinationAttributesOut*) ((byte*) pTry +16	);
					}
				}
				rgtoModes = new DisplayMode[iSpots];

				j = 0;
				// These are the same 64 slots, as i runs from 0 to 1008. This pass must select the
				// same nonzero slots as the count, so that j never runs past iSpots.
				for ( i = 0; i< 1024; i += 16) 
				{
					if (*(Int32*) ((byte*) mpoAttributes.mpoOut + ( i + 8) ) !=0 )
					{
						unsafe
							{
								rgtoModes[j] = new DisplayMode();
								rgtoModes[j].iDisplayWidth	= *(Int32*) ((byte*) mpoAttributes.mpoOut +(i + 8));
								rgtoModes[j].iDisplayHeight	= *(Int32*) ((byte*) mpoAttributes.mpoOut +(i + 12));
								rgtoModes[j].iPixelDepth	= *(Int32*) ((byte*) mpoAttributes.mpoOut +(i + 16));
								rgtoModes[j].iRefreshRate	= *(Int32*) ((byte*) mpoAttributes.mpoOut +(i + 20));
							}
						j++;
					}
				}
				return rgtoModes;

			}

		}
		/// <summary>
		/// Reads the four fields at 1032 to 1044, in the same order as a mode slot.
		/// </summary>
		public unsafe DisplayMode  SelectedMode
		{
			get {
				 DisplayMode toMode = new DisplayMode();
				 GetFeatureDestinationAttributesOut* pAttributes;

				 pAttributes = mpoAttributes.mpoOut;
				 toMode.iDisplayWidth	= *(Int32*) ( (byte*)pAttributes +1032);
				 toMode.iDisplayHeight	= *(Int32*) ( (byte*)pAttributes +1036);
				 toMode.iPixelDepth		= *(Int32*) ( (byte*)pAttributes +1040);
				 toMode.iRefreshRate	= *(Int32*) ( (byte*)pAttributes +1044);
				 return toMode;
			}

		}
		/// <summary>
		/// Four Int32 orientation codes sit at 1048 to 1060, and zeros are skipped. For example,
		/// slots holding 1, 0, 3, 0 give the array {1, 3}.
		/// </summary>
		public unsafe Array SupportedOrientations
		{
			get {
				Int32 iSpots=0;
				Int32 i, j;
				Int32[] rgOrients;
				
				unsafe 
				{Int32 * pTry;
					
					pTry = (Int32*)((byte *)mpoAttributes.mpoOut + 1048);
					for ( i= 0; i<4; i++) 
					{
						if (*pTry != 0)
							iSpots++;
						pTry = (Int32*) ((byte*) pTry +4	);
					}
				}
				rgOrients = new Int32[iSpots];
				Int32 iTry;

				j = 0;
				// Stepping from 1048 to 1060 by 4 visits the same four slots that the first pass
				// counted.
				for ( i = 1048; i< 1064 ; i += 4) 
				{
					iTry = *(Int32*) ((byte*) mpoAttributes.mpoOut + i );
					if (iTry !=0 )
					{
						rgOrients[j] = iTry;
						j++;
					}
				}
				return rgOrients;

			}

		}
		public unsafe Int32  SelectedOrientation
		{
			get {
				// Offset 1064 follows the orientation table directly.
				return *(Int32*) ( (byte*)mpoAttributes.mpoOut +1064);
			}

		}
		private GetFeatureDestinationAttributes	mpoAttributes;
	//	end clas GetTheatreVueDestinationAttributes
	}
//	end namespace
}
