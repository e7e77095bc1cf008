/*
 * Combines a picture box and a link label inside a panel so the pair acts as one clickable link
 * and, through IButtonControl, as a dialog button. Clicks, link clicks, mnemonics and the Space
 * key from either child all end in the panel's own Click. The children's mouse enter and leave
 * events are relayed to the panel, so one hover flag, mMouseInside, drives both the shown image
 * and the link's underline or color. GetImageByState resolves the enabled state, hover and the
 * three stored images into one picture. UpdateLayout recomputes child positions whenever the panel
 * resizes or the image or margin changes. The Reset and ShouldSerialize pairs follow the
 * designer's naming convention for default values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolleNix
{
    /// <summary>
    // This control is a panel with:
    // 1. On the left side, a picture box with an image displayed under certain states.
    // 2. On the right side, a link label with settable states.
    /// </summary>
    [DefaultProperty("LinkText"), DefaultEvent("Click")]
    public class ImageLink : Panel, IButtonControl
    {
        /// <summary>
        /// Both are created in InitializeComponent; UpdateLayout checks them for null and does
        /// nothing until they exist.
        /// </summary>
        private PictureBox PictureBoxInternal;
        private LinkLabelWithMnemonic LinkLabelInternal;
        private const int mPictureBoxWidthDefault = 32;
        private const int mMarginDefault = 2;

        private Color mDefaultActiveLinkColor = SystemColors.ControlText;
        private string mDefaultLinkText = "Link";
        private ContentAlignment mDefaultTextAlign = ContentAlignment.MiddleLeft;
        private Image mImage = null;
        private Image mHoveringImage = null;
        /// <summary>
        /// The Image setter always derives mDisabledImage from mImage through
        /// GenerateDisabledImage, and ResetImage clears the two together, so it is never set on its
        /// own.
        /// </summary>
        [NonSerialized] private Image mDisabledImage = null;
        private int mMargin = mMarginDefault;
        /// <summary>
        /// True while the pointer is over the panel or either child; only the panel's MouseEnter
        /// and MouseLeave handlers set it, and GetImageByState and GetLinkColorByState read it.
        /// </summary>
        [NonSerialized] private bool mMouseInside = false;

        private Color mDefaultLinkColor = SystemColors.ControlText;
        /// <summary>
        /// GetLinkColorByState picks between mNormalLinkColor and mHoverLinkColor, and the label's
        /// LinkColor is rewritten from them whenever either color is set or reset.
        /// </summary>
        private Color mNormalLinkColor = SystemColors.ControlText;
        private Color mDefaultHoverLinkColor = SystemColors.ControlText;
        private Color mHoverLinkColor = SystemColors.ControlText;

        private Cursor mDefaultCursor = Cursors.Hand;
        /// <summary>
        /// Holds the cursor the user chose; the Cursor getter returns it even while UpdateCursor
        /// shows a different cursor for a disabled control.
        /// </summary>
        private Cursor mNormalCursor = Cursors.Hand;

        private bool mShowUnderlined = true;
        /// <summary>
        /// Width computed by UpdateLayout; LinkLabelInternal_SizeChanged restores the label to this
        /// width whenever anything else changes it.
        /// </summary>
        private int mLinkLabelWidth = 0;

        /// <summary>
        /// mMyDialogResult only ever holds a defined DialogResult, because its setter ignores any
        /// other value.
        /// </summary>
        DialogResult mMyDialogResult = DialogResult.None;
        bool mIsDefault = false;

        private System.ComponentModel.Container components = null;

        public ImageLink()
        {
            InitializeComponent();

            // Owner painting with double buffering, painting only in WM_PAINT, and ResizeRedraw
            // together repaint the whole panel on each size change without flicker. Transparent
            // back colors are allowed so the panel can blend with its parent.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // Positions the children for the initial 216 by 32 size set in InitializeComponent:
            // the label gets width 216 - 32 - 2 - 1 = 181 at x 34, with height 30.
            UpdateLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The images passed to Image and HoveringImage are disposed here along with the
                // generated faded copy, so once assigned they belong to the control and must not
                // be used after it is disposed.
                if (mImage != null)
                {
                    mImage.Dispose();
                }
                if (mDisabledImage != null)
                {
                    mDisabledImage.Dispose();
                }
                if (mHoveringImage != null)
                {
                    mHoveringImage.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both children and wires their events to the panel. The picture box AutoSizes to
        /// its image and the label starts with no underline. Both children forward mouse enter,
        /// leave and click so the panel acts as one surface.
        /// </summary>
        private void InitializeComponent()
        {
            this.PictureBoxInternal = new PictureBox();
            this.LinkLabelInternal = new LinkLabelWithMnemonic();
            this.SuspendLayout();

            this.PictureBoxInternal.Cursor = Cursors.Hand;
            this.PictureBoxInternal.Name = "PictureBoxInternal";
            this.PictureBoxInternal.Size = new Size(mPictureBoxWidthDefault, mPictureBoxWidthDefault);
            this.PictureBoxInternal.SizeMode = PictureBoxSizeMode.AutoSize;
            this.PictureBoxInternal.TabIndex = 2;
            this.PictureBoxInternal.TabStop = false;
            this.PictureBoxInternal.Click += new EventHandler(Internal_Click);
            this.PictureBoxInternal.MouseEnter += new EventHandler(ImageLinkInternalSection_MouseEnter);
            this.PictureBoxInternal.MouseLeave += new EventHandler(ImageLinkInternalSection_MouseLeave);
            
            this.LinkLabelInternal.Cursor = Cursors.Hand;
            this.LinkLabelInternal.LinkBehavior = LinkBehavior.NeverUnderline;
            this.LinkLabelInternal.LinkColor = SystemColors.ControlText;
            this.LinkLabelInternal.Location = new Point(mPictureBoxWidthDefault + mMarginDefault, 0);
            this.LinkLabelInternal.Name = "LinkLabelInternal";
            this.LinkLabelInternal.Size = new Size(282, mPictureBoxWidthDefault);
            this.LinkLabelInternal.TabIndex = 1;
            this.LinkLabelInternal.TextAlign = ContentAlignment.MiddleLeft;
            this.LinkLabelInternal.Click += new EventHandler(InternalLinkLabel_Click);
            this.LinkLabelInternal.LinkClicked += new LinkLabelLinkClickedEventHandler(InternalLinkLabel_LinkClicked);
            this.LinkLabelInternal.SizeChanged += new EventHandler(LinkLabelInternal_SizeChanged);
            this.LinkLabelInternal.MouseEnter += new EventHandler(ImageLinkInternalSection_MouseEnter);
            this.LinkLabelInternal.KeyDown += new KeyEventHandler(Internal_KeyDown);
            this.LinkLabelInternal.MouseLeave += new EventHandler(ImageLinkInternalSection_MouseLeave);
            
            this.Controls.AddRange(new Control[] { this.PictureBoxInternal, this.LinkLabelInternal});
            this.Cursor = Cursors.Hand;
            this.Size = new Size(216, mPictureBoxWidthDefault);
            this.EnabledChanged += new EventHandler(ImageLink_EnabledChanged);
            this.MouseEnter += new EventHandler(ImageLink_MouseEnter);
            this.MouseLeave += new EventHandler(ImageLink_MouseLeave);
            this.ResumeLayout(false);
        }


        #region IButtonConnection Interface implementation

        // Gets or sets the value returned to the parent form when the control is clicked.
        DialogResult IButtonControl.DialogResult
        {
            get 
            {
                return mMyDialogResult;
            }
            set 
            {
                // Validate enum
                if (Enum.IsDefined(typeof(DialogResult), value))
                {
                    // Reached only for defined DialogResult values; any other value, such as an
                    // out-of-range integer cast to the enum, is ignored and the previous result
                    // kept.
                    mMyDialogResult = value;
                }
            }
        }

        // Notifies the control that it is the default button so that its appearance and behavior is adjusted accordingly.
        void IButtonControl.NotifyDefault(bool value)
        {
            if (mIsDefault != value)
            {
                mIsDefault = value;
            }
        }

        // Simulates a click on the control.
        void IButtonControl.PerformClick()
        {
            // Raises Click only when the label can be selected, so the form's accept or cancel
            // handling does nothing while the control is disabled or hidden; unlike a mouse click,
            // focus is not moved.
            if (this.LinkLabelInternal.CanSelect)
            {
                this.OnClick(new EventArgs());
            }
        }
        #endregion

        #region Events



        private void Internal_Click(Object sender, EventArgs e)
        {
            // CanSelect is false when the label or one of its parents is disabled or hidden, so
            // clicks on a disabled control are dropped. Focus moves to the label, the child that
            // can take it, before Click is raised.
            if (this.LinkLabelInternal.CanSelect)
            {
                this.LinkLabelInternal.Focus();
                this.OnClick(new EventArgs());
            }
        }

        private void InternalLinkLabel_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs args)
        {
            // Clicks on the link text arrive here and go through the same selectable check and
            // focus step as any other click.
            Internal_Click(sender, new EventArgs());
        }

        private void InternalLinkLabel_Click(Object sender, EventArgs args)
        {
            // A click on the link text also raises LinkClicked, which already calls
            // Internal_Click, so only clicks on the label's blank area are handled here; this
            // keeps one click from raising Click twice. The current pointer position is converted
            // to label coordinates before the test.
            if (!this.LinkLabelInternal.PointInLink(this.LinkLabelInternal.PointToClient(Control.MousePosition)))
            {
                Internal_Click(sender, new EventArgs());
            }
        }

        private void Internal_KeyDown(Object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a bare Space clicks; Shift+Space or Ctrl+Space
            // do nothing here. No selectable check or focus change is made, since the label
            // already has focus when it receives the key.
            if (e.KeyData == Keys.Space)
            {
                this.OnClick(new EventArgs());
            }
        }

        private void ImageLinkInternalSection_MouseEnter(Object sender, EventArgs e)
        {
            // Relays a child's enter to the panel's own MouseEnter, so hovering over the picture
            // or the text counts as hovering over the control. Moving from the panel onto a child
            // makes Windows report the panel as left, and this re-enter restores the hover state.
            OnMouseEnter(e);
        }

        private void ImageLinkInternalSection_MouseLeave(Object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void ImageLink_MouseEnter(Object sender, EventArgs e)
        {
            // The flag is set before the image is chosen so GetImageByState can pick the hovering
            // image. The image is assigned only when it differs, which avoids repainting the
            // picture box for nothing.
            mMouseInside = true;
            Image image = GetImageByState();
            if (PictureBoxInternal.Image != image)
            {
                PictureBoxInternal.Image = image;
            }
            // In underline mode only the underline changes; otherwise the link color switches
            // between LinkColor and HoverLinkColor.
            if (mShowUnderlined)
            {
                this.LinkLabelInternal.LinkBehavior = LinkBehavior.AlwaysUnderline;
            }
            else
            {
                this.LinkLabelInternal.LinkColor = GetLinkColorByState();
            }
        }

        private void ImageLink_MouseLeave(Object sender, EventArgs e)
        {
            // Cleared first so GetImageByState and GetLinkColorByState return the normal image and
            // color.
            mMouseInside = false;
            Image image = GetImageByState();
            if (PictureBoxInternal.Image != image)
            {
                PictureBoxInternal.Image = image;
            }
            if (mShowUnderlined)
            {
                this.LinkLabelInternal.LinkBehavior = LinkBehavior.NeverUnderline;
            }
            else
            {
                this.LinkLabelInternal.LinkColor = GetLinkColorByState();
            }
        }

        private void ImageLink_EnabledChanged(Object sender, EventArgs args)
        {
            // Swaps to the precomputed faded copy when the control is disabled, and back to the
            // normal or hovering image when it is enabled again; with no Image set, the result is
            // null either way.
            PictureBoxInternal.Image = GetImageByState();
            UpdateCursor();
        }

        private void LinkLabelInternal_SizeChanged(Object sender, EventArgs e)
        {
            // Setting Width inside this handler raises SizeChanged again, but the widths then
            // match, so the comparison ends the recursion.
            if (LinkLabelInternal.Width != mLinkLabelWidth)
            {
                LinkLabelInternal.Width = mLinkLabelWidth;
            }
        }

        protected override void OnResize(EventArgs args)
        {
            base.OnResize(args);
            // Every resize re-centers the picture and re-fits the label to the new client area.
            UpdateLayout();
        }
        #endregion

        #region Directly Accessible Properties (vs. Inherited properties)

        [Category("Appearance")]
        [Description("Determines the color of the link when the user clicks on the control.")]
        public Color ActiveLinkColor
        {
            get {return this.LinkLabelInternal.ActiveLinkColor;}
            set {this.LinkLabelInternal.ActiveLinkColor = value;}
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetActiveLinkColor()
        {
            this.LinkLabelInternal.ActiveLinkColor = mDefaultActiveLinkColor;
        }

        /// <summary>
        /// Determines if the ActiveLinkColor should be serialized.
        /// </summary>
        /// <returns>true, if the ActiveLinkColor has been set</returns>
        public bool ShoudSerializeActiveLinkColor()
        {
            return !this.LinkLabelInternal.ActiveLinkColor.Equals(mDefaultActiveLinkColor);
        }


        [Category("Appearance")]
        [Description("Determines the color of the link when the user hovers on the control.")]
        public Color HoverLinkColor
        {
            get
            {
                return mHoverLinkColor;
            }
            set
            {
                mHoverLinkColor = value;
                // Applied at once, so a change made while the pointer is inside shows immediately;
                // otherwise the label shows the normal color until the next hover.
                this.LinkLabelInternal.LinkColor = GetLinkColorByState();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetHoverLinkColor()
        {
            mHoverLinkColor = mDefaultHoverLinkColor;
            this.LinkLabelInternal.LinkColor = GetLinkColorByState();
        }

        /// <summary>
        /// Determines if the HoverLinkColor should be serialized.
        /// </summary>
        /// <returns>true, if the HoverLinkColor has been set</returns>
        public bool ShoudSerializeHoverLinkColor()
        {
            return !mHoverLinkColor.Equals(mDefaultHoverLinkColor);
        }

        private Color GetLinkColorByState()
        {
            Color color;
            // Returns the hover color while mMouseInside is set and the normal color otherwise;
            // the hover handlers and every color setter and reset write the result into the
            // label's LinkColor.
            if (mMouseInside)
            {
                color = mHoverLinkColor;
            }
            else
            {
                color = mNormalLinkColor;
            }
            return color;
        }

        [Category("Appearance")]
        [Description("Determines the color of the link in its default state.")]
        public Color LinkColor
        {
            get
            {
                return mNormalLinkColor;
            }
            set
            {
                mNormalLinkColor = value;
                this.LinkLabelInternal.LinkColor = GetLinkColorByState();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetLinkColor()
        {
            mNormalLinkColor = mDefaultLinkColor;
            this.LinkLabelInternal.LinkColor = GetLinkColorByState();
        }

        /// <summary>
        /// Determines if the LinkColor should be serialized.
        /// </summary>
        /// <returns>true, if the LinkColor has been set</returns>
        public bool ShoudSerializeLinkColor()
        {
            return !mNormalLinkColor.Equals(mDefaultLinkColor);
        }

        [Category("Appearance")]
        [Description("The text contained in the control.")]
        [Localizable(true)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return LinkLabelInternal.Text;
            }
            set
            {
                // The text is kept only in the label, so both the getter and the setter forward to
                // it.
                LinkLabelInternal.Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetLinkText()
        {
            this.LinkLabelInternal.Text = mDefaultLinkText;
        }

        /// <summary>
        /// Determines if the LinkText should be serialized.
        /// </summary>
        /// <returns>true, if the LinkText has been set</returns>
        public bool ShouldSerializeLinkText()
        {
            return !(this.LinkLabelInternal.Text.Equals(mDefaultLinkText));
        }

        [Category("Appearance")]
        [Description("Determines the position of the text in the link section of the control.")]
        public ContentAlignment TextAlign
        {
            get
            {
                return LinkLabelInternal.TextAlign;
            }
            set
            {
                LinkLabelInternal.TextAlign = value;
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetTextAlign()
        {
            LinkLabelInternal.TextAlign = mDefaultTextAlign;
        }

        /// <summary>
        /// Determines if the TextAlign should be serialized.
        /// </summary>
        /// <returns>true, if the TextAlign has been set</returns>
        public bool ShouldSerializeTextAlign()
        {
            return !(LinkLabelInternal.TextAlign == mDefaultTextAlign);
        }

        [Category("Appearance")]
        [Description("If true, the first character preceded by an ampersand (&) will be used as the mnemonic key.")]
        public bool UseMnemonic
        {
            get
            {
                return this.LinkLabelInternal.UseMnemonic;
            }
            set
            {
                this.LinkLabelInternal.UseMnemonic = value;
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetUseMnemonic()
        {
            UseMnemonic = true;
        }

        /// <summary>
        /// Determines if the UseMnemonic should be serialized.
        /// </summary>
        /// <returns>true, if the UseMnemonic has been set</returns>
        public bool ShouldSerializeUseMnemonic()
        {
            bool defaultUseMnemonic = true;
            // The label's UseMnemonic defaults to true, matching ResetUseMnemonic, so only false
            // is serialized.
            return !(LinkLabelInternal.UseMnemonic == defaultUseMnemonic);
        }
        #endregion

        #region Overridable to Keep in Sync

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                // Copied to both children so the whole control shows one background.
                LinkLabelInternal.BackColor = value;
                PictureBoxInternal.BackColor = value;
            }
        }
        #endregion

        #region Not Directly Accessible Properties (protected or > public access)

        [Category("Behavior")]
        [Description("Controls the appearance of the link when the mouse hovers on the control.  It is either underlined ort displayed using the HoverLinkColor color.")]
        public bool ShowHoveredLinkAsUnderlined
        {
            get
            {
                return mShowUnderlined;
            }
            set
            {
                // Only the flag and a repaint change here; the label's underline or color follows
                // the new mode from the next mouse enter or leave.
                mShowUnderlined = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetShowHoveredLinkAsUnderlined()
        {
            mShowUnderlined = true;
            Invalidate();
        }

        /// <summary>
        /// Determines if the ShowHoveredLinkAsUnderlined should be serialized.
        /// </summary>
        /// <returns>true, if the ShowHoveredLinkAsUnderlined has been set</returns>
        public bool ShouldSerializeShowHoveredLinkAsUnderlined()
        {
            // The default is true, so only false is serialized.
            return !(mShowUnderlined);
        }

        [Category("Appearance")]
        [Description("The image displayed in the PictureBox section of the control.")]
        public Image Image
        {
            get
            {
                return mImage;
            }
            set
            {
                // Clears the old image and its faded copy first, then builds the new faded copy
                // once, so later enabling or disabling only swaps references. UpdateLayout runs
                // last because the AutoSize picture box has just taken the new image's size; for
                // example, a 16 by 16 image in a 32-high panel sits at y (32 - 16) / 2 = 8.
                ResetImage();
                mImage = value;
                mDisabledImage = GenerateDisabledImage(mImage);
                PictureBoxInternal.Image = GetImageByState();
                UpdateLayout();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetImage()
        {
            mImage = null;
            if (mDisabledImage != null)
            {
                mDisabledImage.Dispose();
            }
            mDisabledImage = null;
            // The hovering image is kept, so the next hover may show it even with no Image set.
            PictureBoxInternal.Image = null;
        }

        /// <summary>
        /// Determines if the Image should be serialized.
        /// </summary>
        /// <returns>true, if the Image has been set</returns>
        public bool ShouldSerializeImage()
        {
            return !(mImage == null);
        }

        [Category("Appearance")]
        [Description("The image displayed in the PictureBox section of the control when the mouse cursor is inside the control.")]
        public Image HoveringImage
        {
            get
            {
                return mHoveringImage;
            }
            set
            {
                // ResetHoveringImage blanks the picture box, so the image is reassigned from
                // GetImageByState right after. No faded copy is made, because a disabled control
                // shows the faded copy of Image.
                ResetHoveringImage();
                mHoveringImage = value;
                PictureBoxInternal.Image = GetImageByState();
                UpdateLayout();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetHoveringImage()
        {
            mHoveringImage = null;
            PictureBoxInternal.Image = null;
        }

        /// <summary>
        /// Determines if the Hovering should be serialized.
        /// </summary>
        /// <returns>true, if the Hovering has been set</returns>
        public bool ShouldSerializeHoveringImage()
        {
            return !(mHoveringImage == null);
        }

        [Category("Appearance")]
        [Description("Determines spacing in pixels between the PictureBox and the LinkLabel sections.")]
        public int Margin
        {
            get
            {
                return mMargin;
            }
            set
            {
                // UpdateLayout subtracts the margin from the label width while keeping the label
                // against the right edge, so a larger margin moves the label's left edge right.
                // Example: margin 10 in a 216-wide panel with a 32-wide picture gives width 173 at
                // x 42.
                mMargin = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Used to reset the property to its default value. This method
        /// </summary>
        public void ResetMargin()
        {
            mMargin = mMarginDefault;
            UpdateLayout();
        }

        /// <summary>
        /// Determines if the Margin should be serialized.
        /// </summary>
        /// <returns>true, if the Margin has been set</returns>
        public bool ShouldSerializeMargin()
        {
            return !(mMargin == mMarginDefault);
        }

        public override Cursor Cursor
        {
            get
            {
                // Returns the chosen cursor rather than base.Cursor, so a disabled control still
                // reports the user's choice.
                return mNormalCursor;
            }
            set
            {
                mNormalCursor = value;
                UpdateCursor();
            }
        }

        public override void ResetCursor()
        {
            mNormalCursor = mDefaultCursor;
            UpdateCursor();
        }

        /// <summary>
        /// Determines if the Cursor should be serialized.
        /// </summary>
        /// <returns>true, if the Cursor has been set</returns>
        public bool ShouldSerializeCursor()
        {
            // Cursors.Hand is the default, so only another cursor is serialized.
            return !mNormalCursor.Equals(mDefaultCursor);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the repositioning of the contained picture box and link label in this panel.
        /// </summary>
        private void UpdateLayout()
        {
            // Returns early until InitializeComponent has created both children, so a resize
            // during construction does nothing.
            if (PictureBoxInternal == null|| LinkLabelInternal == null)
            {
                return;
            }
            
            // The picture box is vertically centered only when it shows an image; with no image it
            // keeps its previous location.
            if (PictureBoxInternal.Image != null)
            {
                this.PictureBoxInternal.Location = new Point(0, (this.ClientRectangle.Height-this.PictureBoxInternal.Height)/2);
            }
            // The label takes the width left after the picture box, the margin and one spare
            // pixel, and sits one pixel from the right edge, so its left edge lands at picture
            // width plus margin. With a 216 by 32 client, a 32-wide picture box and margin 2, the
            // label is 181 wide at x 34, 30 high at y 1.
            mLinkLabelWidth = this.ClientRectangle.Width - PictureBoxInternal.Width - mMargin - 1;
            LinkLabelInternal.Width = mLinkLabelWidth;
            LinkLabelInternal.Height = this.ClientRectangle.Height - 2;
            LinkLabelInternal.Location = new Point(this.ClientRectangle.Width - mLinkLabelWidth - 1, 1);

            Invalidate();
        }

        /// <summary>
        /// Returns the image child control corresponding to the specified state.
        /// </summary>
        /// <returns>The corresponding image corresponding to the state.</returns>
        private Image GetImageByState()
        {
            Image image;
            // Disabled takes precedence over hover: a disabled control shows the faded copy of
            // Image even with the pointer inside. When enabled with the pointer inside but no
            // HoveringImage, the result falls back to Image.
            if (this.Enabled)
            {
                if (mHoveringImage != null && mMouseInside)
                {
                    image = mHoveringImage;
                }
                else
                {
                    image = mImage;
                }
            }
            else
            {
                image = mDisabledImage;
            }
            return image;
        }

        /// <summary>
        /// Generates and returns a disabled version of the specified image.
        /// </summary>
        /// <param name="enabledImage">The enabled image used to generate a disabled image.</param>
        /// <returns>The disabled image version of the enabled image passed as parameter.</returns>
        private Image GenerateDisabledImage(Image enabledImage)
        {
            // No image means no faded copy, so a disabled control with no Image shows nothing.
            if (enabledImage == null)
            {
                return null;
            }
            
            // A 32-bit ARGB target keeps an alpha channel for the fading, whatever the source's
            // pixel format.
            Bitmap disabledImage = new Bitmap(enabledImage.Width, enabledImage.Height, PixelFormat.Format32bppArgb);
            Graphics grap = Graphics.FromImage(disabledImage);

            // The identity matrix except for 0.5 on the alpha diagonal: red, green and blue pass
            // through and each pixel's alpha is halved, so a fully opaque pixel at 255 becomes
            // about 127 and lets the background show through.
            float[][] matrixItems =  { 
                new float[] {1,0,0,0,0},
                new float[] {0,1,0,0,0},
                new float[] {0,0,1,0,0},
                new float[] {0,0,0,.5f,0},
                new float[] {0,0,0,0,1}};
            System.Drawing.Imaging.ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
            System.Drawing.Imaging.ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            // Draws the whole source at its own pixel size into a target of the same size, so only
            // transparency changes.
            grap.DrawImage(enabledImage, 
                            new Rectangle(0, 0, disabledImage.Width, disabledImage.Height), //destination rectangle 
                            0,  0,  // x and y: upper-left corner of source rectangle
                            enabledImage.Width,  // width of source rectangle
                            enabledImage.Height,  // height of source rectangle
                            GraphicsUnit.Pixel,  // measure source rectangle in pixels
                            imageAttributes);
            grap.Dispose();
            imageAttributes.Dispose();

            return disabledImage;
        }

        /// <summary>
        /// Updates the cursor property of all child controls to reflect the ImageLink cursor.
        /// </summary>
        private void UpdateCursor()
        {
            Cursor cursor;
            // An enabled control shows the chosen cursor. A disabled one borrows the parent's
            // cursor, or the arrow when there is no parent, so it no longer looks clickable.
            if (this.Enabled == true)
            {
                cursor = mNormalCursor;
            }
            else if (this.Parent != null)
            {
                cursor = this.Parent.Cursor;
            }
            else
            {
                cursor = Cursors.Default;
            }

            // base.Cursor is set directly because this class's Cursor setter would overwrite
            // mNormalCursor and call back into this method.
            base.Cursor = cursor;
            this.LinkLabelInternal.Cursor = cursor;
            this.PictureBoxInternal.Cursor = cursor;
        }
        #endregion
    }
}
