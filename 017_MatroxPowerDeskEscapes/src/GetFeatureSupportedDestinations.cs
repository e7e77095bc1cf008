using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Each entry is one allowed combination of destinations, kept as a bit mask.
	/// </summary>
	public class GetFeatureSupportedDestinations
	{
		Escape mpoEscape;
		unsafe GetFeatureSupportedDestinationsIn*  mpoIn;
		unsafe GetFeatureSupportedDestinationsOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe ArrayList DestinationsCombinations
		{
			get
			{
				ArrayList					   poCombos;
				GetFeatureSupportedDestinationsOut* pmpoOut;
				int							   iLoop;

				poCombos = new ArrayList();

				// Slot 0 is the count and each combination mask follows it; the values stay signed
				// Int32, unlike the handle lists.
				for ( iLoop = 0, pmpoOut = mpoOut; iLoop < pmpoOut->uiCount; iLoop++ )
					poCombos.Add( ((Int32*)pmpoOut)[iLoop + 1] );

				return ( poCombos );
			}
		}
	}
}
