/*
 * Dialog that adjusts one adapter's text anti-aliasing gamma with a live preview. The constructor
 * turns text anti-aliasing on if it is off, records the current gamma as the value to restore, and
 * subscribes to display and color-depth changes. Each trackbar scroll applies the new gamma at
 * once and repaints a GDI-drawn sample. OK keeps the applied value. Cancel, or any other close,
 * leads Closed to re-apply mOrgGamma. Closed then restores the original anti-aliasing state and
 * forces a desktop redraw when needed. Gamma is kept in tenths: trackbar values 10 to 30 are shown
 * as 1.0 to 3.0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SolleNix;
using Microsoft.Win32;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.UI 
{
    public class FormTextAAGamma : Form 
    {
        private IPowerDeskCompatibleAdapter mAdapter = null;
        /// <summary>
        /// Anti-aliasing state before the form opened; Closed writes it back.
        /// </summary>
        private bool mOrgTextAASetting = false;
        /// <summary>
        /// Gamma in tenths that Closed restores when the value was not kept through OK.
        /// DisplayChanged and OK both overwrite it.
        /// </summary>
        private int mOrgGamma;
        /// <summary>
        /// Set only in ImageLinkOK_Click: true when the value kept by OK differs from mOrgGamma.
        /// </summary>
        private bool mGammaChanged = false;
        /// <summary>
        /// Recolors the form's controls according to whether the display runs at 8 bits per pixel.
        /// </summary>
        private FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();
        private Size mOrgAutoScaleBaseSize;


        // Designer variables.
        private System.Windows.Forms.Label LabelDescription;
        private ImageLink ImageLinkOK;
        private ImageLink ImageLinkCancel;
        private TrackBar TrackBarGamma;
        private System.Windows.Forms.Label LabelGamma;
        private System.Windows.Forms.Panel PanelSample;
        private System.Windows.Forms.Label LabelPreview;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Throws ArgumentNullException for a null adapter, before any global state is changed.
        /// </summary>
        public FormTextAAGamma(IPowerDeskCompatibleAdapter adapter) 
        {
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            mAdapter = adapter;

            // Make sure the Text Anti-Aliasing is enabled while the form is open.
            mOrgTextAASetting = TextAntiAliasing.Enabled;

            // Turns anti-aliasing on only when it was off, so the preview shows anti-aliased text.
            if (mOrgTextAASetting == false)
            {
                TextAntiAliasing.Enabled = true;
            }

            // Now setup the current property page values.
            IPowerDeskCompatibleAdapterSettings PDAdapterSettings = 
                PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

            // Read before InitializeComponent; Load copies it into the trackbar.
            mOrgGamma = PDAdapterSettings.DesktopTextAntiAliasingGamma;

            // Required for Windows Form Designer support
            InitializeComponent();

            // Needed for the user paint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            mOrgAutoScaleBaseSize = this.AutoScaleBaseSize;

            // Listen to the display changes.
            CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
            // Here we have to use the SystemEvents class because this event is fired by
            // the Operting System
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(this.UserPreferenceChangedHandler);

            mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
        }

        /// <summary>
        /// While the adapter is still valid, the gamma is read again and becomes the new baseline,
        /// so a later Cancel restores this value rather than the one read at construction. If the
        /// adapter is no longer valid, the form closes. DriverStateInvalidException is logged.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs args)
        {
            try
            {
                if (this.mAdapter.Valid == true)
                {
                    // Now setup the current property page values.
                    IPowerDeskCompatibleAdapterSettings PDAdapterSettings = 
                        PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

                    mOrgGamma = PDAdapterSettings.DesktopTextAntiAliasingGamma;

                    this.mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
                    this.Invalidate();
                }
                else
                {
                    this.Close();
                }
            }
            catch (DriverStateInvalidException e)
            {
                Log.WriteException(e);
            }
        }

        /// <summary>
        /// Gain (or lose) Palettized mode access privilege on 8BPP &lt;-&gt; &gt;8BPP transition.
        /// </summary>
        private void UserPreferenceChangedHandler(object sender, UserPreferenceChangedEventArgs args)
        {
            // Acts only on Color category changes while the display runs at 8 bits per pixel.
            if (args.Category == Microsoft.Win32.UserPreferenceCategory.Color && 
                FormPalettizedWorkAround.RunningIn8Bpp == true)
            {
                this.mPaletteFix.UpdateControlColor(this, true, true);
 
                this.Invalidate();
            }
        }

        #region SystemWidgets

        private void FormTextAAGamma_Load(object sender, System.EventArgs e)
        {
            // TrackBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum (10..30).
            // Example: a stored 15 sets the thumb to 15 and the label to "1.5".
            this.TrackBarGamma.Value = this.mOrgGamma;
            this.LabelGamma.Text = (this.mOrgGamma / 10.0 ).ToString("F1");
        }

        /// <summary>
        /// We reapply the true antialiasing setting.
        /// </summary>
        private void FormTextAAGamma_Closed(object sender, System.EventArgs e)
        {
            // We didn't applied the new value for the Gamma, so we
            // revert back to the original one.
            if (mGammaChanged == false)
            {
                // Runs after Cancel, after OK with an unchanged value, or after any other close.
                // In each case mOrgGamma is applied again through PromptAndApply.
                IPowerDeskCompatibleAdapterSettings PDAdapterSettings = 
                    PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

                PDAdapterSettings.DesktopTextAntiAliasingGamma = this.mOrgGamma;

                Applier.PromptAndApply(this, PDAdapterSettings);
            }

            TextAntiAliasing.Enabled = mOrgTextAASetting;

            // Disabling Text antialising requires a redraw
            if ((mOrgTextAASetting == true && mGammaChanged == true) ||
                (mOrgTextAASetting == false))
            {
                // A redraw is forced when anti-aliasing was originally off, since it is being
                // turned back off. It is also forced when it was on and OK kept a different gamma.
                // Example: anti-aliasing on, gamma 18 moved to 22 and OK pressed, so a redraw
                // happens.
                Win32Windows.ForceDesktopRedraw();
            }
        }

        #endregion
        #region FormSpecificStuff

        /// <summary>
        /// Draws the sample string with GDI DrawText on the panel's device context, centered on a
        /// single line inside the panel's client rectangle.
        /// </summary>
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            Win32.RECT rect;

            rect.left = this.PanelSample.ClientRectangle.Left;
            rect.top = this.PanelSample.ClientRectangle.Top;
            rect.right = this.PanelSample.ClientRectangle.Right;
            rect.bottom = this.PanelSample.ClientRectangle.Bottom;

            Graphics  g = e.Graphics;
            IntPtr    hdcGraphics = g.GetHdc();
            IntPtr    myHFont;

            myHFont = PanelSample.Font.ToHfont();

            // SaveDC/RestoreDC puts the previous font back into the DC. The HFONT from ToHfont is
            // selected here and deleted once it is out of the DC.
            Win32Gdi.SaveDC(hdcGraphics);
            Win32Gdi.SelectObject(hdcGraphics, myHFont);

            // A count of -1 tells DrawText to measure the string itself.
            Win32Gdi.DrawText(hdcGraphics, "PowerDesk-HF", -1, ref rect, Win32Gdi.DT_FLAGS.SINGLELINE | Win32Gdi.DT_FLAGS.VCENTER | Win32Gdi.DT_FLAGS.CENTER);

            Win32Gdi.RestoreDC(hdcGraphics, -1);
            Win32Gdi.DeleteObject(myHFont);
            
            // The Graphics object must not be used between GetHdc and ReleaseHdc.
            g.ReleaseHdc(hdcGraphics);
        }

        /// <summary>
        /// Each scroll step reads fresh settings, writes the trackbar value and applies it at once.
        /// </summary>
        private void TrackBarGamma_Scroll(object sender, System.EventArgs e)
        {
            IPowerDeskCompatibleAdapterSettings PDAdapterSettings = 
                PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

            PDAdapterSettings.DesktopTextAntiAliasingGamma = this.TrackBarGamma.Value;

            Applier.PromptAndApply(this, PDAdapterSettings);

            // The label shows the value read back from the settings, formatted in tenths. Example:
            // 22 is shown as "2.2".
            this.LabelGamma.Text = (PDAdapterSettings.DesktopTextAntiAliasingGamma / 10.0).ToString("F1");

            // Refresh repaints the sample right away, so it uses the gamma just applied.
            this.PanelSample.Refresh();
        }

        private void ImageLinkOK_Click(object sender, System.EventArgs e)
        {
            IPowerDeskCompatibleAdapterSettings PDAdapterSettings = 
                PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

            // The currently applied gamma is compared with the baseline. Example: opened at 18 and
            // scrolled to 22, so mGammaChanged is true and Closed skips the revert.
            this.mGammaChanged = this.mOrgGamma != PDAdapterSettings.DesktopTextAntiAliasingGamma;

            // We just commited the value, so we refresh the original value.
            this.mOrgGamma = PDAdapterSettings.DesktopTextAntiAliasingGamma; 

            this.Close();
        }

        /// <summary>
        /// Closed re-applies mOrgGamma, which undoes any gamma set by scrolling.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region dotnet framework stuff
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                // Both events are static, so these handlers stay referenced until they are removed
                // here.
                CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
                // Here we have to use the SystemEvents class because this event is fired by
                // the Operting System
                Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(this.UserPreferenceChangedHandler);
            }

            base.Dispose( disposing );
        }

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTextAAGamma));
			this.LabelDescription = new System.Windows.Forms.Label();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.TrackBarGamma = new System.Windows.Forms.TrackBar();
			this.LabelGamma = new System.Windows.Forms.Label();
			this.PanelSample = new System.Windows.Forms.Panel();
			this.LabelPreview = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarGamma)).BeginInit();
			this.SuspendLayout();
			// 
			// LabelDescription
			// 
			resources.ApplyResources(this.LabelDescription, "LabelDescription");
			this.LabelDescription.Name = "LabelDescription";
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.ActiveLinkColor = SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.HoverLinkColor = SystemColors.HotTrack;
			this.ImageLinkOK.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOK.LinkColor = SystemColors.ControlText;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.ActiveLinkColor = SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
			this.ImageLinkCancel.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
			this.ImageLinkCancel.HoverLinkColor = SystemColors.HotTrack;
			this.ImageLinkCancel.Image = Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
			this.ImageLinkCancel.LinkColor = SystemColors.ControlText;
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// TrackBarGamma
			// 
			resources.ApplyResources(this.TrackBarGamma, "TrackBarGamma");
			this.TrackBarGamma.Maximum = 30;
			this.TrackBarGamma.Minimum = 10;
			this.TrackBarGamma.Name = "TrackBarGamma";
			this.TrackBarGamma.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarGamma.Value = 10;
			this.TrackBarGamma.Scroll += new System.EventHandler(this.TrackBarGamma_Scroll);
			// 
			// LabelGamma
			// 
			resources.ApplyResources(this.LabelGamma, "LabelGamma");
			this.LabelGamma.Name = "LabelGamma";
			// 
			// PanelSample
			// 
			this.PanelSample.BackColor = Color.White;
			resources.ApplyResources(this.PanelSample, "PanelSample");
			this.PanelSample.Name = "PanelSample";
			this.PanelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelSample_Paint);
			// 
			// LabelPreview
			// 
			resources.ApplyResources(this.LabelPreview, "LabelPreview");
			this.LabelPreview.Name = "LabelPreview";
			// 
			// FormTextAAGamma
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = Color.FromArgb(160, 184, 248);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.LabelPreview);
			this.Controls.Add(this.PanelSample);
			this.Controls.Add(this.LabelGamma);
			this.Controls.Add(this.TrackBarGamma);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.LabelDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTextAAGamma";
			this.Closed += new System.EventHandler(this.FormTextAAGamma_Closed);
			this.Load += new System.EventHandler(this.FormTextAAGamma_Load);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarGamma)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
