/*
 * A small always-on-top tool window tied to one Matrox adapter, showing a single image link.
 * Clicking the link sets OnTop on the desktop of every attached output of the adapter's
 * PowerDesk-compatible displays. When the window becomes visible, or the user finishes moving or
 * sizing it, UpdatePosition chooses, among outputs whose desktop is on top, the one whose work
 * area is closest to the window. It then snaps the window into the nearest corner of that work
 * area. Equality and hash code come from the adapter, so two bars for the same adapter compare
 * equal.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Matrox;
using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.UI
{
	public class FormQuickBar : Form
	{
        /// <summary>
        /// Sent once when a drag or resize ends, so snapping happens after the move rather than on
        /// every intermediate step.
        /// </summary>
        private const int WM_EXITSIZEMOVE = 0x0232;

        private IMatroxAdapter mMatroxAdapter;
        private ImageLink ImageLinkShowDesktop;
        private ToolTip ToolTipShowDesktop;
		private IContainer components;

		/// <summary>
		/// A null adapter is rejected here, which lets Equals, GetHashCode and the handlers
		/// dereference mMatroxAdapter without checks.
		/// </summary>
		public FormQuickBar(IMatroxAdapter matroxAdapter)
		{
            if (matroxAdapter == null)
            {
                throw new ArgumentNullException("matroxAdapter");
            }

            mMatroxAdapter = matroxAdapter;

			InitializeComponent();

            // The form paints itself with double buffering, which reduces flicker when it is
            // redrawn.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint 
                | ControlStyles.DoubleBuffer, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        public IMatroxAdapter MatroxAdapter
        {
            get
            {
                return mMatroxAdapter;
            }
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQuickBar));
            this.ImageLinkShowDesktop = new SolleNix.ImageLink();
            this.ToolTipShowDesktop = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();

            // ImageLinkShowDesktop
            this.ImageLinkShowDesktop.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkShowDesktop, "ImageLinkShowDesktop");
            this.ImageLinkShowDesktop.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkShowDesktop.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowDesktop.Image")));
            this.ImageLinkShowDesktop.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkShowDesktop.Margin = 8;
            this.ImageLinkShowDesktop.Name = "ImageLinkShowDesktop";
            this.ImageLinkShowDesktop.ShowHoveredLinkAsUnderlined = false;
            this.ToolTipShowDesktop.SetToolTip(this.ImageLinkShowDesktop, resources.GetString("ImageLinkShowDesktop.ToolTip"));
            this.ImageLinkShowDesktop.Click += new System.EventHandler(this.ImageLinkShowDesktop_Click);

            // FormQuickBar
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.ControlBox = false;
            this.Controls.Add(this.ImageLinkShowDesktop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormQuickBar";
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.FormQuickBar_VisibleChanged);
			this.ResumeLayout(false);
		}

        protected override void WndProc(ref Message m)
        {
            // The snap runs before base handling, and the message is still passed on either way.
            if (m.Msg == WM_EXITSIZEMOVE)
            {
                UpdatePosition();
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Two bars are equal exactly when their adapters are equal, which matches GetHashCode.
        /// </summary>
        public override bool Equals(object src)
        {
            if (src == null || !(src is FormQuickBar))
            {
                return false;
            }

            FormQuickBar that = (FormQuickBar)src;
            return mMatroxAdapter.Equals(that.MatroxAdapter);
        }

        public override int GetHashCode()
        {
            return mMatroxAdapter.GetHashCode();
        }

        /// <summary>
        /// Any exception is logged and swallowed, so a failure on one output skips the remaining
        /// outputs but does not escape the click event.
        /// </summary>
        private void ImageLinkShowDesktop_Click(object sender, System.EventArgs e)
        {
            try
            {
                IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(mMatroxAdapter);

                IDesktop desktop;
                foreach (IPowerDeskCompatibleDisplay pdDisp in pdAdapter.PowerDeskCompatibleDisplays)
                {
                    foreach (IAttachedOutput attachedOutput in pdDisp.AttachedOutputs)
                    {
                        desktop = DesktopSingleton.GetInstance(pdAdapter, attachedOutput);
                        // OnTop is only assigned when it is false, so desktops already on top are
                        // left untouched.
                        if (!desktop.OnTop)
                        {
                            desktop.OnTop = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
            }
        }

        /// <summary>
        /// Does nothing if no on-top desktop exists, because closestOwnerOutput then stays null.
        /// </summary>
        private void UpdatePosition()
        {
            int minDistance = Int32.MaxValue;
            IAttachedOutput closestOwnerOutput = null;

            IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(mMatroxAdapter);

            int distance;
            IDesktop desktop;
            foreach (IPowerDeskCompatibleDisplay pdDisp in pdAdapter.PowerDeskCompatibleDisplays)
            {
                foreach (IAttachedOutput attachedOutput in pdDisp.AttachedOutputs)
                {
                    // Only desktops already on top can own the bar, so the Show Desktop click
                    // decides where the bar may snap.
                    desktop = DesktopSingleton.GetInstance(attachedOutput.PowerDeskCompatibleAdapter, attachedOutput);
                    if (desktop.OnTop)
                    {
                        distance = DistanceAlgos.RectToRectDistance(attachedOutput.WorkArea, Bounds);
                        // The strict comparison means the first output in enumeration order wins
                        // when two are equally close.
                        if (distance < minDistance)
                        {
                            minDistance = distance;
                            closestOwnerOutput = attachedOutput;
                        }
                    }
                }
            }

            if (closestOwnerOutput != null)
            {
                minDistance = Int32.MaxValue;
                Point point = Point.Empty;

                // Calculate position using nearest corner
                int topLeftDistance;
                int topRightDistance;
                int bottomLeftDistance;
                int bottomRightDistance;

                // The four corners are the work area's Location offset by its Width and/or Height,
                // and each is measured against the form's current Bounds.
                Point topLeft = closestOwnerOutput.WorkArea.Location;
                topLeftDistance = DistanceAlgos.RectToPointDistance(Bounds, topLeft);

                Point topRight = closestOwnerOutput.WorkArea.Location;
                topRight.Offset(closestOwnerOutput.WorkArea.Width, 0);
                topRightDistance = DistanceAlgos.RectToPointDistance(Bounds, topRight);

                Point bottomLeft = closestOwnerOutput.WorkArea.Location;
                bottomLeft.Offset(0, closestOwnerOutput.WorkArea.Height);
                bottomLeftDistance = DistanceAlgos.RectToPointDistance(Bounds, bottomLeft);

                Point bottomRight = closestOwnerOutput.WorkArea.Location;
                bottomRight.Offset(closestOwnerOutput.WorkArea.Width, 
                    closestOwnerOutput.WorkArea.Height);
                bottomRightDistance = DistanceAlgos.RectToPointDistance(Bounds, bottomRight);

                // Corners are tested in the order top-left, top-right, bottom-left, bottom-right
                // with strict comparisons, so on a tie the earlier corner wins.
                if (topLeftDistance < minDistance)
                {
                    minDistance = topLeftDistance;
                    point = closestOwnerOutput.WorkArea.Location;
                }

                if (topRightDistance < minDistance)
                {
                    minDistance = topRightDistance;
                    point = closestOwnerOutput.WorkArea.Location;
                    point.Offset(closestOwnerOutput.WorkArea.Width, 0);
                }

                if (bottomLeftDistance < minDistance)
                {
                    minDistance = bottomLeftDistance;
                    point = closestOwnerOutput.WorkArea.Location;
                    point.Offset(0, closestOwnerOutput.WorkArea.Height);
                }

                if (bottomRightDistance < minDistance)
                {
                    minDistance = bottomRightDistance;
                    point = closestOwnerOutput.WorkArea.Location;
                    point.Offset(closestOwnerOutput.WorkArea.Width, 
                        closestOwnerOutput.WorkArea.Height);
                }

                // The chosen corner is a work-area corner, so the form is shifted inward by its
                // own size. For example, with a 1920x1080 work area at (0,0) and a 200x60 form
                // nearest bottom-right, the point (1920,1080) becomes (1720,1020). A top-left pick
                // needs no shift.
                if (minDistance != topLeftDistance)
                {
                    if (minDistance == topRightDistance)
                    {
                        point.Offset(-Width, 0);
                    }
                    else if (minDistance == bottomLeftDistance)
                    {
                        point.Offset(0, -Height);
                    }
                    else
                    {
                        point.Offset(-Width, -Height);
                    }
                }

                // Location is assigned only when it differs, which avoids a redundant move.
                if (!Location.Equals(point))
                {
                    Location = point;
                }
            }
        }

        /// <summary>
        /// Only becoming visible is handled; hiding does nothing. An incompatible adapter throws
        /// before any positioning happens.
        /// </summary>
        private void FormQuickBar_VisibleChanged(object sender, System.EventArgs e)
        {
            if (Visible)
            {
                if (!PowerDeskCompatibleAdapter.IsCompatible(mMatroxAdapter))
                {
                    throw new ApplicationException("The adapter is not compatible");
                }

                UpdatePosition();
            }
        }
	}
}
