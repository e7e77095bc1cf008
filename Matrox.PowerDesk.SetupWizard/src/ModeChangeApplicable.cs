/*
 * Applies one requested mode change to one display. The state applier does nothing and always
 * succeeds, so all the work is in the attributes applier, which always reports itself dirty. Its
 * Test and Apply both branch on whether the display is already on the desktop. If it is, they
 * queue a switch task that carries the first attached output's index and the new size, depth and
 * refresh rate, aimed at that display. If it is not, they queue a display-configure task aimed at
 * the first display on the same adapter that is already attached.
 */
using System;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class ModeChangeApplicable : IApplicable
	{
		protected ModeChange mModeChange;
		
		protected ModeChangeApplicable.ModeChangeStateApplier mStateApplier;
		protected ModeChangeApplicable.ModeChangeAttributesApplier mAttributesApplier;
		
		public ModeChangeApplicable(IDisplay display, ModeChange modeChange)
		{
			mModeChange = modeChange;

			mStateApplier = new ModeChangeApplicable.ModeChangeStateApplier();
			mAttributesApplier = new ModeChangeApplicable.ModeChangeAttributesApplier(display, modeChange);
		}

		#region IApplicable

		IStateApplier IApplicable.StateApplier
		{
			get
			{
				return mStateApplier;
			}
		}
		
		IAttributesApplier[] IApplicable.AttributesAppliers
		{
			get
			{
				// A new one-element array is built on each read, and its single entry is always
				// the same applier instance.
				IAttributesApplier[] listAppliers = new IAttributesApplier[] {mAttributesApplier};
				return listAppliers;
			}
		}
		
		/// <summary>
		/// Nothing happens on completion, whatever the outcome flags are.
		/// </summary>
		void IApplicable.OnCompletion(object sender, bool stateApplier, bool attributesApplied)
		{}

		#endregion


		#region StateApplier

		protected class ModeChangeStateApplier : IStateApplier
		{
			#region IStateApplier

			public bool State
			{
				get
				{
					return true;
				}
			}

			public bool IsDirty
			{
				get
				{
					return false;
				}
			}
    
			/// <summary>
			/// Test and Apply both report success with an empty task list, so this applier gives
			/// the caller nothing to wait on.
			/// </summary>
			public bool Test(out ICompletionTask[] tasks) 
			{
				tasks = new ICompletionTask[0];
				return true;
			}        
    
			public bool Apply(out ICompletionTask[] tasks)
			{
				tasks = new ICompletionTask[0];
				return true;
			}
    
			public void Reset()
			{}
			
			#endregion
		}
		#endregion

		#region AttributesApplier

		protected class ModeChangeAttributesApplier : IAttributesApplier
		{
			protected ModeChange mModeChange;
			protected IDisplay mDisplay;

			public ModeChangeAttributesApplier(IDisplay display, ModeChange modeChange)
			{
				mModeChange = modeChange;
				mDisplay = display;
			}

			#region IAttributesApplier

			public bool IsDirty
			{
				get
				{
					// This is true whatever mode the display is in now.
					return true;
				}
			}

			public bool Test(out ICompletionTask[] tasks) 
			{
				bool apply = false;
				// Test's return value comes from the display call or the attach call, but the task
				// is built either way, so a failed test still hands back one task.
				if(mDisplay.AttachedToDesktop == true)
				{
					// Display is attached, try to change the mode according to the mode change requested.
					IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay(mDisplay);
					apply = display.TestMode(mModeChange);

					gcDrvCompletionTask completionData = new gcDrvCompletionTask();
					completionData. lTaskID = (int) Matrox.PowerDesk.Escapes.DrvTaskIDs.DDC_TASK_SWS;
					// Both output indexes come from the display's first attached output, so a
					// display with several outputs is addressed only through its first one.
					completionData.poTaskInfo.ulOutputIndex = display.AttachedOutputs[0].Index;
					completionData.poTaskInfo.poChange.ulOutputIndex = display.AttachedOutputs[0].Index;
					// The requested values are copied unchanged; for example, a 1024x768 request
					// with PixelDepth 32 at Frequency 60 gives width 1024, height 768, depth 32
					// and refresh 60.
					completionData.poTaskInfo.poChange.poMode.iDisplayWidth = mModeChange.Size.Width;
					completionData.poTaskInfo.poChange.poMode.iDisplayHeight = mModeChange.Size.Height;
					completionData.poTaskInfo.poChange.poMode.iPixelDepth = mModeChange.PixelDepth;
					completionData.poTaskInfo.poChange.poMode.iRefreshRate = mModeChange.Frequency;

					tasks = new ICompletionTask[] {CompletionTask.FromDriverData(display, completionData)};
				}
				else
				{
					// Display is not yet attached to the desktop, so let's attach it.
					apply = mDisplay.AttachToDesktop(mModeChange, true);
					
					gcDrvCompletionTask completionData = new gcDrvCompletionTask();
					// In this branch the task carries only its task ID; no mode or output fields
					// are set.
					completionData.lTaskID = (int)Matrox.PowerDesk.Escapes.DrvTaskIDs.DDC_TASK_DISPLAY_CONFIGURE;					
					
					// Get the first attached display on that adapter and wait upon it, we don't want to wait on 
					// the display just attached
					IAdapter adapter = mDisplay.Adapter;
					IAttachedDisplay attached = null;
					// Displays are scanned in the adapter's order and the first attached one is
					// taken; if none is attached, attached stays null and is passed on as it is.
					foreach(IDisplay existingDisplay in adapter.Displays)
					{
						if(existingDisplay.AttachedToDesktop == true)
						{
							attached = AttachedDisplay.FromDisplay(existingDisplay);
							break;
						}
					}
					tasks = new ICompletionTask[] {CompletionTask.FromDriverData(attached, completionData)};
				}
				return apply;
			}        
    
			/// <summary>
			/// Unlike Test, Apply makes no display or attach call itself; it only builds the tasks,
			/// and it returns true on both branches.
			/// </summary>
			public bool Apply(out ICompletionTask[] tasks) 
			{
				if(mDisplay.AttachedToDesktop == true)
				{
					// Display is attached, change the mode according to the mode change requested.
					IPowerDeskCompatibleDisplay display = PowerDeskCompatibleDisplay.FromDisplay(mDisplay);

					gcDrvCompletionTask completionData = new gcDrvCompletionTask();
					completionData.lTaskID = (int) Matrox.PowerDesk.Escapes.DrvTaskIDs.DDC_TASK_SWS;
					completionData.poTaskInfo.ulOutputIndex = display.AttachedOutputs[0].Index;
					completionData.poTaskInfo.poChange.ulOutputIndex = display.AttachedOutputs[0].Index;
					completionData.poTaskInfo.poChange.poMode.iDisplayWidth = mModeChange.Size.Width;
					completionData.poTaskInfo.poChange.poMode.iDisplayHeight = mModeChange.Size.Height;
					completionData.poTaskInfo.poChange.poMode.iPixelDepth = mModeChange.PixelDepth;
					completionData.poTaskInfo.poChange.poMode.iRefreshRate = mModeChange.Frequency;

					tasks = new ICompletionTask[] {CompletionTask.FromDriverData(display, completionData)};
				}
				else
				{
					// Display is not yet attached to the desktop, so let's attach it.					
					gcDrvCompletionTask completionData = new gcDrvCompletionTask();
					completionData.lTaskID = (int) Matrox.PowerDesk.Escapes.DrvTaskIDs.DDC_TASK_DISPLAY_CONFIGURE;					
					
					// Here the requested mode is filled in, but no output index is set.
					completionData.poTaskInfo.poChange.poMode.iDisplayWidth = mModeChange.Size.Width;
					completionData.poTaskInfo.poChange.poMode.iDisplayHeight = mModeChange.Size.Height;
					completionData.poTaskInfo.poChange.poMode.iPixelDepth = mModeChange.PixelDepth;
					completionData.poTaskInfo.poChange.poMode.iRefreshRate = mModeChange.Frequency;

					// Get the first attached display on that adapter and wait upon it, we don't want to wait on 
					// the display just attached
					IAdapter adapter = mDisplay.Adapter;
					IAttachedDisplay attached = null;
					foreach(IDisplay existingDisplay in adapter.Displays)
					{
						if(existingDisplay.AttachedToDesktop == true)
						{
							attached = AttachedDisplay.FromDisplay(existingDisplay);
							break;
						}
					}
					tasks = new ICompletionTask[] {CompletionTask.FromDriverData(attached, completionData)};
				}
				return true;
			}    		
    
			public void Reset()
			{
				// Nothing to do.				
			}

			#endregion
		}

		#endregion
	}
}
