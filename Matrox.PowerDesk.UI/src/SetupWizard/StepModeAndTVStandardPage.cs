/*
 * Provides the mode and TV standard step of the setup wizard and the objects that step applies.
 * The step wraps a PageModeAndTVStandard page and hands back, on each read, whatever applicables
 * the page returns. ModeChangeApplicable pairs a state applier that always succeeds with no tasks
 * with an attributes applier that does the real work. That applier tests or applies a mode change
 * and returns one driver completion task: a mode change for a display already on the desktop, or
 * an attach for one that is not. ComboBoxData holds a display with its list of modes.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Always displayed; ApplicationOrder is the order value passed to the constructor.
	/// </summary>
	internal class StepModeAndTVStandardPage : IWizardUIStep
	{
		private Control mPage;
		private float mOrder;

		public StepModeAndTVStandardPage( AdapterConfiguration config, float order )
		{
			mPage = new PageModeAndTVStandard( config );
			mOrder = order;
		}

		#region IWizardUIStep Members

		public IApplicable[] ObjectsToApply
		{
			get
			{
				// Asks the page on every read rather than caching the result.
				return ((PageModeAndTVStandard)mPage).GetObjectsToApply();
			}
		}

		public float ApplicationOrder
		{
			get
			{
				return mOrder;
			}
		}

		#endregion

		#region IWizardStep Members

		public Control Page
		{
			get
			{
				return mPage;
			}
		}

		public string Title
		{
			get
			{
				return StaticManagers.StringManager.GetString( "PageModeAndTVStandard.Title" );
			}
		}

		public bool ShouldBeDisplayed
		{
			get
			{
				return true;
			}
		}
		
		#endregion
	}

	internal class ComboBoxData
	{
		private IDisplay mDisplay;
		ArrayList mModes = new ArrayList();
		
		public ComboBoxData( IDisplay display, Mode[] modes )
		{
			mDisplay = display;
			mModes.AddRange( modes );
		}
		
		public IDisplay Display
		{
			get
			{
				return mDisplay;
			}
		}
		
		/// <summary>
		/// Copies the stored list into a new array on each read, so callers cannot change the
		/// stored modes.
		/// </summary>
		public Mode[] Modes
		{
			get
			{
				return (Mode[])mModes.ToArray( typeof( Mode ) );
			}
		}
	}
	
	internal class ModeChangeApplicable : IApplicable
	{
		/// <summary>
		/// Has no state to apply: it is always on and never dirty, and Test and Apply succeed with
		/// no tasks. That leaves all the work to ModeChangeAttributesApplier.
		/// </summary>
		private class ModeChangeStateApplier : IStateApplier
		{
			#region IStateApplier Members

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

			public bool Test( out ICompletionTask[] tasks )
			{
				tasks = new ICompletionTask[0];
				return true;
			}

			public bool Apply( out ICompletionTask[] tasks )
			{
				tasks = new ICompletionTask[0];
				return true;
			}

			public void Reset()
			{
			}

			#endregion
		}

		private class ModeChangeAttributesApplier : IAttributesApplier
		{
			private ModeChange mModeChange;
			private IDisplay mDisplay;

			public ModeChangeAttributesApplier( IDisplay display , ModeChange modeChange )
			{
				mModeChange = modeChange;
				mDisplay = display;
			}


			#region IAttributesApplier Members

			/// <summary>
			/// Always reports dirty.
			/// </summary>
			public bool IsDirty
			{
				get
				{
					return true;
				}
			}

			/// <summary>
			/// On a desktop display, the result comes from TestMode, and the task with id 2 targets
			/// the display's first attached output with the new size, depth and refresh rate.
			/// Otherwise the result comes from AttachToDesktop with the mode and true, and the task
			/// with id 8 carries no mode fields.
			/// </summary>
			public bool Test( out ICompletionTask[] tasks )
			{
				bool ret = false;

				if ( mDisplay.AttachedToDesktop )
				{
					IPowerDeskCompatibleDisplay display05 = PowerDeskCompatibleDisplay.FromDisplay( mDisplay );
					ret = display05.TestMode( mModeChange );

					gcDrvCompletionTask completionTask = new gcDrvCompletionTask();

					completionTask.lTaskID = 2;
					completionTask.poTaskInfo.ulOutputIndex = display05.AttachedOutputs[0].Index;

					completionTask.poTaskInfo.poChange.ulOutputIndex = display05.AttachedOutputs[0].Index;
					completionTask.poTaskInfo.poChange.poMode.iDisplayWidth = mModeChange.Size.Width;
					completionTask.poTaskInfo.poChange.poMode.iDisplayHeight = mModeChange.Size.Height;
					completionTask.poTaskInfo.poChange.poMode.iPixelDepth = mModeChange.PixelDepth;
					completionTask.poTaskInfo.poChange.poMode.iRefreshRate = mModeChange.Frequency;

					tasks = new ICompletionTask[] { CompletionTask.FromDriverData( display05, completionTask) };
				}
				else
				{
					ret = mDisplay.AttachToDesktop( mModeChange, true );

					gcDrvCompletionTask completionTask = new gcDrvCompletionTask();

					completionTask.lTaskID = 8;

					IAdapter adapter = mDisplay.Adapter;

					IAttachedDisplay display05 = null;

					// Binds the task to the first display in adapter.Displays that is already on
					// the desktop on the same adapter.
					foreach ( IDisplay display in adapter.Displays )
					{
						if ( display.AttachedToDesktop )
						{
							display05 = AttachedDisplay.FromDisplay( display );
							break;
						}
					}

					tasks = new ICompletionTask[] { CompletionTask.FromDriverData( display05, completionTask ) };
				}

				return ret;
			}

			/// <summary>
			/// Builds the same two kinds of task as Test, but calls no display method and always
			/// returns true. In the attach case, the task also carries the mode's size, depth and
			/// refresh rate.
			/// </summary>
			public bool Apply( out ICompletionTask[] tasks )
			{
				if ( mDisplay.AttachedToDesktop )
				{
					IPowerDeskCompatibleDisplay display05 = PowerDeskCompatibleDisplay.FromDisplay( mDisplay );

					gcDrvCompletionTask completionTask = new gcDrvCompletionTask();

					completionTask.lTaskID = 2;
					completionTask.poTaskInfo.ulOutputIndex = display05.AttachedOutputs[0].Index;

					completionTask.poTaskInfo.poChange.ulOutputIndex = display05.AttachedOutputs[0].Index;
					completionTask.poTaskInfo.poChange.poMode.iDisplayWidth = mModeChange.Size.Width;
					completionTask.poTaskInfo.poChange.poMode.iDisplayHeight = mModeChange.Size.Height;
					completionTask.poTaskInfo.poChange.poMode.iPixelDepth = mModeChange.PixelDepth;
					completionTask.poTaskInfo.poChange.poMode.iRefreshRate = mModeChange.Frequency;

					tasks = new ICompletionTask[] { CompletionTask.FromDriverData( display05, completionTask ) };
				}
				else
				{
					gcDrvCompletionTask completionTask = new gcDrvCompletionTask();

					completionTask.lTaskID = 8;
					completionTask.poTaskInfo.poChange.poMode.iDisplayWidth = mModeChange.Size.Width;
					completionTask.poTaskInfo.poChange.poMode.iDisplayHeight = mModeChange.Size.Height;
					completionTask.poTaskInfo.poChange.poMode.iPixelDepth = mModeChange.PixelDepth;
					completionTask.poTaskInfo.poChange.poMode.iRefreshRate = mModeChange.Frequency;


					IAdapter adapter = mDisplay.Adapter;

					IAttachedDisplay display05 = null;

					foreach ( IDisplay display in adapter.Displays )
					{
						if ( display.AttachedToDesktop )
						{
							display05 = AttachedDisplay.FromDisplay( display );
							break;
						}
					}

					tasks = new ICompletionTask[] { CompletionTask.FromDriverData( display05, completionTask ) };
				}

				return true;
			}

			public void Reset()
			{
			}

			#endregion
		}

		#region IApplicable Members

		private ModeChange mModeChange;

		ModeChangeStateApplier mStateApplier;
		ModeChangeAttributesApplier mAttributesApplier;

		/// <summary>
		/// The mode change goes to the attributes applier, which does all the applying.
		/// </summary>
		public ModeChangeApplicable( IDisplay display, ModeChange modeChange )
		{
			mModeChange = modeChange;
			mStateApplier = new ModeChangeStateApplier();
			mAttributesApplier = new ModeChangeAttributesApplier( display, modeChange );
		}

		#region IApplicable Members

		IStateApplier IApplicable.StateApplier
		{
			get
			{
				return mStateApplier;
			}
		}

		/// <summary>
		/// Returns a new one-element array on each read.
		/// </summary>
		IAttributesApplier[] IApplicable.AttributesAppliers
		{
			get
			{
				return new IAttributesApplier[] { mAttributesApplier };
			}
		}

		/// <summary>
		/// Nothing is done on completion.
		/// </summary>
		void IApplicable.OnCompletion( object sender, bool stateApplier, bool attributesApplied )
		{
		}

		#endregion
		#endregion
	}
}
