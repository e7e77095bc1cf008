using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk.Hooks;
using static Matrox.PowerDesk.Hooks.CenterDialog;
using static Matrox.PowerDesk.Hooks.MaxView;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.UI.Properties;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Wizard page for the window-management features; the controls are filled from the hook
	/// manager the first time the page becomes visible, and GetObjectsToApply turns their state
	/// into one applicable object.
	/// </summary>
	public class PageDesktopManagement : System.Windows.Forms.UserControl
	{
		//indicates which settings should be applied when calling GetObjectsToApply
		internal class HookSettings
		{
			/// <summary>
			/// Each flag marks one setting whose setter was called, so Apply writes only the
			/// settings the page actually touched.
			/// </summary>
			[Flags]
			public enum ApplicableSettings
			{
				SaveAppPosition		= 0x00000001,
				CenterPopupState	= 0x00000002,
				CenterPopupPolicy	= 0x00000004,
				MaximizeToDesktop	= 0x00000008,
				MaxViewState		= 0x00000010,
				MaxViewPolicy		= 0x0000020
			}

			/// <summary>
			/// Starts at zero, so a HookSettings with no setter called makes Apply change nothing.
			/// </summary>
			private ApplicableSettings	mSettingsToApply;

			public ApplicableSettings	SettingsToApply
			{
				get { return mSettingsToApply; }
			}

			//each property setter adds its flag to mSettingsToApply
			//causing the associated registry key and values to be updated

			private bool				mSaveAppPosition;
			public bool	SaveAppPosition
			{
				get { return mSaveAppPosition; }
				set 
				{
					mSaveAppPosition = value;
					// The flag is set even when the value equals the current one, so assigning a
					// setting always causes it to be written.
					mSettingsToApply |= ApplicableSettings.SaveAppPosition;
				}
			}

			private bool				mCenterPopupEnabled;
			public bool	CenterPopupEnabled
			{
				get { return mCenterPopupEnabled; }
				set 
				{
					mCenterPopupEnabled = value;
					mSettingsToApply |= ApplicableSettings.CenterPopupState;
				}
			}

			private CenterDialog_Policy	mCenterPopupPolicy;
			public CenterDialog_Policy	CenterPopupPolicy
			{
				get { return mCenterPopupPolicy; }
				set 
				{
					mCenterPopupPolicy = value;
					mSettingsToApply |= ApplicableSettings.CenterPopupPolicy;
				}
			}


			private bool				mMaximizeToDesktop;
			public bool					MaximizeToDesktop
			{
				get { return mMaximizeToDesktop; }
				set 
				{
					mMaximizeToDesktop = value;
					mSettingsToApply |= ApplicableSettings.MaximizeToDesktop;
				}
			}

			private bool				mMaxViewEnabled;
			public bool					MaxViewEnabled
			{
				get { return mMaxViewEnabled; }
				set 
				{
					mMaxViewEnabled = value;
					mSettingsToApply |= ApplicableSettings.MaxViewState;
				}
			}
			
			private MaxViewPolicy		mMaxViewPolicy;
			public MaxViewPolicy		MaxViewPolicy
			{
				get { return mMaxViewPolicy; }
				set 
				{
					mMaxViewPolicy = value;
					mSettingsToApply |= ApplicableSettings.MaxViewPolicy;
				}
			}
		}

		//IApplyable implementation for the HookManager
		//this is a nested class-class relationship to give those classes access to the private members
		//of this page. A cleaner and possibly faster way would be to mStateApplier and mAttributesApplier
		//properties as methods (GetStateApplier()) but then those classes would need to be public
		//maybe a worthwell trade-off?? (performance)
		internal class HookManagementApplicable : IApplicable
		{
			/// <summary>
			/// State applier with nothing to do: it reports no changes, and Test and Apply always
			/// succeed with no completion tasks.
			/// </summary>
			private class HookManagementStateApplier : IStateApplier 
			{
				#region IShareable Members
				public bool State
				{
					get{return true;}
				}
				#endregion
				#region IDirty Members
				public bool IsDirty
				{
					get{return false;}
				}
				#endregion

				#region IApplier Members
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
				#endregion

				public void Reset()
				{
				}
			}

			/// <summary>
			/// Writes the flagged HookSettings values into the HookMgr features and saves each to
			/// the registry.
			/// </summary>
			private class HookManagementAttributesApplier : IAttributesApplier
			{
				private HookMgr		mHookMgr;
				private HookSettings mSettings;
				public HookManagementAttributesApplier(HookMgr hookMgr, HookSettings settings)
				{
					mHookMgr	= hookMgr;
					mSettings	= settings;
				}
				#region IDirty Members
				public bool IsDirty
				{
					// Always dirty, so Apply runs even when no setting flag is set; in that case
					// it writes nothing.
					get{return true;}
				}
				#endregion

				#region IApplier Members
				public bool Test(out ICompletionTask[] tasks)
				{
					tasks = new ICompletionTask[0];
					return true;
				}

				public bool Apply(out ICompletionTask[] tasks)
				{
					if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.SaveAppPosition) != 0)
					{
						mHookMgr.WndSaveRestorePosFeature.Enabled = mSettings.SaveAppPosition;
						mHookMgr.WndSaveRestorePosFeature.SaveToRegistry();
					}

					// The policy is applied before the enabled state; both blocks save, so
					// touching both settings saves twice.
					if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.CenterPopupPolicy) != 0)
					{
						mHookMgr.CenterDialogFeature.Policy = mSettings.CenterPopupPolicy;
						mHookMgr.CenterDialogFeature.SaveToRegistry();
					}

					if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.CenterPopupState) != 0)
					{
						mHookMgr.CenterDialogFeature.Enabled = mSettings.CenterPopupEnabled;
						mHookMgr.CenterDialogFeature.SaveToRegistry();
					}

					//combine operations for Max View policy and state of the HookFeature
					bool maxViewSave = false;
					// Starts false, so if MaximizeToDesktop was not flagged, only MaxViewEnabled
					// decides the state.
					bool maxViewState = false;
					bool maxViewRegistrySave = false;

					if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaximizeToDesktop) != 0)
					{
						//mHookMgr.MaxViewFeature.ProcessControl sets the HookFeature as enabled too so that
						//it saves it from having to change the value after changing the policy
						mHookMgr.MaxViewFeature.ProcessControl = mSettings.MaximizeToDesktop;
						// A MaximizeToDesktop change alone also writes Enabled and saves, because
						// ProcessControl and the feature state go together.
						maxViewRegistrySave = true;
						maxViewSave = true;
						maxViewState = mSettings.MaximizeToDesktop; //will not be used if MaxViewState is still false
					}

					if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaxViewPolicy) != 0)
					{
						mHookMgr.MaxViewFeature.Policy = mSettings.MaxViewPolicy;
						maxViewRegistrySave = true;
					}

					if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaxViewState) != 0)
					{
						maxViewSave = true;
						// The OR keeps the feature enabled when either checkbox asks for it:
						// MaximizeToDesktop true with MaxViewEnabled false still gives Enabled =
						// true.
						maxViewState = (maxViewState || mSettings.MaxViewEnabled); //if set by the previous test by ProcessControl, don't override it
						maxViewRegistrySave = true;
					}

					// Enabled is assigned once, after both MaximizeToDesktop and MaxView are
					// handled, so neither step overwrites the other.
					if (maxViewSave)
					{
						mHookMgr.MaxViewFeature.Enabled = maxViewState;
					}

					//the MaxViewFeature auto saves when setting the policy or state property, so save again only if a value has really changed to
					//minimize IO and reduce the possibility of exceptions in the dire conditions following a delete/uninstall
					if (maxViewRegistrySave)
					{
						mHookMgr.MaxViewFeature.SaveToRegistry();
					}

					tasks = new ICompletionTask[0];
					return true;
				}
				#endregion

				public void Reset()
				{
				}
			}

			private HookManagementStateApplier		mStateApplier;
			private HookManagementAttributesApplier mAttributesApplier;

			public HookManagementApplicable(HookMgr hookMgr, HookSettings settings)
			{
				mStateApplier		= new HookManagementStateApplier();
				mAttributesApplier	= new HookManagementAttributesApplier(hookMgr, settings);
			}

			#region IApplicable Members
			IStateApplier IApplicable.StateApplier
			{
				get { return mStateApplier; }
			}

			/// <summary>
			/// A new one-element array is built on each read; it always holds the same applier
			/// instance.
			/// </summary>
			IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get { return new IAttributesApplier[]{mAttributesApplier}; }
			}
			void IApplicable.OnCompletion(Object sender, bool stateApplier, bool attributesApplied)
			{
			}
			#endregion
		}

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel PanelMaxView;
		private System.Windows.Forms.CheckBox CheckBoxMaxView;
		private System.Windows.Forms.Panel PanelMaxToDesktop;
		private System.Windows.Forms.CheckBox CheckBoxMaxToDesktop;
		private System.Windows.Forms.Panel PanelCenterPopup;
		private System.Windows.Forms.ComboBox ComboBoxCenterPopup;
		private System.Windows.Forms.CheckBox CheckBoxCenterPopup;
		private System.Windows.Forms.Panel PanelSaveAppPos;
		private System.Windows.Forms.CheckBox CheckBoxSaveAppPos;

		private HookMgr	mHookMgr = null;

		public PageDesktopManagement()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
 		}

		private bool mInitialized = false;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.Panel PanelMainHost;
		private System.Windows.Forms.Label LabelMoreOptions;
		private System.Windows.Forms.Panel PanelMatroxImage;
		private System.Windows.Forms.PictureBox PictureBoxMatrox;
		/// <summary>
		/// Controls are filled on the first time the page is shown, not in the constructor, so the
		/// hook manager plugin is only looked up once the page is needed.
		/// </summary>
		private void PageDesktopManagement_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible && ! mInitialized)
			{
				InitControls();
				mInitialized = true;
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageDesktopManagement));
			this.PanelMainHost = new System.Windows.Forms.Panel();
			this.PanelMaxView = new System.Windows.Forms.Panel();
			this.CheckBoxMaxView = new System.Windows.Forms.CheckBox();
			this.PanelMaxToDesktop = new System.Windows.Forms.Panel();
			this.CheckBoxMaxToDesktop = new System.Windows.Forms.CheckBox();
			this.PanelCenterPopup = new System.Windows.Forms.Panel();
			this.ComboBoxCenterPopup = new System.Windows.Forms.ComboBox();
			this.CheckBoxCenterPopup = new System.Windows.Forms.CheckBox();
			this.PanelSaveAppPos = new System.Windows.Forms.Panel();
			this.CheckBoxSaveAppPos = new System.Windows.Forms.CheckBox();
			this.LabelDescription = new System.Windows.Forms.Label();
			this.LabelMoreOptions = new System.Windows.Forms.Label();
			this.PanelMatroxImage = new System.Windows.Forms.Panel();
			this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();
			this.PanelMainHost.SuspendLayout();
			this.PanelMaxView.SuspendLayout();
			this.PanelMaxToDesktop.SuspendLayout();
			this.PanelCenterPopup.SuspendLayout();
			this.PanelSaveAppPos.SuspendLayout();
			this.PanelMatroxImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.PanelMainHost, "PanelMainHost");
			this.PanelMainHost.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelMainHost.Controls.Add(this.PanelMaxView);
			this.PanelMainHost.Controls.Add(this.PanelMaxToDesktop);
			this.PanelMainHost.Controls.Add(this.PanelCenterPopup);
			this.PanelMainHost.Controls.Add(this.PanelSaveAppPos);
			this.PanelMainHost.Name = "PanelMainHost";
			this.PanelMainHost.TabStop = true;
			this.PanelMaxView.Controls.Add(this.CheckBoxMaxView);
			resources.ApplyResources(this.PanelMaxView, "PanelMaxView");
			this.PanelMaxView.Name = "PanelMaxView";
			this.PanelMaxView.TabStop = true;
			resources.ApplyResources(this.CheckBoxMaxView, "CheckBoxMaxView");
			this.CheckBoxMaxView.Name = "CheckBoxMaxView";
			this.PanelMaxToDesktop.Controls.Add(this.CheckBoxMaxToDesktop);
			resources.ApplyResources(this.PanelMaxToDesktop, "PanelMaxToDesktop");
			this.PanelMaxToDesktop.Name = "PanelMaxToDesktop";
			this.PanelMaxToDesktop.TabStop = true;
			resources.ApplyResources(this.CheckBoxMaxToDesktop, "CheckBoxMaxToDesktop");
			this.CheckBoxMaxToDesktop.Name = "CheckBoxMaxToDesktop";
			this.PanelCenterPopup.Controls.Add(this.ComboBoxCenterPopup);
			this.PanelCenterPopup.Controls.Add(this.CheckBoxCenterPopup);
			resources.ApplyResources(this.PanelCenterPopup, "PanelCenterPopup");
			this.PanelCenterPopup.Name = "PanelCenterPopup";
			this.PanelCenterPopup.TabStop = true;
			this.ComboBoxCenterPopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxCenterPopup.DropDownWidth = 256;
			resources.ApplyResources(this.ComboBoxCenterPopup, "ComboBoxCenterPopup");
			this.ComboBoxCenterPopup.Items.AddRange(new object[] {
															   resources.GetString("ComboBoxCenterPopup.Items"),
															   resources.GetString("ComboBoxCenterPopup.Items1"),
															   resources.GetString("ComboBoxCenterPopup.Items2")});
			this.ComboBoxCenterPopup.Name = "ComboBoxCenterPopup";
			resources.ApplyResources(this.CheckBoxCenterPopup, "CheckBoxCenterPopup");
			this.CheckBoxCenterPopup.Name = "CheckBoxCenterPopup";
			this.CheckBoxCenterPopup.CheckedChanged += new System.EventHandler(this.CheckBoxCenterPopup_CheckedChanged);
			this.PanelSaveAppPos.Controls.Add(this.CheckBoxSaveAppPos);
			resources.ApplyResources(this.PanelSaveAppPos, "PanelSaveAppPos");
			this.PanelSaveAppPos.Name = "PanelSaveAppPos";
			this.PanelSaveAppPos.TabStop = true;
			resources.ApplyResources(this.CheckBoxSaveAppPos, "CheckBoxSaveAppPos");
			this.CheckBoxSaveAppPos.Name = "CheckBoxSaveAppPos";
			resources.ApplyResources(this.LabelDescription, "LabelDescription");
			this.LabelDescription.Name = "LabelDescription";
			resources.ApplyResources(this.LabelMoreOptions, "LabelMoreOptions");
			this.LabelMoreOptions.Name = "LabelMoreOptions";
			this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
			this.PanelMatroxImage.Controls.Add(this.PictureBoxMatrox);
			resources.ApplyResources(this.PanelMatroxImage, "PanelMatroxImage");
			this.PanelMatroxImage.Name = "PanelMatroxImage";
			resources.ApplyResources(this.PictureBoxMatrox, "PictureBoxMatrox");
			this.PictureBoxMatrox.Image = Resources.MatroxGraphics;
			this.PictureBoxMatrox.Name = "PictureBoxMatrox";
			this.PictureBoxMatrox.TabStop = false;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.PanelMatroxImage);
			this.Controls.Add(this.LabelMoreOptions);
			this.Controls.Add(this.LabelDescription);
			this.Controls.Add(this.PanelMainHost);
			resources.ApplyResources(this, "$this");
			this.Name = "PageDesktopManagement";
			this.VisibleChanged += new System.EventHandler(this.PageDesktopManagement_VisibleChanged);
			this.PanelMainHost.ResumeLayout(false);
			this.PanelMaxView.ResumeLayout(false);
			this.PanelMaxToDesktop.ResumeLayout(false);
			this.PanelCenterPopup.ResumeLayout(false);
			this.PanelSaveAppPos.ResumeLayout(false);
			this.PanelMatroxImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		bool mShowSaveWndApp	 = true;
		bool mShowCenterPopup	 = true;
		bool mShowMaxToDesktop	 = true;
		bool mShowMaxView		 = true;

		private void InitControls()
		{
			HookMgr hookMgr = HookManager;

			hookMgr.RestoreAllFromRegistry();

			bool userIsAdmin = EnvironmentEx.CurrentUser.IsAdministrator;

			//only allow setting changes if the app and hooks proxy are loaded in system scope or if the user is an admin
			bool appSystemInstalled			= hookMgr.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.LocalMachine
											   || hookMgr.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.LocalMachineThenCurrentUser;

			bool hookProxySaveInSystemScope	= hookMgr.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.LocalMachine
											   || hookMgr.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.LocalMachineAndCurrentUser;

			// Changes need both the system load location and the system save scope; an
			// administrator may change settings regardless.
			bool allowModification = appSystemInstalled && hookProxySaveInSystemScope;

			allowModification = userIsAdmin || allowModification;

			// Save window position feature
			CheckBoxSaveAppPos.Checked	= hookMgr.WndSaveRestorePosFeature.Enabled;
			CheckBoxSaveAppPos.Enabled	= allowModification;

			// Dialog centering feature
			CheckBoxCenterPopup.Checked	= hookMgr.CenterDialogFeature.Enabled;
			CheckBoxCenterPopup.Enabled	= allowModification;
			int centerPopupIndex = GetCenterPopupSelectedComboboxIndex();
			// -1 means the current policy is InOutput; the whole centering panel is hidden
			// and mShowCenterPopup keeps GetObjectsToApply from reading it.
			if (centerPopupIndex == -1) 
			{
				//disable the CenterPopup option & subsequent controls
				PanelCenterPopup.Visible = false;
				mShowCenterPopup = false;
			}
			else
			{
				//Set default enabled settings
				ComboBoxCenterPopup.SelectedIndex	= centerPopupIndex; 
				// The combo box is enabled only when modification is allowed and centering is
				// checked.
				ComboBoxCenterPopup.Enabled			= allowModification && CheckBoxCenterPopup.Checked;			
			}

			//Max View.
			CheckBoxMaxToDesktop.Checked	= hookMgr.MaxViewFeature.Enabled && hookMgr.MaxViewFeature.ProcessControl;
			CheckBoxMaxToDesktop.Enabled	= allowModification;

			// The MaxView option is shown only when the stored policy is InParentOutput;
			// otherwise it is hidden and left out of the settings to apply.
			if (hookMgr.MaxViewFeature.Policy == MaxViewPolicy.InParentOutput)
			{
				CheckBoxMaxView.Checked			= hookMgr.MaxViewFeature.Enabled && hookMgr.MaxViewFeature.Policy == MaxViewPolicy.InParentOutput;
				CheckBoxMaxView.Enabled			= allowModification;
			}
			else
			{
				//disable the MaxView option & subsequent controls
				PanelMaxView.Visible	= false;
				mShowMaxView			= false;
			}
		}

		//do not show central popup combobox unless the policy is guaranteed to be "Do not ask"
		private int GetCenterPopupSelectedComboboxIndex()
		{
			// This policy has no combo box entry, so the option is hidden instead of showing a
			// wrong selection.
			if (HookManager.CenterDialogFeature.Policy == CenterDialog_Policy.InOutput)
			{
				return -1;
			}

			// The combo box index is the policy's numeric value; GetObjectsToApply casts it back
			// the same way, so item order must follow the enum values.
			return (int)HookManager.CenterDialogFeature.Policy;
		}
		private void CheckBoxCenterPopup_CheckedChanged(object sender, System.EventArgs e)
		{
			// This ignores allowModification, so toggling the checkbox can enable the combo box
			// even when InitControls disabled it.
			ComboBoxCenterPopup.Enabled = CheckBoxCenterPopup.Checked;
		}

		private HookMgr HookManager
		{
			get
			{
				// Cached after the first lookup; if no HookMgr plugin type is found it stays null
				// and the lookup repeats on the next read.
				if (mHookMgr == null)
				{
					// using PowerDeskPlugins instead of optimized PlugInManager,
					// because PlugInManager returns chained feature manager
					System.Type[] types = PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof(ILifetimePlugIn) );

					foreach (Type t in types)
					{
						if (t.Equals(typeof(Matrox.PowerDesk.Hooks.HookMgr)))
						{
							mHookMgr = (Matrox.PowerDesk.Hooks.HookMgr)PluginInstances.GetPlugin(t);
						    break;
						}
					}
				}
				return mHookMgr;
			}
		}

		//return the objects that can apply their settings
		public IApplicable[] GetObjectsToApply()
		{
			HookSettings hookSettings = new HookSettings();

			if (mShowSaveWndApp)
			{
				hookSettings.SaveAppPosition = CheckBoxSaveAppPos.Checked;
			}

			if (mShowCenterPopup)
			{
				hookSettings.CenterPopupEnabled		= CheckBoxCenterPopup.Checked;
				// Safe to cast only because this block runs when the combo box was given a valid
				// SelectedIndex in InitControls.
				hookSettings.CenterPopupPolicy		= (CenterDialog_Policy)ComboBoxCenterPopup.SelectedIndex;
			}

			if (mShowMaxToDesktop)
			{
				hookSettings.MaximizeToDesktop = CheckBoxMaxToDesktop.Checked;
			}

			if (mShowMaxView)
			{
				hookSettings.MaxViewEnabled = CheckBoxMaxView.Checked;
				// The policy is always written as InParentOutput, the only policy for which
				// this checkbox is shown.
				hookSettings.MaxViewPolicy	= MaxViewPolicy.InParentOutput;
			}

			// Uses the cached field; this assumes InitControls has already run, that is, the page
			// was shown at least once.
			return new IApplicable[]{new HookManagementApplicable(mHookMgr, hookSettings)};
		}
	}
}
