/*
 * Builds and sizes a custom message box window. The constructor stores the caller's text, details,
 * buttons, icon and options, picks which image-link buttons to show, loads the icon and details
 * images, and then measures everything to size the dialog. The layout is three stacked rows: the
 * message with its icon, the buttons with the details toggle, and an optional details text box. An
 * optional "do not ask again" strip sits below them, and all of it is kept within a bounding
 * rectangle that comes from the caller or from a screen. ComputeDialogMetrics must run before
 * ResizeControlsAndDialog, and both run again whenever the details toggle is clicked. Each result
 * button carries its DialogResultEx in Tag, and either a click or the window closing sets the
 * value that the DialogResultEx property exposes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SolleNix
{
    /// <summary>
    /// Summary description for FormMessageBoxEx.
    /// </summary>
	internal class FormMessageBoxEx : System.Windows.Forms.Form
	{
		#region Class fields
        /// <summary>
        /// Owner window. When it is null, the constructor falls back to the active form, and that
        /// form's screen then supplies the default bounds.
        /// </summary>
        private System.Windows.Forms.IWin32Window mOwner;
        /// <summary>
        /// Message text as shown and as measured, padded with a line-break pair on both sides.
        /// </summary>
        private string mText;
        private string mDetails;
        private string mCaption;
        /// <summary>
        /// Area the dialog must fit in and is centered in. It also gives the maximum width passed
        /// to text measurement.
        /// </summary>
        private System.Drawing.Rectangle mBounds;
        private MessageBoxExButtons mMessageBoxExButtons;
        private System.Windows.Forms.MessageBoxIcon mIcon;
        private MessageBoxExDefaultButton mDefaultButton;
        private System.Windows.Forms.MessageBoxOptions mOptions;
        private bool mShowDoNotAskAgain;
        /// <summary>
        /// Measured size of the message text alone; LabelMessage is set to this size on resize.
        /// </summary>
        private System.Drawing.Size mMessageSize;
        /// <summary>
        /// Row sizes recomputed by ComputeDialogMetrics. The first row is the message plus icon,
        /// the second is the buttons plus details toggle, and the third is the details text box
        /// with its margins.
        /// </summary>
        private System.Drawing.Size mFirstRowSize;
        private System.Drawing.Size mSecondRowSize;
        private System.Drawing.Size mThirdRowSize;
        /// <summary>
        /// Client size the dialog is resized to. After resizing it holds the client size actually
        /// applied.
        /// </summary>
        private System.Drawing.Size mDialogSize;
        private int mNumberOfButtons;
        /// <summary>
        /// mUseDetails is fixed at construction and is true when the details text is non-empty.
        /// mShowDetails starts false and flips on each click of the details toggle.
        /// </summary>
        private bool mUseDetails;
        private bool mShowDetails;
        /// <summary>
        /// Buttons for the chosen set, in index order. AcceptButton indexes into this array with
        /// the default-button value.
        /// </summary>
        private ImageLink[] mVisibleButtonsArray;
        /// <summary>
        /// Up and down toggle images, normal and hover, loaded only when details exist.
        /// </summary>
        private System.Drawing.Image mDetailsDownImage;
        private System.Drawing.Image mDetailsUpImage;
        private System.Drawing.Image mDetailsHoveringDownImage;
        private System.Drawing.Image mDetailsHoveringUpImage;
        private System.Windows.Forms.Panel PanelMessage;
        private System.Windows.Forms.Panel PanelIcon;
        private System.Windows.Forms.PictureBox PictureBoxIcon;
        private System.Windows.Forms.Panel PanelButtons;
        private ImageLink ImageLinkDetails;
        private ImageLink ImageLinkAbort;
        private ImageLink ImageLinkOK;
        private ImageLink ImageLinkRetry;
        private ImageLink ImageLinkYes;
        private ImageLink ImageLinkYesAll;
        private ImageLink ImageLinkNo;
        private ImageLink ImageLinkNoAll;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkIgnore;
        private System.Windows.Forms.Panel PanelMessageLeftMargin;
        private System.Windows.Forms.Panel PanelButtonsMarginLeft;
        private System.Windows.Forms.Panel PanelDetails;
        private System.Windows.Forms.Panel PanelDetailsMarginLeft;
        private System.Windows.Forms.Panel PanelDetailsMarginRight;
        private System.Windows.Forms.Label LabelMessage;
        private System.Windows.Forms.Panel PanelDetailsWithBottomMargin;
        private System.Windows.Forms.Panel PanelButtonsWithBottomMargin;
        private System.Windows.Forms.Panel PanelButtonsBottomMargin;
        private System.Windows.Forms.Panel PanelDetailsBottomMargin;
        private System.Windows.Forms.TextBox TextBoxDetail;
        private System.Windows.Forms.Panel PanelDoNotAskAgainWithBottomMargin;
        private System.Windows.Forms.Panel PanelDoNotAskAgainBottomMargin;
        private System.Windows.Forms.CheckBox CheckBoxDoNotAskAgain;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;

        /// <summary>
        /// Win32 MessageBeep, called with the icon value to play the system sound for that icon.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(int uType);

        /// <summary>
        /// Adjusts control colors when the display runs at 8 bits per pixel; applied at the end of
        /// the constructor.
        /// </summary>
        private FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();
        /// <summary>
        /// Starts at None so the Closed handler can tell that no result button was clicked.
        /// </summary>
        private DialogResultEx mDialogResultEx = DialogResultEx.None;
        /// <summary>
        /// Floor for the details row: at least 300 wide and 40 high.
        /// </summary>
        private System.Drawing.Size mDetailsMinSize = new System.Drawing.Size(300, 40);

            private static System.Resources.ResourceManager StringManager = new System.Resources.ResourceManager("SolleNix.Strings", System.Reflection.Assembly.GetExecutingAssembly());
		#endregion

		#region Class constructor

        public FormMessageBoxEx(IWin32Window owner, string text, string details, string caption, Rectangle bounds,
            MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton,
            MessageBoxOptions options, bool showDoNotAskAgain)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            mOwner = owner;
            // The same padded string is measured in ComputeDialogMetrics, so the padding adds
            // height to the first row.
            mText = "\n\r" + text + "\n\r";
            mDetails = details;
            mCaption = caption;
            mBounds = bounds;
            mMessageBoxExButtons = buttons;
            mIcon = icon;
            mDefaultButton = defaultButton;
            mOptions = options;
            // The OKDontAskAgain set always shows the "do not ask again" check box.
            mShowDoNotAskAgain = showDoNotAskAgain || (buttons == MessageBoxExButtons.OKDontAskAgain);
            mFirstRowSize = new Size(0, 0);
            mSecondRowSize = new Size(0, 0);
            mThirdRowSize = new Size(0, 0);

            // Set message and caption
            this.LabelMessage.Text = mText;
            this.TextBoxDetail.Text = mDetails;
            this.Text = mCaption;

            // Set bounds
            if (mOwner == null)
            {
                // ActiveForm can itself be null, in which case the screen under the cursor is used
                // below.
                mOwner = ActiveForm;
            }
            // mBounds is not valid and mOwner is null, change mBounds's value so it fits into the screen
            if (mBounds.Size.IsEmpty)
            {
                Screen currentScreen;
                if (mOwner != null)
                {
                    // Uses the full bounds of the owner's screen, not the owner window's own
                    // bounds.
                    currentScreen = Screen.FromHandle(mOwner.Handle);
                    mBounds = currentScreen.Bounds;
                }
                else
                {
                    // If no screen contains the cursor, mBounds stays empty and the inflate below
                    // leaves it with zero size.
                    foreach (Screen temp in Screen.AllScreens)
                    {
                        if (temp.Bounds.Contains(Cursor.Position))
                        {
                            mBounds = temp.Bounds;
                            break;
                        }
                    }
                }
                // Shrinks each side by 18.5 percent of the size, truncated toward zero. A
                // 1920x1080 screen inflates by -355 and -199, giving a 1210x682 rectangle centered
                // on that screen.
                mBounds.Inflate((int)(mBounds.Width*-0.185), (int)(mBounds.Height*-0.185));
            }

            // Assign value to array mVisibleButtons, mNumberOfButtons
            SetCorrespondingDialogResultEx();
            // Tags are set first so any click can read them. The order of this array decides which
            // button the default-button value selects as AcceptButton: an integer value of 1 picks
            // the second entry, such as No for YesNo, and a value at or beyond the count throws
            // IndexOutOfRangeException.
            mVisibleButtonsArray = GetImageLinksToDisplay(mMessageBoxExButtons);
            mNumberOfButtons = mVisibleButtonsArray.Length;
            // Set details, if any.
            // For some unknown reason, the grids doesn't always keep its original width
            // so we make a copy of its width (mDetailsMinSize:Size) in order to re-assign its width
            // when necessary.
            mUseDetails = (mDetails.Length > 0);

            // Set buttons corresponding to mMessageBoxExButtons
            this.ControlBox = GetShowControlBox(mMessageBoxExButtons);
            // Escape triggers the returned button. Sets without OK or Cancel get null, so Escape
            // is not bound to any button there.
            this.CancelButton = GetCancelButton(mMessageBoxExButtons);

            // Details must be non-null because their Length was read above. An empty string skips
            // the image loading and leaves the toggle hidden.
            if (mUseDetails)
            {
                System.Reflection.Assembly thisExe;
                thisExe = System.Reflection.Assembly.GetExecutingAssembly();

                mDetailsDownImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Details_down.png");
                mDetailsUpImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Details_up.png");
                mDetailsHoveringDownImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Details_down.hot.png");
                mDetailsHoveringUpImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Details_up.hot.png");
                // Starts with the collapsed (down) images, because mShowDetails is still false at
                // this point.
                SetDetailsButtonImages();
            }

            // Set icon
            InitializeIcon();

            // Set default button
            this.AcceptButton = mVisibleButtonsArray[(int)mDefaultButton];

            // Set Options
            if ((mOptions & MessageBoxOptions.DefaultDesktopOnly) == MessageBoxOptions.DefaultDesktopOnly)
            {
                // DefaultDesktopOnly and ServiceNotification both throw, so a constructor given
                // either option never finishes building the window.
                throw new ArgumentException("Unsupported option: DefaultDesktopOnly");
            }
            // Right alignment and right-to-left reading only affect the message label, not the
            // details box.
            if ((mOptions & MessageBoxOptions.RightAlign) == MessageBoxOptions.RightAlign)
            {
                this.LabelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            }
            if ((mOptions & MessageBoxOptions.RtlReading) == MessageBoxOptions.RtlReading)
            {
                this.LabelMessage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }
            if ((mOptions & MessageBoxOptions.ServiceNotification) == MessageBoxOptions.ServiceNotification)
            {
                throw new ArgumentException("Unsupported option: ServiceNotification");
            }

            // Compute dialog dimension
            ComputeDialogMetrics();
            // Resize dialog to accommodate everything
            ResizeControlsAndDialog();

            // Disable palettized problem for 8bpp display
            mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
        }
		#endregion
		#region Class properties

        /// <summary>
        /// Holds None until the window closes, then either the clicked button's value or the
        /// fallback chosen in the Closed handler.
        /// </summary>
        public DialogResultEx DialogResultEx
        {
            get { return mDialogResultEx; }
        }

        /// <summary>
        /// Reads and writes the check box directly, so it works whether or not the strip is shown.
        /// </summary>
        public bool DoNotAskAgain
        {
            get { return CheckBoxDoNotAskAgain.Checked; }
            set { CheckBoxDoNotAskAgain.Checked = value; }
        }

		#endregion

		#region Class methods

        /// <summary>
        /// Runs when the form is shown or hidden. Layout is suspended so that the visibility
        /// changes and the move are applied in one pass.
        /// </summary>
        private void FormMessageBoxEx_VisibleChanged(object sender, System.EventArgs e)
        {
            this.SuspendLayout();

            if (this.Visible == true)
            {
                SetVisibleControls();
                // Centers the window in mBounds. With mBounds at (355,199) sized 1210x682 and a
                // 400x200 window, the location is (760,440).
                DesktopLocation = new Point(mBounds.Left + (mBounds.Width - this.Width) / 2, mBounds.Top + (mBounds.Height - this.Height) / 2);
            }

            this.ResumeLayout(true);
        }

        /// <summary>
        /// Shared by all result buttons. Each one reports OK to WinForms, and the real choice comes
        /// from the Tag set in SetCorrespondingDialogResultEx. When the form is shown modally,
        /// setting DialogResult ends the dialog after this handler returns, so the Tag value is
        /// already stored when the Closed handler checks it.
        /// </summary>
        private void ImageLink_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            mDialogResultEx = (DialogResultEx)((ImageLink)sender).Tag;
        }

        /// <summary>
        /// Order matters: the visibility and toggle images follow the new flag first, then the
        /// metrics are recomputed with or without the details row, and only then is the window
        /// resized.
        /// </summary>
        private void ImageLinkDetails_Click(object sender, System.EventArgs e)
        {
            mShowDetails = !mShowDetails;
            SetVisibleControls();
            SetDetailsButtonImages();
            ComputeDialogMetrics();
            ResizeControlsAndDialog();
        }

        private void FormMessageBoxEx_Closed(object sender, System.EventArgs e)
        {
            // If the dialog is closed with out clicking on any buttons, at this moment mDialogResultEx
            // is set to DialogResultEx.None. The case where the title bar "X" is clicked will make
            // mDialogResultEx set to DialogResultEx.Cancel. For the default case, if no button exists, we
            // set the dialogResultEx to .OK to simulate the messagebox behavior. If buttons are available
            // then we set the dialogresult to .Cancel
            if (mDialogResultEx == DialogResultEx.None)
            {
                // These sets have only an OK button, so closing without a click counts as OK.
                if ((mMessageBoxExButtons == MessageBoxExButtons.OK) || (mMessageBoxExButtons == MessageBoxExButtons.OKDontAskAgain))
                {
                    mDialogResultEx = DialogResultEx.OK;
                }
                else
                {
                    mDialogResultEx = DialogResultEx.Cancel;
                }
            }
        }

        /// <summary>
        /// Only switches the chosen buttons on; buttons outside the set keep the visibility they
        /// got at initialization. The "do not ask again" strip is likewise only ever switched on
        /// here.
        /// </summary>
        private void SetVisibleControls()
        {
            for (int i = 0; i < mNumberOfButtons; i++)
            {
                mVisibleButtonsArray[i].Visible = true;
            }
            // Exactly one of the icon panel and the plain left margin is shown, depending on
            // whether an icon is set.
            PanelIcon.Visible = (mIcon != MessageBoxIcon.None);
            PanelMessageLeftMargin.Visible = (mIcon == MessageBoxIcon.None);
            if (mUseDetails)
            {
                PanelDetailsWithBottomMargin.Visible = mShowDetails;
                ImageLinkDetails.Visible = true;
            }
            else
            {
                ImageLinkDetails.Visible = false;
            }
            if (mShowDoNotAskAgain)
            {
                PanelDoNotAskAgainWithBottomMargin.Visible = true;
            }
        }

        private void ComputeDialogMetrics()
        {
            // Compute size of first row: PanelMessage   
            if (mIcon == MessageBoxIcon.None)
            {
                // Message width is limited to the bounds width, minus the picture box width when
                // an icon takes part of the row.
                mMessageSize = ComputeMessageSize(mText, LabelMessage, mBounds.Width);
            }
            else
            {
                mMessageSize = ComputeMessageSize(mText, LabelMessage, mBounds.Width - PictureBoxIcon.Width);
            }

            mFirstRowSize = mMessageSize;
            // The row is at least as tall as the icon panel and, with an icon, wider by the
            // panel's width. For example, a 250x48 message beside a 60x60 icon panel gives a
            // 310x60 row.
            mFirstRowSize.Height = Math.Max(mFirstRowSize.Height, PanelIcon.Height);
            if (mIcon != MessageBoxIcon.None)   // When PanelIcon is empty, mIcon == MessageBoxIcon.None
            {
                mFirstRowSize.Width += PanelIcon.Width;
            }

            // Compute size of second row: PanelButtons + ImageLinkDetails
            mSecondRowSize = new Size(0, 0);
            int totalButtonsWidth = 0;
            int maxButtonsHeight = 0;

            // Row width is the sum of the visible buttons' widths and row height is the tallest
            // button. For example, two 80-wide buttons with a 10-wide left margin and a 30-wide
            // details toggle give a width of 200.
            foreach (ImageLink tempImageLink in mVisibleButtonsArray)
            {
                totalButtonsWidth += tempImageLink.Width;
                maxButtonsHeight = Math.Max(maxButtonsHeight, tempImageLink.Height);
            }
            mSecondRowSize.Width = totalButtonsWidth + PanelButtonsMarginLeft.Width;
            if (mUseDetails)
            {
                mSecondRowSize.Width += ImageLinkDetails.Width;
            }
            mSecondRowSize.Height = maxButtonsHeight + PanelButtonsBottomMargin.Height + 0;

            // Compute size of third row: mShowDetails, PanelDetails
            mThirdRowSize = new Size(0, 0);
            if (mUseDetails)
            {
                // Details are measured at the full bounds width, then widened by the left and
                // right margins.
                mThirdRowSize = ComputeMessageSize(mDetails, TextBoxDetail, mBounds.Width);
                mThirdRowSize.Width += PanelDetailsMarginLeft.Width + PanelDetailsMarginRight.Width;

                // Measuring one line gives the text height alone, so PreferredHeight minus it is
                // the text box's own border and padding. For example, three lines measuring 45,
                // one line measuring 15 and a PreferredHeight of 20 give 45 + 5 plus the bottom
                // margin.
                Size oneLineSize = ComputeMessageSize("TEST", TextBoxDetail, mBounds.Width);
                mThirdRowSize.Height += (TextBoxDetail.PreferredHeight - oneLineSize.Height) + PanelDetailsBottomMargin.Height;
                // The height is then floored at 40, and below the width is made no narrower than
                // the widest other row or 300.
                mThirdRowSize.Height = Math.Max(mDetailsMinSize.Height, mThirdRowSize.Height);

                // Also confine mThirdRowHeight to not exceed the mBounds.Width
                mThirdRowSize.Width = Math.Max(mThirdRowSize.Width, Math.Max(mFirstRowSize.Width, mSecondRowSize.Width));
                mThirdRowSize.Width = Math.Max(mDetailsMinSize.Width, mThirdRowSize.Width);
            }

            // Finally compute the size of the screen
            mDialogSize.Height = mFirstRowSize.Height + mSecondRowSize.Height;
            if (mShowDetails)
            {
                mDialogSize.Height += mThirdRowSize.Height;
                // If the dialog would exceed the bounds, the details row absorbs the overflow as
                // long as it can stay at least PreferredHeight tall. With bounds 682 and rows of
                // 100, 40 and 700, the total is 840, so the details shrink by 158 to 542 and the
                // dialog is 682. With rows of 700, 40 and 60, the details drop to PreferredHeight
                // (say 20) and the dialog is 760, still taller than the bounds.
                if (mDialogSize.Height > mBounds.Height)
                {
                    if (mThirdRowSize.Height - (mDialogSize.Height - mBounds.Height) >= TextBoxDetail.PreferredHeight)
                    {
                        mThirdRowSize.Height -= (mDialogSize.Height - mBounds.Height);
                        mDialogSize.Height = mBounds.Height;
                    }
                    else
                    {
                        mDialogSize.Height -= (mThirdRowSize.Height - TextBoxDetail.PreferredHeight);
                        mThirdRowSize.Height = TextBoxDetail.PreferredHeight;
                    }
                }
            }
            if (mShowDoNotAskAgain)
            {
                // The strip's height is added after the bounds check, so it can push the dialog
                // past the bounds.
                mDialogSize.Height += PanelDoNotAskAgainWithBottomMargin.Size.Height;
            }
            mDialogSize.Width = Math.Max(mThirdRowSize.Width, Math.Max(mFirstRowSize.Width, mSecondRowSize.Width));
        }

        /// <summary>
        /// Measures on the control's own window handle with its font. Width is capped at maxWidth,
        /// words wrap, and both dimensions round up, so 123.2 becomes 124.
        /// </summary>
        private Size ComputeMessageSize(string message, Control control, int maxWidth)
        {
            using (Graphics g = Graphics.FromHwnd(control.Handle))
            {
                StringFormat testSF = StringFormat.GenericDefault;
                testSF.Trimming = StringTrimming.Word;
                SizeF tempMessageSize = g.MeasureString(message, control.Font, maxWidth, testSF);
                return new Size((int)Math.Ceiling(tempMessageSize.Width), (int)Math.Ceiling(tempMessageSize.Height));
            }
        }

        private void ResizeControlsAndDialog()
        {
            // mDialogSize was computed based on screen dimension
            // Since it's already within screen dimension, simply display it and count if the width exceeds TitleBar width
            int WidthDifference = Size.Width - ClientSize.Width; // Width difference between outer and inner windows
            // Setting ClientSize may leave the window wider than requested when Windows keeps a
            // minimum width for the title bar.
            ClientSize = mDialogSize;
            if (Size.Width - WidthDifference > mDialogSize.Width)  // If horizontal shrink is not possible because of the Title Bar, then enlarge dialog mDialogSize
            {
                // For example, with a frame width of 16, a requested client width of 150 and an
                // actual window width of 250, the client width becomes 234.
                mDialogSize.Width = Size.Width - WidthDifference;
                ClientSize = mDialogSize;
            }

            // The message panel only grows, never shrinks, to fit the first row.
            if (PanelMessage.Height < mFirstRowSize.Height)
            {
                PanelMessage.Height = mFirstRowSize.Height;
            }
            // Stores the client size actually applied so that later reads see the real dimensions.
            mDialogSize = ClientSize;

            LabelMessage.Size = mMessageSize;
            if (mUseDetails)
            {
                // The outer details panel, including its bottom margin, takes the whole third-row
                // size.
                PanelDetailsWithBottomMargin.Size = mThirdRowSize;
            }
        }

        /// <summary>
        /// The order in the returned array is the index order used for the default button. Any
        /// value not listed throws ArgumentException, which happens in the constructor before the
        /// window is shown.
        /// </summary>
        private ImageLink[] GetImageLinksToDisplay(MessageBoxExButtons messageBoxExButtons)
        {
            ArrayList ResultArrayList = new ArrayList();
            switch (messageBoxExButtons)
            {
                case MessageBoxExButtons.AbortRetryIgnore:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkAbort, ImageLinkRetry, ImageLinkIgnore});
                    break;
                case MessageBoxExButtons.OK:
                case MessageBoxExButtons.OKDontAskAgain:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkOK});
                    break;
                case MessageBoxExButtons.OKCancel:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkOK, ImageLinkCancel});
                    break;
                case MessageBoxExButtons.RetryCancel:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkRetry, ImageLinkCancel});
                    break;
                case MessageBoxExButtons.YesNo:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkNo});
                    break;
                case MessageBoxExButtons.YesNoIgnore:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkNo, ImageLinkIgnore});
                    break;
                case MessageBoxExButtons.YesNoCancel:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkNo, ImageLinkCancel});
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAll:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkYesAll, ImageLinkNo, ImageLinkNoAll});
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAllCancel:
                    ResultArrayList.AddRange(new ImageLink[] {ImageLinkYes, ImageLinkYesAll, ImageLinkNo, ImageLinkNoAll, ImageLinkCancel});
                    break;
                default:
                    throw new ArgumentException("Unsupported parameter: messageBoxExButtons");
            }
            return (ImageLink[])ResultArrayList.ToArray(typeof(ImageLink));
        }

        /// <summary>
        /// Returns true exactly for the sets that contain OK or Cancel. These are the same sets for
        /// which GetCancelButton returns a button, so the title-bar close box is shown exactly
        /// where Escape also has a button.
        /// </summary>
        private bool GetShowControlBox(MessageBoxExButtons messageBoxExButtons)
        {
            bool result = false;
            switch (messageBoxExButtons)
            {
                case MessageBoxExButtons.AbortRetryIgnore:
                    result = false;
                    break;
                case MessageBoxExButtons.OK:
                case MessageBoxExButtons.OKDontAskAgain:
                    result = true;
                    break;
                case MessageBoxExButtons.OKCancel:
                    result = true;
                    break;
                case MessageBoxExButtons.RetryCancel:
                    result = true;
                    break;
                case MessageBoxExButtons.YesNo:
                case MessageBoxExButtons.YesNoIgnore:
                    result = false;
                    break;
                case MessageBoxExButtons.YesNoCancel:
                    result = true;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAll:
                    result = false;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAllCancel:
                    result = true;
                    break;
                default:
                    throw new ArgumentException("Unsupported parameter: messageBoxExButtons");
            }
            return result;
        }

        /// <summary>
        /// OK-only sets map Escape to OK and sets with Cancel map it to Cancel; the rest return
        /// null.
        /// </summary>
        private ImageLink GetCancelButton(MessageBoxExButtons messageBoxExButtons)
        {
            ImageLink result = null;
            switch (messageBoxExButtons)
            {
                case MessageBoxExButtons.AbortRetryIgnore:
                    result = null;
                    break;
                case MessageBoxExButtons.OK:
                case MessageBoxExButtons.OKDontAskAgain:
                    result = ImageLinkOK;
                    break;
                case MessageBoxExButtons.OKCancel:
                    result = ImageLinkCancel;
                    break;
                case MessageBoxExButtons.RetryCancel:
                    result = ImageLinkCancel;
                    break;
                case MessageBoxExButtons.YesNo:
                case MessageBoxExButtons.YesNoIgnore:
                    result = null;
                    break;
                case MessageBoxExButtons.YesNoCancel:
                    result = ImageLinkCancel;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAll:
                    result = null;
                    break;
                case MessageBoxExButtons.YesYesAllNoNoAllCancel:
                    result = ImageLinkCancel;
                    break;
                default:
                    throw new ArgumentException("Unsupported parameter: messageBoxExButtons");
            }
            return result;
        }

        /// <summary>
        /// The details toggle gets no Tag, because it has its own click handler and never sets a
        /// result.
        /// </summary>
        private void SetCorrespondingDialogResultEx()
        {
            ImageLinkAbort.Tag = DialogResultEx.Abort;
            ImageLinkCancel.Tag = DialogResultEx.Cancel;
            ImageLinkIgnore.Tag = DialogResultEx.Ignore;
            ImageLinkNo.Tag = DialogResultEx.No;
            ImageLinkNoAll.Tag = DialogResultEx.NoAll;
            ImageLinkOK.Tag = DialogResultEx.OK;
            ImageLinkRetry.Tag = DialogResultEx.Retry;
            ImageLinkYes.Tag = DialogResultEx.Yes;
            ImageLinkYesAll.Tag = DialogResultEx.YesAll;
        }

        /// <summary>
        /// With no icon there is neither an image nor a beep.
        /// </summary>
        private void InitializeIcon()
        {
            // If the message does not contain icon information, return directly
            if (mIcon == MessageBoxIcon.None)
            {
                return;
            }

            // MessageBoxIcon values equal the Win32 MB_ICON values that MessageBeep accepts, so
            // after the image is set the icon value is passed straight through.
            SetIcon();

            // Play audio associated with icon
            MessageBeep((int)mIcon);
        }

        /// <summary>
        /// Aliases such as Asterisk, Hand, Stop and Exclamation share values with these cases and
        /// load the same images. Any other value leaves the picture box unchanged.
        /// </summary>
        private void SetIcon()
        {
            System.Reflection.Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            Image newImage = null;
            switch (mIcon)
            {
                case MessageBoxIcon.Information:
                    newImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Information.png");
                    break;
                case MessageBoxIcon.Error:
                    newImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Error.png");
                    break;
                case MessageBoxIcon.Warning:
                    newImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "warning.png");
                    break;
                case MessageBoxIcon.Question:
                     newImage = SolvitraNonLocalizedResourceReader.ReadImage(thisExe, "Question.png");
                    break;
            }
            if (newImage != null)
            {
                PictureBoxIcon.Image = newImage;
                // Centers the picture box in the icon panel, clamped at 0. For example, a 32-wide
                // picture in a 60-wide panel sits at x 14.
                Point newLocation = new Point(Math.Max(0, (PanelIcon.Width - PictureBoxIcon.Width) / 2), Math.Max(0, (PanelIcon.Height - PictureBoxIcon.Height) / 2));
                PictureBoxIcon.Location = newLocation;
            }
        }

        /// <summary>
        /// Shows the up images while details are expanded and the down images while they are
        /// collapsed; does nothing when there are no details.
        /// </summary>
        private void SetDetailsButtonImages()
        {
            if (mUseDetails)
            {
                // Set Details picture edit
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
        /// Answering 1 to WM_QUERYENDSESSION tells Windows the session may end, and the message is
        /// not passed on to the base form.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x11)  // WM_QUERYENDSESSION
            {
                m.Result = (IntPtr)1;
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Only forwards to the base form; no further resources are released here.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose(disposing);
        }
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer code. Sizes, positions and other layout values come from the form's resources
		/// through ApplyResources. All nine result buttons get ImageLink_Click, the details toggle
		/// gets its own handler, and the Closed and VisibleChanged handlers are attached here.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessageBoxEx));
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.PanelMessage = new System.Windows.Forms.Panel();
            this.LabelMessage = new System.Windows.Forms.Label();
            this.PanelMessageLeftMargin = new System.Windows.Forms.Panel();
            this.PanelIcon = new System.Windows.Forms.Panel();
            this.PictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.PanelButtons = new System.Windows.Forms.Panel();
            this.PanelButtonsMarginLeft = new System.Windows.Forms.Panel();
            this.PanelDetails = new System.Windows.Forms.Panel();
            this.TextBoxDetail = new System.Windows.Forms.TextBox();
            this.PanelDetailsMarginRight = new System.Windows.Forms.Panel();
            this.PanelDetailsMarginLeft = new System.Windows.Forms.Panel();
            this.PanelDetailsWithBottomMargin = new System.Windows.Forms.Panel();
            this.PanelDetailsBottomMargin = new System.Windows.Forms.Panel();
            this.PanelButtonsWithBottomMargin = new System.Windows.Forms.Panel();
            this.PanelButtonsBottomMargin = new System.Windows.Forms.Panel();
            this.PanelDoNotAskAgainWithBottomMargin = new System.Windows.Forms.Panel();
            this.CheckBoxDoNotAskAgain = new System.Windows.Forms.CheckBox();
            this.PanelDoNotAskAgainBottomMargin = new System.Windows.Forms.Panel();
            this.ImageLinkDetails = new SolleNix.ImageLink();
            this.ImageLinkAbort = new SolleNix.ImageLink();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkRetry = new SolleNix.ImageLink();
            this.ImageLinkYes = new SolleNix.ImageLink();
            this.ImageLinkYesAll = new SolleNix.ImageLink();
            this.ImageLinkNo = new SolleNix.ImageLink();
            this.ImageLinkNoAll = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkIgnore = new SolleNix.ImageLink();
            this.PanelMessage.SuspendLayout();
            this.PanelIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxIcon)).BeginInit();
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
            resources.ApplyResources(this.SaveFileDialog, "SaveFileDialog");
            // 
            // PanelMessage
            // 
            this.PanelMessage.AccessibleDescription = null;
            this.PanelMessage.AccessibleName = null;
            resources.ApplyResources(this.PanelMessage, "PanelMessage");
            this.PanelMessage.BackgroundImage = null;
            this.PanelMessage.Controls.Add(this.LabelMessage);
            this.PanelMessage.Controls.Add(this.PanelMessageLeftMargin);
            this.PanelMessage.Controls.Add(this.PanelIcon);
            this.PanelMessage.Font = null;
            this.PanelMessage.Name = "PanelMessage";
            // 
            // LabelMessage
            // 
            this.LabelMessage.AccessibleDescription = null;
            this.LabelMessage.AccessibleName = null;
            resources.ApplyResources(this.LabelMessage, "LabelMessage");
            this.LabelMessage.Name = "LabelMessage";
            this.LabelMessage.UseMnemonic = false;
            // 
            // PanelMessageLeftMargin
            // 
            this.PanelMessageLeftMargin.AccessibleDescription = null;
            this.PanelMessageLeftMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelMessageLeftMargin, "PanelMessageLeftMargin");
            this.PanelMessageLeftMargin.BackgroundImage = null;
            this.PanelMessageLeftMargin.Font = null;
            this.PanelMessageLeftMargin.Name = "PanelMessageLeftMargin";
            // 
            // PanelIcon
            // 
            this.PanelIcon.AccessibleDescription = null;
            this.PanelIcon.AccessibleName = null;
            resources.ApplyResources(this.PanelIcon, "PanelIcon");
            this.PanelIcon.BackgroundImage = null;
            this.PanelIcon.Controls.Add(this.PictureBoxIcon);
            this.PanelIcon.Font = null;
            this.PanelIcon.Name = "PanelIcon";
            // 
            // PictureBoxIcon
            // 
            this.PictureBoxIcon.AccessibleDescription = null;
            this.PictureBoxIcon.AccessibleName = null;
            resources.ApplyResources(this.PictureBoxIcon, "PictureBoxIcon");
            this.PictureBoxIcon.BackgroundImage = null;
            this.PictureBoxIcon.Font = null;
            this.PictureBoxIcon.ImageLocation = null;
            this.PictureBoxIcon.Name = "PictureBoxIcon";
            this.PictureBoxIcon.TabStop = false;
            // 
            // PanelButtons
            // 
            this.PanelButtons.AccessibleDescription = null;
            this.PanelButtons.AccessibleName = null;
            resources.ApplyResources(this.PanelButtons, "PanelButtons");
            this.PanelButtons.BackgroundImage = null;
            this.PanelButtons.Controls.Add(this.ImageLinkDetails);
            this.PanelButtons.Controls.Add(this.ImageLinkAbort);
            this.PanelButtons.Controls.Add(this.ImageLinkOK);
            this.PanelButtons.Controls.Add(this.ImageLinkRetry);
            this.PanelButtons.Controls.Add(this.ImageLinkYes);
            this.PanelButtons.Controls.Add(this.ImageLinkYesAll);
            this.PanelButtons.Controls.Add(this.ImageLinkNo);
            this.PanelButtons.Controls.Add(this.ImageLinkNoAll);
            this.PanelButtons.Controls.Add(this.ImageLinkCancel);
            this.PanelButtons.Controls.Add(this.ImageLinkIgnore);
            this.PanelButtons.Controls.Add(this.PanelButtonsMarginLeft);
            this.PanelButtons.Font = null;
            this.PanelButtons.Name = "PanelButtons";
            // 
            // PanelButtonsMarginLeft
            // 
            this.PanelButtonsMarginLeft.AccessibleDescription = null;
            this.PanelButtonsMarginLeft.AccessibleName = null;
            resources.ApplyResources(this.PanelButtonsMarginLeft, "PanelButtonsMarginLeft");
            this.PanelButtonsMarginLeft.BackgroundImage = null;
            this.PanelButtonsMarginLeft.Font = null;
            this.PanelButtonsMarginLeft.Name = "PanelButtonsMarginLeft";
            // 
            // PanelDetails
            // 
            this.PanelDetails.AccessibleDescription = null;
            this.PanelDetails.AccessibleName = null;
            resources.ApplyResources(this.PanelDetails, "PanelDetails");
            this.PanelDetails.BackgroundImage = null;
            this.PanelDetails.Controls.Add(this.TextBoxDetail);
            this.PanelDetails.Controls.Add(this.PanelDetailsMarginRight);
            this.PanelDetails.Controls.Add(this.PanelDetailsMarginLeft);
            this.PanelDetails.Font = null;
            this.PanelDetails.Name = "PanelDetails";
            // 
            // TextBoxDetail
            // 
            this.TextBoxDetail.AccessibleDescription = null;
            this.TextBoxDetail.AccessibleName = null;
            resources.ApplyResources(this.TextBoxDetail, "TextBoxDetail");
            this.TextBoxDetail.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.TextBoxDetail.BackgroundImage = null;
            this.TextBoxDetail.Font = null;
            this.TextBoxDetail.Name = "TextBoxDetail";
            this.TextBoxDetail.ReadOnly = true;
            // 
            // PanelDetailsMarginRight
            // 
            this.PanelDetailsMarginRight.AccessibleDescription = null;
            this.PanelDetailsMarginRight.AccessibleName = null;
            resources.ApplyResources(this.PanelDetailsMarginRight, "PanelDetailsMarginRight");
            this.PanelDetailsMarginRight.BackgroundImage = null;
            this.PanelDetailsMarginRight.Font = null;
            this.PanelDetailsMarginRight.Name = "PanelDetailsMarginRight";
            // 
            // PanelDetailsMarginLeft
            // 
            this.PanelDetailsMarginLeft.AccessibleDescription = null;
            this.PanelDetailsMarginLeft.AccessibleName = null;
            resources.ApplyResources(this.PanelDetailsMarginLeft, "PanelDetailsMarginLeft");
            this.PanelDetailsMarginLeft.BackgroundImage = null;
            this.PanelDetailsMarginLeft.Font = null;
            this.PanelDetailsMarginLeft.Name = "PanelDetailsMarginLeft";
            // 
            // PanelDetailsWithBottomMargin
            // 
            this.PanelDetailsWithBottomMargin.AccessibleDescription = null;
            this.PanelDetailsWithBottomMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelDetailsWithBottomMargin, "PanelDetailsWithBottomMargin");
            this.PanelDetailsWithBottomMargin.BackgroundImage = null;
            this.PanelDetailsWithBottomMargin.Controls.Add(this.PanelDetails);
            this.PanelDetailsWithBottomMargin.Controls.Add(this.PanelDetailsBottomMargin);
            this.PanelDetailsWithBottomMargin.Font = null;
            this.PanelDetailsWithBottomMargin.Name = "PanelDetailsWithBottomMargin";
            // 
            // PanelDetailsBottomMargin
            // 
            this.PanelDetailsBottomMargin.AccessibleDescription = null;
            this.PanelDetailsBottomMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelDetailsBottomMargin, "PanelDetailsBottomMargin");
            this.PanelDetailsBottomMargin.BackgroundImage = null;
            this.PanelDetailsBottomMargin.Font = null;
            this.PanelDetailsBottomMargin.Name = "PanelDetailsBottomMargin";
            // 
            // PanelButtonsWithBottomMargin
            // 
            this.PanelButtonsWithBottomMargin.AccessibleDescription = null;
            this.PanelButtonsWithBottomMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelButtonsWithBottomMargin, "PanelButtonsWithBottomMargin");
            this.PanelButtonsWithBottomMargin.BackgroundImage = null;
            this.PanelButtonsWithBottomMargin.Controls.Add(this.PanelButtonsBottomMargin);
            this.PanelButtonsWithBottomMargin.Controls.Add(this.PanelButtons);
            this.PanelButtonsWithBottomMargin.Font = null;
            this.PanelButtonsWithBottomMargin.Name = "PanelButtonsWithBottomMargin";
            // 
            // PanelButtonsBottomMargin
            // 
            this.PanelButtonsBottomMargin.AccessibleDescription = null;
            this.PanelButtonsBottomMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelButtonsBottomMargin, "PanelButtonsBottomMargin");
            this.PanelButtonsBottomMargin.BackgroundImage = null;
            this.PanelButtonsBottomMargin.Font = null;
            this.PanelButtonsBottomMargin.Name = "PanelButtonsBottomMargin";
            // 
            // PanelDoNotAskAgainWithBottomMargin
            // 
            this.PanelDoNotAskAgainWithBottomMargin.AccessibleDescription = null;
            this.PanelDoNotAskAgainWithBottomMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelDoNotAskAgainWithBottomMargin, "PanelDoNotAskAgainWithBottomMargin");
            this.PanelDoNotAskAgainWithBottomMargin.BackgroundImage = null;
            this.PanelDoNotAskAgainWithBottomMargin.Controls.Add(this.CheckBoxDoNotAskAgain);
            this.PanelDoNotAskAgainWithBottomMargin.Controls.Add(this.PanelDoNotAskAgainBottomMargin);
            this.PanelDoNotAskAgainWithBottomMargin.Font = null;
            this.PanelDoNotAskAgainWithBottomMargin.Name = "PanelDoNotAskAgainWithBottomMargin";
            // 
            // CheckBoxDoNotAskAgain
            // 
            this.CheckBoxDoNotAskAgain.AccessibleDescription = null;
            this.CheckBoxDoNotAskAgain.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxDoNotAskAgain, "CheckBoxDoNotAskAgain");
            this.CheckBoxDoNotAskAgain.BackgroundImage = null;
            this.CheckBoxDoNotAskAgain.Font = null;
            this.CheckBoxDoNotAskAgain.Name = "CheckBoxDoNotAskAgain";
            // 
            // PanelDoNotAskAgainBottomMargin
            // 
            this.PanelDoNotAskAgainBottomMargin.AccessibleDescription = null;
            this.PanelDoNotAskAgainBottomMargin.AccessibleName = null;
            resources.ApplyResources(this.PanelDoNotAskAgainBottomMargin, "PanelDoNotAskAgainBottomMargin");
            this.PanelDoNotAskAgainBottomMargin.BackgroundImage = null;
            this.PanelDoNotAskAgainBottomMargin.Font = null;
            this.PanelDoNotAskAgainBottomMargin.Name = "PanelDoNotAskAgainBottomMargin";
            // 
            // ImageLinkDetails
            // 
            this.ImageLinkDetails.AccessibleDescription = null;
            this.ImageLinkDetails.AccessibleName = null;
            this.ImageLinkDetails.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDetails, "ImageLinkDetails");
            this.ImageLinkDetails.BackgroundImage = null;
            this.ImageLinkDetails.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDetails.HoveringImage")));
            this.ImageLinkDetails.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDetails.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkDetails.Image")));
            this.ImageLinkDetails.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDetails.Name = "ImageLinkDetails";
            this.ImageLinkDetails.Click += new System.EventHandler(this.ImageLinkDetails_Click);
            // 
            // ImageLinkAbort
            // 
            this.ImageLinkAbort.AccessibleDescription = null;
            this.ImageLinkAbort.AccessibleName = null;
            this.ImageLinkAbort.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkAbort, "ImageLinkAbort");
            this.ImageLinkAbort.BackgroundImage = null;
            this.ImageLinkAbort.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkAbort.HoveringImage")));
            this.ImageLinkAbort.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkAbort.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkAbort.Image")));
            this.ImageLinkAbort.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkAbort.Name = "ImageLinkAbort";
            this.ImageLinkAbort.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.AccessibleDescription = null;
            this.ImageLinkOK.AccessibleName = null;
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.BackgroundImage = null;
            this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.HoveringImage")));
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.Image")));
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkRetry
            // 
            this.ImageLinkRetry.AccessibleDescription = null;
            this.ImageLinkRetry.AccessibleName = null;
            this.ImageLinkRetry.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkRetry, "ImageLinkRetry");
            this.ImageLinkRetry.BackgroundImage = null;
            this.ImageLinkRetry.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkRetry.HoveringImage")));
            this.ImageLinkRetry.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkRetry.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkRetry.Image")));
            this.ImageLinkRetry.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkRetry.Name = "ImageLinkRetry";
            this.ImageLinkRetry.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkYes
            // 
            this.ImageLinkYes.AccessibleDescription = null;
            this.ImageLinkYes.AccessibleName = null;
            this.ImageLinkYes.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkYes, "ImageLinkYes");
            this.ImageLinkYes.BackgroundImage = null;
            this.ImageLinkYes.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkYes.HoveringImage")));
            this.ImageLinkYes.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkYes.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkYes.Image")));
            this.ImageLinkYes.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkYes.Name = "ImageLinkYes";
            this.ImageLinkYes.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkYesAll
            // 
            this.ImageLinkYesAll.AccessibleDescription = null;
            this.ImageLinkYesAll.AccessibleName = null;
            this.ImageLinkYesAll.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkYesAll, "ImageLinkYesAll");
            this.ImageLinkYesAll.BackgroundImage = null;
            this.ImageLinkYesAll.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkYesAll.HoveringImage")));
            this.ImageLinkYesAll.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkYesAll.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkYesAll.Image")));
            this.ImageLinkYesAll.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkYesAll.Name = "ImageLinkYesAll";
            this.ImageLinkYesAll.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkNo
            // 
            this.ImageLinkNo.AccessibleDescription = null;
            this.ImageLinkNo.AccessibleName = null;
            this.ImageLinkNo.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkNo, "ImageLinkNo");
            this.ImageLinkNo.BackgroundImage = null;
            this.ImageLinkNo.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkNo.HoveringImage")));
            this.ImageLinkNo.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNo.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkNo.Image")));
            this.ImageLinkNo.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNo.Name = "ImageLinkNo";
            this.ImageLinkNo.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkNoAll
            // 
            this.ImageLinkNoAll.AccessibleDescription = null;
            this.ImageLinkNoAll.AccessibleName = null;
            this.ImageLinkNoAll.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkNoAll, "ImageLinkNoAll");
            this.ImageLinkNoAll.BackgroundImage = null;
            this.ImageLinkNoAll.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkNoAll.HoveringImage")));
            this.ImageLinkNoAll.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNoAll.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkNoAll.Image")));
            this.ImageLinkNoAll.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNoAll.Name = "ImageLinkNoAll";
            this.ImageLinkNoAll.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = null;
            this.ImageLinkCancel.AccessibleName = null;
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.BackgroundImage = null;
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // ImageLinkIgnore
            // 
            this.ImageLinkIgnore.AccessibleDescription = null;
            this.ImageLinkIgnore.AccessibleName = null;
            this.ImageLinkIgnore.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkIgnore, "ImageLinkIgnore");
            this.ImageLinkIgnore.BackgroundImage = null;
            this.ImageLinkIgnore.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkIgnore.HoveringImage")));
            this.ImageLinkIgnore.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkIgnore.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkIgnore.Image")));
            this.ImageLinkIgnore.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkIgnore.Name = "ImageLinkIgnore";
            this.ImageLinkIgnore.Click += new System.EventHandler(this.ImageLink_Click);
            // 
            // FormMessageBoxEx
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = null;
            this.Controls.Add(this.PanelDoNotAskAgainWithBottomMargin);
            this.Controls.Add(this.PanelDetailsWithBottomMargin);
            this.Controls.Add(this.PanelButtonsWithBottomMargin);
            this.Controls.Add(this.PanelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessageBoxEx";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.Closed += new System.EventHandler(this.FormMessageBoxEx_Closed);
            this.VisibleChanged += new System.EventHandler(this.FormMessageBoxEx_VisibleChanged);
            this.PanelMessage.ResumeLayout(false);
            this.PanelIcon.ResumeLayout(false);
            this.PanelIcon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxIcon)).EndInit();
            this.PanelButtons.ResumeLayout(false);
            this.PanelDetails.ResumeLayout(false);
            this.PanelDetails.PerformLayout();
            this.PanelDetailsWithBottomMargin.ResumeLayout(false);
            this.PanelButtonsWithBottomMargin.ResumeLayout(false);
            this.PanelDoNotAskAgainWithBottomMargin.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Class events (none)
		#endregion
	}
}
