/*
 * Invisible form that owns the window handle used for global hotkey registration and passes each
 * WM_HOTKEY message's identifier to the attached IHotkeysManager. Register and unregister calls
 * are marshalled onto the form's thread with Invoke. Manager must be set before any registered
 * hotkey fires, because the handler calls it directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Hotkeys 
{
	internal class HotkeysDispatchForm : Form
	{
		#region Designer created code

		private System.ComponentModel.Container mComponents = null;

		public HotkeysDispatchForm()
		{
			InitializeComponent();

			// Without this style OnNotifyMessage is not called, and hotkey messages would not
			// reach the manager.
			SetStyle(ControlStyles.EnableNotifyMessage, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && mComponents != null )
			{
				mComponents.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(0, 0);
			this.Location = new System.Drawing.Point(30000, 30000); //so it isn't even on the right monitor
			this.Name = "HotkeysDispatchForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.WindowState = FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.HotkeysDispatchForm_Load);

		}
		#endregion

		#region Hide from menu
		private const int WS_EX_TOOLWINDOW = 0x80;

		private void HotkeysDispatchForm_Load(object sender, System.EventArgs e)
		{
			// Adds the tool-window extended style, which keeps the window out of the taskbar and
			// the Alt+Tab list, then hides it.
			Win32Windows.SetWindowLong(Handle, Win32Constants.GWL_EXSTYLE, Win32Windows.GetWindowLong(Handle, Win32Constants.GWL_EXSTYLE) | WS_EX_TOOLWINDOW);
			Visible = false;
		}
		#endregion

		#region Installing/Uninstalling Hotkeys
		//Required to handle Invoke calls from dispatching thread
		private delegate bool RegisterHotKeyDelegate(int hotkeyID, uint modifiers, uint virtualKeyCode);
		public bool RegisterHotKey(int hotkeyID, uint modifiers, uint virtualKeyCode)
		{
			RegisterHotKeyDelegate proxy = new RegisterHotKeyDelegate(RegisterHotKeyInternal);
			// Win32 RegisterHotKey cannot bind a hotkey to a window created by another thread,
			// hence the Invoke. With no handle yet, nothing is registered and false is returned.
			return IsHandleCreated && (bool)Invoke(proxy, new object[]{hotkeyID, modifiers, virtualKeyCode});
		}

		private bool RegisterHotKeyInternal(int hotkeyID, uint modifiers, uint virtualKeyCode)
		{
			return Win32System.RegisterHotKey(Handle, hotkeyID, modifiers, virtualKeyCode);
		}

		//Required to handle Invoke calls from dispatching thread
		private delegate bool UnregisterHotKeyDelegate(int hotkeyID);
		public bool UnregisterHotKey(int hotkeyID)
		{
			UnregisterHotKeyDelegate proxy = new UnregisterHotKeyDelegate(UnregisterHotKeyInternal);
			// With no handle, no hotkey can have been registered, so there is nothing to remove
			// and true is returned.
			return !IsHandleCreated || (bool)Invoke(proxy, new object[]{hotkeyID});
		}

		private bool UnregisterHotKeyInternal(int hotkeyID)
		{
			return Win32System.UnregisterHotKey(Handle, hotkeyID);
		}

		#endregion

		#region Management
		public IHotkeysManager Manager
		{
			set{mManager = value;}
			get{return mManager;}
		}
		private IHotkeysManager mManager;
		#endregion

		#region Overrides
		protected override void OnNotifyMessage(Message msg) 
		{
			switch(msg.Msg)
			{
				case Win32Constants.WM_HOTKEY:
					// WParam carries the identifier given to RegisterHotKey, which lets the
					// manager find the matching hotkey.
					mManager.ProcessHotkey(msg.WParam.ToInt32());
					break;
			}
		}
		#endregion
	}
}
