/*
 * Shows the wiring diagram and summary for the adapter's current monitor mix, and lets the user
 * page among the diagrams that fit. Each time the page becomes visible, UpdateConnectionDiagram
 * rebuilds the list of matching diagrams, preferring adapter-specific ones over the general list,
 * then keeps or picks the selected diagram in the shared configuration. LinkButton_Click steps
 * through that same list and writes each pick back into the configuration, so the choice is still
 * there on later visits. The configuration must be supplied before the page is shown, because the
 * update reads its adapter and monitor counts.
 */
using System.Windows.Forms;

using System.ComponentModel;
using System.Resources;

using System.Collections;

namespace Matrox.PowerDesk.SetupWizard
{
  /// <summary>
  /// Provides a page to display a connection diagram.
  /// </summary>
  internal class PageConnectionDiagram : UserControl
  {
    /// <summary>
    /// Builds the page without a configuration.
    /// </summary>
    public PageConnectionDiagram() : this(null)
    {
    }
    #region Form Designer Stuff
    private System.Windows.Forms.Label LabelDescription;
    private System.Windows.Forms.PictureBox PictureBoxConnectionDiagram;
    private System.Windows.Forms.RichTextBox RichTextBoxSummary;
    private System.Collections.Hashtable mConnectionDiagrams = new System.Collections.Hashtable();
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private SolleNix.LinkButton LinkButtonNext;
    private System.Windows.Forms.Label LabelCount;
    private SolleNix.LinkButton LinkButtonPrevious;
    /// <summary>
    /// Matching diagrams from the last update, in display order; rebuilt whenever the page becomes
    /// visible and indexed by the Previous/Next handler.
    /// </summary>
    private ConnectionDiagram[] mCompatibleDiagrams;

