/*
 * Polls the driver for feature changes. The constructor only prepares the buffers and header. Each
 * read of Changes issues the GETFEATURESCHANGES escape again and decodes the fresh reply into
 * gcFeatureChanges items. The reply's first 32-bit word is a count, followed by that many pairs of
 * feature handle and change flags.
 */
using System;
using System.Collections;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	public class GetFeaturesChanges
	{
		/// <summary>
		/// Change flags are bits, so one entry can combine them. For example, 0x14 means
		/// AVAILABILITY (4) plus STATE (16).
		/// </summary>
		public const int FEATURECHANGE_NONE                    =0;
		public const int FEATURECHANGE_UNKNOWN                 =1;
		public const int FEATURECHANGE_SUPPORT                 =2;
		public const int FEATURECHANGE_AVAILABILITY            =4;
		public const int FEATURECHANGE_VISIBILITY              =8;
		public const int FEATURECHANGE_STATE                   =16;
		public const int FEATURECHANGE_ATTRIBUTES              =32;
		public const int FEATURECHANGE_SUPPORTEDATTRIBUTES     =64;
		public const int FEATURECHANGE_ADJUSTABLEATTRIBUTES    =128;

		unsafe private Escape mpoEscape;
		unsafe private GetFeaturesChangesIn *mpoIn;
		unsafe private GetFeaturesChangesOut *mpoOut;
#region Public properties


        public unsafe Array Changes
        {
            get
            {
                int i;
                ArrayList oList = new ArrayList();

                mpoEscape.Call    ( (BasicEscapeIn *)mpoIn, (BasicEscapeOut *) mpoOut );

                // The loop runs once per reported change. With a count of 2, it reads handles from
                // words 1 and 3 and flags from words 2 and 4.
                for ( i = 0; i < *( int* ) mpoOut; i++ )
                {
                    gcFeatureChanges oChange = new gcFeatureChanges();

                    oChange.hFeature    = (uint) ( ( int* ) mpoOut )[ 2 * i + 1 ];
                    oChange.fChanges    = ( ( int* ) mpoOut )[ 2 * i + 2 ];

                    oList.Add ( oChange );

                }
                // Returns an Array whose runtime type is gcFeatureChanges[]. It is empty when the
                // count is zero or negative.
                return oList.ToArray ( typeof ( gcFeatureChanges ) );
            }
        }
		#endregion


		unsafe public GetFeaturesChanges(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetFeaturesChangesIn*)Escape.AllocBuffer(sizeof(GetFeaturesChangesIn));
			mpoOut = (GetFeaturesChangesOut*)Escape.AllocBuffer(sizeof(GetFeaturesChangesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETFEATURESCHANGES, sizeof(GetFeaturesChangesIn), sizeof(GetFeaturesChangesOut));
		}

		~GetFeaturesChanges()
		{
			Release();
		}

		unsafe private void Release()
		{
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}
	}
}
