/*
 * Shows a message dialog whose fields hold the text, caption, button set, icon, options and
 * measured row sizes, with one ImageLink per possible answer. When the form becomes visible it
 * shows only the chosen buttons, the icon or its left margin, and the optional details and "do not
 * ask again" panels, then centers itself on mBounds. Each answer link carries its DialogResultEx
 * in Tag, so SetCorrespondingDialogResultEx must run before any link can be clicked. The details
 * link toggles the details panel and then recomputes sizes through ComputeDialogMetrics and
 * ResizeControlsAndDialog. Closing without a click falls back to OK or Cancel in the Closed
 * handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolleNix
{
    /// <summary>
    /// The <see cref="FormMessageBoxEx"/> dialog box is the also called the
    /// Message Box Extended. it is a dialog box that displays a less obtrusive
    /// message to the user.
    /// </summary>
    internal partial class FormMessageBoxEx : Form
    {
        #region Member variables
        /// <summary>
        /// Static, so every dialog instance shares it; it reads the SolleNix.Strings resources
        /// embedded in the executing assembly.
        /// </summary>
        private static ResourceManager StringManager = new ResourceManager("SolleNix.Strings", Assembly.GetExecutingAssembly());

        private FormPalettizedWorkAround mPaletteFix = null;
        private IWin32Window mOwner;
        private string mText;
        private string mDetails;
        private string mCaption;
        /// <summary>
        /// The rectangle the dialog is centered in when it becomes visible.
        /// </summary>
        private Rectangle mBounds;
        private MessageBoxExButtons mMessageBoxExButtons;
        private MessageBoxIcon mIcon;
        private MessageBoxExDefaultButton mDefaultButton;
        private MessageBoxOptions mOptions;
        /// <summary>
        /// Stays None until an answer link is clicked; the Closed handler replaces a leftover None
        /// with OK or Cancel.
        /// </summary>
        private DialogResultEx mDialogResultEx = DialogResultEx.None;
        private bool mShowDoNotAskAgain;

        /// <summary>
        /// Used as the label's size in ResizeControlsAndDialog.
        /// </summary>
        private Size mMessageSize = new Size();
        /// <summary>
        /// Its height is the minimum height PanelMessage is given, so the icon row is never shorter
        /// than this.
        /// </summary>
        private Size mFirstRowSize = new Size();
        private Size mSecondRowSize = new Size();
        /// <summary>
        /// Applied to the details panel with its margin, and only when details are in use.
        /// </summary>
        private Size mThirdRowSize = new Size();
        /// <summary>
        /// Requested client size; ResizeControlsAndDialog overwrites it with the client size
        /// actually obtained.
        /// </summary>
        private Size mDialogSize = new Size();
        private Size mDetailsMinSize = new Size();

        /// <summary>
        /// Number of leading entries of mVisibleButtonsArray that SetVisibleControls makes visible;
        /// it must not exceed the array length.
        /// </summary>
        private int mNumberOfButtons = 0;
        private bool mUseDetails = false;
        /// <summary>
        /// Flipped by each click on the details link; SetVisibleControls and SetDetailsButtonImages
        /// read it.
        /// </summary>
        private bool mShowDetails = false;

        private ImageLink[] mVisibleButtonsArray;
        
        /// <summary>
        /// These four images are swapped onto ImageLinkDetails by SetDetailsButtonImages, "up"
        /// while details show and "down" while hidden.
        /// </summary>
        private Image mDetailsDownImage;
        private Image mDetailsUpImage;
        private Image mDetailsHoveringDownImage;
        private Image mDetailsHoveringUpImage;

        /// <summary>
        /// Top row of the dialog, holding the message label, the plain left margin and the icon
        /// panel. ResizeControlsAndDialog may raise its height but never lowers it.
        /// </summary>
        private Panel PanelMessage;
        /// <summary>
        /// Shown only when mIcon is not None. Its width and height are the reference that SetIcon
        /// centers the picture against.
        /// </summary>
        private Panel PanelIcon;
        /// <summary>
        /// SetIcon sets its Location after loading the image, so the picture's own size must
        /// already be final by then.
        /// </summary>
        private PictureBox PictureBoxIcon;
        /// <summary>
        /// Holds every answer link, the details toggle and a left margin panel. Which links appear
        /// is decided at run time by SetVisibleControls, not by this container.
        /// </summary>
        private Panel PanelButtons;
        /// <summary>
        /// The details toggle. Unlike the answer links, it is wired to ImageLinkDetails_Click and
        /// never receives a Tag, so it cannot be routed through ImageLink_Click.
        /// </summary>
        private ImageLink ImageLinkDetails;
        /// <summary>
        /// The nine answer links share ImageLink_Click, and each one reports the DialogResultEx
        /// stored in its Tag.
        /// </summary>
        private ImageLink ImageLinkAbort;
        private ImageLink ImageLinkOK;
        private ImageLink ImageLinkRetry;
        private ImageLink ImageLinkYes;
        private ImageLink ImageLinkYesAll;
        private ImageLink ImageLinkNo;
        private ImageLink ImageLinkNoAll;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkIgnore;
        private Panel PanelMessageLeftMargin;
        private Panel PanelButtonsMarginLeft;
        private Panel PanelDetails;
        private Panel PanelDetailsMarginLeft;
        private Panel PanelDetailsMarginRight;
        /// <summary>
        /// InitializeComponent sets UseMnemonic to false, so an ampersand in the message text is
        /// drawn literally instead of underlining the next character.
        /// </summary>
        private Label LabelMessage;
        /// <summary>
        /// Wraps PanelDetails together with its bottom margin. This wrapper is the control whose
        /// visibility and size the details toggle changes, not PanelDetails itself.
        /// </summary>
        private Panel PanelDetailsWithBottomMargin;
        private Panel PanelButtonsWithBottomMargin;
        private Panel PanelButtonsBottomMargin;
        private Panel PanelDetailsBottomMargin;
        /// <summary>
        /// Set to read-only in InitializeComponent, so the user can select and copy the details
        /// text but cannot edit it.
        /// </summary>
        private TextBox TextBoxDetail;
        private Panel PanelDoNotAskAgainWithBottomMargin;
        private Panel PanelDoNotAskAgainBottomMargin;
        private CheckBox CheckBoxDoNotAskAgain;
        private SaveFileDialog SaveFileDialog;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the <see cref="DialogResultEx"/> value for the <see cref="FormMessageBoxEx"/>.
        /// </summary>
        /// <value>The result value produced by the <see cref="FormMessageBoxEx"/> dialog box.</value>
        public DialogResultEx DialogResultEx
        {
            // Only ImageLink_Click and the Closed handler assign the backing field. Read before
            // closing, the property is None unless a link was clicked; after closing it is never
            // None.
            get { return (mDialogResultEx); }
        }

        /// <summary>
        /// Gets or Sets the checked state of the "DoNotAskAgainCheckBox" control.
        /// -or-
        /// <c>true</c> if the "DoNotAskAgainCheckBox" control is checked; otherwise, <c>false</c>.
        /// </summary>
        /// <value><c>true</c> if the "DoNotAskAgainCheckBox" control is checked; otherwise, <c>false</c>.</value>
        public bool DoNotAskAgain
        {
            // Reads and writes the checkbox directly, so the value is the user's last choice once
            // the dialog has closed.
            get { return CheckBoxDoNotAskAgain.Checked; }
            // Setting it before the dialog is shown pre-checks the box. Reading it afterwards
            // returns the user's final choice.
            set { CheckBoxDoNotAskAgain.Checked = value; }
        }
        #endregion

        #region Unmanaged code calls
        /// <summary>
        /// InitializeIcon passes the MessageBoxIcon value straight through as the sound type.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool MessageBeep(int uType);
        #endregion

        #region Protected functions
        /// <summary>
        /// Only forwards to the base Form. Child controls added through Controls.AddRange are
        /// disposed by the base implementation as part of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Component designer generated code
        /// <summary>
        /// Required method for Designer support-- do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(FormMessageBoxEx));
            this.SaveFileDialog = new SaveFileDialog();
            this.PanelMessage = new Panel();
            this.LabelMessage = new Label();
            this.PanelMessageLeftMargin = new Panel();
            this.PanelIcon = new Panel();
            this.PictureBoxIcon = new PictureBox();
            this.PanelButtons = new Panel();
            this.ImageLinkDetails = new ImageLink();
            this.ImageLinkAbort = new ImageLink();
            this.ImageLinkOK = new ImageLink();
            this.ImageLinkRetry = new ImageLink();
            this.ImageLinkYes = new ImageLink();
            this.ImageLinkYesAll = new ImageLink();
            this.ImageLinkNo = new ImageLink();
            this.ImageLinkNoAll = new ImageLink();
            this.ImageLinkCancel = new ImageLink();
            this.ImageLinkIgnore = new ImageLink();
            this.PanelButtonsMarginLeft = new Panel();
            this.PanelDetails = new Panel();
            this.TextBoxDetail = new TextBox();
            this.PanelDetailsMarginRight = new Panel();
            this.PanelDetailsMarginLeft = new Panel();
            this.PanelDetailsWithBottomMargin = new Panel();
            this.PanelDetailsBottomMargin = new Panel();
            this.PanelButtonsWithBottomMargin = new Panel();
            this.PanelButtonsBottomMargin = new Panel();
            this.PanelDoNotAskAgainWithBottomMargin = new Panel();
            this.CheckBoxDoNotAskAgain = new CheckBox();
            this.PanelDoNotAskAgainBottomMargin = new Panel();
            this.PanelMessage.SuspendLayout();
            this.PanelIcon.SuspendLayout();
            this.PanelButtons.SuspendLayout();
            this.PanelDetails.SuspendLayout();
            this.PanelDetailsWithBottomMargin.SuspendLayout();
            this.PanelButtonsWithBottomMargin.SuspendLayout();
            this.PanelDoNotAskAgainWithBottomMargin.SuspendLayout();
            this.SuspendLayout();
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.FileName = "doc1";
            this.SaveFileDialog.Filter = resources.GetString("SaveFileDialog.Filter");
            this.SaveFileDialog.Title = resources.GetString("SaveFileDialog.Title");
            // 
            // PanelMessage
            // 
            this.PanelMessage.AccessibleDescription = (string)resources.GetObject("PanelMessage.AccessibleDescription");
            this.PanelMessage.AccessibleName = (string)resources.GetObject("PanelMessage.AccessibleName");
            this.PanelMessage.Anchor = (AnchorStyles)resources.GetObject("PanelMessage.Anchor");
            this.PanelMessage.AutoScroll = (bool)resources.GetObject("PanelMessage.AutoScroll");
            this.PanelMessage.AutoScrollMargin = (Size)resources.GetObject("PanelMessage.AutoScrollMargin");
            this.PanelMessage.AutoScrollMinSize = (Size)resources.GetObject("PanelMessage.AutoScrollMinSize");
            this.PanelMessage.BackgroundImage = (Image)resources.GetObject("PanelMessage.BackgroundImage");
            this.PanelMessage.Controls.AddRange(new Control[] { this.LabelMessage, this.PanelMessageLeftMargin, this.PanelIcon });
            this.PanelMessage.Dock = (DockStyle)resources.GetObject("PanelMessage.Dock");
            this.PanelMessage.Enabled = (bool)resources.GetObject("PanelMessage.Enabled");
            this.PanelMessage.Font = (Font)resources.GetObject("PanelMessage.Font");
            this.PanelMessage.ImeMode = (ImeMode)resources.GetObject("PanelMessage.ImeMode");
            this.PanelMessage.Location = (Point)resources.GetObject("PanelMessage.Location");
            this.PanelMessage.Name = "PanelMessage";
            this.PanelMessage.RightToLeft = (RightToLeft)resources.GetObject("PanelMessage.RightToLeft");
            this.PanelMessage.Size = (Size)resources.GetObject("PanelMessage.Size");
            this.PanelMessage.TabIndex = (int)resources.GetObject("PanelMessage.TabIndex");
            this.PanelMessage.Text = resources.GetString("PanelMessage.Text");
            this.PanelMessage.Visible = (bool)resources.GetObject("PanelMessage.Visible");
            // 
            // LabelMessage
            // 
            this.LabelMessage.AccessibleDescription = (string)resources.GetObject("LabelMessage.AccessibleDescription");
            this.LabelMessage.AccessibleName = (string)resources.GetObject("LabelMessage.AccessibleName");
            this.LabelMessage.Anchor = (AnchorStyles)resources.GetObject("LabelMessage.Anchor");
            this.LabelMessage.AutoSize = (bool)resources.GetObject("LabelMessage.AutoSize");
            this.LabelMessage.Dock = (DockStyle)resources.GetObject("LabelMessage.Dock");
            this.LabelMessage.Enabled = (bool)resources.GetObject("LabelMessage.Enabled");
            this.LabelMessage.Font = (Font)resources.GetObject("LabelMessage.Font");
            this.LabelMessage.Image = (Image)resources.GetObject("LabelMessage.Image");
            this.LabelMessage.ImageAlign = (ContentAlignment)resources.GetObject("LabelMessage.ImageAlign");
            this.LabelMessage.ImageIndex = (int)resources.GetObject("LabelMessage.ImageIndex");
            this.LabelMessage.ImeMode = (ImeMode)resources.GetObject("LabelMessage.ImeMode");
            this.LabelMessage.Location = (Point)resources.GetObject("LabelMessage.Location");
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.RightToLeft = (RightToLeft)resources.GetObject("LabelMessage.RightToLeft");
            this.LabelMessage.Size = (Size)resources.GetObject("LabelMessage.Size");
            this.LabelMessage.TabIndex = (int)resources.GetObject("LabelMessage.TabIndex");
            this.LabelMessage.Text = resources.GetString("LabelMessage.Text");
            this.LabelMessage.TextAlign = (ContentAlignment)resources.GetObject("LabelMessage.TextAlign");
            this.LabelMessage.UseMnemonic = false;
            this.LabelMessage.Visible = (bool)resources.GetObject("LabelMessage.Visible");
            // 
            // PanelMessageLeftMargin
            // 
            this.PanelMessageLeftMargin.AccessibleDescription = (string)resources.GetObject("PanelMessageLeftMargin.AccessibleDescription");
            this.PanelMessageLeftMargin.AccessibleName = (string)resources.GetObject("PanelMessageLeftMargin.AccessibleName");
            this.PanelMessageLeftMargin.Anchor = (AnchorStyles)resources.GetObject("PanelMessageLeftMargin.Anchor");
            this.PanelMessageLeftMargin.AutoScroll = (bool)resources.GetObject("PanelMessageLeftMargin.AutoScroll");
            this.PanelMessageLeftMargin.AutoScrollMargin = (Size)resources.GetObject("PanelMessageLeftMargin.AutoScrollMargin");
            this.PanelMessageLeftMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelMessageLeftMargin.AutoScrollMinSize");
            this.PanelMessageLeftMargin.BackgroundImage = (Image)resources.GetObject("PanelMessageLeftMargin.BackgroundImage");
            this.PanelMessageLeftMargin.Dock = (DockStyle)resources.GetObject("PanelMessageLeftMargin.Dock");
            this.PanelMessageLeftMargin.Enabled = (bool)resources.GetObject("PanelMessageLeftMargin.Enabled");
            this.PanelMessageLeftMargin.Font = (Font)resources.GetObject("PanelMessageLeftMargin.Font");
            this.PanelMessageLeftMargin.ImeMode = (ImeMode)resources.GetObject("PanelMessageLeftMargin.ImeMode");
            this.PanelMessageLeftMargin.Location = (Point)resources.GetObject("PanelMessageLeftMargin.Location");
            this.PanelMessageLeftMargin.Name = "PanelMessageLeftMargin";
            this.PanelMessageLeftMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelMessageLeftMargin.RightToLeft");
            this.PanelMessageLeftMargin.Size = (Size)resources.GetObject("PanelMessageLeftMargin.Size");
            this.PanelMessageLeftMargin.TabIndex = (int)resources.GetObject("PanelMessageLeftMargin.TabIndex");
            this.PanelMessageLeftMargin.Text = resources.GetString("PanelMessageLeftMargin.Text");
            this.PanelMessageLeftMargin.Visible = (bool)resources.GetObject("PanelMessageLeftMargin.Visible");
            // 
            // PanelIcon
            // 
            this.PanelIcon.AccessibleDescription = (string)resources.GetObject("PanelIcon.AccessibleDescription");
            this.PanelIcon.AccessibleName = (string)resources.GetObject("PanelIcon.AccessibleName");
            this.PanelIcon.Anchor = (AnchorStyles)resources.GetObject("PanelIcon.Anchor");
            this.PanelIcon.AutoScroll = (bool)resources.GetObject("PanelIcon.AutoScroll");
            this.PanelIcon.AutoScrollMargin = (Size)resources.GetObject("PanelIcon.AutoScrollMargin");
            this.PanelIcon.AutoScrollMinSize = (Size)resources.GetObject("PanelIcon.AutoScrollMinSize");
            this.PanelIcon.BackgroundImage = (Image)resources.GetObject("PanelIcon.BackgroundImage");
            this.PanelIcon.Controls.AddRange(new Control[] { this.PictureBoxIcon });
            this.PanelIcon.Dock = (DockStyle)resources.GetObject("PanelIcon.Dock");
            this.PanelIcon.Enabled = (bool)resources.GetObject("PanelIcon.Enabled");
            this.PanelIcon.Font = (Font)resources.GetObject("PanelIcon.Font");
            this.PanelIcon.ImeMode = (ImeMode)resources.GetObject("PanelIcon.ImeMode");
            this.PanelIcon.Location = (Point)resources.GetObject("PanelIcon.Location");
            this.PanelIcon.Name = "PanelIcon";
            this.PanelIcon.RightToLeft = (RightToLeft)resources.GetObject("PanelIcon.RightToLeft");
            this.PanelIcon.Size = (Size)resources.GetObject("PanelIcon.Size");
            this.PanelIcon.TabIndex = (int)resources.GetObject("PanelIcon.TabIndex");
            this.PanelIcon.Text = resources.GetString("PanelIcon.Text");
            this.PanelIcon.Visible = (bool)resources.GetObject("PanelIcon.Visible");
            // 
            // PictureBoxIcon
            // 
            this.PictureBoxIcon.AccessibleDescription = (string)resources.GetObject("PictureBoxIcon.AccessibleDescription");
            this.PictureBoxIcon.AccessibleName = (string)resources.GetObject("PictureBoxIcon.AccessibleName");
            this.PictureBoxIcon.Anchor = (AnchorStyles)resources.GetObject("PictureBoxIcon.Anchor");
            this.PictureBoxIcon.BackgroundImage = (Image)resources.GetObject("PictureBoxIcon.BackgroundImage");
            this.PictureBoxIcon.Dock = (DockStyle)resources.GetObject("PictureBoxIcon.Dock");
            this.PictureBoxIcon.Enabled = (bool)resources.GetObject("PictureBoxIcon.Enabled");
            this.PictureBoxIcon.Font = (Font)resources.GetObject("PictureBoxIcon.Font");
            this.PictureBoxIcon.Image = (Image)resources.GetObject("PictureBoxIcon.Image");
            this.PictureBoxIcon.ImeMode = (ImeMode)resources.GetObject("PictureBoxIcon.ImeMode");
            this.PictureBoxIcon.Location = (Point)resources.GetObject("PictureBoxIcon.Location");
            this.PictureBoxIcon.Name = "PictureBoxIcon";
            this.PictureBoxIcon.RightToLeft = (RightToLeft)resources.GetObject("PictureBoxIcon.RightToLeft");
            this.PictureBoxIcon.Size = (Size)resources.GetObject("PictureBoxIcon.Size");
            this.PictureBoxIcon.SizeMode = (PictureBoxSizeMode)resources.GetObject("PictureBoxIcon.SizeMode");
            this.PictureBoxIcon.TabIndex = (int)resources.GetObject("PictureBoxIcon.TabIndex");
            this.PictureBoxIcon.TabStop = false;
            this.PictureBoxIcon.Text = resources.GetString("PictureBoxIcon.Text");
            this.PictureBoxIcon.Visible = (bool)resources.GetObject("PictureBoxIcon.Visible");
            // 
            // PanelButtons
            // 
            this.PanelButtons.AccessibleDescription = (string)resources.GetObject("PanelButtons.AccessibleDescription");
            this.PanelButtons.AccessibleName = (string)resources.GetObject("PanelButtons.AccessibleName");
            this.PanelButtons.Anchor = (AnchorStyles)resources.GetObject("PanelButtons.Anchor");
            this.PanelButtons.AutoScroll = (bool)resources.GetObject("PanelButtons.AutoScroll");
            this.PanelButtons.AutoScrollMargin = (Size)resources.GetObject("PanelButtons.AutoScrollMargin");
            this.PanelButtons.AutoScrollMinSize = (Size)resources.GetObject("PanelButtons.AutoScrollMinSize");
            this.PanelButtons.BackgroundImage = (Image)resources.GetObject("PanelButtons.BackgroundImage");
            this.PanelButtons.Controls.AddRange(new Control[] { this.ImageLinkDetails, this.ImageLinkAbort, this.ImageLinkOK, this.ImageLinkRetry, this.ImageLinkYes, this.ImageLinkYesAll, this.ImageLinkNo, this.ImageLinkNoAll, this.ImageLinkCancel, this.ImageLinkIgnore, this.PanelButtonsMarginLeft });
            this.PanelButtons.Dock = (DockStyle)resources.GetObject("PanelButtons.Dock");
            this.PanelButtons.Enabled = (bool)resources.GetObject("PanelButtons.Enabled");
            this.PanelButtons.Font = (Font)resources.GetObject("PanelButtons.Font");
            this.PanelButtons.ImeMode = (ImeMode)resources.GetObject("PanelButtons.ImeMode");
            this.PanelButtons.Location = (Point)resources.GetObject("PanelButtons.Location");
            this.PanelButtons.Name = "PanelButtons";
            this.PanelButtons.RightToLeft = (RightToLeft)resources.GetObject("PanelButtons.RightToLeft");
            this.PanelButtons.Size = (Size)resources.GetObject("PanelButtons.Size");
            this.PanelButtons.TabIndex = (int)resources.GetObject("PanelButtons.TabIndex");
            this.PanelButtons.Text = resources.GetString("PanelButtons.Text");
            this.PanelButtons.Visible = (bool)resources.GetObject("PanelButtons.Visible");
            // 
            // ImageLinkDetails
            // 
            this.ImageLinkDetails.AccessibleDescription = (string)resources.GetObject("ImageLinkDetails.AccessibleDescription");
            this.ImageLinkDetails.AccessibleName = (string)resources.GetObject("ImageLinkDetails.AccessibleName");
            this.ImageLinkDetails.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkDetails.Anchor = (AnchorStyles)resources.GetObject("ImageLinkDetails.Anchor");
            this.ImageLinkDetails.AutoScroll = (bool)resources.GetObject("ImageLinkDetails.AutoScroll");
            this.ImageLinkDetails.AutoScrollMargin = (Size)resources.GetObject("ImageLinkDetails.AutoScrollMargin");
            this.ImageLinkDetails.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkDetails.AutoScrollMinSize");
            this.ImageLinkDetails.BackgroundImage = (Image)resources.GetObject("ImageLinkDetails.BackgroundImage");
            this.ImageLinkDetails.Dock = (DockStyle)resources.GetObject("ImageLinkDetails.Dock");
            this.ImageLinkDetails.Enabled = (bool)resources.GetObject("ImageLinkDetails.Enabled");
            this.ImageLinkDetails.Font = (Font)resources.GetObject("ImageLinkDetails.Font");
            this.ImageLinkDetails.HoveringImage = (Bitmap)resources.GetObject("ImageLinkDetails.HoveringImage");
            this.ImageLinkDetails.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkDetails.Image = (Bitmap)resources.GetObject("ImageLinkDetails.Image");
            this.ImageLinkDetails.ImeMode = (ImeMode)resources.GetObject("ImageLinkDetails.ImeMode");
            this.ImageLinkDetails.LinkColor = SystemColors.ControlText;
            this.ImageLinkDetails.Location = (Point)resources.GetObject("ImageLinkDetails.Location");
            this.ImageLinkDetails.Name = "ImageLinkDetails";
            this.ImageLinkDetails.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkDetails.RightToLeft");
            this.ImageLinkDetails.Size = (Size)resources.GetObject("ImageLinkDetails.Size");
            this.ImageLinkDetails.TabIndex = (int)resources.GetObject("ImageLinkDetails.TabIndex");
            this.ImageLinkDetails.Text = resources.GetString("ImageLinkDetails.Text");
            this.ImageLinkDetails.Visible = (bool)resources.GetObject("ImageLinkDetails.Visible");
            this.ImageLinkDetails.Click += new System.EventHandler(this.ImageLinkDetails_Click);
            // 
            // ImageLinkAbort
            // 
            this.ImageLinkAbort.AccessibleDescription = (string)resources.GetObject("ImageLinkAbort.AccessibleDescription");
            this.ImageLinkAbort.AccessibleName = (string)resources.GetObject("ImageLinkAbort.AccessibleName");
            this.ImageLinkAbort.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkAbort.Anchor = (AnchorStyles)resources.GetObject("ImageLinkAbort.Anchor");
            this.ImageLinkAbort.AutoScroll = (bool)resources.GetObject("ImageLinkAbort.AutoScroll");
            this.ImageLinkAbort.AutoScrollMargin = (Size)resources.GetObject("ImageLinkAbort.AutoScrollMargin");
            this.ImageLinkAbort.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkAbort.AutoScrollMinSize");
            this.ImageLinkAbort.BackgroundImage = (Image)resources.GetObject("ImageLinkAbort.BackgroundImage");
            this.ImageLinkAbort.Dock = (DockStyle)resources.GetObject("ImageLinkAbort.Dock");
            this.ImageLinkAbort.Enabled = (bool)resources.GetObject("ImageLinkAbort.Enabled");
            this.ImageLinkAbort.Font = (Font)resources.GetObject("ImageLinkAbort.Font");
            this.ImageLinkAbort.HoveringImage = (Bitmap)resources.GetObject("ImageLinkAbort.HoveringImage");
            this.ImageLinkAbort.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkAbort.Image = (Bitmap)resources.GetObject("ImageLinkAbort.Image");
            this.ImageLinkAbort.ImeMode = (ImeMode)resources.GetObject("ImageLinkAbort.ImeMode");
            this.ImageLinkAbort.LinkColor = SystemColors.ControlText;
            this.ImageLinkAbort.Location = (Point)resources.GetObject("ImageLinkAbort.Location");
            this.ImageLinkAbort.Name = "ImageLinkAbort";
            this.ImageLinkAbort.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkAbort.RightToLeft");
            this.ImageLinkAbort.Size = (Size)resources.GetObject("ImageLinkAbort.Size");
            this.ImageLinkAbort.TabIndex = (int)resources.GetObject("ImageLinkAbort.TabIndex");
            this.ImageLinkAbort.Text = resources.GetString("ImageLinkAbort.Text");
            this.ImageLinkAbort.Visible = (bool)resources.GetObject("ImageLinkAbort.Visible");
            this.ImageLinkAbort.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.AccessibleDescription = (string)resources.GetObject("ImageLinkOK.AccessibleDescription");
            this.ImageLinkOK.AccessibleName = (string)resources.GetObject("ImageLinkOK.AccessibleName");
            this.ImageLinkOK.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkOK.Anchor = (AnchorStyles)resources.GetObject("ImageLinkOK.Anchor");
            this.ImageLinkOK.AutoScroll = (bool)resources.GetObject("ImageLinkOK.AutoScroll");
            this.ImageLinkOK.AutoScrollMargin = (Size)resources.GetObject("ImageLinkOK.AutoScrollMargin");
            this.ImageLinkOK.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkOK.AutoScrollMinSize");
            this.ImageLinkOK.BackgroundImage = (Image)resources.GetObject("ImageLinkOK.BackgroundImage");
            this.ImageLinkOK.Dock = (DockStyle)resources.GetObject("ImageLinkOK.Dock");
            this.ImageLinkOK.Enabled = (bool)resources.GetObject("ImageLinkOK.Enabled");
            this.ImageLinkOK.Font = (Font)resources.GetObject("ImageLinkOK.Font");
            this.ImageLinkOK.HoveringImage = (Bitmap)resources.GetObject("ImageLinkOK.HoveringImage");
            this.ImageLinkOK.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkOK.Image = (Bitmap)resources.GetObject("ImageLinkOK.Image");
            this.ImageLinkOK.ImeMode = (ImeMode)resources.GetObject("ImageLinkOK.ImeMode");
            this.ImageLinkOK.LinkColor = SystemColors.ControlText;
            this.ImageLinkOK.Location = (Point)resources.GetObject("ImageLinkOK.Location");
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkOK.RightToLeft");
            this.ImageLinkOK.Size = (Size)resources.GetObject("ImageLinkOK.Size");
            this.ImageLinkOK.TabIndex = (int)resources.GetObject("ImageLinkOK.TabIndex");
            this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
            this.ImageLinkOK.Visible = (bool)resources.GetObject("ImageLinkOK.Visible");
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkRetry
            // 
            this.ImageLinkRetry.AccessibleDescription = (string)resources.GetObject("ImageLinkRetry.AccessibleDescription");
            this.ImageLinkRetry.AccessibleName = (string)resources.GetObject("ImageLinkRetry.AccessibleName");
            this.ImageLinkRetry.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkRetry.Anchor = (AnchorStyles)resources.GetObject("ImageLinkRetry.Anchor");
            this.ImageLinkRetry.AutoScroll = (bool)resources.GetObject("ImageLinkRetry.AutoScroll");
            this.ImageLinkRetry.AutoScrollMargin = (Size)resources.GetObject("ImageLinkRetry.AutoScrollMargin");
            this.ImageLinkRetry.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkRetry.AutoScrollMinSize");
            this.ImageLinkRetry.BackgroundImage = (Image)resources.GetObject("ImageLinkRetry.BackgroundImage");
            this.ImageLinkRetry.Dock = (DockStyle)resources.GetObject("ImageLinkRetry.Dock");
            this.ImageLinkRetry.Enabled = (bool)resources.GetObject("ImageLinkRetry.Enabled");
            this.ImageLinkRetry.Font = (Font)resources.GetObject("ImageLinkRetry.Font");
            this.ImageLinkRetry.HoveringImage = (Bitmap)resources.GetObject("ImageLinkRetry.HoveringImage");
            this.ImageLinkRetry.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkRetry.Image = (Bitmap)resources.GetObject("ImageLinkRetry.Image");
            this.ImageLinkRetry.ImeMode = (ImeMode)resources.GetObject("ImageLinkRetry.ImeMode");
            this.ImageLinkRetry.LinkColor = SystemColors.ControlText;
            this.ImageLinkRetry.Location = (Point)resources.GetObject("ImageLinkRetry.Location");
            this.ImageLinkRetry.Name = "ImageLinkRetry";
            this.ImageLinkRetry.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkRetry.RightToLeft");
            this.ImageLinkRetry.Size = (Size)resources.GetObject("ImageLinkRetry.Size");
            this.ImageLinkRetry.TabIndex = (int)resources.GetObject("ImageLinkRetry.TabIndex");
            this.ImageLinkRetry.Text = resources.GetString("ImageLinkRetry.Text");
            this.ImageLinkRetry.Visible = (bool)resources.GetObject("ImageLinkRetry.Visible");
            this.ImageLinkRetry.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkYes
            // 
            this.ImageLinkYes.AccessibleDescription = (string)resources.GetObject("ImageLinkYes.AccessibleDescription");
            this.ImageLinkYes.AccessibleName = (string)resources.GetObject("ImageLinkYes.AccessibleName");
            this.ImageLinkYes.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkYes.Anchor = (AnchorStyles)resources.GetObject("ImageLinkYes.Anchor");
            this.ImageLinkYes.AutoScroll = (bool)resources.GetObject("ImageLinkYes.AutoScroll");
            this.ImageLinkYes.AutoScrollMargin = (Size)resources.GetObject("ImageLinkYes.AutoScrollMargin");
            this.ImageLinkYes.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkYes.AutoScrollMinSize");
            this.ImageLinkYes.BackgroundImage = (Image)resources.GetObject("ImageLinkYes.BackgroundImage");
            this.ImageLinkYes.Dock = (DockStyle)resources.GetObject("ImageLinkYes.Dock");
            this.ImageLinkYes.Enabled = (bool)resources.GetObject("ImageLinkYes.Enabled");
            this.ImageLinkYes.Font = (Font)resources.GetObject("ImageLinkYes.Font");
            this.ImageLinkYes.HoveringImage = (Bitmap)resources.GetObject("ImageLinkYes.HoveringImage");
            this.ImageLinkYes.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkYes.Image = (Bitmap)resources.GetObject("ImageLinkYes.Image");
            this.ImageLinkYes.ImeMode = (ImeMode)resources.GetObject("ImageLinkYes.ImeMode");
            this.ImageLinkYes.LinkColor = SystemColors.ControlText;
            this.ImageLinkYes.Location = (Point)resources.GetObject("ImageLinkYes.Location");
            this.ImageLinkYes.Name = "ImageLinkYes";
            this.ImageLinkYes.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkYes.RightToLeft");
            this.ImageLinkYes.Size = (Size)resources.GetObject("ImageLinkYes.Size");
            this.ImageLinkYes.TabIndex = (int)resources.GetObject("ImageLinkYes.TabIndex");
            this.ImageLinkYes.Text = resources.GetString("ImageLinkYes.Text");
            this.ImageLinkYes.Visible = (bool)resources.GetObject("ImageLinkYes.Visible");
            this.ImageLinkYes.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkYesAll
            // 
            this.ImageLinkYesAll.AccessibleDescription = (string)resources.GetObject("ImageLinkYesAll.AccessibleDescription");
            this.ImageLinkYesAll.AccessibleName = (string)resources.GetObject("ImageLinkYesAll.AccessibleName");
            this.ImageLinkYesAll.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkYesAll.Anchor = (AnchorStyles)resources.GetObject("ImageLinkYesAll.Anchor");
            this.ImageLinkYesAll.AutoScroll = (bool)resources.GetObject("ImageLinkYesAll.AutoScroll");
            this.ImageLinkYesAll.AutoScrollMargin = (Size)resources.GetObject("ImageLinkYesAll.AutoScrollMargin");
            this.ImageLinkYesAll.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkYesAll.AutoScrollMinSize");
            this.ImageLinkYesAll.BackgroundImage = (Image)resources.GetObject("ImageLinkYesAll.BackgroundImage");
            this.ImageLinkYesAll.Dock = (DockStyle)resources.GetObject("ImageLinkYesAll.Dock");
            this.ImageLinkYesAll.Enabled = (bool)resources.GetObject("ImageLinkYesAll.Enabled");
            this.ImageLinkYesAll.Font = (Font)resources.GetObject("ImageLinkYesAll.Font");
            this.ImageLinkYesAll.HoveringImage = (Bitmap)resources.GetObject("ImageLinkYesAll.HoveringImage");
            this.ImageLinkYesAll.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkYesAll.Image = (Bitmap)resources.GetObject("ImageLinkYesAll.Image");
            this.ImageLinkYesAll.ImeMode = (ImeMode)resources.GetObject("ImageLinkYesAll.ImeMode");
            this.ImageLinkYesAll.LinkColor = SystemColors.ControlText;
            this.ImageLinkYesAll.Location = (Point)resources.GetObject("ImageLinkYesAll.Location");
            this.ImageLinkYesAll.Name = "ImageLinkYesAll";
            this.ImageLinkYesAll.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkYesAll.RightToLeft");
            this.ImageLinkYesAll.Size = (Size)resources.GetObject("ImageLinkYesAll.Size");
            this.ImageLinkYesAll.TabIndex = (int)resources.GetObject("ImageLinkYesAll.TabIndex");
            this.ImageLinkYesAll.Text = resources.GetString("ImageLinkYesAll.Text");
            this.ImageLinkYesAll.Visible = (bool)resources.GetObject("ImageLinkYesAll.Visible");
            this.ImageLinkYesAll.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkNo
            // 
            this.ImageLinkNo.AccessibleDescription = (string)resources.GetObject("ImageLinkNo.AccessibleDescription");
            this.ImageLinkNo.AccessibleName = (string)resources.GetObject("ImageLinkNo.AccessibleName");
            this.ImageLinkNo.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkNo.Anchor = (AnchorStyles)resources.GetObject("ImageLinkNo.Anchor");
            this.ImageLinkNo.AutoScroll = (bool)resources.GetObject("ImageLinkNo.AutoScroll");
            this.ImageLinkNo.AutoScrollMargin = (Size)resources.GetObject("ImageLinkNo.AutoScrollMargin");
            this.ImageLinkNo.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkNo.AutoScrollMinSize");
            this.ImageLinkNo.BackgroundImage = (Image)resources.GetObject("ImageLinkNo.BackgroundImage");
            this.ImageLinkNo.Dock = (DockStyle)resources.GetObject("ImageLinkNo.Dock");
            this.ImageLinkNo.Enabled = (bool)resources.GetObject("ImageLinkNo.Enabled");
            this.ImageLinkNo.Font = (Font)resources.GetObject("ImageLinkNo.Font");
            this.ImageLinkNo.HoveringImage = (Bitmap)resources.GetObject("ImageLinkNo.HoveringImage");
            this.ImageLinkNo.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkNo.Image = (Bitmap)resources.GetObject("ImageLinkNo.Image");
            this.ImageLinkNo.ImeMode = (ImeMode)resources.GetObject("ImageLinkNo.ImeMode");
            this.ImageLinkNo.LinkColor = SystemColors.ControlText;
            this.ImageLinkNo.Location = (Point)resources.GetObject("ImageLinkNo.Location");
            this.ImageLinkNo.Name = "ImageLinkNo";
            this.ImageLinkNo.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkNo.RightToLeft");
            this.ImageLinkNo.Size = (Size)resources.GetObject("ImageLinkNo.Size");
            this.ImageLinkNo.TabIndex = (int)resources.GetObject("ImageLinkNo.TabIndex");
            this.ImageLinkNo.Text = resources.GetString("ImageLinkNo.Text");
            this.ImageLinkNo.Visible = (bool)resources.GetObject("ImageLinkNo.Visible");
            this.ImageLinkNo.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkNoAll
            // 
            this.ImageLinkNoAll.AccessibleDescription = (string)resources.GetObject("ImageLinkNoAll.AccessibleDescription");
            this.ImageLinkNoAll.AccessibleName = (string)resources.GetObject("ImageLinkNoAll.AccessibleName");
            this.ImageLinkNoAll.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkNoAll.Anchor = (AnchorStyles)resources.GetObject("ImageLinkNoAll.Anchor");
            this.ImageLinkNoAll.AutoScroll = (bool)resources.GetObject("ImageLinkNoAll.AutoScroll");
            this.ImageLinkNoAll.AutoScrollMargin = (Size)resources.GetObject("ImageLinkNoAll.AutoScrollMargin");
            this.ImageLinkNoAll.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkNoAll.AutoScrollMinSize");
            this.ImageLinkNoAll.BackgroundImage = (Image)resources.GetObject("ImageLinkNoAll.BackgroundImage");
            this.ImageLinkNoAll.Dock = (DockStyle)resources.GetObject("ImageLinkNoAll.Dock");
            this.ImageLinkNoAll.Enabled = (bool)resources.GetObject("ImageLinkNoAll.Enabled");
            this.ImageLinkNoAll.Font = (Font)resources.GetObject("ImageLinkNoAll.Font");
            this.ImageLinkNoAll.HoveringImage = (Bitmap)resources.GetObject("ImageLinkNoAll.HoveringImage");
            this.ImageLinkNoAll.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkNoAll.Image = (Bitmap)resources.GetObject("ImageLinkNoAll.Image");
            this.ImageLinkNoAll.ImeMode = (ImeMode)resources.GetObject("ImageLinkNoAll.ImeMode");
            this.ImageLinkNoAll.LinkColor = SystemColors.ControlText;
            this.ImageLinkNoAll.Location = (Point)resources.GetObject("ImageLinkNoAll.Location");
            this.ImageLinkNoAll.Name = "ImageLinkNoAll";
            this.ImageLinkNoAll.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkNoAll.RightToLeft");
            this.ImageLinkNoAll.Size = (Size)resources.GetObject("ImageLinkNoAll.Size");
            this.ImageLinkNoAll.TabIndex = (int)resources.GetObject("ImageLinkNoAll.TabIndex");
            this.ImageLinkNoAll.Text = resources.GetString("ImageLinkNoAll.Text");
            this.ImageLinkNoAll.Visible = (bool)resources.GetObject("ImageLinkNoAll.Visible");
            this.ImageLinkNoAll.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = (string)resources.GetObject("ImageLinkCancel.AccessibleDescription");
            this.ImageLinkCancel.AccessibleName = (string)resources.GetObject("ImageLinkCancel.AccessibleName");
            this.ImageLinkCancel.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkCancel.Anchor = (AnchorStyles)resources.GetObject("ImageLinkCancel.Anchor");
            this.ImageLinkCancel.AutoScroll = (bool)resources.GetObject("ImageLinkCancel.AutoScroll");
            this.ImageLinkCancel.AutoScrollMargin = (Size)resources.GetObject("ImageLinkCancel.AutoScrollMargin");
            this.ImageLinkCancel.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkCancel.AutoScrollMinSize");
            this.ImageLinkCancel.BackgroundImage = (Image)resources.GetObject("ImageLinkCancel.BackgroundImage");
            this.ImageLinkCancel.Dock = (DockStyle)resources.GetObject("ImageLinkCancel.Dock");
            this.ImageLinkCancel.Enabled = (bool)resources.GetObject("ImageLinkCancel.Enabled");
            this.ImageLinkCancel.Font = (Font)resources.GetObject("ImageLinkCancel.Font");
            this.ImageLinkCancel.HoveringImage = (Bitmap)resources.GetObject("ImageLinkCancel.HoveringImage");
            this.ImageLinkCancel.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkCancel.Image = (Bitmap)resources.GetObject("ImageLinkCancel.Image");
            this.ImageLinkCancel.ImeMode = (ImeMode)resources.GetObject("ImageLinkCancel.ImeMode");
            this.ImageLinkCancel.LinkColor = SystemColors.ControlText;
            this.ImageLinkCancel.Location = (Point)resources.GetObject("ImageLinkCancel.Location");
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkCancel.RightToLeft");
            this.ImageLinkCancel.Size = (Size)resources.GetObject("ImageLinkCancel.Size");
            this.ImageLinkCancel.TabIndex = (int)resources.GetObject("ImageLinkCancel.TabIndex");
            this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
            this.ImageLinkCancel.Visible = (bool)resources.GetObject("ImageLinkCancel.Visible");
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkIgnore
            // 
            this.ImageLinkIgnore.AccessibleDescription = (string)resources.GetObject("ImageLinkIgnore.AccessibleDescription");
            this.ImageLinkIgnore.AccessibleName = (string)resources.GetObject("ImageLinkIgnore.AccessibleName");
            this.ImageLinkIgnore.ActiveLinkColor = SystemColors.ControlText;
            this.ImageLinkIgnore.Anchor = (AnchorStyles)resources.GetObject("ImageLinkIgnore.Anchor");
            this.ImageLinkIgnore.AutoScroll = (bool)resources.GetObject("ImageLinkIgnore.AutoScroll");
            this.ImageLinkIgnore.AutoScrollMargin = (Size)resources.GetObject("ImageLinkIgnore.AutoScrollMargin");
            this.ImageLinkIgnore.AutoScrollMinSize = (Size)resources.GetObject("ImageLinkIgnore.AutoScrollMinSize");
            this.ImageLinkIgnore.BackgroundImage = (Image)resources.GetObject("ImageLinkIgnore.BackgroundImage");
            this.ImageLinkIgnore.Dock = (DockStyle)resources.GetObject("ImageLinkIgnore.Dock");
            this.ImageLinkIgnore.Enabled = (bool)resources.GetObject("ImageLinkIgnore.Enabled");
            this.ImageLinkIgnore.Font = (Font)resources.GetObject("ImageLinkIgnore.Font");
            this.ImageLinkIgnore.HoveringImage = (Bitmap)resources.GetObject("ImageLinkIgnore.HoveringImage");
            this.ImageLinkIgnore.HoverLinkColor = SystemColors.ControlText;
            this.ImageLinkIgnore.Image = (Bitmap)resources.GetObject("ImageLinkIgnore.Image");
            this.ImageLinkIgnore.ImeMode = (ImeMode)resources.GetObject("ImageLinkIgnore.ImeMode");
            this.ImageLinkIgnore.LinkColor = SystemColors.ControlText;
            this.ImageLinkIgnore.Location = (Point)resources.GetObject("ImageLinkIgnore.Location");
            this.ImageLinkIgnore.Name = "ImageLinkIgnore";
            this.ImageLinkIgnore.RightToLeft = (RightToLeft)resources.GetObject("ImageLinkIgnore.RightToLeft");
            this.ImageLinkIgnore.Size = (Size)resources.GetObject("ImageLinkIgnore.Size");
            this.ImageLinkIgnore.TabIndex = (int)resources.GetObject("ImageLinkIgnore.TabIndex");
            this.ImageLinkIgnore.Text = resources.GetString("ImageLinkIgnore.Text");
            this.ImageLinkIgnore.Visible = (bool)resources.GetObject("ImageLinkIgnore.Visible");
            this.ImageLinkIgnore.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // PanelButtonsMarginLeft
            // 
            this.PanelButtonsMarginLeft.AccessibleDescription = (string)resources.GetObject("PanelButtonsMarginLeft.AccessibleDescription");
            this.PanelButtonsMarginLeft.AccessibleName = (string)resources.GetObject("PanelButtonsMarginLeft.AccessibleName");
            this.PanelButtonsMarginLeft.Anchor = (AnchorStyles)resources.GetObject("PanelButtonsMarginLeft.Anchor");
            this.PanelButtonsMarginLeft.AutoScroll = (bool)resources.GetObject("PanelButtonsMarginLeft.AutoScroll");
            this.PanelButtonsMarginLeft.AutoScrollMargin = (Size)resources.GetObject("PanelButtonsMarginLeft.AutoScrollMargin");
            this.PanelButtonsMarginLeft.AutoScrollMinSize = (Size)resources.GetObject("PanelButtonsMarginLeft.AutoScrollMinSize");
            this.PanelButtonsMarginLeft.BackgroundImage = (Image)resources.GetObject("PanelButtonsMarginLeft.BackgroundImage");
            this.PanelButtonsMarginLeft.Dock = (DockStyle)resources.GetObject("PanelButtonsMarginLeft.Dock");
            this.PanelButtonsMarginLeft.Enabled = (bool)resources.GetObject("PanelButtonsMarginLeft.Enabled");
            this.PanelButtonsMarginLeft.Font = (Font)resources.GetObject("PanelButtonsMarginLeft.Font");
            this.PanelButtonsMarginLeft.ImeMode = (ImeMode)resources.GetObject("PanelButtonsMarginLeft.ImeMode");
            this.PanelButtonsMarginLeft.Location = (Point)resources.GetObject("PanelButtonsMarginLeft.Location");
            this.PanelButtonsMarginLeft.Name = "PanelButtonsMarginLeft";
            this.PanelButtonsMarginLeft.RightToLeft = (RightToLeft)resources.GetObject("PanelButtonsMarginLeft.RightToLeft");
            this.PanelButtonsMarginLeft.Size = (Size)resources.GetObject("PanelButtonsMarginLeft.Size");
            this.PanelButtonsMarginLeft.TabIndex = (int)resources.GetObject("PanelButtonsMarginLeft.TabIndex");
            this.PanelButtonsMarginLeft.Text = resources.GetString("PanelButtonsMarginLeft.Text");
            this.PanelButtonsMarginLeft.Visible = (bool)resources.GetObject("PanelButtonsMarginLeft.Visible");
            // 
            // PanelDetails
            // 
            this.PanelDetails.AccessibleDescription = (string)resources.GetObject("PanelDetails.AccessibleDescription");
            this.PanelDetails.AccessibleName = (string)resources.GetObject("PanelDetails.AccessibleName");
            this.PanelDetails.Anchor = (AnchorStyles)resources.GetObject("PanelDetails.Anchor");
            this.PanelDetails.AutoScroll = (bool)resources.GetObject("PanelDetails.AutoScroll");
            this.PanelDetails.AutoScrollMargin = (Size)resources.GetObject("PanelDetails.AutoScrollMargin");
            this.PanelDetails.AutoScrollMinSize = (Size)resources.GetObject("PanelDetails.AutoScrollMinSize");
            this.PanelDetails.BackgroundImage = (Image)resources.GetObject("PanelDetails.BackgroundImage");
            this.PanelDetails.Controls.AddRange(new Control[] { this.TextBoxDetail, this.PanelDetailsMarginRight, this.PanelDetailsMarginLeft });
            this.PanelDetails.Dock = (DockStyle)resources.GetObject("PanelDetails.Dock");
            this.PanelDetails.Enabled = (bool)resources.GetObject("PanelDetails.Enabled");
            this.PanelDetails.Font = (Font)resources.GetObject("PanelDetails.Font");
            this.PanelDetails.ImeMode = (ImeMode)resources.GetObject("PanelDetails.ImeMode");
            this.PanelDetails.Location = (Point)resources.GetObject("PanelDetails.Location");
            this.PanelDetails.Name = "PanelDetails";
            this.PanelDetails.RightToLeft = (RightToLeft)resources.GetObject("PanelDetails.RightToLeft");
            this.PanelDetails.Size = (Size)resources.GetObject("PanelDetails.Size");
            this.PanelDetails.TabIndex = (int)resources.GetObject("PanelDetails.TabIndex");
            this.PanelDetails.Text = resources.GetString("PanelDetails.Text");
            this.PanelDetails.Visible = (bool)resources.GetObject("PanelDetails.Visible");
            // 
            // TextBoxDetail
            // 
            this.TextBoxDetail.AccessibleDescription = (string)resources.GetObject("TextBoxDetail.AccessibleDescription");
            this.TextBoxDetail.AccessibleName = (string)resources.GetObject("TextBoxDetail.AccessibleName");
            this.TextBoxDetail.Anchor = (AnchorStyles)resources.GetObject("TextBoxDetail.Anchor");
            this.TextBoxDetail.AutoSize = (bool)resources.GetObject("TextBoxDetail.AutoSize");
            this.TextBoxDetail.BackColor = Color.FromArgb(160, 184, 248);
            this.TextBoxDetail.BackgroundImage = (Image)resources.GetObject("TextBoxDetail.BackgroundImage");
            this.TextBoxDetail.Dock = (DockStyle)resources.GetObject("TextBoxDetail.Dock");
            this.TextBoxDetail.Enabled = (bool)resources.GetObject("TextBoxDetail.Enabled");
            this.TextBoxDetail.Font = (Font)resources.GetObject("TextBoxDetail.Font");
            this.TextBoxDetail.ImeMode = (ImeMode)resources.GetObject("TextBoxDetail.ImeMode");
            this.TextBoxDetail.Location = (Point)resources.GetObject("TextBoxDetail.Location");
            this.TextBoxDetail.MaxLength = (int)resources.GetObject("TextBoxDetail.MaxLength");
            this.TextBoxDetail.Multiline = (bool)resources.GetObject("TextBoxDetail.Multiline");
            this.TextBoxDetail.Name = "TextBoxDetail";
            this.TextBoxDetail.PasswordChar = (char)resources.GetObject("TextBoxDetail.PasswordChar");
            this.TextBoxDetail.ReadOnly = true;
            this.TextBoxDetail.RightToLeft = (RightToLeft)resources.GetObject("TextBoxDetail.RightToLeft");
            this.TextBoxDetail.ScrollBars = (ScrollBars)resources.GetObject("TextBoxDetail.ScrollBars");
            this.TextBoxDetail.Size = (Size)resources.GetObject("TextBoxDetail.Size");
            this.TextBoxDetail.TabIndex = (int)resources.GetObject("TextBoxDetail.TabIndex");
            this.TextBoxDetail.Text = resources.GetString("TextBoxDetail.Text");
            this.TextBoxDetail.TextAlign = (HorizontalAlignment)resources.GetObject("TextBoxDetail.TextAlign");
            this.TextBoxDetail.Visible = (bool)resources.GetObject("TextBoxDetail.Visible");
            this.TextBoxDetail.WordWrap = (bool)resources.GetObject("TextBoxDetail.WordWrap");
            // 
            // PanelDetailsMarginRight
            // 
            this.PanelDetailsMarginRight.AccessibleDescription = (string)resources.GetObject("PanelDetailsMarginRight.AccessibleDescription");
            this.PanelDetailsMarginRight.AccessibleName = (string)resources.GetObject("PanelDetailsMarginRight.AccessibleName");
            this.PanelDetailsMarginRight.Anchor = (AnchorStyles)resources.GetObject("PanelDetailsMarginRight.Anchor");
            this.PanelDetailsMarginRight.AutoScroll = (bool)resources.GetObject("PanelDetailsMarginRight.AutoScroll");
            this.PanelDetailsMarginRight.AutoScrollMargin = (Size)resources.GetObject("PanelDetailsMarginRight.AutoScrollMargin");
            this.PanelDetailsMarginRight.AutoScrollMinSize = (Size)resources.GetObject("PanelDetailsMarginRight.AutoScrollMinSize");
            this.PanelDetailsMarginRight.BackgroundImage = (Image)resources.GetObject("PanelDetailsMarginRight.BackgroundImage");
            this.PanelDetailsMarginRight.Dock = (DockStyle)resources.GetObject("PanelDetailsMarginRight.Dock");
            this.PanelDetailsMarginRight.Enabled = (bool)resources.GetObject("PanelDetailsMarginRight.Enabled");
            this.PanelDetailsMarginRight.Font = (Font)resources.GetObject("PanelDetailsMarginRight.Font");
            this.PanelDetailsMarginRight.ImeMode = (ImeMode)resources.GetObject("PanelDetailsMarginRight.ImeMode");
            this.PanelDetailsMarginRight.Location = (Point)resources.GetObject("PanelDetailsMarginRight.Location");
            this.PanelDetailsMarginRight.Name = "PanelDetailsMarginRight";
            this.PanelDetailsMarginRight.RightToLeft = (RightToLeft)resources.GetObject("PanelDetailsMarginRight.RightToLeft");
            this.PanelDetailsMarginRight.Size = (Size)resources.GetObject("PanelDetailsMarginRight.Size");
            this.PanelDetailsMarginRight.TabIndex = (int)resources.GetObject("PanelDetailsMarginRight.TabIndex");
            this.PanelDetailsMarginRight.Text = resources.GetString("PanelDetailsMarginRight.Text");
            this.PanelDetailsMarginRight.Visible = (bool)resources.GetObject("PanelDetailsMarginRight.Visible");
            // 
            // PanelDetailsMarginLeft
            // 
            this.PanelDetailsMarginLeft.AccessibleDescription = (string)resources.GetObject("PanelDetailsMarginLeft.AccessibleDescription");
            this.PanelDetailsMarginLeft.AccessibleName = (string)resources.GetObject("PanelDetailsMarginLeft.AccessibleName");
            this.PanelDetailsMarginLeft.Anchor = (AnchorStyles)resources.GetObject("PanelDetailsMarginLeft.Anchor");
            this.PanelDetailsMarginLeft.AutoScroll = (bool)resources.GetObject("PanelDetailsMarginLeft.AutoScroll");
            this.PanelDetailsMarginLeft.AutoScrollMargin = (Size)resources.GetObject("PanelDetailsMarginLeft.AutoScrollMargin");
            this.PanelDetailsMarginLeft.AutoScrollMinSize = (Size)resources.GetObject("PanelDetailsMarginLeft.AutoScrollMinSize");
            this.PanelDetailsMarginLeft.BackgroundImage = (Image)resources.GetObject("PanelDetailsMarginLeft.BackgroundImage");
            this.PanelDetailsMarginLeft.Dock = (DockStyle)resources.GetObject("PanelDetailsMarginLeft.Dock");
            this.PanelDetailsMarginLeft.Enabled = (bool)resources.GetObject("PanelDetailsMarginLeft.Enabled");
            this.PanelDetailsMarginLeft.Font = (Font)resources.GetObject("PanelDetailsMarginLeft.Font");
            this.PanelDetailsMarginLeft.ImeMode = (ImeMode)resources.GetObject("PanelDetailsMarginLeft.ImeMode");
            this.PanelDetailsMarginLeft.Location = (Point)resources.GetObject("PanelDetailsMarginLeft.Location");
            this.PanelDetailsMarginLeft.Name = "PanelDetailsMarginLeft";
            this.PanelDetailsMarginLeft.RightToLeft = (RightToLeft)resources.GetObject("PanelDetailsMarginLeft.RightToLeft");
            this.PanelDetailsMarginLeft.Size = (Size)resources.GetObject("PanelDetailsMarginLeft.Size");
            this.PanelDetailsMarginLeft.TabIndex = (int)resources.GetObject("PanelDetailsMarginLeft.TabIndex");
            this.PanelDetailsMarginLeft.Text = resources.GetString("PanelDetailsMarginLeft.Text");
            this.PanelDetailsMarginLeft.Visible = (bool)resources.GetObject("PanelDetailsMarginLeft.Visible");
            // 
            // PanelDetailsWithBottomMargin
            // 
            this.PanelDetailsWithBottomMargin.AccessibleDescription = (string)resources.GetObject("PanelDetailsWithBottomMargin.AccessibleDescription");
            this.PanelDetailsWithBottomMargin.AccessibleName = (string)resources.GetObject("PanelDetailsWithBottomMargin.AccessibleName");
            this.PanelDetailsWithBottomMargin.Anchor = (AnchorStyles)resources.GetObject("PanelDetailsWithBottomMargin.Anchor");
            this.PanelDetailsWithBottomMargin.AutoScroll = (bool)resources.GetObject("PanelDetailsWithBottomMargin.AutoScroll");
            this.PanelDetailsWithBottomMargin.AutoScrollMargin = (Size)resources.GetObject("PanelDetailsWithBottomMargin.AutoScrollMargin");
            this.PanelDetailsWithBottomMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelDetailsWithBottomMargin.AutoScrollMinSize");
            this.PanelDetailsWithBottomMargin.BackgroundImage = (Image)resources.GetObject("PanelDetailsWithBottomMargin.BackgroundImage");
            this.PanelDetailsWithBottomMargin.Controls.AddRange(new Control[] { this.PanelDetails, this.PanelDetailsBottomMargin });
            this.PanelDetailsWithBottomMargin.Dock = (DockStyle)resources.GetObject("PanelDetailsWithBottomMargin.Dock");
            this.PanelDetailsWithBottomMargin.Enabled = (bool)resources.GetObject("PanelDetailsWithBottomMargin.Enabled");
            this.PanelDetailsWithBottomMargin.Font = (Font)resources.GetObject("PanelDetailsWithBottomMargin.Font");
            this.PanelDetailsWithBottomMargin.ImeMode = (ImeMode)resources.GetObject("PanelDetailsWithBottomMargin.ImeMode");
            this.PanelDetailsWithBottomMargin.Location = (Point)resources.GetObject("PanelDetailsWithBottomMargin.Location");
            this.PanelDetailsWithBottomMargin.Name = "PanelDetailsWithBottomMargin";
            this.PanelDetailsWithBottomMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelDetailsWithBottomMargin.RightToLeft");
            this.PanelDetailsWithBottomMargin.Size = (Size)resources.GetObject("PanelDetailsWithBottomMargin.Size");
            this.PanelDetailsWithBottomMargin.TabIndex = (int)resources.GetObject("PanelDetailsWithBottomMargin.TabIndex");
            this.PanelDetailsWithBottomMargin.Text = resources.GetString("PanelDetailsWithBottomMargin.Text");
            this.PanelDetailsWithBottomMargin.Visible = (bool)resources.GetObject("PanelDetailsWithBottomMargin.Visible");
            // 
            // PanelDetailsBottomMargin
            // 
            this.PanelDetailsBottomMargin.AccessibleDescription = (string)resources.GetObject("PanelDetailsBottomMargin.AccessibleDescription");
            this.PanelDetailsBottomMargin.AccessibleName = (string)resources.GetObject("PanelDetailsBottomMargin.AccessibleName");
            this.PanelDetailsBottomMargin.Anchor = (AnchorStyles)resources.GetObject("PanelDetailsBottomMargin.Anchor");
            this.PanelDetailsBottomMargin.AutoScroll = (bool)resources.GetObject("PanelDetailsBottomMargin.AutoScroll");
            this.PanelDetailsBottomMargin.AutoScrollMargin = (Size)resources.GetObject("PanelDetailsBottomMargin.AutoScrollMargin");
            this.PanelDetailsBottomMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelDetailsBottomMargin.AutoScrollMinSize");
            this.PanelDetailsBottomMargin.BackgroundImage = (Image)resources.GetObject("PanelDetailsBottomMargin.BackgroundImage");
            this.PanelDetailsBottomMargin.Dock = (DockStyle)resources.GetObject("PanelDetailsBottomMargin.Dock");
            this.PanelDetailsBottomMargin.Enabled = (bool)resources.GetObject("PanelDetailsBottomMargin.Enabled");
            this.PanelDetailsBottomMargin.Font = (Font)resources.GetObject("PanelDetailsBottomMargin.Font");
            this.PanelDetailsBottomMargin.ImeMode = (ImeMode)resources.GetObject("PanelDetailsBottomMargin.ImeMode");
            this.PanelDetailsBottomMargin.Location = (Point)resources.GetObject("PanelDetailsBottomMargin.Location");
            this.PanelDetailsBottomMargin.Name = "PanelDetailsBottomMargin";
            this.PanelDetailsBottomMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelDetailsBottomMargin.RightToLeft");
            this.PanelDetailsBottomMargin.Size = (Size)resources.GetObject("PanelDetailsBottomMargin.Size");
            this.PanelDetailsBottomMargin.TabIndex = (int)resources.GetObject("PanelDetailsBottomMargin.TabIndex");
            this.PanelDetailsBottomMargin.Text = resources.GetString("PanelDetailsBottomMargin.Text");
            this.PanelDetailsBottomMargin.Visible = (bool)resources.GetObject("PanelDetailsBottomMargin.Visible");
            // 
            // PanelButtonsWithBottomMargin
            // 
            this.PanelButtonsWithBottomMargin.AccessibleDescription = (string)resources.GetObject("PanelButtonsWithBottomMargin.AccessibleDescription");
            this.PanelButtonsWithBottomMargin.AccessibleName = (string)resources.GetObject("PanelButtonsWithBottomMargin.AccessibleName");
            this.PanelButtonsWithBottomMargin.Anchor = (AnchorStyles)resources.GetObject("PanelButtonsWithBottomMargin.Anchor");
            this.PanelButtonsWithBottomMargin.AutoScroll = (bool)resources.GetObject("PanelButtonsWithBottomMargin.AutoScroll");
            this.PanelButtonsWithBottomMargin.AutoScrollMargin = (Size)resources.GetObject("PanelButtonsWithBottomMargin.AutoScrollMargin");
            this.PanelButtonsWithBottomMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelButtonsWithBottomMargin.AutoScrollMinSize");
            this.PanelButtonsWithBottomMargin.BackgroundImage = (Image)resources.GetObject("PanelButtonsWithBottomMargin.BackgroundImage");
            this.PanelButtonsWithBottomMargin.Controls.AddRange(new Control[] { this.PanelButtonsBottomMargin, this.PanelButtons });
            this.PanelButtonsWithBottomMargin.Dock = (DockStyle)resources.GetObject("PanelButtonsWithBottomMargin.Dock");
            this.PanelButtonsWithBottomMargin.Enabled = (bool)resources.GetObject("PanelButtonsWithBottomMargin.Enabled");
            this.PanelButtonsWithBottomMargin.Font = (Font)resources.GetObject("PanelButtonsWithBottomMargin.Font");
            this.PanelButtonsWithBottomMargin.ImeMode = (ImeMode)resources.GetObject("PanelButtonsWithBottomMargin.ImeMode");
            this.PanelButtonsWithBottomMargin.Location = (Point)resources.GetObject("PanelButtonsWithBottomMargin.Location");
            this.PanelButtonsWithBottomMargin.Name = "PanelButtonsWithBottomMargin";
            this.PanelButtonsWithBottomMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelButtonsWithBottomMargin.RightToLeft");
            this.PanelButtonsWithBottomMargin.Size = (Size)resources.GetObject("PanelButtonsWithBottomMargin.Size");
            this.PanelButtonsWithBottomMargin.TabIndex = (int)resources.GetObject("PanelButtonsWithBottomMargin.TabIndex");
            this.PanelButtonsWithBottomMargin.Text = resources.GetString("PanelButtonsWithBottomMargin.Text");
            this.PanelButtonsWithBottomMargin.Visible = (bool)resources.GetObject("PanelButtonsWithBottomMargin.Visible");
            // 
            // PanelButtonsBottomMargin
            // 
            this.PanelButtonsBottomMargin.AccessibleDescription = (string)resources.GetObject("PanelButtonsBottomMargin.AccessibleDescription");
            this.PanelButtonsBottomMargin.AccessibleName = (string)resources.GetObject("PanelButtonsBottomMargin.AccessibleName");
            this.PanelButtonsBottomMargin.Anchor = (AnchorStyles)resources.GetObject("PanelButtonsBottomMargin.Anchor");
            this.PanelButtonsBottomMargin.AutoScroll = (bool)resources.GetObject("PanelButtonsBottomMargin.AutoScroll");
            this.PanelButtonsBottomMargin.AutoScrollMargin = (Size)resources.GetObject("PanelButtonsBottomMargin.AutoScrollMargin");
            this.PanelButtonsBottomMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelButtonsBottomMargin.AutoScrollMinSize");
            this.PanelButtonsBottomMargin.BackgroundImage = (Image)resources.GetObject("PanelButtonsBottomMargin.BackgroundImage");
            this.PanelButtonsBottomMargin.Dock = (DockStyle)resources.GetObject("PanelButtonsBottomMargin.Dock");
            this.PanelButtonsBottomMargin.Enabled = (bool)resources.GetObject("PanelButtonsBottomMargin.Enabled");
            this.PanelButtonsBottomMargin.Font = (Font)resources.GetObject("PanelButtonsBottomMargin.Font");
            this.PanelButtonsBottomMargin.ImeMode = (ImeMode)resources.GetObject("PanelButtonsBottomMargin.ImeMode");
            this.PanelButtonsBottomMargin.Location = (Point)resources.GetObject("PanelButtonsBottomMargin.Location");
            this.PanelButtonsBottomMargin.Name = "PanelButtonsBottomMargin";
            this.PanelButtonsBottomMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelButtonsBottomMargin.RightToLeft");
            this.PanelButtonsBottomMargin.Size = (Size)resources.GetObject("PanelButtonsBottomMargin.Size");
            this.PanelButtonsBottomMargin.TabIndex = (int)resources.GetObject("PanelButtonsBottomMargin.TabIndex");
            this.PanelButtonsBottomMargin.Text = resources.GetString("PanelButtonsBottomMargin.Text");
            this.PanelButtonsBottomMargin.Visible = (bool)resources.GetObject("PanelButtonsBottomMargin.Visible");
            // 
            // PanelDoNotAskAgainWithBottomMargin
            // 
            this.PanelDoNotAskAgainWithBottomMargin.AccessibleDescription = (string)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.AccessibleDescription");
            this.PanelDoNotAskAgainWithBottomMargin.AccessibleName = (string)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.AccessibleName");
            this.PanelDoNotAskAgainWithBottomMargin.Anchor = (AnchorStyles)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Anchor");
            this.PanelDoNotAskAgainWithBottomMargin.AutoScroll = (bool)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.AutoScroll");
            this.PanelDoNotAskAgainWithBottomMargin.AutoScrollMargin = (Size)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.AutoScrollMargin");
            this.PanelDoNotAskAgainWithBottomMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.AutoScrollMinSize");
            this.PanelDoNotAskAgainWithBottomMargin.BackgroundImage = (Image)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.BackgroundImage");
            this.PanelDoNotAskAgainWithBottomMargin.Controls.AddRange(new Control[] { this.CheckBoxDoNotAskAgain, this.PanelDoNotAskAgainBottomMargin });
            this.PanelDoNotAskAgainWithBottomMargin.Dock = (DockStyle)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Dock");
            this.PanelDoNotAskAgainWithBottomMargin.Enabled = (bool)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Enabled");
            this.PanelDoNotAskAgainWithBottomMargin.Font = (Font)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Font");
            this.PanelDoNotAskAgainWithBottomMargin.ImeMode = (ImeMode)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.ImeMode");
            this.PanelDoNotAskAgainWithBottomMargin.Location = (Point)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Location");
            this.PanelDoNotAskAgainWithBottomMargin.Name = "PanelDoNotAskAgainWithBottomMargin";
            this.PanelDoNotAskAgainWithBottomMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.RightToLeft");
            this.PanelDoNotAskAgainWithBottomMargin.Size = (Size)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Size");
            this.PanelDoNotAskAgainWithBottomMargin.TabIndex = (int)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.TabIndex");
            this.PanelDoNotAskAgainWithBottomMargin.Text = resources.GetString("PanelDoNotAskAgainWithBottomMargin.Text");
            this.PanelDoNotAskAgainWithBottomMargin.Visible = (bool)resources.GetObject("PanelDoNotAskAgainWithBottomMargin.Visible");
            // 
            // CheckBoxDoNotAskAgain
            // 
            this.CheckBoxDoNotAskAgain.AccessibleDescription = (string)resources.GetObject("CheckBoxDoNotAskAgain.AccessibleDescription");
            this.CheckBoxDoNotAskAgain.AccessibleName = (string)resources.GetObject("CheckBoxDoNotAskAgain.AccessibleName");
            this.CheckBoxDoNotAskAgain.Anchor = (AnchorStyles)resources.GetObject("CheckBoxDoNotAskAgain.Anchor");
            this.CheckBoxDoNotAskAgain.Appearance = (Appearance)resources.GetObject("CheckBoxDoNotAskAgain.Appearance");
            this.CheckBoxDoNotAskAgain.BackgroundImage = (Image)resources.GetObject("CheckBoxDoNotAskAgain.BackgroundImage");
            this.CheckBoxDoNotAskAgain.CheckAlign = (ContentAlignment)resources.GetObject("CheckBoxDoNotAskAgain.CheckAlign");
            this.CheckBoxDoNotAskAgain.Dock = (DockStyle)resources.GetObject("CheckBoxDoNotAskAgain.Dock");
            this.CheckBoxDoNotAskAgain.Enabled = (bool)resources.GetObject("CheckBoxDoNotAskAgain.Enabled");
            this.CheckBoxDoNotAskAgain.FlatStyle = (FlatStyle)resources.GetObject("CheckBoxDoNotAskAgain.FlatStyle");
            this.CheckBoxDoNotAskAgain.Font = (Font)resources.GetObject("CheckBoxDoNotAskAgain.Font");
            this.CheckBoxDoNotAskAgain.Image = (Image)resources.GetObject("CheckBoxDoNotAskAgain.Image");
            this.CheckBoxDoNotAskAgain.ImageAlign = (ContentAlignment)resources.GetObject("CheckBoxDoNotAskAgain.ImageAlign");
            this.CheckBoxDoNotAskAgain.ImageIndex = (int)resources.GetObject("CheckBoxDoNotAskAgain.ImageIndex");
            this.CheckBoxDoNotAskAgain.ImeMode = (ImeMode)resources.GetObject("CheckBoxDoNotAskAgain.ImeMode");
            this.CheckBoxDoNotAskAgain.Location = (Point)resources.GetObject("CheckBoxDoNotAskAgain.Location");
            this.CheckBoxDoNotAskAgain.Name = "CheckBoxDoNotAskAgain";
            this.CheckBoxDoNotAskAgain.RightToLeft = (RightToLeft)resources.GetObject("CheckBoxDoNotAskAgain.RightToLeft");
            this.CheckBoxDoNotAskAgain.Size = (Size)resources.GetObject("CheckBoxDoNotAskAgain.Size");
            this.CheckBoxDoNotAskAgain.TabIndex = (int)resources.GetObject("CheckBoxDoNotAskAgain.TabIndex");
            this.CheckBoxDoNotAskAgain.Text = resources.GetString("CheckBoxDoNotAskAgain.Text");
            this.CheckBoxDoNotAskAgain.TextAlign = (ContentAlignment)resources.GetObject("CheckBoxDoNotAskAgain.TextAlign");
            this.CheckBoxDoNotAskAgain.Visible = (bool)resources.GetObject("CheckBoxDoNotAskAgain.Visible");
            // 
            // PanelDoNotAskAgainBottomMargin
            // 
            this.PanelDoNotAskAgainBottomMargin.AccessibleDescription = (string)resources.GetObject("PanelDoNotAskAgainBottomMargin.AccessibleDescription");
            this.PanelDoNotAskAgainBottomMargin.AccessibleName = (string)resources.GetObject("PanelDoNotAskAgainBottomMargin.AccessibleName");
            this.PanelDoNotAskAgainBottomMargin.Anchor = (AnchorStyles)resources.GetObject("PanelDoNotAskAgainBottomMargin.Anchor");
            this.PanelDoNotAskAgainBottomMargin.AutoScroll = (bool)resources.GetObject("PanelDoNotAskAgainBottomMargin.AutoScroll");
            this.PanelDoNotAskAgainBottomMargin.AutoScrollMargin = (Size)resources.GetObject("PanelDoNotAskAgainBottomMargin.AutoScrollMargin");
            this.PanelDoNotAskAgainBottomMargin.AutoScrollMinSize = (Size)resources.GetObject("PanelDoNotAskAgainBottomMargin.AutoScrollMinSize");
            this.PanelDoNotAskAgainBottomMargin.BackgroundImage = (Image)resources.GetObject("PanelDoNotAskAgainBottomMargin.BackgroundImage");
            this.PanelDoNotAskAgainBottomMargin.Dock = (DockStyle)resources.GetObject("PanelDoNotAskAgainBottomMargin.Dock");
            this.PanelDoNotAskAgainBottomMargin.Enabled = (bool)resources.GetObject("PanelDoNotAskAgainBottomMargin.Enabled");
            this.PanelDoNotAskAgainBottomMargin.Font = (Font)resources.GetObject("PanelDoNotAskAgainBottomMargin.Font");
            this.PanelDoNotAskAgainBottomMargin.ImeMode = (ImeMode)resources.GetObject("PanelDoNotAskAgainBottomMargin.ImeMode");
            this.PanelDoNotAskAgainBottomMargin.Location = (Point)resources.GetObject("PanelDoNotAskAgainBottomMargin.Location");
            this.PanelDoNotAskAgainBottomMargin.Name = "PanelDoNotAskAgainBottomMargin";
            this.PanelDoNotAskAgainBottomMargin.RightToLeft = (RightToLeft)resources.GetObject("PanelDoNotAskAgainBottomMargin.RightToLeft");
            this.PanelDoNotAskAgainBottomMargin.Size = (Size)resources.GetObject("PanelDoNotAskAgainBottomMargin.Size");
            this.PanelDoNotAskAgainBottomMargin.TabIndex = (int)resources.GetObject("PanelDoNotAskAgainBottomMargin.TabIndex");
            this.PanelDoNotAskAgainBottomMargin.Text = resources.GetString("PanelDoNotAskAgainBottomMargin.Text");
            this.PanelDoNotAskAgainBottomMargin.Visible = (bool)resources.GetObject("PanelDoNotAskAgainBottomMargin.Visible");
            // 
            // FormMessageBoxEx
            // 
            this.AccessibleDescription = (string)resources.GetObject("$this.AccessibleDescription");
            this.AccessibleName = (string)resources.GetObject("$this.AccessibleName");
            this.Anchor = (AnchorStyles)resources.GetObject("$this.Anchor");
            this.AutoScale = false;
            this.AutoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackColor = Color.FromArgb(160, 184, 248);
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.ClientSize = (Size)resources.GetObject("$this.ClientSize");
            this.Controls.AddRange(new Control[] { this.PanelDoNotAskAgainWithBottomMargin, this.PanelDetailsWithBottomMargin, this.PanelButtonsWithBottomMargin, this.PanelMessage });
            this.Dock = (DockStyle)resources.GetObject("$this.Dock");
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (Font)resources.GetObject("$this.Font");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (Point)resources.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
            this.Name = "FormMessageBoxEx";
            this.RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Visible = (bool)resources.GetObject("$this.Visible");
            this.Closed += new System.EventHandler(this.FormMessageBoxEx_Closed);
            this.VisibleChanged += new System.EventHandler(this.FormMessageBoxEx_VisibleChanged);
            this.PanelMessage.ResumeLayout(false);
            this.PanelIcon.ResumeLayout(false);
            this.PanelButtons.ResumeLayout(false);
            this.PanelDetails.ResumeLayout(false);
            this.PanelDetailsWithBottomMargin.ResumeLayout(false);
            this.PanelButtonsWithBottomMargin.ResumeLayout(false);
            this.PanelDoNotAskAgainWithBottomMargin.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Objects' events functions
        /// <summary>
        /// Also runs when the form is hidden, in which case only the layout is resumed. Layout is
        /// suspended so the visibility changes and the move are applied in one pass.
        /// </summary>
        void FormMessageBoxEx_VisibleChanged(object sender, System.EventArgs e)
        {
            this.SuspendLayout();
            // Centering uses the form's outer Width and Height. For example, mBounds at (0, 0,
            // 1024, 768) and a 300x150 form give a location of (362, 309). A form wider than
            // mBounds gets a negative offset on that axis.
            if (Visible)
            {
                // Set the correct controls' visibility property.
                SetVisibleControls();

                // Center the form in the center of the current WorkingArea or of the owner form bounds.
                DesktopLocation =
                    new Point((mBounds.Left + ((mBounds.Width - Width) / 2)),
                              (mBounds.Top + ((mBounds.Height - Height) / 2)));
            }
            // Resume layout, recompute the controls locations. 
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Shared Click handler for every answer link; the link's Tag decides the result.
        /// </summary>
        void ImageLink_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends a modal ShowDialog loop only after this handler returns,
            // so the Closed handler already sees the value stored on the next line.
            this.DialogResult = DialogResult.OK; 
            // Unboxing the Tag fails if SetCorrespondingDialogResultEx has not tagged this link
            // yet.
            mDialogResultEx = (DialogResultEx) ((ImageLink) sender).Tag;
        }

        /// <summary>
        /// The order matters: visibility is updated before sizes are computed, so the metrics see
        /// the details panel in its new state.
        /// </summary>
        void ImageLinkDetails_Click(object sender, EventArgs e)
        {
            // Go from "showing details" to "hiding details" 
            // or from "hiding details" to "showing details".
            mShowDetails = !mShowDetails;

            // Update the controls' visibility property.
            SetVisibleControls();

            // Reassign all button images.
            SetDetailsButtonImages();

            // Compute the new dialog dimension.
            ComputeDialogMetrics();

            // Resize controls accordingly.
            ResizeControlsAndDialog();
        }

        /// <summary>
        /// Reached when the form closes by the control box or the cancel key without a link click.
        /// </summary>
        void FormMessageBoxEx_Closed(object sender, System.EventArgs e)
        {
            if (mDialogResultEx == DialogResultEx.None)
            {
                // Example: a YesNo dialog closed with Alt+F4 yields Cancel, although no Cancel
                // link was shown.
                if (mMessageBoxExButtons == MessageBoxExButtons.OK)
                {
                    mDialogResultEx = DialogResultEx.OK;
                }
                else
                {
                    mDialogResultEx = DialogResultEx.Cancel;
                }
            }
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Buttons are only ever made visible here, never hidden. The "do not ask again" panel
        /// keeps its designer visibility when mShowDoNotAskAgain is false.
        /// </summary>
        void SetVisibleControls()
        {
            // Make all buttons visible.
            for (int i=0; i<mNumberOfButtons; i++)
            {
                mVisibleButtonsArray[i].Visible = true;
            }

            // Set the icon container's visible property.
            PanelIcon.Visible = !(mIcon == MessageBoxIcon.None);
            // The icon panel and the plain left margin are mutually exclusive, so the message
            // keeps a left indent either way.
            PanelMessageLeftMargin.Visible = mIcon == MessageBoxIcon.None;

            // When details are in use, the panel follows mShowDetails. Because mShowDetails starts
            // false, the first display shows only the toggle link, and the panel appears after the
            // first click.
            if (mUseDetails)
            {
                // Set the details container's visible property.
                PanelDetailsWithBottomMargin.Visible = mShowDetails;

                // Set the "details container button" (aka toggle button) visible property.
                ImageLinkDetails.Visible = true;
            }
            else
            {
                // Without details the toggle link stays hidden and the details panel's visibility
                // is left untouched.
                ImageLinkDetails.Visible = false;
            }

            if (mShowDoNotAskAgain)
            {
                // The panel is only ever shown here, never hidden, so once it is visible it stays
                // visible on later calls, such as those made by each details toggle.
                PanelDoNotAskAgainWithBottomMargin.Visible = true;
            }
        }

        /// <summary>
        /// Wraps the text at maxWidth with word trimming and rounds both axes up; for example a
        /// measured 120.3 x 15.2 becomes 121 x 16. Reading control.Handle creates the window handle
        /// if it does not exist yet.
        /// </summary>
        private Size ComputeMessageSize(string message, Control control, int maxWidth)
        {
            // The Graphics is created from the control's window so the measurement uses that
            // window's device context. It is disposed in the finally block even if MeasureString
            // throws.
            Graphics g = Graphics.FromHwnd(control.Handle);
            StringFormat stringFormat = StringFormat.GenericDefault;
            stringFormat.Trimming = StringTrimming.Word;

            SizeF size;
            try
            {
                // maxWidth caps the layout width, so long text wraps onto more lines and grows the
                // returned height rather than the width. A single long word is handled by the Word
                // trimming set above.
                size = g.MeasureString(message, control.Font, maxWidth, stringFormat);
            }
            finally
            {
                g.Dispose();
            }

            return new Size((int) Math.Ceiling(size.Width),
                            (int) Math.Ceiling(size.Height));
        }

        /// <summary>
        /// Sets the client size from mDialogSize, widens it if the window refused to shrink, then
        /// sizes the message row, label and details panel.
        /// </summary>
        private void ResizeControlsAndDialog()
        {
            // Compute the size of the border of the dialog box.
            int nBorderWidth = (Width - ClientSize.Width);

            // Resize dialog box accordingly to its default content size and not the other way around.
            // The 2 next lines are done this way because of a problem of Win32 message boxes
            // when resizing only a single axe.
            ClientSize = mDialogSize;
            // Example: requested client width 200, border 6, actual Width 250 after the
            // assignment; 244 > 200, so the client width becomes 244.
            if (Width-nBorderWidth > mDialogSize.Width)
            {
                mDialogSize.Width = Width-nBorderWidth;
                ClientSize = mDialogSize;
            }

            // Takes into account, the icons's size.
            if (PanelMessage.Height < mFirstRowSize.Height)
            {
                PanelMessage.Height = mFirstRowSize.Height;
            }

            // Keeps the stored size equal to what the window really accepted, so the next toggle
            // starts from actual values.
            mDialogSize = ClientSize;

            // mMessageSize is applied as is. It is not clipped to the client width just set, so it
            // must already fit the row.
            LabelMessage.Size = mMessageSize;

            if (mUseDetails)
            {
                PanelDetailsWithBottomMargin.Size = mThirdRowSize;
            }
        }

        /// <summary>
        /// Returns the links for a button set in the order listed; an unknown set throws
        /// ArgumentException.
        /// </summary>
        private ImageLink[] GetImageLinksToDisplay(MessageBoxExButtons messageBoxExButtons)
        {
            // The ArrayList collects a different number of links per case, from one for OK up to
            // five for YesYesAllNoNoAllCancel.
            ArrayList imageLinks = new ArrayList();

            // Each case lists its links in a fixed order. For example, YesNoCancel returns three
            // links, Yes then No then Cancel, and the array's Length is that count.
            switch (messageBoxExButtons)
            {
                case MessageBoxExButtons.AbortRetryIgnore : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkAbort, ImageLinkRetry, ImageLinkIgnore});
                    break;
                case MessageBoxExButtons.OK :
                    imageLinks.AddRange(new ImageLink[] {ImageLinkOK});
                    break;
                case MessageBoxExButtons.OKCancel : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkOK, ImageLinkCancel});
                    break;
                case MessageBoxExButtons.RetryCancel : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkRetry, ImageLinkCancel});
                    break;
                case MessageBoxExButtons.YesNo : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkNo});
                    break;
                case MessageBoxExButtons.YesNoCancel : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkNo, ImageLinkCancel});
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAll : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkYesAll, ImageLinkNo, ImageLinkNoAll});
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAllCancel : 
                    imageLinks.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkYesAll, ImageLinkNo, ImageLinkNoAll, ImageLinkCancel});
                    break;
                // Any value outside the eight listed sets, including an integer cast to the enum,
                // ends up here and throws.
                default :
                    throw new ArgumentException("Unsupported parameter: messageBoxExButtons");
            }

            // Passing typeof(ImageLink) makes ToArray build an ImageLink[] rather than an
            // object[], so the cast to ImageLink[] succeeds.
            return ((ImageLink[]) imageLinks.ToArray(typeof(ImageLink)));
        }

        /// <summary>
        /// True exactly for the sets that GetCancelButton maps to a link (the OK-only set or a set
        /// containing Cancel); false for AbortRetryIgnore, YesNo and YesYesAllNoNoAll.
        /// </summary>
        private bool GetShowControlBox(MessageBoxExButtons messageBoxExButtons)
        {
            // The false start value is never returned unchanged by accident: every listed case
            // assigns it explicitly, and the default case throws.
            bool showControlBox = false;

            switch (messageBoxExButtons)
            {
                case MessageBoxExButtons.AbortRetryIgnore : 
                    showControlBox = false;
                    break;
                case MessageBoxExButtons.OK :
                    showControlBox = true;
                    break;
                case MessageBoxExButtons.OKCancel : 
                    showControlBox = true;
                    break;
                case MessageBoxExButtons.RetryCancel : 
                    showControlBox = true;
                    break;
                case MessageBoxExButtons.YesNo : 
                    showControlBox = false;
                    break;
                case MessageBoxExButtons.YesNoCancel : 
                    showControlBox = true;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAll : 
                    showControlBox = false;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAllCancel : 
                    showControlBox = true;
                    break;
                default :
                    throw new ArgumentException("Unsupported parameter: messageBoxExButtons");
            }

            return (showControlBox);
        }

        /// <summary>
        /// Returns the link that stands for cancelling: OK for the OK-only set, Cancel where
        /// present, otherwise null.
        /// </summary>
        private ImageLink GetCancelButton(MessageBoxExButtons messageBoxExButtons)
        {
            ImageLink cancelButton = null;

            switch (messageBoxExButtons)
            {
                case MessageBoxExButtons.AbortRetryIgnore : 
                    cancelButton = null;
                    break;
                case MessageBoxExButtons.OK :
                    // For the OK-only set, the single OK link doubles as the cancel choice. This
                    // matches the Closed handler, which also falls back to OK for that set.
                    cancelButton = ImageLinkOK;
                    break;
                case MessageBoxExButtons.OKCancel : 
                    cancelButton = ImageLinkCancel;
                    break;
                case MessageBoxExButtons.RetryCancel : 
                    cancelButton = ImageLinkCancel;
                    break;
                case MessageBoxExButtons.YesNo : 
                    cancelButton = null;
                    break;
                case MessageBoxExButtons.YesNoCancel : 
                    cancelButton = ImageLinkCancel;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAll : 
                    cancelButton = null;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAllCancel : 
                    cancelButton = ImageLinkCancel;
                    break;
                default :
                    throw new ArgumentException("Unsupported parameter: messageBoxExButtons");
            }

            return (cancelButton);
        }

        /// <summary>
        /// Each Tag is unboxed by ImageLink_Click, so every answer link needs a tag before the
        /// dialog can be used.
        /// </summary>
        private void SetCorrespondingDialogResultEx()
        {
            // Set the correct DialogResultEx to attach to that button.
            ImageLinkAbort.Tag    = DialogResultEx.Abort;
            // ImageLinkDetails gets no Tag here. It is wired to its own handler, so
            // ImageLink_Click never unboxes a Tag from it.
            ImageLinkCancel.Tag   = DialogResultEx.Cancel;
            ImageLinkIgnore.Tag   = DialogResultEx.Ignore;
            ImageLinkNo.Tag       = DialogResultEx.No;
            ImageLinkNoAll.Tag    = DialogResultEx.NoAll;
            ImageLinkOK.Tag       = DialogResultEx.OK;
            ImageLinkRetry.Tag    = DialogResultEx.Retry;
            ImageLinkYes.Tag      = DialogResultEx.Yes;
            ImageLinkYesAll.Tag   = DialogResultEx.YesAll;
        }

        /// <summary>
        /// A beep is played only when there is an icon to show.
        /// </summary>
        private void InitializeIcon()
        {
            if (mIcon != MessageBoxIcon.None)
            {
                SetIcon();
                // The beep is played after SetIcon and depends only on mIcon, so it also plays
                // when SetIcon found no image for that value.
                MessageBeep((int) mIcon);
            }
        }

        /// <summary>
        /// Loads the icon image from the assembly's embedded resources; an icon value not matched
        /// below leaves the picture box unchanged.
        /// </summary>
        private void SetIcon()
        {
            Assembly thisExe;
            // The images are read from this same assembly by
            // SolvitraNonLocalizedResourceReader.ReadImage using a resource file name. If that
            // yields null, the picture box keeps its current image.
            thisExe = Assembly.GetExecutingAssembly();
            Image image = null;

            // The aliases Asterisk, Hand, Stop and Exclamation share the values of Information,
            // Error and Warning, so they reach the same cases as those four.
            switch (mIcon)
            {
                case MessageBoxIcon.Information : 
                    image = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Information.png");
                    break;
                case MessageBoxIcon.Error : 
                    image = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Error.png");
                    break;
                case MessageBoxIcon.Warning : 
                    image = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "warning.png");
                    break;
                case MessageBoxIcon.Question :
                    image = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Question.png");
                    break;
            }

            if (image != null)
            {
                PictureBoxIcon.Image = image;

                // Centers the picture in its panel, clamped at 0: a 48x48 panel and a 32x32
                // picture give (8, 8), and a picture larger than the panel stays at 0.
                Point location = new Point(Math.Max(0, (PanelIcon.Width - PictureBoxIcon.Width)/2),
                                           Math.Max(0, (PanelIcon.Height - PictureBoxIcon.Height)/2));
                PictureBoxIcon.Location = location;
            }
        }

        /// <summary>
        /// Does nothing when details are not used, leaving the designer images in place.
        /// </summary>
        private void SetDetailsButtonImages()
        {
            if (mUseDetails)
            {
                // ImageLinkDetails_Click calls this after flipping mShowDetails, so the images
                // shown always match the new state rather than the old one.
                if (mShowDetails)
                {
                    ImageLinkDetails.Image = mDetailsUpImage;
                    ImageLinkDetails.HoveringImage = mDetailsHoveringUpImage;
                }
                else
                {
                    ImageLinkDetails.Image = mDetailsDownImage;
                    ImageLinkDetails.HoveringImage = mDetailsHoveringDownImage;
                }
            }
        }

        /// <summary>
        /// Answers an end-of-session query with 1 and skips the base handler for that message, so
        /// an open dialog lets the session end instead of blocking it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_QUERYENDSESSION = 0x0011;

            if (m.Msg == WM_QUERYENDSESSION)
            {
                m.Result = new System.IntPtr(1);
                return;
            }

            // Every other message goes through normal Form processing, including the end-session
            // notification that arrives after the query.
            base.WndProc (ref m);
        }
        #endregion

    }
}