    /// <summary>
    /// Shared configuration whose Diagram property holds the user's pick; this page both reads and
    /// writes it.
    /// </summary>
    private AdapterConfiguration mConfig;
    /// <summary>
    /// Builds the page.
    /// </summary>
    /// <param name="config">The configuration of the adapter on which we're working.</param>
    public PageConnectionDiagram(AdapterConfiguration config)
    {
      InitializeComponent();
      mConfig = config;

    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PageConnectionDiagram));
      this.LabelDescription = new System.Windows.Forms.Label();
      this.PictureBoxConnectionDiagram = new System.Windows.Forms.PictureBox();
      this.RichTextBoxSummary = new System.Windows.Forms.RichTextBox();
      this.LinkButtonPrevious = new SolleNix.LinkButton();
      this.LinkButtonNext = new SolleNix.LinkButton();
      this.LabelCount = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // LabelDescription
      // 
      this.LabelDescription.AccessibleDescription = ((string)(resources.GetObject("LabelDescription.AccessibleDescription")));
      this.LabelDescription.AccessibleName = ((string)(resources.GetObject("LabelDescription.AccessibleName")));
      this.LabelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDescription.Anchor")));
      this.LabelDescription.AutoSize = ((bool)(resources.GetObject("LabelDescription.AutoSize")));
      this.LabelDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDescription.Dock")));
      this.LabelDescription.Enabled = ((bool)(resources.GetObject("LabelDescription.Enabled")));
      this.LabelDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelDescription.Font")));
      this.LabelDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelDescription.Image")));
      this.LabelDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.ImageAlign")));
      this.LabelDescription.ImageIndex = ((int)(resources.GetObject("LabelDescription.ImageIndex")));
      this.LabelDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDescription.ImeMode")));
      this.LabelDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelDescription.Location")));
      this.LabelDescription.Name = "LabelDescription";
      this.LabelDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDescription.RightToLeft")));
      this.LabelDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelDescription.Size")));
      this.LabelDescription.TabIndex = ((int)(resources.GetObject("LabelDescription.TabIndex")));
      this.LabelDescription.Text = resources.GetString("LabelDescription.Text");
      this.LabelDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.TextAlign")));
      this.LabelDescription.Visible = ((bool)(resources.GetObject("LabelDescription.Visible")));
      // 
      // PictureBoxConnectionDiagram
      // 
      this.PictureBoxConnectionDiagram.AccessibleDescription = ((string)(resources.GetObject("PictureBoxConnectionDiagram.AccessibleDescription")));
      this.PictureBoxConnectionDiagram.AccessibleName = ((string)(resources.GetObject("PictureBoxConnectionDiagram.AccessibleName")));
      this.PictureBoxConnectionDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxConnectionDiagram.Anchor")));
      this.PictureBoxConnectionDiagram.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxConnectionDiagram.BackgroundImage")));
      this.PictureBoxConnectionDiagram.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxConnectionDiagram.Dock")));
      this.PictureBoxConnectionDiagram.Enabled = ((bool)(resources.GetObject("PictureBoxConnectionDiagram.Enabled")));
      this.PictureBoxConnectionDiagram.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxConnectionDiagram.Font")));
      this.PictureBoxConnectionDiagram.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxConnectionDiagram.Image")));
      this.PictureBoxConnectionDiagram.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxConnectionDiagram.ImeMode")));
      this.PictureBoxConnectionDiagram.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxConnectionDiagram.Location")));
      this.PictureBoxConnectionDiagram.Name = "PictureBoxConnectionDiagram";
      this.PictureBoxConnectionDiagram.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxConnectionDiagram.RightToLeft")));
      this.PictureBoxConnectionDiagram.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxConnectionDiagram.Size")));
      this.PictureBoxConnectionDiagram.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxConnectionDiagram.SizeMode")));
      this.PictureBoxConnectionDiagram.TabIndex = ((int)(resources.GetObject("PictureBoxConnectionDiagram.TabIndex")));
      this.PictureBoxConnectionDiagram.TabStop = false;
      this.PictureBoxConnectionDiagram.Text = resources.GetString("PictureBoxConnectionDiagram.Text");
      this.PictureBoxConnectionDiagram.Visible = ((bool)(resources.GetObject("PictureBoxConnectionDiagram.Visible")));
      // 
      // RichTextBoxSummary
      // 
      this.RichTextBoxSummary.AccessibleDescription = ((string)(resources.GetObject("RichTextBoxSummary.AccessibleDescription")));
      this.RichTextBoxSummary.AccessibleName = ((string)(resources.GetObject("RichTextBoxSummary.AccessibleName")));
      this.RichTextBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RichTextBoxSummary.Anchor")));
      this.RichTextBoxSummary.AutoSize = ((bool)(resources.GetObject("RichTextBoxSummary.AutoSize")));
      this.RichTextBoxSummary.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
      this.RichTextBoxSummary.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RichTextBoxSummary.BackgroundImage")));
      this.RichTextBoxSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.RichTextBoxSummary.BulletIndent = ((int)(resources.GetObject("RichTextBoxSummary.BulletIndent")));
      this.RichTextBoxSummary.DetectUrls = false;
      this.RichTextBoxSummary.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RichTextBoxSummary.Dock")));
      this.RichTextBoxSummary.Enabled = ((bool)(resources.GetObject("RichTextBoxSummary.Enabled")));
      this.RichTextBoxSummary.Font = ((System.Drawing.Font)(resources.GetObject("RichTextBoxSummary.Font")));
      this.RichTextBoxSummary.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RichTextBoxSummary.ImeMode")));
      this.RichTextBoxSummary.Location = ((System.Drawing.Point)(resources.GetObject("RichTextBoxSummary.Location")));
      this.RichTextBoxSummary.MaxLength = ((int)(resources.GetObject("RichTextBoxSummary.MaxLength")));
      this.RichTextBoxSummary.Multiline = ((bool)(resources.GetObject("RichTextBoxSummary.Multiline")));
      this.RichTextBoxSummary.Name = "RichTextBoxSummary";
      this.RichTextBoxSummary.ReadOnly = true;
      this.RichTextBoxSummary.RightMargin = ((int)(resources.GetObject("RichTextBoxSummary.RightMargin")));
      this.RichTextBoxSummary.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RichTextBoxSummary.RightToLeft")));
      this.RichTextBoxSummary.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("RichTextBoxSummary.ScrollBars")));
      this.RichTextBoxSummary.Size = ((System.Drawing.Size)(resources.GetObject("RichTextBoxSummary.Size")));
      this.RichTextBoxSummary.TabIndex = ((int)(resources.GetObject("RichTextBoxSummary.TabIndex")));
      this.RichTextBoxSummary.Text = resources.GetString("RichTextBoxSummary.Text");
      this.RichTextBoxSummary.Visible = ((bool)(resources.GetObject("RichTextBoxSummary.Visible")));
      this.RichTextBoxSummary.WordWrap = ((bool)(resources.GetObject("RichTextBoxSummary.WordWrap")));
      this.RichTextBoxSummary.ZoomFactor = ((float)(resources.GetObject("RichTextBoxSummary.ZoomFactor")));
      this.RichTextBoxSummary.Resize += new System.EventHandler(this.RichTextBoxSummary_Resize);
      // 
      // LinkButtonPrevious
      // 
      this.LinkButtonPrevious.AccessibleDescription = ((string)(resources.GetObject("LinkButtonPrevious.AccessibleDescription")));
      this.LinkButtonPrevious.AccessibleName = ((string)(resources.GetObject("LinkButtonPrevious.AccessibleName")));
      this.LinkButtonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkButtonPrevious.Anchor")));
      this.LinkButtonPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPrevious.BackgroundImage")));
      this.LinkButtonPrevious.Cursor = System.Windows.Forms.Cursors.Hand;
      this.LinkButtonPrevious.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkButtonPrevious.Dock")));
      this.LinkButtonPrevious.Enabled = ((bool)(resources.GetObject("LinkButtonPrevious.Enabled")));
      this.LinkButtonPrevious.Font = ((System.Drawing.Font)(resources.GetObject("LinkButtonPrevious.Font")));
      this.LinkButtonPrevious.HighlightedImage = ((System.Drawing.Bitmap)(resources.GetObject("LinkButtonPrevious.HighlightedImage")));
      this.LinkButtonPrevious.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkButtonPrevious.ImeMode")));
      this.LinkButtonPrevious.Location = ((System.Drawing.Point)(resources.GetObject("LinkButtonPrevious.Location")));
      this.LinkButtonPrevious.Name = "LinkButtonPrevious";
      this.LinkButtonPrevious.NormalImage = ((System.Drawing.Bitmap)(resources.GetObject("LinkButtonPrevious.NormalImage")));
      this.LinkButtonPrevious.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkButtonPrevious.RightToLeft")));
      this.LinkButtonPrevious.Size = ((System.Drawing.Size)(resources.GetObject("LinkButtonPrevious.Size")));
      this.LinkButtonPrevious.TabIndex = ((int)(resources.GetObject("LinkButtonPrevious.TabIndex")));
      this.LinkButtonPrevious.Text = resources.GetString("LinkButtonPrevious.Text");
      this.LinkButtonPrevious.Visible = ((bool)(resources.GetObject("LinkButtonPrevious.Visible")));
      this.LinkButtonPrevious.Click += new System.EventHandler(this.LinkButton_Click);
      // 
      // LinkButtonNext
      // 
      this.LinkButtonNext.AccessibleDescription = ((string)(resources.GetObject("LinkButtonNext.AccessibleDescription")));
      this.LinkButtonNext.AccessibleName = ((string)(resources.GetObject("LinkButtonNext.AccessibleName")));
      this.LinkButtonNext.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkButtonNext.Anchor")));
      this.LinkButtonNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonNext.BackgroundImage")));
      this.LinkButtonNext.Cursor = System.Windows.Forms.Cursors.Hand;
      this.LinkButtonNext.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkButtonNext.Dock")));
      this.LinkButtonNext.Enabled = ((bool)(resources.GetObject("LinkButtonNext.Enabled")));
      this.LinkButtonNext.Font = ((System.Drawing.Font)(resources.GetObject("LinkButtonNext.Font")));
      this.LinkButtonNext.HighlightedImage = ((System.Drawing.Bitmap)(resources.GetObject("LinkButtonNext.HighlightedImage")));
      this.LinkButtonNext.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkButtonNext.ImeMode")));
      this.LinkButtonNext.Location = ((System.Drawing.Point)(resources.GetObject("LinkButtonNext.Location")));
      this.LinkButtonNext.Name = "LinkButtonNext";
      this.LinkButtonNext.NormalImage = ((System.Drawing.Bitmap)(resources.GetObject("LinkButtonNext.NormalImage")));
      this.LinkButtonNext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkButtonNext.RightToLeft")));
      this.LinkButtonNext.Size = ((System.Drawing.Size)(resources.GetObject("LinkButtonNext.Size")));
      this.LinkButtonNext.TabIndex = ((int)(resources.GetObject("LinkButtonNext.TabIndex")));
      this.LinkButtonNext.Text = resources.GetString("LinkButtonNext.Text");
      this.LinkButtonNext.Visible = ((bool)(resources.GetObject("LinkButtonNext.Visible")));
      this.LinkButtonNext.Click += new System.EventHandler(this.LinkButton_Click);
      // 
      // LabelCount
      // 
      this.LabelCount.AccessibleDescription = ((string)(resources.GetObject("LabelCount.AccessibleDescription")));
      this.LabelCount.AccessibleName = ((string)(resources.GetObject("LabelCount.AccessibleName")));
      this.LabelCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCount.Anchor")));
      this.LabelCount.AutoSize = ((bool)(resources.GetObject("LabelCount.AutoSize")));
      this.LabelCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCount.Dock")));
      this.LabelCount.Enabled = ((bool)(resources.GetObject("LabelCount.Enabled")));
      this.LabelCount.Font = ((System.Drawing.Font)(resources.GetObject("LabelCount.Font")));
      this.LabelCount.Image = ((System.Drawing.Image)(resources.GetObject("LabelCount.Image")));
      this.LabelCount.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCount.ImageAlign")));
      this.LabelCount.ImageIndex = ((int)(resources.GetObject("LabelCount.ImageIndex")));
      this.LabelCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCount.ImeMode")));
      this.LabelCount.Location = ((System.Drawing.Point)(resources.GetObject("LabelCount.Location")));
      this.LabelCount.Name = "LabelCount";
      this.LabelCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCount.RightToLeft")));
      this.LabelCount.Size = ((System.Drawing.Size)(resources.GetObject("LabelCount.Size")));
      this.LabelCount.TabIndex = ((int)(resources.GetObject("LabelCount.TabIndex")));
      this.LabelCount.Text = resources.GetString("LabelCount.Text");
      this.LabelCount.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCount.TextAlign")));
      this.LabelCount.Visible = ((bool)(resources.GetObject("LabelCount.Visible")));
      // 
      // PageConnectionDiagram
      // 
      this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
      this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
      this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.LabelCount,
                                                                  this.LinkButtonNext,
                                                                  this.LinkButtonPrevious,
                                                                  this.RichTextBoxSummary,
                                                                  this.PictureBoxConnectionDiagram,
                                                                  this.LabelDescription});
      this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "PageConnectionDiagram";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
      this.Visible = ((bool)(resources.GetObject("$this.Visible")));
      this.VisibleChanged += new System.EventHandler(this.PageConnectionDiagram_VisibleChanged);
      this.Resize += new System.EventHandler(this.RichTextBoxSummary_Resize);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion

    /// <summary>
    /// Called when the VisibleChanged event is sent by this control.
    /// Let's make sure the connection diagram is visible.
    /// </summary>
    private void PageConnectionDiagram_VisibleChanged(object sender, System.EventArgs e)
    {
      // Recomputed on every show, so the list always reflects the monitor counts held in the
      // configuration at that moment.
      if (Visible == true)
      {
        UpdateConnectionDiagram();
      }
    }

    /// <summary>
    /// Called when the control is resized.
    /// Let's resize the text that we see.
    /// </summary>
    private void RichTextBoxSummary_Resize(object sender, System.EventArgs e)
    {
      // because of the way that this rich text control calculate's its text size, the way to make it work
      // properly on resize is just to redisplay the same text
      RichTextBoxSummary.Text = RichTextBoxSummary.Text;
    }

    /// <summary>
    /// Updates the connection diagram and text on which this control is displayed.
    /// </summary>
    private void UpdateConnectionDiagram()
    {
      ArrayList compatibleDiagrams = new ArrayList();

      // See if we have any special cases on this adapter
      MoreAdapterInfo moreInfo = new MoreAdapterInfo(mConfig.Adapter);
      // An adapter-specific diagram qualifies only when all four of its display counts equal the
      // configuration's counts exactly.
      foreach (ConnectionDiagram specialCase in moreInfo.GetSpecialCaseConnectionDiagrams())
      {
        if (   mConfig.Monitors.DviCount   == specialCase.DviCount
            && mConfig.Monitors.CrtCount   == specialCase.CrtCount
            && mConfig.Monitors.TvCount    == specialCase.TvCount
            && mConfig.Monitors.HDTvCount  == specialCase.HDTvCount)
        {
          compatibleDiagrams.Add(specialCase);
        }
      }

      // General diagrams are consulted only when no adapter-specific one matched, so the two kinds
      // never share one list.
      if (compatibleDiagrams.Count == 0)
      {
        // No special cases were found, look in the standard one.
        foreach (ConnectionDiagram diagram in ConnectionDiagram.All)
        {
          if (   mConfig.Monitors.DviCount   == diagram.DviCount
              && mConfig.Monitors.CrtCount   == diagram.CrtCount 
              && mConfig.Monitors.TvCount    == diagram.TvCount 
              && mConfig.Monitors.HDTvCount  == diagram.HDTvCount)
          {
            compatibleDiagrams.Add(diagram);
          }
        }
      }

      mCompatibleDiagrams = (ConnectionDiagram[])compatibleDiagrams.ToArray( typeof(ConnectionDiagram) );

      // IndexOf returns -1 for a null pick or one that no longer matches, and the first match is
      // then chosen. Example: with three matches and the stored pick second, the index is 1, the
      // label shows 2 of 3, and both buttons are enabled.
      int currentCompatibleDiagramIndex = System.Array.IndexOf(mCompatibleDiagrams, mConfig.Diagram);
      if (mConfig.Diagram == null || currentCompatibleDiagramIndex == -1)
      {
        if (mCompatibleDiagrams.Length > 0)
        {
          mConfig.Diagram = mCompatibleDiagrams[0];
          currentCompatibleDiagramIndex = 0;
        }
        else
        {
          mConfig.Diagram = null;
        }
      }

      if (mConfig.Diagram!=null)
      {
        // Now that we have a connection diagram, we can display it.
        PictureBoxConnectionDiagram.Image = mConfig.Diagram.Image;
        RichTextBoxSummary.Text = mConfig.Diagram.ToString();

        // Paging controls appear only with two or more matches; with exactly one, the count label
        // and both buttons are hidden.
        bool arePrevNextButtonsVisible = mCompatibleDiagrams.Length > 1;
        if (arePrevNextButtonsVisible)
        {
          string openGLBoostFormat = StaticManagers.StringManager.GetString( "PageConnectionDiagram.PageCountFormat" );
          LabelCount.Text = string.Format( openGLBoostFormat, currentCompatibleDiagramIndex+1, mCompatibleDiagrams.Length );

          LinkButtonPrevious.Enabled = currentCompatibleDiagramIndex > 0;
          LinkButtonNext.Enabled = currentCompatibleDiagramIndex < mCompatibleDiagrams.Length - 1;
        }
        LinkButtonPrevious.Visible = arePrevNextButtonsVisible;
        LinkButtonNext.Visible = arePrevNextButtonsVisible;
        LabelCount.Visible = arePrevNextButtonsVisible;
      }
      else
      {
        // Reached only when no diagram matches the configuration's current monitor counts.
        throw new System.ApplicationException( "No corresponding connection diagram found for the selected monitor configuration." );
      }
    } // private void UpdateConnectionDiagram()

    /// <summary>
    /// Both link buttons share this handler, and the sender decides the direction: Previous steps
    /// by -1 and anything else by +1.
    /// </summary>
    private void LinkButton_Click(object sender, System.EventArgs e)
    {
      int deltaIndex = 1;
      if ( sender == LinkButtonPrevious )
      {
        deltaIndex = -1;
      }
      // The position is looked up again from the configuration rather than cached. The new index
      // stays inside the array because the button at either end is disabled when the pick is first
      // or last.
      int currentIndex = System.Array.IndexOf( mCompatibleDiagrams, mConfig.Diagram );
      int updatedIndex = currentIndex + deltaIndex;
      mConfig.Diagram = mCompatibleDiagrams[ updatedIndex ];

      PictureBoxConnectionDiagram.Image = mConfig.Diagram.Image;
      RichTextBoxSummary.Text = mConfig.Diagram.ToString();
      string openGLBoostFormat = StaticManagers.StringManager.GetString( "PageConnectionDiagram.PageCountFormat" );
      LabelCount.Text = string.Format( openGLBoostFormat, updatedIndex+1, mCompatibleDiagrams.Length );

      // These enabling rules match the ones in UpdateConnectionDiagram, so they keep the next
      // click within bounds.
      LinkButtonPrevious.Enabled = updatedIndex > 0;
      LinkButtonNext.Enabled = updatedIndex < mCompatibleDiagrams.Length - 1;
    }
  }

}
