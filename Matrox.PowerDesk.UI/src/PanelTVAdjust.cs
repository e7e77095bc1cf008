/*
 * A WinForms page that lets the user move, expand and shrink the picture of a TV output through a
 * TVAdjuster, toggle overscan and fine tuning, and then apply, reset, accept or cancel the
 * changes. The host sets InitialDevice, which builds an adjuster for the output's compatible
 * monitor and hooks the adjuster's change event and the parent form's Closing event. Whenever the
 * page is visible, InitAdjusting turns adjust mode on and UpdateAllControls reads the adjuster
 * back into the controls. Each button handler reads a direction from the sender's Tag, calls the
 * adjuster, and then refreshes the controls. Hiding the page ends adjust mode and drops the
 * adjuster, so every handler first checks it for null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Host page for TV picture adjustment; it is device specific through IPageDeviceSpecific and
	/// plugs into the control panel through IPowerDeskPage.
	/// </summary>
	internal class PanelTVAdjust : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{

		#region Component Designer generated code

		/// <summary>
		/// Designer container for non-visual components; it is disposed in Dispose when it is not
		/// null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkApply;
		private System.Windows.Forms.CheckBox CheckBoxOverscan;
		private System.Windows.Forms.CheckBox CheckBoxFineTuning;
		private System.Windows.Forms.Label LabelSize;
		private System.Windows.Forms.Label LabelPosition;
		private System.Windows.Forms.Panel PanelSize;
		private System.Windows.Forms.GroupBox GroupBoxSize;
		private System.Windows.Forms.Panel PanelPosition;
		private System.Windows.Forms.GroupBox GroupBoxPosition;
		private SolleNix.ImageLink ImageLinkReset;
		private SolleNix.LinkButton LinkButtonExpandUpLeft;
		private SolleNix.LinkButton LinkButtonExpandUp;
		private SolleNix.LinkButton LinkButtonExpandUpRight;
		private SolleNix.LinkButton LinkButtonExpandLeft;
		private SolleNix.LinkButton LinkButtonExpandDownLeft;
		private SolleNix.LinkButton LinkButtonExpandDown;
		private SolleNix.LinkButton LinkButtonExpandDownRight;
		private SolleNix.LinkButton LinkButtonExpandRight;
		private SolleNix.LinkButton LinkButtonShrinkUpLeft;
		private SolleNix.LinkButton LinkButtonShrinkUp;
		private SolleNix.LinkButton LinkButtonShrinkUpRight;
		private SolleNix.LinkButton LinkButtonShrinkLeft;
		private SolleNix.LinkButton LinkButtonShrinkDownLeft;
		private SolleNix.LinkButton LinkButtonShrinkDown;
		private SolleNix.LinkButton LinkButtonShrinkDownRight;
		private SolleNix.LinkButton LinkButtonShrinkRight;
		private SolleNix.LinkButton LinkButtonMoveUpLeft;
		private SolleNix.LinkButton LinkButtonMoveUp;
		private SolleNix.LinkButton LinkButtonMoveUpRight;
		private SolleNix.LinkButton LinkButtonMoveLeft;
		private SolleNix.LinkButton LinkButtonMoveDownLeft;
		private SolleNix.LinkButton LinkButtonMoveRight;
		private SolleNix.LinkButton LinkButtonMoveDownRight;
		private SolleNix.LinkButton LinkButtonMoveDown;
		private SolleNix.LinkButton LinkButtonMoveCenter;

		/// <summary>
		/// Handlers are removed here so the parent form and adjuster do not keep a disposed page
		/// alive through their events.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only on an explicit Dispose, not from the finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				(this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the controls, applies layout and text from the resource manager, and wires all
		/// eight expand buttons to LinkButtonEnlarge_Click, all eight shrink buttons to
		/// LinkButtonShrink_Click, and all nine move buttons to LinkButtonMove_Click; their
		/// directions are set afterwards in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelTVAdjust));
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.CheckBoxOverscan = new System.Windows.Forms.CheckBox();
			this.CheckBoxFineTuning = new System.Windows.Forms.CheckBox();
			this.LabelSize = new System.Windows.Forms.Label();
			this.LabelPosition = new System.Windows.Forms.Label();
			this.PanelSize = new System.Windows.Forms.Panel();
			this.LinkButtonShrinkRight = new SolleNix.LinkButton();
			this.LinkButtonShrinkDownRight = new SolleNix.LinkButton();
			this.LinkButtonShrinkDown = new SolleNix.LinkButton();
			this.LinkButtonShrinkDownLeft = new SolleNix.LinkButton();
			this.LinkButtonShrinkLeft = new SolleNix.LinkButton();
			this.LinkButtonShrinkUpRight = new SolleNix.LinkButton();
			this.LinkButtonShrinkUp = new SolleNix.LinkButton();
			this.LinkButtonShrinkUpLeft = new SolleNix.LinkButton();
			this.LinkButtonExpandRight = new SolleNix.LinkButton();
			this.LinkButtonExpandDownRight = new SolleNix.LinkButton();
			this.LinkButtonExpandDown = new SolleNix.LinkButton();
			this.LinkButtonExpandDownLeft = new SolleNix.LinkButton();
			this.LinkButtonExpandLeft = new SolleNix.LinkButton();
			this.LinkButtonExpandUpRight = new SolleNix.LinkButton();
			this.LinkButtonExpandUp = new SolleNix.LinkButton();
			this.LinkButtonExpandUpLeft = new SolleNix.LinkButton();
			this.GroupBoxSize = new System.Windows.Forms.GroupBox();
			this.PanelPosition = new System.Windows.Forms.Panel();
			this.LinkButtonMoveCenter = new SolleNix.LinkButton();
			this.LinkButtonMoveDown = new SolleNix.LinkButton();
			this.LinkButtonMoveDownRight = new SolleNix.LinkButton();
			this.LinkButtonMoveRight = new SolleNix.LinkButton();
			this.LinkButtonMoveDownLeft = new SolleNix.LinkButton();
			this.LinkButtonMoveLeft = new SolleNix.LinkButton();
			this.LinkButtonMoveUpRight = new SolleNix.LinkButton();
			this.LinkButtonMoveUp = new SolleNix.LinkButton();
			this.LinkButtonMoveUpLeft = new SolleNix.LinkButton();
			this.GroupBoxPosition = new System.Windows.Forms.GroupBox();
			this.ImageLinkReset = new SolleNix.ImageLink();
			this.PanelSize.SuspendLayout();
			this.PanelPosition.SuspendLayout();
			this.SuspendLayout();
			this.ImageLinkOK.AccessibleDescription = null;
			this.ImageLinkOK.AccessibleName = null;
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.BackgroundImage = null;
			this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			this.ImageLinkCancel.AccessibleDescription = null;
			this.ImageLinkCancel.AccessibleName = null;
			this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
			this.ImageLinkCancel.BackgroundImage = null;
			this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
			this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			this.ImageLinkApply.AccessibleDescription = null;
			this.ImageLinkApply.AccessibleName = null;
			this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
			this.ImageLinkApply.BackgroundImage = null;
			this.ImageLinkApply.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkApply.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Name = "ImageLinkApply";
			this.ImageLinkApply.TabStop = true;
			this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
			this.CheckBoxOverscan.AccessibleDescription = null;
			this.CheckBoxOverscan.AccessibleName = null;
			resources.ApplyResources(this.CheckBoxOverscan, "CheckBoxOverscan");
			this.CheckBoxOverscan.BackgroundImage = null;
			this.CheckBoxOverscan.Font = null;
			this.CheckBoxOverscan.Name = "CheckBoxOverscan";
			this.CheckBoxOverscan.CheckedChanged += new System.EventHandler(this.CheckBoxOverscan_CheckedChanged);
			this.CheckBoxFineTuning.AccessibleDescription = null;
			this.CheckBoxFineTuning.AccessibleName = null;
			resources.ApplyResources(this.CheckBoxFineTuning, "CheckBoxFineTuning");
			this.CheckBoxFineTuning.BackgroundImage = null;
			this.CheckBoxFineTuning.Font = null;
			this.CheckBoxFineTuning.Name = "CheckBoxFineTuning";
			this.CheckBoxFineTuning.CheckedChanged += new System.EventHandler(this.CheckBoxFineTuning_CheckedChanged);
			this.LabelSize.AccessibleDescription = null;
			this.LabelSize.AccessibleName = null;
			resources.ApplyResources(this.LabelSize, "LabelSize");
			this.LabelSize.Font = null;
			this.LabelSize.Name = "LabelSize";
			this.LabelPosition.AccessibleDescription = null;
			this.LabelPosition.AccessibleName = null;
			resources.ApplyResources(this.LabelPosition, "LabelPosition");
			this.LabelPosition.Font = null;
			this.LabelPosition.Name = "LabelPosition";
			this.PanelSize.AccessibleDescription = null;
			this.PanelSize.AccessibleName = null;
			resources.ApplyResources(this.PanelSize, "PanelSize");
			this.PanelSize.BackgroundImage = null;
			this.PanelSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelSize.Controls.Add(this.LinkButtonShrinkRight);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkDownRight);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkDown);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkDownLeft);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkLeft);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkUpRight);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkUp);
			this.PanelSize.Controls.Add(this.LinkButtonShrinkUpLeft);
			this.PanelSize.Controls.Add(this.LinkButtonExpandRight);
			this.PanelSize.Controls.Add(this.LinkButtonExpandDownRight);
			this.PanelSize.Controls.Add(this.LinkButtonExpandDown);
			this.PanelSize.Controls.Add(this.LinkButtonExpandDownLeft);
			this.PanelSize.Controls.Add(this.LinkButtonExpandLeft);
			this.PanelSize.Controls.Add(this.LinkButtonExpandUpRight);
			this.PanelSize.Controls.Add(this.LinkButtonExpandUp);
			this.PanelSize.Controls.Add(this.LinkButtonExpandUpLeft);
			this.PanelSize.Controls.Add(this.GroupBoxSize);
			this.PanelSize.Controls.Add(this.LabelSize);
			this.PanelSize.Font = null;
			this.PanelSize.Name = "PanelSize";
			this.PanelSize.TabStop = true;
			this.LinkButtonShrinkRight.AccessibleDescription = null;
			this.LinkButtonShrinkRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkRight, "LinkButtonShrinkRight");
			this.LinkButtonShrinkRight.BackgroundImage = null;
			this.LinkButtonShrinkRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkRight.Font = null;
			this.LinkButtonShrinkRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardCenterRight_hot;
			this.LinkButtonShrinkRight.Name = "LinkButtonShrinkRight";
			this.LinkButtonShrinkRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardCenterRight;
			this.LinkButtonShrinkRight.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkDownRight.AccessibleDescription = null;
			this.LinkButtonShrinkDownRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkDownRight, "LinkButtonShrinkDownRight");
			this.LinkButtonShrinkDownRight.BackgroundImage = null;
			this.LinkButtonShrinkDownRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkDownRight.Font = null;
			this.LinkButtonShrinkDownRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardBottomRight_hot;
			this.LinkButtonShrinkDownRight.Name = "LinkButtonShrinkDownRight";
			this.LinkButtonShrinkDownRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardBottomRight;
			this.LinkButtonShrinkDownRight.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkDown.AccessibleDescription = null;
			this.LinkButtonShrinkDown.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkDown, "LinkButtonShrinkDown");
			this.LinkButtonShrinkDown.BackgroundImage = null;
			this.LinkButtonShrinkDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkDown.Font = null;
			this.LinkButtonShrinkDown.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardBottomCenter_hot;
			this.LinkButtonShrinkDown.Name = "LinkButtonShrinkDown";
			this.LinkButtonShrinkDown.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardBottomCenter;
			this.LinkButtonShrinkDown.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkDownLeft.AccessibleDescription = null;
			this.LinkButtonShrinkDownLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkDownLeft, "LinkButtonShrinkDownLeft");
			this.LinkButtonShrinkDownLeft.BackgroundImage = null;
			this.LinkButtonShrinkDownLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkDownLeft.Font = null;
			this.LinkButtonShrinkDownLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardBottomLeft_hot;
			this.LinkButtonShrinkDownLeft.Name = "LinkButtonShrinkDownLeft";
			this.LinkButtonShrinkDownLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardBottomLeft;
			this.LinkButtonShrinkDownLeft.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkLeft.AccessibleDescription = null;
			this.LinkButtonShrinkLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkLeft, "LinkButtonShrinkLeft");
			this.LinkButtonShrinkLeft.BackgroundImage = null;
			this.LinkButtonShrinkLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkLeft.Font = null;
			this.LinkButtonShrinkLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardCenterLeft_hot;
			this.LinkButtonShrinkLeft.Name = "LinkButtonShrinkLeft";
			this.LinkButtonShrinkLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardCenterLeft;
			this.LinkButtonShrinkLeft.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkUpRight.AccessibleDescription = null;
			this.LinkButtonShrinkUpRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkUpRight, "LinkButtonShrinkUpRight");
			this.LinkButtonShrinkUpRight.BackgroundImage = null;
			this.LinkButtonShrinkUpRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkUpRight.Font = null;
			this.LinkButtonShrinkUpRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardTopRight_hot;
			this.LinkButtonShrinkUpRight.Name = "LinkButtonShrinkUpRight";
			this.LinkButtonShrinkUpRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardTopRight;
			this.LinkButtonShrinkUpRight.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkUp.AccessibleDescription = null;
			this.LinkButtonShrinkUp.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkUp, "LinkButtonShrinkUp");
			this.LinkButtonShrinkUp.BackgroundImage = null;
			this.LinkButtonShrinkUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkUp.Font = null;
			this.LinkButtonShrinkUp.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardTopCenter_hot;
			this.LinkButtonShrinkUp.Name = "LinkButtonShrinkUp";
			this.LinkButtonShrinkUp.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardTopCenter;
			this.LinkButtonShrinkUp.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonShrinkUpLeft.AccessibleDescription = null;
			this.LinkButtonShrinkUpLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonShrinkUpLeft, "LinkButtonShrinkUpLeft");
			this.LinkButtonShrinkUpLeft.BackgroundImage = null;
			this.LinkButtonShrinkUpLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonShrinkUpLeft.Font = null;
			this.LinkButtonShrinkUpLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardTopLeft_hot;
			this.LinkButtonShrinkUpLeft.Name = "LinkButtonShrinkUpLeft";
			this.LinkButtonShrinkUpLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowInwardTopLeft;
			this.LinkButtonShrinkUpLeft.Click += new System.EventHandler(this.LinkButtonShrink_Click);
			this.LinkButtonExpandRight.AccessibleDescription = null;
			this.LinkButtonExpandRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandRight, "LinkButtonExpandRight");
			this.LinkButtonExpandRight.BackgroundImage = null;
			this.LinkButtonExpandRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandRight.Font = null;
			this.LinkButtonExpandRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterRight_hot;
			this.LinkButtonExpandRight.Name = "LinkButtonExpandRight";
			this.LinkButtonExpandRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterRight;
			this.LinkButtonExpandRight.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandDownRight.AccessibleDescription = null;
			this.LinkButtonExpandDownRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandDownRight, "LinkButtonExpandDownRight");
			this.LinkButtonExpandDownRight.BackgroundImage = null;
			this.LinkButtonExpandDownRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandDownRight.Font = null;
			this.LinkButtonExpandDownRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomRight_hot;
			this.LinkButtonExpandDownRight.Name = "LinkButtonExpandDownRight";
			this.LinkButtonExpandDownRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomRight;
			this.LinkButtonExpandDownRight.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandDown.AccessibleDescription = null;
			this.LinkButtonExpandDown.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandDown, "LinkButtonExpandDown");
			this.LinkButtonExpandDown.BackgroundImage = null;
			this.LinkButtonExpandDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandDown.Font = null;
			this.LinkButtonExpandDown.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomCenter_hot;
			this.LinkButtonExpandDown.Name = "LinkButtonExpandDown";
			this.LinkButtonExpandDown.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomCenter;
			this.LinkButtonExpandDown.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandDownLeft.AccessibleDescription = null;
			this.LinkButtonExpandDownLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandDownLeft, "LinkButtonExpandDownLeft");
			this.LinkButtonExpandDownLeft.BackgroundImage = null;
			this.LinkButtonExpandDownLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandDownLeft.Font = null;
			this.LinkButtonExpandDownLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomLeft_hot;
			this.LinkButtonExpandDownLeft.Name = "LinkButtonExpandDownLeft";
			this.LinkButtonExpandDownLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomLeft;
			this.LinkButtonExpandDownLeft.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandLeft.AccessibleDescription = null;
			this.LinkButtonExpandLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandLeft, "LinkButtonExpandLeft");
			this.LinkButtonExpandLeft.BackgroundImage = null;
			this.LinkButtonExpandLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandLeft.Font = null;
			this.LinkButtonExpandLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterLeft_hot;
			this.LinkButtonExpandLeft.Name = "LinkButtonExpandLeft";
			this.LinkButtonExpandLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterLeft;
			this.LinkButtonExpandLeft.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandUpRight.AccessibleDescription = null;
			this.LinkButtonExpandUpRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandUpRight, "LinkButtonExpandUpRight");
			this.LinkButtonExpandUpRight.BackgroundImage = null;
			this.LinkButtonExpandUpRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandUpRight.Font = null;
			this.LinkButtonExpandUpRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopRight_hot;
			this.LinkButtonExpandUpRight.Name = "LinkButtonExpandUpRight";
			this.LinkButtonExpandUpRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopRight;
			this.LinkButtonExpandUpRight.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandUp.AccessibleDescription = null;
			this.LinkButtonExpandUp.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandUp, "LinkButtonExpandUp");
			this.LinkButtonExpandUp.BackgroundImage = null;
			this.LinkButtonExpandUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandUp.Font = null;
			this.LinkButtonExpandUp.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopCenter_hot;
			this.LinkButtonExpandUp.Name = "LinkButtonExpandUp";
			this.LinkButtonExpandUp.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopCenter;
			this.LinkButtonExpandUp.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.LinkButtonExpandUpLeft.AccessibleDescription = null;
			this.LinkButtonExpandUpLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonExpandUpLeft, "LinkButtonExpandUpLeft");
			this.LinkButtonExpandUpLeft.BackgroundImage = null;
			this.LinkButtonExpandUpLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonExpandUpLeft.Font = null;
			this.LinkButtonExpandUpLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopLeft_hot;
			this.LinkButtonExpandUpLeft.Name = "LinkButtonExpandUpLeft";
			this.LinkButtonExpandUpLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopLeft;
			this.LinkButtonExpandUpLeft.Click += new System.EventHandler(this.LinkButtonEnlarge_Click);
			this.GroupBoxSize.AccessibleDescription = null;
			this.GroupBoxSize.AccessibleName = null;
			resources.ApplyResources(this.GroupBoxSize, "GroupBoxSize");
			this.GroupBoxSize.BackgroundImage = null;
			this.GroupBoxSize.Font = null;
			this.GroupBoxSize.Name = "GroupBoxSize";
			this.GroupBoxSize.TabStop = false;
			this.PanelPosition.AccessibleDescription = null;
			this.PanelPosition.AccessibleName = null;
			resources.ApplyResources(this.PanelPosition, "PanelPosition");
			this.PanelPosition.BackgroundImage = null;
			this.PanelPosition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelPosition.Controls.Add(this.LinkButtonMoveCenter);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveDown);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveDownRight);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveRight);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveDownLeft);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveLeft);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveUpRight);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveUp);
			this.PanelPosition.Controls.Add(this.LinkButtonMoveUpLeft);
			this.PanelPosition.Controls.Add(this.LabelPosition);
			this.PanelPosition.Controls.Add(this.GroupBoxPosition);
			this.PanelPosition.Font = null;
			this.PanelPosition.Name = "PanelPosition";
			this.PanelPosition.TabStop = true;
			this.LinkButtonMoveCenter.AccessibleDescription = null;
			this.LinkButtonMoveCenter.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveCenter, "LinkButtonMoveCenter");
			this.LinkButtonMoveCenter.BackgroundImage = null;
			this.LinkButtonMoveCenter.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveCenter.Font = null;
			this.LinkButtonMoveCenter.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowCenter_hot;
			this.LinkButtonMoveCenter.Name = "LinkButtonMoveCenter";
			this.LinkButtonMoveCenter.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowCenter;
			this.LinkButtonMoveCenter.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveDown.AccessibleDescription = null;
			this.LinkButtonMoveDown.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveDown, "LinkButtonMoveDown");
			this.LinkButtonMoveDown.BackgroundImage = null;
			this.LinkButtonMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveDown.Font = null;
			this.LinkButtonMoveDown.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomCenter_hot;
			this.LinkButtonMoveDown.Name = "LinkButtonMoveDown";
			this.LinkButtonMoveDown.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomCenter;
			this.LinkButtonMoveDown.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveDownRight.AccessibleDescription = null;
			this.LinkButtonMoveDownRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveDownRight, "LinkButtonMoveDownRight");
			this.LinkButtonMoveDownRight.BackgroundImage = null;
			this.LinkButtonMoveDownRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveDownRight.Font = null;
			this.LinkButtonMoveDownRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomRight_hot;
			this.LinkButtonMoveDownRight.Name = "LinkButtonMoveDownRight";
			this.LinkButtonMoveDownRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomRight;
			this.LinkButtonMoveDownRight.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveRight.AccessibleDescription = null;
			this.LinkButtonMoveRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveRight, "LinkButtonMoveRight");
			this.LinkButtonMoveRight.BackgroundImage = null;
			this.LinkButtonMoveRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveRight.Font = null;
			this.LinkButtonMoveRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterRight_hot;
			this.LinkButtonMoveRight.Name = "LinkButtonMoveRight";
			this.LinkButtonMoveRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterRight;
			this.LinkButtonMoveRight.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveDownLeft.AccessibleDescription = null;
			this.LinkButtonMoveDownLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveDownLeft, "LinkButtonMoveDownLeft");
			this.LinkButtonMoveDownLeft.BackgroundImage = null;
			this.LinkButtonMoveDownLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveDownLeft.Font = null;
			this.LinkButtonMoveDownLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomLeft_hot;
			this.LinkButtonMoveDownLeft.Name = "LinkButtonMoveDownLeft";
			this.LinkButtonMoveDownLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardBottomLeft;
			this.LinkButtonMoveDownLeft.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveLeft.AccessibleDescription = null;
			this.LinkButtonMoveLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveLeft, "LinkButtonMoveLeft");
			this.LinkButtonMoveLeft.BackgroundImage = null;
			this.LinkButtonMoveLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveLeft.Font = null;
			this.LinkButtonMoveLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterLeft_hot;
			this.LinkButtonMoveLeft.Name = "LinkButtonMoveLeft";
			this.LinkButtonMoveLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterLeft;
			this.LinkButtonMoveLeft.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveUpRight.AccessibleDescription = null;
			this.LinkButtonMoveUpRight.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveUpRight, "LinkButtonMoveUpRight");
			this.LinkButtonMoveUpRight.BackgroundImage = null;
			this.LinkButtonMoveUpRight.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveUpRight.Font = null;
			this.LinkButtonMoveUpRight.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopRight_hot;
			this.LinkButtonMoveUpRight.Name = "LinkButtonMoveUpRight";
			this.LinkButtonMoveUpRight.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopRight;
			this.LinkButtonMoveUpRight.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveUp.AccessibleDescription = null;
			this.LinkButtonMoveUp.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveUp, "LinkButtonMoveUp");
			this.LinkButtonMoveUp.BackgroundImage = null;
			this.LinkButtonMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveUp.Font = null;
			this.LinkButtonMoveUp.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopCenter_hot;
			this.LinkButtonMoveUp.Name = "LinkButtonMoveUp";
			this.LinkButtonMoveUp.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopCenter;
			this.LinkButtonMoveUp.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.LinkButtonMoveUpLeft.AccessibleDescription = null;
			this.LinkButtonMoveUpLeft.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonMoveUpLeft, "LinkButtonMoveUpLeft");
			this.LinkButtonMoveUpLeft.BackgroundImage = null;
			this.LinkButtonMoveUpLeft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonMoveUpLeft.Font = null;
			this.LinkButtonMoveUpLeft.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopLeft_hot;
			this.LinkButtonMoveUpLeft.Name = "LinkButtonMoveUpLeft";
			this.LinkButtonMoveUpLeft.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardTopLeft;
			this.LinkButtonMoveUpLeft.Click += new System.EventHandler(this.LinkButtonMove_Click);
			this.GroupBoxPosition.AccessibleDescription = null;
			this.GroupBoxPosition.AccessibleName = null;
			resources.ApplyResources(this.GroupBoxPosition, "GroupBoxPosition");
			this.GroupBoxPosition.BackgroundImage = null;
			this.GroupBoxPosition.Font = null;
			this.GroupBoxPosition.Name = "GroupBoxPosition";
			this.GroupBoxPosition.TabStop = false;
			this.ImageLinkReset.AccessibleDescription = null;
			this.ImageLinkReset.AccessibleName = null;
			this.ImageLinkReset.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkReset, "ImageLinkReset");
			this.ImageLinkReset.BackgroundImage = null;
			this.ImageLinkReset.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkReset.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkReset.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkReset.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkReset.Name = "ImageLinkReset";
			this.ImageLinkReset.TabStop = true;
			this.ImageLinkReset.Click += new System.EventHandler(this.ImageLinkReset_Click);
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = null;
			this.Controls.Add(this.ImageLinkReset);
			this.Controls.Add(this.PanelPosition);
			this.Controls.Add(this.PanelSize);
			this.Controls.Add(this.CheckBoxFineTuning);
			this.Controls.Add(this.CheckBoxOverscan);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ImageLinkApply);
			this.Name = "PanelTVAdjust";
			this.VisibleChanged += new System.EventHandler(this.PanelTVAdjust_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelTVAdjust_Load);
			this.PanelSize.ResumeLayout(false);
			this.PanelPosition.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		public PanelTVAdjust()
		{
			// Must run first, since the Tag assignments below dereference button fields that stay
			// null until they are created here.
			InitializeComponent();

			// Expand, shrink and move buttons share the same direction commands; the handler a
			// button is wired to decides the action, and the Tag only gives the direction. Only
			// the move group has AdjustCenter.
			LinkButtonExpandUpLeft.Tag = TVAdjustCommand.UpLeft;
			LinkButtonExpandUp.Tag = TVAdjustCommand.Up;
			LinkButtonExpandUpRight.Tag = TVAdjustCommand.UpRight;
			LinkButtonExpandLeft.Tag = TVAdjustCommand.Left;
			LinkButtonExpandRight.Tag = TVAdjustCommand.Right;
			LinkButtonExpandDownLeft.Tag = TVAdjustCommand.DownLeft;
			LinkButtonExpandDown.Tag = TVAdjustCommand.Down;
			LinkButtonExpandDownRight.Tag = TVAdjustCommand.DownRight;

			LinkButtonShrinkUpLeft.Tag = TVAdjustCommand.UpLeft;
			LinkButtonShrinkUp.Tag = TVAdjustCommand.Up;
			LinkButtonShrinkUpRight.Tag = TVAdjustCommand.UpRight;
			LinkButtonShrinkLeft.Tag = TVAdjustCommand.Left;
			LinkButtonShrinkRight.Tag = TVAdjustCommand.Right;
			LinkButtonShrinkDownLeft.Tag = TVAdjustCommand.DownLeft;
			LinkButtonShrinkDown.Tag = TVAdjustCommand.Down;
			LinkButtonShrinkDownRight.Tag = TVAdjustCommand.DownRight;

			LinkButtonMoveUpLeft.Tag = TVAdjustCommand.UpLeft;
			LinkButtonMoveUp.Tag = TVAdjustCommand.Up;
			LinkButtonMoveUpRight.Tag = TVAdjustCommand.UpRight;
			LinkButtonMoveLeft.Tag = TVAdjustCommand.Left;
			// The centre button has no matching expand or shrink button, so TVAdjustCommand.Center
			// only reaches Move and CanMove.
			LinkButtonMoveCenter.Tag = TVAdjustCommand.Center;
			LinkButtonMoveRight.Tag = TVAdjustCommand.Right;
			LinkButtonMoveDownLeft.Tag = TVAdjustCommand.DownLeft;
			LinkButtonMoveDown.Tag = TVAdjustCommand.Down;
			LinkButtonMoveDownRight.Tag = TVAdjustCommand.DownRight;
	
		}

		/// <summary>
		/// The localized title also goes into the page-invalid message that Validate builds.
		/// </summary>
		string IPowerDeskPage.TitleText
		{
			get
			{
				return PowerDesk.UI.StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.TVAdjust");		
			}
		}

		/// <summary>
		/// The resource image is loaded on first access and cached in mDefaultImage, so later calls
		/// return the same instance.
		/// </summary>
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null ) 
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Desktop_Image;
				}

				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return PowerDesk.UI.StaticManagers.StringManager.GetString("PanelTVAdjust.Description.Default");		
			}
		}

		/// <summary>
		/// mEventsRegistred keeps handlers from being added twice when the page is shown again or
		/// the device changes.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible() 
		{
			if (!mEventsRegistred)
			{
				// Each source is hooked only if it exists at call time; mParentForm is assigned in
				// PanelTVAdjust_Load.
				if (mParentForm != null) 
				{
					mParentForm.Closing += new CancelEventHandler(ParentForm_Closing);
				}

				if (mTVAdjuster != null)
				{
	                mTVAdjuster.TVAdjustChanged += new FeatureChangeHandler(TVAdjustChanged);
				}
 
				mEventsRegistred = true;
			}
		}

		/// <summary>
		/// Removal matches registration, so calling this twice, or before any registration, does
		/// nothing.
		/// </summary>
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred)
			{
				if (mParentForm != null) 
				{
					// Removing with a newly built delegate works because delegates compare equal
					// by target and method, so this detaches the handler added during
					// registration.
					mParentForm.Closing -= new CancelEventHandler(ParentForm_Closing);
				}

				if (mTVAdjuster != null)
				{
                    mTVAdjuster.TVAdjustChanged -= new FeatureChangeHandler(TVAdjustChanged);
				}
 
				mEventsRegistred = false;
			}
		}

		#region IPageDeviceSpecific

		/// <summary>
		/// Returns the stored output typed as IDevice; it is null if the value last set was not an
		/// IOutput.
		/// </summary>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mSourceOutput;
			}
			set
			{
				// A device that is not an IOutput leaves mSourceOutput null, and the next line
				// then throws on PowerDeskCompatibleMonitor.
				mSourceOutput = value as IOutput;

				(this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
	
				if ( mTVAdjuster != null) 
				{	
					// Adjust mode is turned off on the old adjuster before a new one is built for
					// the new output.
					mTVAdjuster.Adjust = false;
					mTVAdjuster = null;
				}

				// The adjuster works on the output's PowerDeskCompatibleMonitor and receives this
				// page as its first argument.
				mTVAdjuster = new TVAdjuster(this, mSourceOutput.PowerDeskCompatibleMonitor );
 
				if ( mTVAdjuster  != null ) 
				{
					(this as IPowerDeskPage).RegisterEventsWhenBecomeVisible();

					// When hidden, adjusting is started later by PanelTVAdjust_VisibleChanged.
					if (this.Visible)
					{
						// Adjust mode and the fine-tuning reset come first so that
						// UpdateAllControls reads the adjuster in its adjusting state.
						InitAdjusting();
						UpdateAllControls();
					}
				}
			}
		}

		/// <summary>
		/// Nothing to refresh here; the controls are updated through TVAdjustChanged and after each
		/// user action.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
		}	

		/// <summary>
		/// The result depends only on mSourceOutput.Valid, and both flags are cleared together.
		/// When the output is valid it returns true and details is empty. When it is invalid it
		/// returns false and details is the formatted page message, then "\r\n", then the device
		/// message.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool helpResult = true;
			bool feature = true;

			// An out parameter must be assigned on every path, so details starts empty.
			details = "";

			// An invalid output fails validation and adds both the page message and the device
			// message to details.
			if (!mSourceOutput.Valid)
			{
				helpResult = feature = false;
			}

			if (!helpResult)
			{
				string str = PowerDesk.UI.StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(str, (this as IPowerDeskPage).TitleText );
			}

			if (!feature)
			{
				details = details + "\r\n" +  PowerDesk.UI.StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return helpResult;
		}

		#endregion IPageDeviceSpecific

		#region Event handlers

		private void PanelTVAdjust_Load(object sender, EventArgs e)
		{
			// The parent form is cached here because RegisterEventsWhenBecomeVisible hooks its
			// Closing event.
			mParentForm = this.FindForm();

			// This page must be hosted in a FormControlPanel; any other top level control throws
			// on this cast.
			FormControlPanel formPanel = (FormControlPanel) TopLevelControl;
			// If the form supplies no description manager, no hover help is registered for any
			// control.
			mDescManager = formPanel.ControlDescriptionManager;
			if (mDescManager != null)
			{
	            mDescManager.AddControl(CheckBoxOverscan, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.Overscan"));
	            mDescManager.AddControl(CheckBoxFineTuning, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.FineTuning"));

	            mDescManager.AddControl(LinkButtonExpandUpLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandUpLeft"));
	            mDescManager.AddControl(LinkButtonExpandLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandLeft"));
	            mDescManager.AddControl(LinkButtonExpandDownLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandDownLeft"));
	            mDescManager.AddControl(LinkButtonExpandDown, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandDown"));
	            mDescManager.AddControl(LinkButtonExpandDownRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandDownRight"));
	            mDescManager.AddControl(LinkButtonExpandRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandRight"));
	            mDescManager.AddControl(LinkButtonExpandUpRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandUpRight"));
	            mDescManager.AddControl(LinkButtonExpandUp, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ExpandUp"));

	            mDescManager.AddControl(LinkButtonShrinkUpLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkUpLeft"));
	            mDescManager.AddControl(LinkButtonShrinkLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkLeft"));
	            mDescManager.AddControl(LinkButtonShrinkDownLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkDownLeft"));
	            mDescManager.AddControl(LinkButtonShrinkDown, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkDown"));
	            mDescManager.AddControl(LinkButtonShrinkDownRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkDownRight"));
	            mDescManager.AddControl(LinkButtonShrinkRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkRight"));
	            mDescManager.AddControl(LinkButtonShrinkUpRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkUpRight"));
	            mDescManager.AddControl(LinkButtonShrinkUp, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.ShrinkUp"));

	            mDescManager.AddControl(LinkButtonMoveUpLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveUpLeft"));
	            mDescManager.AddControl(LinkButtonMoveLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveLeft"));
	            mDescManager.AddControl(LinkButtonMoveDownLeft, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveDownLeft"));
	            mDescManager.AddControl(LinkButtonMoveDown, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveDown"));
	            mDescManager.AddControl(LinkButtonMoveDownRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveDownRight"));
	            mDescManager.AddControl(LinkButtonMoveRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveRight"));
	            mDescManager.AddControl(LinkButtonMoveUpRight, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveUpRight"));
	            mDescManager.AddControl(LinkButtonMoveUp, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveUp"));
	            mDescManager.AddControl(LinkButtonMoveCenter, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.MoveCenter"));

	            mDescManager.AddControl(ImageLinkReset, PowerDesk.UI.StaticManagers.StringManager.GetString("ControlPanel.Description.Reset"));

	            mDescManager.AddControl(ImageLinkOK, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.OK"));
	            mDescManager.AddControl(ImageLinkApply, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.Apply"));
	            mDescManager.AddControl(ImageLinkCancel, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.Cancel"));

	            // The panel, its label and its group box share one help text so hovering anywhere
	            // in the size area shows it.
	            mDescManager.AddControl(PanelSize, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.PanelSize"));
	            mDescManager.AddControl(LabelSize, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.PanelSize"));
	            mDescManager.AddControl(GroupBoxSize, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.PanelSize"));

	            mDescManager.AddControl(PanelPosition, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.PanelPosition"));
	            mDescManager.AddControl(LabelPosition, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.PanelPosition"));
	            mDescManager.AddControl(GroupBoxPosition, PowerDesk.UI.StaticManagers.StringManager.GetString("TVAdjustPanel.Description.PanelPosition"));
			}
		}

		/// <summary>
		/// Closing the whole form while adjusting discards unapplied changes and leaves adjust
		/// mode.
		/// </summary>
		void ParentForm_Closing(object sender, CancelEventArgs e)
		{
			// Acts only while adjust mode is still on; e.Cancel is never set, so the form closes
			// in either case.
			if (mTVAdjuster != null && mTVAdjuster.Adjust)
			{
				mTVAdjuster.ResetChanges();
				mTVAdjuster.Adjust = false;
				(this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
				mTVAdjuster = null;
			}
		}

		private void PanelTVAdjust_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				// Each time the page is shown, adjust mode is restarted and fine tuning is reset
				// to off.
				InitAdjusting();
				UpdateAllControls();
			}
			else
			{
				// Leaving the page ends adjust mode and drops the adjuster; the page does nothing
				// until InitialDevice is set again, as VisibleChanged then finds no adjuster to
				// start.
				if (mTVAdjuster != null)
				{
					mTVAdjuster.Adjust = false;
					(this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
					mTVAdjuster = null;
				}
			}
		}

		/// <summary>
		/// Does nothing without an adjuster, which is the case after the page was hidden and before
		/// InitialDevice is set again.
		/// </summary>
		void InitAdjusting()
		{
			if (mTVAdjuster == null)
			{
				return;
			}

			mTVAdjuster.Adjust = true;
			// mInternalUpdate stops CheckBoxFineTuning_CheckedChanged from writing the reset value
			// back to the adjuster as if the user had clicked it.
			mInternalUpdate = true;
			CheckBoxFineTuning.Checked = false;
			mInternalUpdate = false;
		}

		/// <summary>
		/// Pulls the adjuster's state into every control: the checkbox and label enabled states,
		/// the overscan check, one query per direction button, and the Dirty flag for Reset and
		/// Apply. It is called after each user action and after each outside change that does not
		/// close the page.
		/// </summary>
		void UpdateAllControls()
		{
			if (mTVAdjuster == null)
			{
				return;
			}

			// While set, the Checked assignments below do not loop back through the CheckedChanged
			// handlers into the adjuster.
			mInternalUpdate = true;

			// Both checkboxes follow TVAdjustable alone; they are not affected by the overscan
			// state.
			CheckBoxOverscan.Enabled = mTVAdjuster.TVAdjustable;
			CheckBoxFineTuning.Enabled = mTVAdjuster.TVAdjustable;
			LabelPosition.Enabled = mTVAdjuster.TVAdjustable;
			LabelSize.Enabled = mTVAdjuster.TVAdjustable;

			// The checkbox shows the adjuster's overscan state; with overscan on, every move,
			// expand and shrink button is disabled whatever the adjuster allows.
			bool overScan = CheckBoxOverscan.Checked = mTVAdjuster.OverScan;

			// These overwrite the TVAdjustable values assigned just above, so the labels follow
			// only the overscan state.
			LabelSize.Enabled = !overScan;
			LabelPosition.Enabled = !overScan;

			// A direction button is enabled only when overscan is off and the adjuster allows that
			// command for its group; for example, with overscan off and CanMove(Up) false, MoveUp
			// is disabled.
			LinkButtonMoveUpLeft.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.UpLeft);
			LinkButtonMoveUp.Enabled= !overScan && mTVAdjuster.CanMove(TVAdjustCommand.Up);
			LinkButtonMoveUpRight.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.UpRight);

			LinkButtonMoveLeft.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.Left);
			LinkButtonMoveCenter.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.Center);
			LinkButtonMoveRight.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.Right);

			LinkButtonMoveDownLeft.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.DownLeft);
			LinkButtonMoveDown.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.Down);
			LinkButtonMoveDownRight.Enabled = !overScan && mTVAdjuster.CanMove(TVAdjustCommand.DownRight);

			LinkButtonExpandUpLeft.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.UpLeft);
			LinkButtonExpandUp.Enabled= !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.Up);
			LinkButtonExpandUpRight.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.UpRight);

			LinkButtonExpandLeft.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.Left);
			LinkButtonExpandRight.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.Right);

			LinkButtonExpandDownLeft.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.DownLeft);
			LinkButtonExpandDown.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.Down);
			LinkButtonExpandDownRight.Enabled = !overScan && mTVAdjuster.CanExpand(TVAdjustCommand.DownRight);

			LinkButtonShrinkUpLeft.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.UpLeft);
			LinkButtonShrinkUp.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.Up);
			LinkButtonShrinkUpRight.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.UpRight);

			LinkButtonShrinkLeft.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.Left);
			LinkButtonShrinkRight.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.Right);
		
			LinkButtonShrinkDownLeft.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.DownLeft);
			LinkButtonShrinkDown.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.Down);
			LinkButtonShrinkDownRight.Enabled = !overScan && mTVAdjuster.CanShrink(TVAdjustCommand.DownRight);

			// Reset and Apply are only enabled while the adjuster reports pending changes.
			ImageLinkReset.Enabled = mTVAdjuster.Dirty;
            ImageLinkApply.Enabled = mTVAdjuster.Dirty;

			// Clears the guard so that later checkbox clicks from the user reach the adjuster
			// again.
			mInternalUpdate = false;
		}

		/// <summary>
		/// Assumes the top-level control is a FormControlPanel, as the Load handler does, and asks
		/// it to show the previous sub-panel.
		/// </summary>
		void ClosePanel()
		{
			FormControlPanel formPanel = (FormControlPanel) this.TopLevelControl;
			formPanel.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Handles the adjuster's TVAdjustChanged event while the page is registered.
		/// </summary>
		void TVAdjustChanged(object sender, FeatureChanges changes)
		{
			// Changes this page raised itself are skipped; they are already reflected by the
			// UpdateAllControls call after each action.
			if (sender != this)
			{
				// A status or data change from elsewhere closes the page instead of refreshing it,
				// since the adjustment no longer matches the device; other changes just refresh
				// the controls.
				if ((changes & FeatureChanges.State) == FeatureChanges.State || (changes & FeatureChanges.Attributes) == FeatureChanges.Attributes)
				{
					ClosePanel();
				}
				else
				{
					UpdateAllControls();
				}
			}
		}

		/// <summary>
		/// Fires both for user clicks and for code that sets Checked; the mInternalUpdate guard
		/// lets only user clicks reach the adjuster.
		/// </summary>
		private void CheckBoxFineTuning_CheckedChanged(object sender, EventArgs e)
		{
			if (mTVAdjuster != null && !mInternalUpdate)
			{
				// The adjuster property name FineTunning is used as declared.
				mTVAdjuster.FineTunning = CheckBoxFineTuning.Checked;
				// The refresh queries CanMove, CanExpand and CanShrink again after the mode
				// change.
				UpdateAllControls();
			}
		}

		private void CheckBoxOverscan_CheckedChanged(object sender, EventArgs e)
		{
			if (mTVAdjuster != null && !mInternalUpdate)
			{
				// With overscan now on, the refresh that follows disables every move, expand and
				// shrink button.
				mTVAdjuster.OverScan = CheckBoxOverscan.Checked;
				UpdateAllControls();
			}
		}

		private void LinkButtonMove_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster == null)
			{
				return;
			}

			// The Tag holds a TVAdjustCommand set in the constructor; a button wired here without
			// a Tag throws on this cast.
			TVAdjustCommand cmd = (TVAdjustCommand) ((Control)sender).Tag;
			// The command applies the move to the adjuster; the refresh then updates the button
			// states and turns on Reset and Apply if Dirty is set.
			mTVAdjuster.Move(cmd);
			UpdateAllControls();
		}

		/// <summary>
		/// Same pattern as the move handler, with the Tag direction passed to Shrink; only the
		/// shrink buttons are wired here.
		/// </summary>
		private void LinkButtonShrink_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster == null)
			{
				return;
			}

			TVAdjustCommand cmd = (TVAdjustCommand) ((Control)sender).Tag;
			mTVAdjuster.Shrink(cmd);
			UpdateAllControls();
		}

		/// <summary>
		/// Wired to every LinkButtonExpand button; the Tag direction is passed to the adjuster's
		/// Expand.
		/// </summary>
		private void LinkButtonEnlarge_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster == null)
			{
				return;
			}

			TVAdjustCommand cmd = (TVAdjustCommand) ((Control)sender).Tag;
			mTVAdjuster.Expand(cmd);
			UpdateAllControls();
		}

		private void ImageLinkReset_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster == null)
			{
				return;
			}
			
			// Discards changes that have not been applied; the refresh then re-reads Dirty to set
			// Reset and Apply.
			mTVAdjuster.ResetChanges();

			UpdateAllControls();
		}

		private void ImageLinkApply_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster == null)
			{
				return;
			}
	
			// Applies with true and keeps the page open; OK below calls ApplyChanges with no
			// argument and then closes.
			mTVAdjuster.ApplyChanges(true);

			UpdateAllControls();
		}

		private void ImageLinkOK_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster != null)
			{
				// OK closes the page even when no adjuster exists, so nothing is applied in that
				// case.
				mTVAdjuster.ApplyChanges();
			}

			ClosePanel();
		}

		private void ImageLinkCancel_Click(object sender, EventArgs e)
		{
			if (mTVAdjuster != null)
			{
				// Cancel discards unapplied changes before returning to the previous panel.
				mTVAdjuster.ResetChanges();
			}

			ClosePanel();
		}

		#endregion Event handlers

		#region Private data
		/// <summary>
		/// Set by the InitialDevice setter; it is null if the device given was not an IOutput.
		/// </summary>
		private IOutput							mSourceOutput;
		/// <summary>
		/// Present only between InitialDevice being set and the page being hidden or its form
		/// closing; every handler checks it for null.
		/// </summary>
		private TVAdjuster						mTVAdjuster;
		/// <summary>
		/// True while this page's handlers are attached to the form and the adjuster.
		/// </summary>
		private bool							mEventsRegistred;
		/// <summary>
		/// Taken from the hosting FormControlPanel in Load; it may be null.
		/// </summary>
		private ControlDescriptionManager		mDescManager;
		/// <summary>
		/// Lazy cache behind IPowerDeskPage.DefaultImage.
		/// </summary>
		private Image							mDefaultImage;
		/// <summary>
		/// Re-entrancy guard that is true while code, not the user, sets checkbox states.
		/// </summary>
		private bool							mInternalUpdate;
		/// <summary>
		/// The form found at Load whose Closing event is hooked during registration.
		/// </summary>
		private Form							mParentForm;
		#endregion
	}
}
