/*
 * A Panel that joins a PictureBox and a LinkLabelWithMnemonic into one button-like control
 * implementing IButtonControl. Clicks on the picture, clicks on the label, link clicks, a Space
 * key-up and mnemonic keys all end in the panel's own OnClick, and most of these paths first check
 * that the label can be selected. Mouse enter and leave on either child are forwarded to the
 * panel, whose handlers set mMouseInside and then pick the image and link look from that flag and
 * from Enabled. UpdateLayout keeps the picture at the left and gives the label the remaining
 * width, and the label's SizeChanged handler holds it there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;

namespace SolleNix
{
   [DefaultEvent("Click")]
   [DefaultProperty("LinkText")]
   public class ImageLink : Panel, IButtonControl
   {
      /// <summary>
      /// Side length of the square PictureBox, and the initial height of both the control and the
      /// label.
      /// </summary>
      private const int mPictureBoxWidthDefault = 32;
      private const int mMarginDefault = 2;
      private System.ComponentModel.Container components = null;
      private PictureBox PictureBoxInternal;
      private LinkLabelWithMnemonic LinkLabelInternal;
      private Image mImage = null;
      private Image mHoveringImage = null;
      /// <summary>
      /// Generated by GenerateDisabledImage and owned here, so Dispose and ResetImage release it,
      /// while the caller's mImage and mHoveringImage are never disposed by this class.
      /// </summary>
      [NonSerialized]
      private Image mDisabledImage = null;
      [NonSerialized]
      private bool mMouseInside = false;
      /// <summary>
      /// Width computed by UpdateLayout; LinkLabelInternal_SizeChanged sets the label back to it
      /// whenever the label's width drifts.
      /// </summary>
      private int mLinkLabelWidth = 0;
      private DialogResult mMyDialogResult = DialogResult.None;
      private bool mIsDefault = false;

      /// <summary>
      /// Releases only what the control created itself: the components container and the
      /// half-transparent disabled bitmap.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing) 
         {
            if (components != null) 
            {
               components.Dispose();
            }
            if (mDisabledImage != null)
            {
               mDisabledImage.Dispose();
               mDisabledImage = null;
            }
         }
         base.Dispose( disposing );
      }

      #region Control Initialization

      /// <summary>
      /// Both children send MouseEnter and MouseLeave to the same forwarders, so hovering over
      /// either one counts as hovering over the panel; the picture's Click goes straight to
      /// Internal_Click, while the label's Click and LinkClicked are filtered first.
      /// </summary>
      private void InitializeComponent()
      {
         PictureBoxInternal = new PictureBox();
         LinkLabelInternal = new LinkLabelWithMnemonic();
         ((System.ComponentModel.ISupportInitialize)(PictureBoxInternal)).BeginInit();
         SuspendLayout();
         PictureBoxInternal.Cursor = Cursors.Hand;
         PictureBoxInternal.Location = new Point(0, 0);
         PictureBoxInternal.Name = "PictureBoxInternal";
         PictureBoxInternal.Size = new Size(mPictureBoxWidthDefault, mPictureBoxWidthDefault);
         PictureBoxInternal.SizeMode = PictureBoxSizeMode.AutoSize;
         PictureBoxInternal.TabIndex = 2;
         PictureBoxInternal.TabStop = false;
         PictureBoxInternal.MouseLeave += new System.EventHandler(this.ImageLinkInternalSection_MouseLeave);
         PictureBoxInternal.Click += new System.EventHandler(this.Internal_Click);
         PictureBoxInternal.MouseEnter += new System.EventHandler(this.ImageLinkInternalSection_MouseEnter);
         LinkLabelInternal.Cursor = Cursors.Hand;
         LinkLabelInternal.Font = new Font(
             "Tahoma",
             8.25F);
         LinkLabelInternal.LinkBehavior = LinkBehavior.NeverUnderline;
         LinkLabelInternal.LinkColor = SystemColors.ControlText;
         LinkLabelInternal.Location = new Point(34, 0);
         LinkLabelInternal.Name = "LinkLabelInternal";
         LinkLabelInternal.Size = new Size(282, mPictureBoxWidthDefault);
         LinkLabelInternal.TabIndex = 1;
         LinkLabelInternal.TextAlign = ContentAlignment.MiddleLeft;
         LinkLabelInternal.MouseLeave += new System.EventHandler(this.ImageLinkInternalSection_MouseLeave);
         LinkLabelInternal.Click += new System.EventHandler(this.InternalLinkLabel_Click);
         LinkLabelInternal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.InternalLinkLabel_LinkClicked);
         LinkLabelInternal.MouseEnter += new System.EventHandler(this.ImageLinkInternalSection_MouseEnter);
         LinkLabelInternal.SizeChanged += new EventHandler(LinkLabelInternal_SizeChanged);
         LinkLabelInternal.KeyUp += new KeyEventHandler(Internal_KeyUp);
         Controls.Add(PictureBoxInternal);
         Controls.Add(LinkLabelInternal);
         Cursor = Cursors.Hand;
         Font = new Font(
             "Tahoma",
             8.25F);
         Size = new Size(216, mPictureBoxWidthDefault);
         MouseLeave += new System.EventHandler(this.ImageLink_MouseLeave);
         MouseEnter += new System.EventHandler(this.ImageLink_MouseEnter);
         EnabledChanged += new System.EventHandler(this.ImageLink_EnabledChanged);
         ((System.ComponentModel.ISupportInitialize)(PictureBoxInternal)).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }
      #endregion

      #region Default Property Values
      /// <summary>
      /// Values that the Reset and ShouldSerialize pairs below compare against; Reset restores
      /// them, and ShouldSerialize reports true only when the current value differs.
      /// </summary>
      private Color mDefaultActiveLinkColor = SystemColors.ControlText;
      private string mDefaultLinkText = "Link";
      private ContentAlignment mDefaultTextAlign = ContentAlignment.MiddleLeft;
      private int mMargin = mMarginDefault;
      private Color mDefaultLinkColor = SystemColors.ControlText;
      private Color mNormalLinkColor = SystemColors.ControlText;
      private Color mDefaultHoverLinkColor = SystemColors.ControlText;
      private Color mHoverLinkColor = SystemColors.ControlText;
      private Cursor mDefaultCursor = Cursors.Hand;
      private Cursor mNormalCursor = Cursors.Hand;
      private bool mShowUnderlined = true;
      #endregion

      #region Constructor
      /// <summary>
      /// InitializeComponent must run first, because UpdateLayout returns without doing anything
      /// while the child controls are null.
      /// </summary>
      public ImageLink()
      {
         InitializeComponent();
         SetStyle(ControlStyles.ResizeRedraw, true);
         SetStyle(ControlStyles.AllPaintingInWmPaint, true);
         SetStyle(ControlStyles.UserPaint, true);
         SetStyle(ControlStyles.SupportsTransparentBackColor, true);
         SetStyle(ControlStyles.DoubleBuffer, true);
         UpdateLayout();
      }
      #endregion

      #region IButtonControl Implementation
      DialogResult IButtonControl.DialogResult
      {
         get
         {
            return mMyDialogResult;
         }
         set
         {
            // Values outside the DialogResult enum are ignored, so the previous value stays in
            // place.
            if (Enum.IsDefined(typeof(DialogResult), value))
            {
               mMyDialogResult = value;
            }
         }
      }

      /// <summary>
      /// Only records whether the container made this its default button.
      /// </summary>
      void IButtonControl.NotifyDefault(bool value)
      {
         if (mIsDefault != value)
         {
            mIsDefault = value;
         }
      }

      /// <summary>
      /// Uses the same CanSelect gate as Internal_Click, but it does not move focus to the label.
      /// </summary>
      void IButtonControl.PerformClick()
      {
         if (LinkLabelInternal.CanSelect)
         {
            OnClick(new EventArgs());
         }
      }

      #endregion

      #region Sub Controls Events
      /// <summary>
      /// Also reached from a mnemonic key, because LinkLabelWithMnemonic.ProcessMnemonic calls
      /// OnLinkClicked.
      /// </summary>
      private void InternalLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs args)
      {
         Internal_Click(sender, new EventArgs());
      }

      /// <summary>
      /// A click on the link text itself is already handled through LinkClicked, so this handler
      /// passes on only clicks that land on the label outside the link area, and a single click
      /// raises Click once.
      /// </summary>
      private void InternalLinkLabel_Click(object sender, EventArgs args)
      {
         if (!LinkLabelInternal.PointInLink(LinkLabelInternal.PointToClient(MousePosition)))
         {
            Internal_Click(sender, new EventArgs());
         }
      }

      private void Internal_Click(object sender, EventArgs e)
      {
         // CanSelect is false when the label is disabled or hidden, so neither a focus change nor
         // a Click happens then.
         if (LinkLabelInternal.CanSelect)   // we don't want to fire when the link is disabled
         {
            LinkLabelInternal.Focus();
            OnClick(new EventArgs());
         }
      }

      /// <summary>
      /// KeyData must equal Keys.Space exactly, so Space pressed with a modifier such as Shift does
      /// not click.
      /// </summary>
      private void Internal_KeyUp(object sender, KeyEventArgs e)
      {
         if (e.KeyData == Keys.Space)
         {
            OnClick(new EventArgs());
         }
      }

      /// <summary>
      /// Turns a child's MouseEnter into the panel's MouseEnter, so ImageLink_MouseEnter runs no
      /// matter which part the pointer enters.
      /// </summary>
      private void ImageLinkInternalSection_MouseEnter(object sender, EventArgs e)
      {
         OnMouseEnter(e);
      }

      private void ImageLinkInternalSection_MouseLeave(object sender, EventArgs e)
      {
         OnMouseLeave(e);
      }
      #endregion

      #region ImageLink Events
      /// <summary>
      /// mMouseInside must be set before GetImageByState and GetLinkColorByState are called,
      /// because both read it.
      /// </summary>
      private void ImageLink_MouseEnter(object sender, EventArgs e)
      {
         mMouseInside = true;

         Image imageToUse = GetImageByState();

         if (PictureBoxInternal.Image != imageToUse)
         {
            // Change image - no need to invalidate, as the InternalPictureBox handles this
            PictureBoxInternal.Image = imageToUse;
         }

         // ShowHoveredLinkAsUnderlined selects the hover feedback: underlining the label, or
         // switching its LinkColor to HoverLinkColor.
         if (mShowUnderlined)
         {
            // Show as underlined
            LinkLabelInternal.LinkBehavior = LinkBehavior.AlwaysUnderline;
         }
         else
         {
            // Show using HoverLinkColor
            LinkLabelInternal.LinkColor = GetLinkColorByState();
         }
      }

      /// <summary>
      /// Mirrors ImageLink_MouseEnter; it clears the flag first, so the normal image and the normal
      /// link color are chosen.
      /// </summary>
      private void ImageLink_MouseLeave(object sender, EventArgs e)
      {
         mMouseInside = false;

         Image imageToUse = GetImageByState();

         if (PictureBoxInternal.Image != imageToUse)
         {
            PictureBoxInternal.Image = imageToUse;
         }

         if (mShowUnderlined)
         {
            LinkLabelInternal.LinkBehavior = LinkBehavior.NeverUnderline;
         }
         else
         {
            LinkLabelInternal.LinkColor = GetLinkColorByState();
         }
      }

      /// <summary>
      /// Swaps the picture to the disabled copy, which is null when no Image is set, and updates
      /// the cursors from the new Enabled state.
      /// </summary>
      private void ImageLink_EnabledChanged(object sender, EventArgs args)
      {
         // Image
         PictureBoxInternal.Image = GetImageByState();

         // Cursor
         UpdateCursor();

         // Focus
         if (!Enabled)
         {
            // When the control loses Enabled while it or its label holds focus, focus moves
            // forward to the next tab stop in the form, wrapping around if needed, so it does not
            // stay on a disabled control.
            if ((Focused || LinkLabelInternal.Focused) && (TopLevelControl != null))
            {
               TopLevelControl.SelectNextControl(this, true, true, true, true);
            }
         }
      }

      /// <summary>
      /// Setting Width here raises SizeChanged again, but the widths then match, so the handler
      /// stops after one correction.
      /// </summary>
      private void LinkLabelInternal_SizeChanged(object sender, EventArgs e)
      {
         // We need to prevent auto-resizing of this control
         if (LinkLabelInternal.Width != mLinkLabelWidth)
         {
            LinkLabelInternal.Width = mLinkLabelWidth;
         }
      }

      protected override void OnResize(EventArgs args)
      {
         base.OnResize(args);

         UpdateLayout();
      }
      #endregion

      #region Design Time properties
      /// <summary>
      /// Passes straight through to the inner label; ResetActiveLinkColor restores
      /// mDefaultActiveLinkColor.
      /// </summary>
      [Category("Appearance")]
      [Description("Determines the color of the link when the user clicks on the control.")]
      public System.Drawing.Color ActiveLinkColor
      {
         get
         {
            return LinkLabelInternal.ActiveLinkColor;
         }
         set
         {
            LinkLabelInternal.ActiveLinkColor = value;
         }
      }

      public void ResetActiveLinkColor()
      {
         LinkLabelInternal.ActiveLinkColor = mDefaultActiveLinkColor;
      }

      public bool ShoudSerializeActiveLinkColor()
      {
         return !LinkLabelInternal.ActiveLinkColor.Equals(mDefaultActiveLinkColor);
      }

      [Category("Appearance")]
      [Description("Determines the color of the link when the user hovers on the control.")]
      public System.Drawing.Color HoverLinkColor
      {
         get
         {
            return mHoverLinkColor;
         }
         // In underline mode the label's LinkColor is left unchanged here; in color mode the new
         // color shows at once only while the mouse is inside, since GetLinkColorByState returns
         // the normal color otherwise.
         set
         {
            mHoverLinkColor = value;

            // This is the same as if the mouse was inside
            if (!mShowUnderlined)
            {
               LinkLabelInternal.LinkColor = GetLinkColorByState();
            }
         }
      }

      public void ResetHoverLinkColor()
      {
         mHoverLinkColor = mDefaultHoverLinkColor;

         // This is the same as if the mouse was inside
         LinkLabelInternal.LinkColor = GetLinkColorByState();
      }

      public bool ShoudSerializeHoverLinkColor()
      {
         return !mHoverLinkColor.Equals(mDefaultHoverLinkColor);
      }

      /// <summary>
      /// For example, with mMouseInside true and HoverLinkColor set to Red, this returns Red, and
      /// after MouseLeave it returns LinkColor.
      /// </summary>
      private Color GetLinkColorByState()
      {
         return mMouseInside ? mHoverLinkColor : mNormalLinkColor;
      }

      [Category("Appearance")]
      [Description("Determines the color of the link in its default state.")]
      public System.Drawing.Color LinkColor
      {
         get
         {
            return mNormalLinkColor;
         }
         // Applied at once in both hover modes, because the normal color is what the label shows
         // whenever the mouse is outside.
         set
         {
            mNormalLinkColor = value;

            // This is the same as if the mouse left the control area
            LinkLabelInternal.LinkColor = GetLinkColorByState();
         }
      }

      public void ResetLinkColor()
      {
         mNormalLinkColor = mDefaultLinkColor;

         // This is the same as if the mouse left the control area
         LinkLabelInternal.LinkColor = GetLinkColorByState();
      }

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
         // The text is stored only in the inner label; Invalidate repaints the panel around it.
         set
         {
            LinkLabelInternal.Text = value;
            Invalidate();
         }
      }

      public void ResetLinkText()
      {
         LinkLabelInternal.Text = mDefaultLinkText;
      }

      public bool ShouldSerializeLinkText()
      {
         return !LinkLabelInternal.Text.Equals(mDefaultLinkText);
      }

      [Category("Appearance")]
      [Description("Determines the position of the text in the link section of the control.")]
      public System.Drawing.ContentAlignment TextAlign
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

      public void ResetTextAlign()
      {
         LinkLabelInternal.TextAlign = mDefaultTextAlign;
      }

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
            return LinkLabelInternal.UseMnemonic;
         }
         set
         {
            LinkLabelInternal.UseMnemonic = value;
         }
      }

      /// <summary>
      /// Mnemonics are on by default, so ShouldSerializeUseMnemonic is true only when they are
      /// turned off.
      /// </summary>
      public void ResetUseMnemonic()
      {
         LinkLabelInternal.UseMnemonic = true;
      }

      public bool ShouldSerializeUseMnemonic()
      {
         return !LinkLabelInternal.UseMnemonic;
      }

      public override System.Drawing.Color BackColor
      {
         get
         {
            return base.BackColor;
         }
         // Both children get the same color so they blend into the panel;
         // SupportsTransparentBackColor in the constructor allows Color.Transparent here.
         set
         {
            base.BackColor = value;

            // Same for subcontrols
            LinkLabelInternal.BackColor = value;
            PictureBoxInternal.BackColor = value;
         }
      }

      [Category("Behavior")]
      [Description("Controls the appearance of the link when the mouse hovers on the control.  It is either underlined ort displayed using the HoverLinkColor color.")]
      public bool ShowHoveredLinkAsUnderlined
      {
         get
         {
            return mShowUnderlined;
         }
         // Only the flag changes here; the label's LinkBehavior and LinkColor follow it on the
         // next MouseEnter or MouseLeave.
         set
         {
            mShowUnderlined = value;
            Invalidate();
         }
      }

      public void ResetShowHoveredLinkAsUnderlined()
      {
         mShowUnderlined = true;
         Invalidate();
      }

      public bool ShouldSerializeShowHoveredLinkAsUnderlined()
      {
         return !mShowUnderlined;
      }

      [Category("Appearance")]
      [Description("The image displayed in the PictureBox section of the control.")]
      public Image Image
      {
         get
         {
            return mImage;
         }
         // ResetImage runs first so that the previous disabled copy is disposed before a new one
         // is generated from the new image; UpdateLayout follows because the AutoSize picture may
         // have changed size.
         set
         {
            ResetImage();

            mImage = value;
            mDisabledImage = GenerateDisabledImage(mImage);

            PictureBoxInternal.Image = GetImageByState();

            UpdateLayout();
         }
      }

      /// <summary>
      /// Clears the picture even when a HoveringImage is set; it shows again only when
      /// GetImageByState is next applied.
      /// </summary>
      public void ResetImage()
      {
         mImage = null;
         PictureBoxInternal.Image = null;
         if (mDisabledImage != null)
         {
            mDisabledImage.Dispose();
         }
         mDisabledImage = null;
      }

      public bool ShouldSerializeImage()
      {
         return (!(mImage == null));
      }

      [Category("Appearance")]
      [Description("The image displayed in the PictureBox section of the control when the mouse cursor is inside the control.")]
      public Image HoveringImage
      {
         get
         {
            return mHoveringImage;
         }
         // Sets the picture from GetImageByState, so the hovering image appears at once only if
         // the mouse is already inside.
         set
         {
            ResetHoveringImage();

            mHoveringImage = value;

            PictureBoxInternal.Image = GetImageByState();

            UpdateLayout();
         }
      }

      public void ResetHoveringImage()
      {
         mHoveringImage = null;
         PictureBoxInternal.Image = null;
      }

      public bool ShouldSerializeHoveringImage()
      {
         return (mHoveringImage != null);
      }

      [Category("Appearance")]
      [Description("Determines spacing in pixels between the PictureBox and the LinkLabel sections.")]
      public int Margin
      {
         get
         {
            return mMargin;
         }
         // Any value is accepted; a larger margin narrows the label by the same number of pixels
         // in UpdateLayout.
         set
         {
            mMargin = value;

            UpdateLayout();
         }
      }

      public void ResetMargin()
      {
         mMargin = mMarginDefault;
         UpdateLayout();
      }

      public bool ShouldSerializeMargin()
      {
         return !(mMargin == mMarginDefault);
      }

      /// <summary>
      /// The getter returns the requested cursor, not the one in effect, which UpdateCursor swaps
      /// out while the control is disabled.
      /// </summary>
      public override System.Windows.Forms.Cursor Cursor
      {
         get
         {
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

      public bool ShouldSerializeCursor()
      {
         return !mNormalCursor.Equals(mDefaultCursor);
      }
      #endregion

      #region Other methods

      /// <summary>
      /// With a 216x32 client area, a 32-pixel picture and margin 2, the label width is 216-32-2-1
      /// = 181, the label sits at x = 216-181-1 = 34 and y = 1 with height 30, and the picture
      /// stays at y = (32-32)/2 = 0.
      /// </summary>
      private void UpdateLayout()
      {
         if ((PictureBoxInternal == null) || (LinkLabelInternal == null))
         {
            return;
         }

         // The picture is centered vertically only when it has an image; otherwise its location is
         // left as it is.
         if (PictureBoxInternal.Image != null)
         {
            // Align PictureBox vertically in the middle
            PictureBoxInternal.Location = new Point(0, (ClientRectangle.Height - PictureBoxInternal.Height) / 2);
         }

         // The LinkLabel section takes up the rest of the space
         mLinkLabelWidth = ClientRectangle.Width - PictureBoxInternal.Width - mMargin - 1;
         // mLinkLabelWidth is updated before this assignment, so the SizeChanged handler that it
         // triggers sees matching widths and leaves the label alone.
         LinkLabelInternal.Width = mLinkLabelWidth;
         LinkLabelInternal.Height = ClientRectangle.Height - 2;

         // Align horizontally on the right side
         LinkLabelInternal.Location = new Point((ClientRectangle.Width - mLinkLabelWidth - 1), 1);

         Invalidate();
      }

      /// <summary>
      /// Enabled with the mouse inside and a HoveringImage set returns HoveringImage; enabled in
      /// any other case returns Image; disabled returns the generated copy, or null when Image is
      /// null.
      /// </summary>
      private Image GetImageByState()
      {
         if (Enabled)
         {
            return ((mHoveringImage != null) && (mMouseInside)) ? mHoveringImage : mImage;
         }
         else
         {
            return mDisabledImage;
         }
      }

      /// <summary>
      /// Returns a new 32bpp ARGB bitmap of the same size that the caller owns; the color matrix
      /// keeps RGB unchanged and halves alpha, so a pixel with alpha 200 becomes 100.
      /// </summary>
      private Image GenerateDisabledImage(Image enabledImage)
      {
         if (enabledImage == null)
         {
            return null;
         }

         Bitmap newBitmap = new Bitmap(enabledImage.Width, enabledImage.Height, PixelFormat.Format32bppArgb);
         Graphics grfxDisabledImage = Graphics.FromImage(newBitmap);
         ImageAttributes imageAttributes = null;
         try
         {
            float[][] matrixItems = {
                      new float[] {1, 0, 0, 0, 0},
                      new float[] {0, 1, 0, 0, 0},
                      new float[] {0, 0, 1, 0, 0},
                      new float[] {0,0,0, 0.5f, 0},
                      new float[] {0, 0, 0, 0, 1}};

            ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
            imageAttributes = new ImageAttributes();

            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            grfxDisabledImage.DrawImage(
                enabledImage,
                new Rectangle(0, 0, newBitmap.Width, newBitmap.Height),
                0,
                0,
                enabledImage.Width,
                enabledImage.Height,
                GraphicsUnit.Pixel,
                imageAttributes);
         }
         finally
         {
            if (imageAttributes != null)
            {
               imageAttributes.Dispose();
            }
            // The Graphics object is disposed even if DrawImage throws, but the bitmap is returned
            // and is not disposed here.
            grfxDisabledImage.Dispose();
         }

         return newBitmap;
      }

      /// <summary>
      /// While disabled, the parent's cursor, or Cursors.Default when there is no parent, is shown
      /// on the panel and both children; mNormalCursor is kept so that re-enabling brings it back.
      /// </summary>
      private void UpdateCursor()
      {
         // And update cursor in sub controls
         Cursor localCursor;

         // See if it's enabled
         if (Enabled)
         {
            localCursor = mNormalCursor;
         }
         else
         {
            // Use parent's cursor
            if (Parent != null)
            {
               localCursor = Parent.Cursor;
            }
            else
            {
               localCursor = Cursors.Default;
            }
         }

         base.Cursor = localCursor;
         LinkLabelInternal.Cursor = localCursor;
         PictureBoxInternal.Cursor = localCursor;
      }
      #endregion
   }

   /// <summary>
   /// A LinkLabel that turns its mnemonic key into a LinkClicked event and can test whether a point
   /// falls on link text.
   /// </summary>
   internal class LinkLabelWithMnemonic : LinkLabel
   {
      protected override bool ProcessMnemonic(char charCode)
      {
         // Handles the key only when the label can be selected and the character is the mnemonic
         // in Text; returning true marks the key as consumed.
         if ((CanSelect) && (IsMnemonic(charCode, Text)))
         {
            OnLinkClicked(null);
            return true;
         }

         return false;
      }

      /// <summary>
      /// True when LinkLabel's protected PointInLink(int, int) finds a link at the point, which is
      /// in the label's client coordinates.
      /// </summary>
      public bool PointInLink(Point pt)
      {
         return !(this.PointInLink(pt.X, pt.Y) == null);
      }
   }
}
