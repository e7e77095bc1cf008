/*
 * Hidden form that owns the window the hotkeys are registered to. Register and unregister calls
 * are run on its UI thread through Invoke, and incoming hotkey messages are passed to the manager,
 * which must be set before a hotkey can arrive.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Hotkeys
{
	internal class HotkeysDispatchForm : System.Windows.Forms.Form
	{
		private const int GWL_EXSTYLE = -20;
		private const int WS_EX_TOOLWINDOW = 0x80;

		private System.ComponentModel.Container mComponents;

		public HotkeysDispatchForm()
		{
			InitializeComponent();
		    // Lets OnNotifyMessage receive the window's messages.
		    SetStyle(ControlStyles.EnableNotifyMessage, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (mComponents != null)
				{
					mComponents.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(0, 0);
			Location = new Point(30000, 30000);
			Name = "HotkeysDispatchForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			WindowState = FormWindowState.Minimized;

			Load += new EventHandler(HotkeysDispatchForm_Load);
		}

		#endregion
		#region Form stuff
		// Message forwarded from actual message pump, to really fast respond to dispatch hotkeys.
		protected override void OnNotifyMessage(Message msg)
		{
		    int msgCode = msg.Msg;

            // Only message code 786 is handled; all other messages are ignored.
            if (msgCode != 786)
            {
                return;
            }

		    // WParam holds the id given at registration, which Hotkeys sets to the item's hash
		    // code.
		    int id = msg.WParam.ToInt32();
		    mManager.ProcessHotkey(id);
		}
		#endregion

		#region Public methods
		IHotkeysManager mManager;
		public IHotkeysManager Manager
		{
			set
			{
				mManager = value;
			}
			get
			{
				return mManager;
			}
		}

		private delegate bool RegisterHotKeyDelegate(int hotkeyID, uint modifiers, uint virtualKeyCode);
		public bool RegisterHotKey(int hotkeyID, uint modifiers, uint virtualKeyCode)
		{
			RegisterHotKeyDelegate	d = new RegisterHotKeyDelegate(RegisterHotKeyInternal);

            object[] args = {hotkeyID, modifiers, virtualKeyCode};

			// Invoke runs the call on the thread that created the form; without a window handle it
			// reports failure.
			return ( this.IsHandleCreated ? (bool)this.Invoke(d,args) : false);
		}
		private bool RegisterHotKeyInternal(int hotkeyID, uint modifiers, uint virtualKeyCode)
		{
			return Win32System.RegisterHotKey(this.Handle, hotkeyID, modifiers, virtualKeyCode);
		}


		private delegate bool UnregisterHotKeyDelegate(int hotkeyID);
		public bool UnregisterHotKey(int hotkeyID)
		{
			UnregisterHotKeyDelegate	d = new UnregisterHotKeyDelegate(UnregisterHotKeyInternal);
			object[] args = {hotkeyID};

			// Without a handle nothing can be registered, so unregistering counts as success.
			return ( this.IsHandleCreated ? (bool)this.Invoke(d,args) : true);
		}
		private bool UnregisterHotKeyInternal(int hotkeyID)
		{
			return Win32System.UnregisterHotKey(this.Handle, hotkeyID);
		}

		#endregion

		private void HotkeysDispatchForm_Load(object sender, EventArgs e)
		{

            // Give the hidden window the tool window extended style.
			Win32Windows.SetWindowLong(this.Handle, GWL_EXSTYLE, Win32Windows.GetWindowLong(this.Handle, GWL_EXSTYLE) | WS_EX_TOOLWINDOW );
			Visible = false;
		}

	}
}
