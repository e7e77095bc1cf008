/*
 * Reads WelviRia destination attributes from a GetFeatureDestinationAttributes output block. The
 * block holds filtering at offset 4, 64 mode slots of 16 bytes from offset 8, and the selected
 * mode at 1032. SupportedModes counts the slots with a nonzero width, then copies them in order
 * into an array of that size. Every getter reads the block again on each access.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class GetWelviRiaDestinationAttributes
	{

		public const Int32 ATTRIBID_DEST_WELVIRIA_FILTERING				= 1 << 0;
		public const Int32 ATTRIBID_DEST_WELVIRIA_MODE					= 1 << 1;

		public const Int32	WELVIRIA_FILTERING_NONE						= 1 << 0;
		public const Int32	WELVIRIA_FILTERING_BILINEAR					= 1 << 1;

		public GetWelviRiaDestinationAttributes(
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
		/// For instance, with only slot 63 filled, iSpots is 1 and the copy pass reads bytes 1016
		/// to 1031.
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
					for ( i= 0; i<64; i++) 
					{
						if (*(Int32*) pTry != 0)
							iSpots++;
						pTry = (GetFeatureDestinationAttributesOut*) ((byte*) pTry +16	);
					}
				}
				rgtoModes = new DisplayMode[iSpots];

				j = 0;
				// The copy pass must pick the same slots as the count, because j indexes an array
				// sized by iSpots.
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
		/// Fields at 1032 to 1044, directly after the last mode slot.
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
		private GetFeatureDestinationAttributes	mpoAttributes;
	//	end clas GetWelviRiaDestinationAttributes
	}
//	end namespace
}
