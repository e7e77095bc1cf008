/*
 * Main window of the control panel. The left column holds the device view and, under it, the
 * description picture and label that the form's ControlDescriptionManager fills; the right part
 * holds the page title and the pages, one shown at a time. AddPanel creates a page once,
 * ShowSubPanel shows it (creating it when missing) and remembers the page it replaces, and
 * ShowPreviousSubPanel goes back through those pages. Before a page is shown it gets the current
 * device, its device view configuration and selection, and must pass Validate; a refused page is
 * not shown and the user is told why. A display change re-validates the page on screen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// The control panel's window, host of the PowerDesk pages.
	/// </summary>
	public class FormControlPanel : System.Windows.Forms.Form
	{
		#region member variables

		#region designer generated Code (variables)
		private System.Windows.Forms.Panel PanelLeft;
		private SolleNix.RenderPanel PanelDeviceView;
		private System.Windows.Forms.Panel PanelDescription;
		private System.Windows.Forms.PictureBox PictureBoxDescription;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.Label LabelTitle;
		private System.Windows.Forms.Panel PanelPages;
		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created over LabelDescription and PictureBoxDescription; the pages register their
		/// controls' descriptions with it.
		/// </summary>
		private ControlDescriptionManager mDescManager;
		private DeviceViewManager mView;
		private FormPositionManager mPositionManager;

		/// <summary>
		/// Every page created by AddPanel, shown or not.
		/// </summary>
		private ArrayList mPages = new ArrayList();
		/// <summary>
		/// The pages that ShowSubPanel replaced, the latest on top.
		/// </summary>
		private Stack mHistory = new Stack();
		private Control mCurrentPage = null;
		/// <summary>
		/// The device last selected for a page; the next page gets it as InitialDevice.
		/// </summary>
		private IDevice mCurrentDevice = null;
		/// <summary>
		/// Each page's designed size: PanelPages scrolls when it is smaller than the page shown.
		/// </summary>
		private Hashtable mPageSizes = new Hashtable();
		#endregion

		#region constructor
		public FormControlPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mDescManager = new ControlDescriptionManager(PictureBoxDescription, LabelDescription);
			mView = new DeviceViewManager(PanelDeviceView, DeviceViewDesktopComponentsToShow.ShowOutputs);
			mView.SelectionChanged += new EventHandler(DeviceView_SelectionChanged);
			mPositionManager = new FormPositionManager(this, MatroxKeys.CurrentSettings + @"\ControlPanel");

			this.Text = StaticManagers.StringManager.GetString("Application.Title.Generic");

			CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
		}
		#endregion

		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
				if (mView != null)
				{
					mView.SelectionChanged -= new EventHandler(DeviceView_SelectionChanged);
					mView.Dispose();
					mView = null;
				}
				if (mDescManager != null)
				{
					mDescManager.Dispose();
					mDescManager = null;
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PanelLeft = new System.Windows.Forms.Panel();
			this.PanelDeviceView = new SolleNix.RenderPanel();
			this.PanelDescription = new System.Windows.Forms.Panel();
			this.PictureBoxDescription = new System.Windows.Forms.PictureBox();
			this.LabelDescription = new System.Windows.Forms.Label();
			this.LabelTitle = new System.Windows.Forms.Label();
			this.PanelPages = new System.Windows.Forms.Panel();
			this.PanelLeft.SuspendLayout();
			this.PanelDescription.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelLeft
			// 
			this.PanelLeft.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(67)), ((System.Byte)(78)), ((System.Byte)(203)));
			this.PanelLeft.Controls.Add(this.PanelDescription);
			this.PanelLeft.Controls.Add(this.PanelDeviceView);
			this.PanelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.PanelLeft.Name = "PanelLeft";
			this.PanelLeft.Size = new System.Drawing.Size(224, 640);
			this.PanelLeft.TabIndex = 2;
			// 
			// PanelDeviceView
			// 
			this.PanelDeviceView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(67)), ((System.Byte)(78)), ((System.Byte)(203)));
			this.PanelDeviceView.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PanelDeviceView.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelDeviceView.DoubleBuffered = true;
			this.PanelDeviceView.Name = "PanelDeviceView";
			this.PanelDeviceView.Size = new System.Drawing.Size(224, 200);
			this.PanelDeviceView.TabIndex = 0;
			this.PanelDeviceView.TabStop = true;
			this.PanelDeviceView.Visible = false;
			// 
			// PanelDescription
			// 
			this.PanelDescription.Controls.Add(this.LabelDescription);
			this.PanelDescription.Controls.Add(this.PictureBoxDescription);
			this.PanelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelDescription.Name = "PanelDescription";
			this.PanelDescription.Size = new System.Drawing.Size(224, 440);
			this.PanelDescription.TabIndex = 1;
			// 
			// PictureBoxDescription
			// 
			this.PictureBoxDescription.Location = new System.Drawing.Point(16, 16);
			this.PictureBoxDescription.Name = "PictureBoxDescription";
			this.PictureBoxDescription.Size = new System.Drawing.Size(64, 64);
			this.PictureBoxDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PictureBoxDescription.TabIndex = 1;
			this.PictureBoxDescription.TabStop = false;
			// 
			// LabelDescription
			// 
			this.LabelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.LabelDescription.ForeColor = System.Drawing.Color.White;
			this.LabelDescription.Location = new System.Drawing.Point(16, 88);
			this.LabelDescription.Name = "LabelDescription";
			this.LabelDescription.Size = new System.Drawing.Size(196, 336);
			this.LabelDescription.TabIndex = 2;
			// 
			// LabelTitle
			// 
			this.LabelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.LabelTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(32)), ((System.Byte)(40)), ((System.Byte)(120)));
			this.LabelTitle.Name = "LabelTitle";
			this.LabelTitle.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.LabelTitle.Size = new System.Drawing.Size(584, 40);
			this.LabelTitle.TabIndex = 0;
			this.LabelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PanelPages
			// 
			this.PanelPages.AutoScroll = true;
			this.PanelPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelPages.Name = "PanelPages";
			this.PanelPages.TabIndex = 1;
			// 
			// FormControlPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.ClientSize = new System.Drawing.Size(808, 640);
			this.Controls.Add(this.PanelPages);
			this.Controls.Add(this.LabelTitle);
			this.Controls.Add(this.PanelLeft);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "FormControlPanel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.FormControlPanel_Load);
			this.Closed += new System.EventHandler(this.FormControlPanel_Closed);
			this.PanelDescription.ResumeLayout(false);
			this.PanelLeft.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region properties
		/// <summary>
		/// The description manager of the form, shared by all the pages.
		/// </summary>
		public ControlDescriptionManager ControlDescriptionManager
		{
			get { return mDescManager; }
		}
		#endregion

		#region pages
		/// <summary>
		/// Creates a page of this type, hidden, unless the form already holds one.
		/// </summary>
		public void AddPanel(Type panelType)
		{
			if (FindSubPanel(panelType) == null)
			{
				Control page = (Control)Activator.CreateInstance(panelType);
				mPageSizes[page] = page.Size;
				page.Visible = false;
				page.Dock = DockStyle.Fill;
				PanelPages.Controls.Add(page);
				mPages.Add(page);
			}
		}

		/// <summary>
		/// The page of this type, or null when the form holds none.
		/// </summary>
		public Control FindSubPanel(Type panelType)
		{
			foreach (Control page in mPages)
			{
				if (page.GetType() == panelType)
				{
					return page;
				}
			}
			return null;
		}

		/// <summary>
		/// Shows the page of this type, created first when missing. The page it replaces is the
		/// one ShowPreviousSubPanel goes back to.
		/// </summary>
		public void ShowSubPanel(Type panelType)
		{
			Control page = FindSubPanel(panelType);
			if (page == null)
			{
				AddPanel(panelType);
				page = FindSubPanel(panelType);
			}

			if (page == mCurrentPage)
			{
				return;
			}

			Control previous = mCurrentPage;
			if (ShowPage(page) && (previous != null))
			{
				mHistory.Push(previous);
			}
		}

		/// <summary>
		/// Goes back to the last page replaced that can still be shown; does nothing when there
		/// is none. A page closed by a change another thread reports (a command line, the
		/// driver's notifications) goes back on the form's own thread.
		/// </summary>
		public void ShowPreviousSubPanel()
		{
			if (InvokeRequired)
			{
				if (IsHandleCreated)
				{
					BeginInvoke(new MethodInvoker(ShowPreviousSubPanel));
				}
				return;
			}
			while (mHistory.Count != 0)
			{
				Control page = (Control)mHistory.Pop();
				if (mPages.Contains(page) && ShowPage(page))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Prepares the page and, when it validates, hides the page on screen and shows this one.
		/// A refused page stays hidden and the user is shown the page's details.
		/// </summary>
		private bool ShowPage(Control page)
		{
			string details;
			IDevice[] visible, selectable, selected;

			if (!PreparePage(page, out details, out visible, out selectable, out selected))
			{
				MessageBoxEx.ShowOwnedWithDetails(this,
					StaticManagers.StringManager.GetString("Message.Text.PagesInvalid.Future"),
					details,
					StaticManagers.StringManager.GetString("Message.Caption.Generic"),
					MessageBoxExButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			if (mCurrentPage != null && mCurrentPage != page)
			{
				IPowerDeskPage oldPage = mCurrentPage as IPowerDeskPage;
				if (oldPage != null)
				{
					oldPage.UnregisterEventsWhenBecomeNotVisible();
				}
				mCurrentPage.Visible = false;
			}

			mCurrentPage = page;
			ApplyDeviceView(page, visible, selectable, selected);
			PanelPages.AutoScrollPosition = new Point(0, 0);
			PanelPages.AutoScrollMinSize = (Size)mPageSizes[page];

			IPowerDeskPage newPage = page as IPowerDeskPage;
			if (newPage != null)
			{
				LabelTitle.Text = newPage.TitleText;
				mDescManager.DefaultText = newPage.DefaultDescriptionText;
				mDescManager.DefaultImage = newPage.DefaultImage;
			}
			page.Visible = true;
			if (newPage != null)
			{
				newPage.RegisterEventsWhenBecomeVisible();
			}
			return true;
		}

		/// <summary>
		/// Gives a device-specific page the current device (a page that works on another kind of
		/// device refuses it and keeps its own), gives a device-view page its selection, then asks
		/// the page whether it can be shown. The page's device view configuration comes back in
		/// the three arrays, null for a page without one.
		/// </summary>
		private bool PreparePage(Control page, out string details, out IDevice[] visible, out IDevice[] selectable, out IDevice[] selected)
		{
			details = "";
			visible = selectable = selected = null;

			IPageDeviceSpecific specificPage = page as IPageDeviceSpecific;
			if (specificPage == null)
			{
				return true;
			}

			try
			{
				if (mCurrentDevice != null)
				{
					try
					{
						specificPage.InitialDevice = mCurrentDevice;
					}
					catch (ArgumentException)
					{
						// The page works on another kind of device.
					}
				}

				IPageDeviceViewManager viewPage = page as IPageDeviceViewManager;
				if (viewPage != null)
				{
					if (viewPage.ConfigureDeviceView(out visible, out selectable, out selected))
					{
						if (selected.Length != 0)
						{
							viewPage.SelectedDevice = selected[0];
						}
					}
					else
					{
						visible = selectable = selected = null;
					}
				}

				return specificPage.Validate(out details);
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				details = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Shows the device view for a page that configures one: the kinds of devices the page
		/// lists are drawn, only those it lists as selectable can be picked (none when the page's
		/// ShowDeviceView is false, e.g. a single board), and its first selected device is
		/// selected and becomes the current device.
		/// </summary>
		private void ApplyDeviceView(Control page, IDevice[] visible, IDevice[] selectable, IDevice[] selected)
		{
			IPageDeviceViewManager viewPage = page as IPageDeviceViewManager;
			bool showDeviceView = (viewPage != null) && (visible != null);

			if (showDeviceView)
			{
				bool adapters = false, outputs = false, displays = false;
				foreach (IDevice device in visible)
				{
					adapters |= device is IAdapter;
					outputs |= device is IOutput;
					displays |= device is IDisplay;
				}

				mView.SuspendRender();
				mView.AdaptersVisible = adapters;
				mView.OutputsVisible = outputs;
				mView.DesktopComponentsVisible = displays;
				mView.MakeAllAdaptersSelectable(false);
				mView.MakeAllOutputsSelectable(false);
				mView.MakeAllDesktopComponentsSelectable(false);
				if (viewPage.ShowDeviceView)
				{
					foreach (IDevice device in selectable)
					{
						mView.MakeDeviceSelectable(device, true);
					}
				}
				mView.SelectDevice((selected.Length != 0) ? selected[0] : null);
				mView.ResumeRender();
			}
			PanelDeviceView.Visible = showDeviceView;

			if ((selected != null) && (selected.Length != 0))
			{
				mCurrentDevice = selected[0];
			}
		}
		#endregion

		#region events
		private void FormControlPanel_Load(object sender, System.EventArgs e)
		{
			ShowSubPanel(typeof(PanelMain));
		}

		/// <summary>
		/// The page on screen unregisters its events as it does when it is hidden.
		/// </summary>
		private void FormControlPanel_Closed(object sender, System.EventArgs e)
		{
			IPowerDeskPage page = mCurrentPage as IPowerDeskPage;
			if (page != null)
			{
				page.UnregisterEventsWhenBecomeNotVisible();
			}
			mCurrentPage = null;
		}

		/// <summary>
		/// The device the user picked is handed to the page; a page that refuses it keeps the
		/// previous selection.
		/// </summary>
		private void DeviceView_SelectionChanged(object sender, EventArgs e)
		{
			IPageDeviceViewManager viewPage = mCurrentPage as IPageDeviceViewManager;
			IDevice device = mView.SelectedDevice;
			if ((viewPage == null) || (device == null))
			{
				return;
			}

			try
			{
				viewPage.SelectedDevice = device;
				mCurrentDevice = device;
			}
			catch (ArgumentException ex)
			{
				Log.WriteException(ex);
				mView.SelectDevice(mCurrentDevice);
			}
		}

		/// <summary>
		/// Prepares and validates the page on screen again. A page that can no longer be shown is
		/// left for the previous one, after the user is told why.
		/// </summary>
		private void DisplayChanged(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				if (IsHandleCreated)
				{
					BeginInvoke(new EventHandler(DisplayChanged), new object[] {sender, e});
				}
				return;
			}
			if (IsDisposed || (mCurrentPage == null))
			{
				return;
			}

			string details;
			IDevice[] visible, selectable, selected;
			if (PreparePage(mCurrentPage, out details, out visible, out selectable, out selected))
			{
				ApplyDeviceView(mCurrentPage, visible, selectable, selected);
			}
			else
			{
				MessageBoxEx.ShowOwnedWithDetails(this,
					StaticManagers.StringManager.GetString("Message.Text.PagesInvalid.Past"),
					details,
					StaticManagers.StringManager.GetString("Message.Caption.Generic"),
					MessageBoxExButtons.OK, MessageBoxIcon.Information);
				ShowPreviousSubPanel();
			}
		}
		#endregion
	}
}
