/*
 * Updates which outputs a feature drives, through an escape on the named attached display. The
 * constructor only prepares the buffers, the header and the feature handle. The caller sets
 * Sources and Destinations, then calls Test with the test flag set or Apply with it cleared, and
 * reads CompletionTasks from the output the last call left behind.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	public class UpdateFeatureOutputs
	{
		Escape mpoEscape;
		unsafe UpdateFeatureOutputsIn* mpoIn;
		unsafe UpdateFeatureOutputsOut* mpoOut;

		//
		// Escape methods...
		//

		public unsafe Boolean Test()
		{
			mpoIn->bTest = 1;
			mpoEscape.Call( (BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut );

			return ( *(Int32*)mpoOut == 1 );
		}
		/// <summary>
		/// Makes the same call as Test but with bTest 0. Success is again a first output Int32 of
		/// exactly 1.
		/// </summary>
		public unsafe Boolean Apply()
		{
			mpoIn->bTest = 0;
			mpoEscape.Call( (BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut );

			return ( *(Int32*)mpoOut == 1 );
		}

		//
		// Input properties...
		//

		public unsafe Int32 Sources { set { mpoIn->uiMask = value; } }

		/// <summary>
		/// Write-only: Sources fills uiMask and this property fills eUpdateoutputFlags, and neither
		/// can be read back.
		/// </summary>
		public unsafe Int32 Destinations { set { mpoIn->eUpdateoutputFlags = value; } }

		//
		// Retrieved information properties...
		//

		public unsafe ArrayList CompletionTasks
		{
			get
			{
				Int32			 iIndex;
				gcDrvCompletionTask poTask;
				ArrayList		 poTasks;

				poTasks = new ArrayList();

				// Uses the same layout as the activation request: 1024 records of 40 bytes from
				// byte 4, with ID-0 records skipped. Within a record, the task ID is at relative
				// offset 0, the change output index at 4, width, height, depth and refresh rate at
				// 8 to 20, and the outer output index at 36.
				for ( iIndex = 0; iIndex < 40 * 1024; iIndex += 40 )
					if ( *(Int32*)((Byte*)mpoOut + 4 + iIndex) != 0 )
					{
						poTask = new gcDrvCompletionTask();
						poTask.lTaskID = *(Int32*)((Byte*)mpoOut + 4 + iIndex);
						poTask.poTaskInfo.ulOutputIndex							= *(Int32*)((Byte*)mpoOut + 40 + iIndex);
						poTask.poTaskInfo.poChange.ulOutputIndex				= *(Int32*)((Byte*)mpoOut + 8 + iIndex);
						poTask.poTaskInfo.poChange.poMode.iDisplayWidth			= *(Int32*)((Byte*)mpoOut + 12 + iIndex);
						poTask.poTaskInfo.poChange.poMode.iDisplayHeight		= *(Int32*)((Byte*)mpoOut + 16 + iIndex);
						poTask.poTaskInfo.poChange.poMode.iPixelDepth			= *(Int32*)((Byte*)mpoOut + 20 + iIndex);
						poTask.poTaskInfo.poChange.poMode.iRefreshRate			= *(Int32*)((Byte*)mpoOut + 24 + iIndex);

						poTasks.Add( poTask );
					}

				return ( poTasks );
			}
		}

		unsafe public UpdateFeatureOutputs(string psAttachedDisplayName, uint hFeature)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (UpdateFeatureOutputsIn*)Escape.AllocBuffer(sizeof(UpdateFeatureOutputsIn));
			mpoOut = (UpdateFeatureOutputsOut*)Escape.AllocBuffer(sizeof(UpdateFeatureOutputsOut));
			Escape.InitHeader(mpoIn, EscapeFunction.UPDATEFEATUREOUTPUTS, sizeof(UpdateFeatureOutputsIn), sizeof(UpdateFeatureOutputsOut));
			mpoIn->hFeature = (int)hFeature;
		}

		~UpdateFeatureOutputs()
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
