/*
 * Wraps the DESTROYFEATUREHANDLE driver escape for a single feature handle. The constructor
 * prepares the buffers, the header and the handle but sends nothing. Test and Destroy each write
 * an action code into the fifth 32-bit word of the request, call the driver, and report success
 * when the first reply word equals the success code. CompletionTasks parses the task slots that
 * follow that status word, so it reflects whichever of the two ran last.
 */
using System;
using System.Collections;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	public class DestroyFeatureHandle
	{
		unsafe private Escape mpoEscape;
		unsafe private DestroyFeatureHandleIn *mpoIn;
		unsafe private DestroyFeatureHandleOut *mpoOut;

		unsafe public bool Test()
		{
			( ( int* ) mpoIn )[4] = (int) DrvGeneric.ACTIONS.TEST;

			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*) mpoOut );

			return ( ( *( int* ) mpoOut ) == ( int ) DrvGeneric.RETURNCODE.SUCCESS );
		}

		unsafe public Boolean Destroy()
		{
			( ( int* ) mpoIn )[4] = ( int ) DrvGeneric.ACTIONS.DESTROY;

			mpoEscape.Call ( ( BasicEscapeIn*) mpoIn, ( BasicEscapeOut*) mpoOut );

			return ( *( int* ) mpoOut == ( int ) DrvGeneric.RETURNCODE.SUCCESS );
		}

		#region Public properties
		public unsafe ArrayList CompletionTasks
		{
			get 
			{
				ArrayList oList = new ArrayList();
				
				// Walks MAXTASKS fixed-size slots. Slot k starts at byte 4 +
				// k*sizeof(DrvCompletionTask), because the first 4 bytes hold the status word.
				for ( int i = 0; i < DrvCompletionTask.MAXTASKS * sizeof(DrvCompletionTask); i+= sizeof(DrvCompletionTask))
				{
					DrvCompletionTask *pTask;
					
					pTask = ( DrvCompletionTask* ) ( ( byte* ) mpoOut + 4 + i );

					// A slot with task ID 0 is empty and is skipped, so the list may hold fewer
					// than MAXTASKS entries, or none.
					if ( pTask->lTaskID != 0 )
					{
						gcDrvCompletionTask oTask = new gcDrvCompletionTask();

						oTask.lTaskID = pTask->lTaskID;
						// Copies both the top-level output index and the whole display-change
						// block, whatever the task type.
						oTask.poTaskInfo.ulOutputIndex = pTask->poTaskInfo.ulOutputIndex;
						oTask.poTaskInfo.poChange.ulOutputIndex = pTask->poTaskInfo.poChange.ulOutputIndex;
						oTask.poTaskInfo.poChange.poMode.iDisplayWidth = pTask->poTaskInfo.poChange.poMode.iDisplayWidth;
						oTask.poTaskInfo.poChange.poMode.iDisplayHeight = pTask->poTaskInfo.poChange.poMode.iDisplayHeight;
						oTask.poTaskInfo.poChange.poMode.iPixelDepth = pTask->poTaskInfo.poChange.poMode.iPixelDepth;
						oTask.poTaskInfo.poChange.poMode.iRefreshRate = pTask->poTaskInfo.poChange.poMode.iRefreshRate;
            
						oList.Add ( oTask );
					}
				}

				return oList;
			}
		}

		#endregion

		unsafe public DestroyFeatureHandle(string psAttachedDisplayName, uint hFeature)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (DestroyFeatureHandleIn*)Escape.AllocBuffer(sizeof(DestroyFeatureHandleIn));
			mpoOut = (DestroyFeatureHandleOut*)Escape.AllocBuffer(sizeof(DestroyFeatureHandleOut));
			Escape.InitHeader(mpoIn, EscapeFunction.DESTROYFEATUREHANDLE, sizeof(DestroyFeatureHandleIn), sizeof(DestroyFeatureHandleOut));
			// The explicit cast keeps the handle's bit pattern. Under default unchecked
			// compilation, 0xFFFFFFFF is stored as -1.
			mpoIn->hFeature = (int)hFeature;
		}

		~DestroyFeatureHandle()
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
