/*
 * Changes whether a feature is activated, through an escape on the named attached display. Unlike
 * the query classes, the constructor only allocates the native buffers and fills in the header and
 * feature handle. The caller sets FeatureState, then calls Test, which sends the request with the
 * test flag set, or Apply, which sends it with the flag cleared, and reads CompletionTasks
 * afterwards. Both calls reuse the same buffers, so each call overwrites the previous result.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Escapes
{
	public class SetFeatureActivatedState
	{
		Escape mpoEscape;
		unsafe SetFeatureActivatedStateIn* mpoIn;
		unsafe SetFeatureActivatedStateOut* mpoOut;

		//
		// Escape methods...
		//

		public unsafe Boolean Test()
		{
			// bTest 1 marks a trial request. Success is a first output Int32 of exactly 1, and any
			// other value gives false.
			mpoIn->bTest = 1;
			mpoEscape.Call( (BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut );

			return ( *(Int32*)mpoOut == 1 );
		}

		/// <summary>
		/// Sends the requested state with bTest = 0, so the driver applies it; success is a first
		/// output Int32 of 1.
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

		public unsafe Boolean FeatureState
		{
			// Only a stored value of 1 reads back as true, and the setter writes only 1 or 0.
			get { return ( (Int32)(mpoIn->eRequestedState) == 1 ); }
			set { mpoIn->eRequestedState = ( value ? 1 : 0 ); }
		}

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

				// Scans 1024 records of 40 bytes, starting at byte 4 of the output. A record whose
				// task ID is 0 is skipped, not treated as the end. For the second record (iIndex
				// 40), the ID is at byte 44, the width at byte 52 and the outer output index at
				// byte 80.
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

		// messages...
		static UInt32 s_uiColorealMessageID = 0;

		unsafe public SetFeatureActivatedState(string psAttachedDisplayName, uint hFeature)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (SetFeatureActivatedStateIn*)Escape.AllocBuffer(sizeof(SetFeatureActivatedStateIn));
			mpoOut = (SetFeatureActivatedStateOut*)Escape.AllocBuffer(sizeof(SetFeatureActivatedStateOut));
			Escape.InitHeader(mpoIn, EscapeFunction.SETFEATUREACTIVATEDSTATE, sizeof(SetFeatureActivatedStateIn), sizeof(SetFeatureActivatedStateOut));
			mpoIn->hFeature = (int)hFeature;
		}

		~SetFeatureActivatedState()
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
