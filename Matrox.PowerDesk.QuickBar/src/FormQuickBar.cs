/*
 * Shows a small top-most tool window tied to one graphics adapter, whose single link raises every
 * desktop on that adapter's outputs. The adapter passed to the constructor is fixed for the form's
 * life and is its identity: Equals and GetHashCode both defer to it, so a hashtable treats two
 * forms for the same adapter as one key. Positioning goes through UpdatePosition, which runs when
 * the form becomes visible and whenever window message 0x232 arrives. It picks the nearest on-top
 * desktop's work area and moves the form flush into that area's nearest corner.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;


namespace Matrox.PowerDesk.QuickBar
{
    /// <summary>
    /// Displays a PowerDesk quickbar.
    /// </summary>
    public class FormQuickBar : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once by the constructor and never null afterwards; every other member reads it to
        /// find this adapter's desktops.
        /// </summary>
        private Matrox.PowerDesk.Devices.IMatroxAdapter mMatroxAdapter;
        private SolleNix.ImageLink ImageLinkShowDesktop;
        private System.Windows.Forms.ToolTip ToolTipShowDesktop;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the FormQuickBar class.
        /// </summary>
        /// <param name="matroxAdapter">The IMatroxAdapter.</param>
        /// <exception cref="System.ArgumentNullException"/>
        public FormQuickBar(IMatroxAdapter matroxAdapter)
        {
            mMatroxAdapter = null;

            // The null check runs before InitializeComponent, so a null adapter throws before any
            // control is created.
            if (matroxAdapter == null)
            {
                throw new System.ArgumentNullException("matroxAdapter");
            }

            mMatroxAdapter= matroxAdapter;

            InitializeComponent();

            // All painting is done in one buffered pass, which avoids flicker when the form is
            // redrawn after it moves.
            this.SetStyle(ControlStyles.DoubleBuffer|ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint, true);
        }


        /// <summary>
        /// Disposes the FormQuickBar.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Only an explicit dispose releases the designer components, including the tooltip
            // that InitializeComponent registered in that container.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Gets the adapter associated to the quickbar.
        /// </summary>
        public IMatroxAdapter MatroxAdapter
        {
            get
            {
                return mMatroxAdapter;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormQuickBar));
            this.ImageLinkShowDesktop = new SolleNix.ImageLink();
            this.ToolTipShowDesktop = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.ImageLinkShowDesktop.AccessibleDescription = ((string)(resources.GetObject("ImageLinkShowDesktop.AccessibleDescription")));
            this.ImageLinkShowDesktop.AccessibleName = ((string)(resources.GetObject("ImageLinkShowDesktop.AccessibleName")));
            this.ImageLinkShowDesktop.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkShowDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkShowDesktop.Anchor")));
            this.ImageLinkShowDesktop.AutoScroll = ((bool)(resources.GetObject("ImageLinkShowDesktop.AutoScroll")));
            this.ImageLinkShowDesktop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowDesktop.AutoScrollMargin")));
            this.ImageLinkShowDesktop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowDesktop.AutoScrollMinSize")));
            this.ImageLinkShowDesktop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowDesktop.BackgroundImage")));
            this.ImageLinkShowDesktop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkShowDesktop.Dock")));
            this.ImageLinkShowDesktop.Enabled = ((bool)(resources.GetObject("ImageLinkShowDesktop.Enabled")));
            this.ImageLinkShowDesktop.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkShowDesktop.Font")));
            this.ImageLinkShowDesktop.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkShowDesktop.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowDesktop.Image")));
            this.ImageLinkShowDesktop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkShowDesktop.ImeMode")));
            this.ImageLinkShowDesktop.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkShowDesktop.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkShowDesktop.Location")));
            this.ImageLinkShowDesktop.Margin = 8;
            this.ImageLinkShowDesktop.Name = "ImageLinkShowDesktop";
            this.ImageLinkShowDesktop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkShowDesktop.RightToLeft")));
            this.ImageLinkShowDesktop.ShowHoveredLinkAsUnderlined = false;
            this.ImageLinkShowDesktop.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowDesktop.Size")));
            this.ImageLinkShowDesktop.TabIndex = ((int)(resources.GetObject("ImageLinkShowDesktop.TabIndex")));
            this.ImageLinkShowDesktop.Text = resources.GetString("ImageLinkShowDesktop.Text");
            this.ToolTipShowDesktop.SetToolTip(this.ImageLinkShowDesktop, resources.GetString("ImageLinkShowDesktop.ToolTip"));
            this.ImageLinkShowDesktop.Visible = ((bool)(resources.GetObject("ImageLinkShowDesktop.Visible")));
            this.ImageLinkShowDesktop.Click += new System.EventHandler(this.ImageLinkShowDesktop_Click);
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.ImageLinkShowDesktop);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FormQuickBar";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ToolTipShowDesktop.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.FormQuickBar_VisibleChanged);
            this.ResumeLayout(false);

        }
        #endregion

        protected override void WndProc(ref Message m)
        {
            // Message 0x232 triggers a re-snap. The base WndProc still runs afterwards for every
            // message, so default handling is unchanged.
            if(m.Msg == 0x232)
            {
                UpdatePosition();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Determines whether another object represents the same form.
        /// </summary>
        /// <param name="src">Second operand of equality test.</param>
        /// <returns>Returns true if the specified Object is equal to the current Object; 
        /// otherwise, false.</returns>
        public override bool Equals(object src)
        {
            // Null and any object that is not a FormQuickBar are unequal. Otherwise equality is
            // adapter equality, so two separate form instances for the same adapter compare equal.
            if(src == null || !(src is FormQuickBar))
            {
                return false;
            }

            FormQuickBar quickBar = (FormQuickBar)src;
            return mMatroxAdapter.Equals(quickBar.MatroxAdapter);
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing
        /// algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>Returns the hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // Hashes only the adapter, which keeps it consistent with Equals.
            return mMatroxAdapter.GetHashCode();
        }

        private void ImageLinkShowDesktop_Click(object sender, EventArgs e)
        {
            try
            {
                // Walks every attached output of every compatible display on this form's adapter
                // and sets OnTop only where it is not already set.
                IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mMatroxAdapter);

                foreach(IPowerDeskCompatibleDisplay pdisplay in adapter.PowerDeskCompatibleDisplays)
                {
                    foreach(IAttachedOutput output in pdisplay.AttachedOutputs)
                    {
                        IDesktop desktop = DesktopSingleton.GetInstance(adapter, output);
                        if(!desktop.OnTop)
                        {
                            desktop.OnTop = true;
                        }
                    }
                }
            }
            catch(System.Exception exception)
            {
                // Any failure is logged and swallowed, so an exception from a click never leaves
                // this handler.
                Log.WriteException(exception);
            }
        }

        private void UpdatePosition()
        {
            // Starts at int.MaxValue so the first on-top desktop always becomes a candidate. The
            // strict < keeps the first one found when two desktops are equally near.
            int distance = int.MaxValue;
            IAttachedOutput desktopOutput = null;

            // search the desktops
            IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mMatroxAdapter);
            foreach(IPowerDeskCompatibleDisplay pdisplay in adapter.PowerDeskCompatibleDisplays)
            {
                foreach(IAttachedOutput output in pdisplay.AttachedOutputs)
                {
                    IDesktop desktop = DesktopSingleton.GetInstance(output.PowerDeskCompatibleAdapter, output);
                    // Only desktops that are currently on top are candidates. If none is,
                    // desktopOutput stays null and the form is left where it is.
                    if(desktop.OnTop)
                    {
                        int outputDistance = DistanceAlgos.RectToRectDistance(output.WorkArea, this.Bounds);
                        if(outputDistance < distance)
                        {
                            distance = outputDistance;
                            desktopOutput = output;
                        }
                    }
                }
            }

            // found a qualified desktop
            if(desktopOutput != null)
            {
                // The distance variable is reused for the corner search, so it is reset here. The
                // right and bottom corners are computed as Location plus Width or Height.
                distance = int.MaxValue;
                Point location = Point.Empty;
                Point topLeft = desktopOutput.WorkArea.Location;
                int distanceTopLeft = DistanceAlgos.RectToPointDistance(this.Bounds, topLeft);
                Point topRight = desktopOutput.WorkArea.Location;
                topRight.Offset(desktopOutput.WorkArea.Width, 0);
                int distanceTopRight = DistanceAlgos.RectToPointDistance(this.Bounds, topRight);
                Point bottomLeft = desktopOutput.WorkArea.Location;
                bottomLeft.Offset(0, desktopOutput.WorkArea.Height);
                int distanceBottomLeft = DistanceAlgos.RectToPointDistance(this.Bounds, bottomLeft);
                Point bottomRight = desktopOutput.WorkArea.Location;
                bottomRight.Offset(desktopOutput.WorkArea.Width, desktopOutput.WorkArea.Height);
                int distanceBottomRight = DistanceAlgos.RectToPointDistance(this.Bounds, bottomRight);


                // determine where to position the menu
                // closest corner
                if(distanceTopLeft < distance)
                {
                    distance = distanceTopLeft;
                    location = topLeft;
                }
                if(distanceTopRight < distance)
                {
                    distance = distanceTopRight;
                    location = topRight;
                }
                if(distanceBottomLeft < distance)
                {
                    distance = distanceBottomLeft;
                    location = bottomLeft;
                }
                if(distanceBottomRight < distance)
                {
                    distance = distanceBottomRight;
                    location = bottomRight;
                }
                // adjust the location in function of the closest corner
                if(distance != distanceTopLeft)
                {
                    if(distance == distanceTopRight)
                    {
                        location.Offset(-this.Width, 0);
                    }
                    else if(distance == distanceBottomLeft)
                    {
                        location.Offset(0, -this.Height); 
                    }
                    else
                    {
                        location.Offset(-this.Width, -this.Height);
                    }
                }

                // Location is assigned only when it differs, so the form is not moved when it
                // already sits in the corner.
                if(!this.Location.Equals(location))
                {
                    this.Location = location;
                }
            }
        }

        private void FormQuickBar_VisibleChanged(object sender, EventArgs e)
        {
            // Acts only when the form turns visible. An incompatible adapter throws here before
            // any positioning is done.
            if(Visible)
            {
                if(!PowerDeskCompatibleAdapter.IsCompatible(mMatroxAdapter))
                {
                    throw new ApplicationException("The adapter is not compatible");
                }

                UpdatePosition();
            }
        }
    }
}
