/*
 * Fetches pending completion tasks with one GETEVENTSCOMPLETIONTASKS escape in the constructor and
 * turns them into managed gcDrvCompletionTask objects on demand. Here the task array starts at
 * byte 0 of the reply, with no leading status word. Each read of CompletionTasks re-parses the
 * same stored reply and returns a new array. The array is empty when every slot has ID 0.
 */
using System;
using System.Collections;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	public class GetEventsCompletionTasks
	{
		unsafe private Escape mpoEscape;
		unsafe private GetEventsCompletionTasksIn *mpoIn;
		unsafe private GetEventsCompletionTasksOut *mpoOut;
		
		#region Public properties

		unsafe public gcDrvCompletionTask[] CompletionTasks
		{
			get 
			{
				ArrayList oList = new ArrayList();

				// Slot k begins at byte k*sizeof(DrvCompletionTask). Slots whose ID is zero are
				// skipped.
				for ( int i= 0; i < DrvCompletionTask.MAXTASKS * sizeof(DrvCompletionTask); i+=sizeof(DrvCompletionTask) )
				{
					DrvCompletionTask *pTask;

					pTask = ( DrvCompletionTask* ) ( ( byte* ) mpoOut + i );
					int lTaskID = pTask->lTaskID;

					if ( lTaskID != 0 )
					{
						gcDrvCompletionTask oTask = new gcDrvCompletionTask();

						oTask.lTaskID = lTaskID;

						// What gets copied depends on the task ID. Display changes fill the change
						// block, cursor tasks fill the cursor block, and anything else keeps only
						// the output index.
						if ( lTaskID == ( int ) DrvCompletionTask.TASKID.DISPLAYCHANGED )
						{
							// The source index comes from the common poTaskInfo.ulOutputIndex
							// field and is stored in the change block of the managed copy.
							oTask.poTaskInfo.poChange.ulOutputIndex                 = pTask->poTaskInfo.ulOutputIndex;
							oTask.poTaskInfo.poChange.poMode.iDisplayWidth          = pTask->poTaskInfo.poChange.poMode.iDisplayWidth;
							oTask.poTaskInfo.poChange.poMode.iDisplayHeight         = pTask->poTaskInfo.poChange.poMode.iDisplayHeight;
							oTask.poTaskInfo.poChange.poMode.iPixelDepth            = pTask->poTaskInfo.poChange.poMode.iPixelDepth;
							oTask.poTaskInfo.poChange.poMode.iRefreshRate           = pTask->poTaskInfo.poChange.poMode.iRefreshRate;
						}
						else
						{
							if ( lTaskID == ( int) DrvCompletionTask.TASKID.CURSORMOVED ||
							    lTaskID == ( int) DrvCompletionTask.TASKID.CURSORVISIBILITYCHANGED )
							{
								// Cursor move and visibility tasks share this layout: an output
								// index plus X and Y coordinates.
								oTask.poTaskInfo.poCursorPos.ulOutputIndex = pTask->poTaskInfo.ulOutputIndex;
								oTask.poTaskInfo.poCursorPos.ulXPos        = pTask->poTaskInfo.poCursorPos.ulXPos;
								oTask.poTaskInfo.poCursorPos.ulYPos        = pTask->poTaskInfo.poCursorPos.ulYPos;
							}
							else
							{
								oTask.poTaskInfo.ulOutputIndex = pTask->poTaskInfo.ulOutputIndex;
							}
						}

						oList.Add ( oTask );
					}
				}

				// The typed ToArray returns gcDrvCompletionTask[] directly rather than object[].
				return (gcDrvCompletionTask[])oList.ToArray ( typeof ( gcDrvCompletionTask ) );
			}
		}

		#endregion

		unsafe public GetEventsCompletionTasks(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetEventsCompletionTasksIn*)Escape.AllocBuffer(sizeof(GetEventsCompletionTasksIn));
			mpoOut = (GetEventsCompletionTasksOut*)Escape.AllocBuffer(sizeof(GetEventsCompletionTasksOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETEVENTSCOMPLETIONTASKS, sizeof(GetEventsCompletionTasksIn), sizeof(GetEventsCompletionTasksOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~GetEventsCompletionTasks()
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
