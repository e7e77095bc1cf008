using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Each entry is one allowed combination of sources, kept as a bit mask.
	/// </summary>
	public class GetFeatureSupportedSources
	{
		Escape mpoEscape;
		unsafe GetFeatureSupportedSourcesIn*  mpoIn;
		unsafe GetFeatureSupportedSourcesOut* mpoOut;

		//
		// Retrieved information properties...
		//

		public unsafe ArrayList SourcesCombinations
		{
			get
			{
				ArrayList				   poCombos;
				GetFeatureSupportedSourcesOut* pmpoOut;
				int						   iLoop;

				poCombos = new ArrayList();

				// Same layout as the destinations query: the count comes first, then one Int32
				// mask per source combination.
				for ( iLoop = 0, pmpoOut = mpoOut; iLoop < pmpoOut->uiCount; iLoop++ )
					poCombos.Add( ((Int32*)pmpoOut)[iLoop + 1] );

				return ( poCombos );
			}
		}
	}
}
