/*
 * Sends source attributes for one feature through the SETFEATURESOURCESATTRIBUTES escape. The
 * constructor fills the header, handle and source flags without calling the driver. Test and Apply
 * share CallDriver, which writes 1 or 0 into request word 5, calls, and compares request word 6
 * with the first reply word. Apply zeroes word 6 afterwards, and Reset zeroes it without a call.
 * CompletionTasks reads the task slots after the reply's 4-byte status word.
 */
using System;
using System.Collections;
using System.Security;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
	internal class SetFeatureSourcesAttributes
	{
		/// <summary>
		/// Both buffer pointers are public, so other code can access the request and reply memory
		/// directly. Finalization nulls them.
		/// </summary>
		unsafe public SetFeatureSourcesAttributesIn *mpoIn;
		unsafe public SetFeatureSourcesAttributesOut *mpoOut;
		unsafe private Escape mpoEscape;

        [return:MarshalAs(UnmanagedType.U1)]
		unsafe public bool Apply()
		{
			return CallDriver( false );
		}

        /// <summary>
        /// Clears request word 6 locally, with no driver call. The result is always true.
        /// </summary>
        unsafe public bool Reset()
		{
			( ( int* ) mpoIn )[6] = 0;

			return true;
		}

        [return:MarshalAs(UnmanagedType.U1)]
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


				// Each slot sits at byte 4 + k*sizeof(DrvCompletionTask) of the reply. A zero task
				// ID marks an empty slot.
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

        [return:MarshalAs(UnmanagedType.U1)]
		unsafe private bool CallDriver ( [MarshalAs(UnmanagedType.U1)] bool bTest )
		{
			( ( int* ) mpoIn )[5] = ( bTest ) ? 1 : 0;	
			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*) mpoOut );

			SetFeatureSourcesAttributesIn *pActionsIn;

			// Offset 24 bytes equals int index 6, the word that Reset and a successful Apply
			// clear.
			pActionsIn = ( SetFeatureSourcesAttributesIn*) ( ( byte* ) mpoIn + 24 );
            // True when the driver's first reply word matches request word 6. For example, 5 sent
            // and 5 returned gives true.
            bool bResult = ( *( int* ) pActionsIn == *( int* ) mpoOut );
           
            // After a real apply, word 6 is reset to 0. A Test keeps it so a following Apply
            // resends it.
            if ( !bTest )
            {
                *( int* ) pActionsIn = 0;
            }

			return bResult;
		}

		unsafe public SetFeatureSourcesAttributes(string psAttachedDisplayName, uint hFeature, int fSources)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (SetFeatureSourcesAttributesIn*)Escape.AllocBuffer(sizeof(SetFeatureSourcesAttributesIn));
			mpoOut = (SetFeatureSourcesAttributesOut*)Escape.AllocBuffer(sizeof(SetFeatureSourcesAttributesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.SETFEATURESOURCESATTRIBUTES, sizeof(SetFeatureSourcesAttributesIn), sizeof(SetFeatureSourcesAttributesOut));
			mpoIn->hFeature = (int)hFeature;
			mpoIn->fSources = fSources;
		}

		~SetFeatureSourcesAttributes()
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
