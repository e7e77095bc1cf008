/*
 * Sends destination attributes for one feature through the SETFEATUREDESTINATIONSATTRIBUTES
 * escape. The constructor stores the handle and destination flags and sends nothing. Test and
 * Apply both go through CallDriver, which sets a test flag and calls the driver. Apply then zeroes
 * request word 6, while Test leaves it, so a Test followed by Apply sends the same word 6.
 * CompletionTasks parses task slots after the 4-byte status word of the latest reply.
 */
using System;
using System.Collections;
using System.Security;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	internal class SetFeatureDestinationsAttributes
	{
		/// <summary>
		/// These pointers are public, so other code can read or write the request and reply buffers
		/// directly. They are null after finalization.
		/// </summary>
		unsafe public SetFeatureDestinationsAttributesIn *mpoIn;
		unsafe public SetFeatureDestinationsAttributesOut *mpoOut;
		unsafe private Escape mpoEscape;

        [return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool Apply()
		{
			return CallDriver( false );
		}

        /// <summary>
        /// Zeroes request word 6 without calling the driver. It always returns true.
        /// </summary>
        unsafe public Boolean Reset()
		{
			( ( int* ) mpoIn )[6] = 0;

			return true;
		}

        [return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool Test()
		{
			return CallDriver ( true );
		}


		#region Public properties

        unsafe public gcDrvCompletionTask[] CompletionTasks
		{
			get 
			{
				ArrayList oList = new ArrayList();


				// Slot k starts at byte 4 + k*sizeof(DrvCompletionTask). Slots with ID 0 are
				// skipped.
				for ( int i = 0; i < DrvCompletionTask.MAXTASKS * sizeof(DrvCompletionTask); i+= sizeof(DrvCompletionTask))
				{
					DrvCompletionTask *pTask;
					
					pTask = ( DrvCompletionTask* ) ( ( byte* ) mpoOut + 4 + i );

					if ( pTask->lTaskID != 0 )
					{
						gcDrvCompletionTask oTask = new gcDrvCompletionTask();

						oTask.lTaskID = pTask->lTaskID;
						oTask.poTaskInfo.ulOutputIndex = pTask->poTaskInfo.ulOutputIndex;
						oTask.poTaskInfo.poChange.ulOutputIndex = pTask->poTaskInfo.poChange.ulOutputIndex;
						oTask.poTaskInfo.poChange.poMode.iDisplayWidth = pTask->poTaskInfo.poChange.poMode.iDisplayWidth;
						oTask.poTaskInfo.poChange.poMode.iDisplayHeight = pTask->poTaskInfo.poChange.poMode.iDisplayHeight;
						oTask.poTaskInfo.poChange.poMode.iPixelDepth = pTask->poTaskInfo.poChange.poMode.iPixelDepth;
						oTask.poTaskInfo.poChange.poMode.iRefreshRate = pTask->poTaskInfo.poChange.poMode.iRefreshRate;
            
						oList.Add ( oTask );
					}
				}

				return (gcDrvCompletionTask[])oList.ToArray( typeof ( gcDrvCompletionTask ));
			
			}
		}

		#endregion

        [return: MarshalAs(UnmanagedType.U1)]
		unsafe private bool CallDriver ( [MarshalAs(UnmanagedType.U1)] bool bTest )
		{
			( ( int* ) mpoIn )[5] = ( bTest ) ? 1 : 0;	
			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*) mpoOut );

			SetFeatureDestinationsAttributesIn *pActionsIn;

			// Byte offset 24 is 32-bit word 6, the same word Reset clears.
			pActionsIn = ( SetFeatureDestinationsAttributesIn*) ( ( byte* ) mpoIn + 24 );
            // Succeeds when the reply's first word echoes word 6. For example, a request value of
            // 3 and a reply of 3 give true.
            bool bResult = ( *( int* ) pActionsIn == *( int* ) mpoOut );

            // Only a real apply clears word 6. A test run leaves the request unchanged for a
            // following Apply.
            if ( !bTest )
            {
                *( int* ) pActionsIn = 0;
            }
            
            return bResult;
		}

		/// <summary>
		/// The flags are stored once here and sent with every later Test or Apply.
		/// </summary>
		unsafe public SetFeatureDestinationsAttributes(string psAttachedDisplayName, uint hFeature, int fDestinations)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (SetFeatureDestinationsAttributesIn*)Escape.AllocBuffer(sizeof(SetFeatureDestinationsAttributesIn));
			mpoOut = (SetFeatureDestinationsAttributesOut*)Escape.AllocBuffer(sizeof(SetFeatureDestinationsAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.SETFEATUREDESTINATIONSATTRIBUTES, sizeof(SetFeatureDestinationsAttributesIn), sizeof(SetFeatureDestinationsAttributesOut));
			mpoIn->hFeature = (int)hFeature;
			mpoIn->fDestinations = fDestinations;
		}

		~SetFeatureDestinationsAttributes()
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
