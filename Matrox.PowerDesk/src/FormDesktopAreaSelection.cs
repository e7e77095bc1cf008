/*
 * Borderless, topmost form, kept off the taskbar, for picking a region of the desktop. Mouse, key
 * and visibility events are forwarded to a RegionSelectionFlavor chosen once in the constructor:
 * the 8bpp variant when any screen runs at 8 bits per pixel. SelectedArea and SelectedImage are
 * read back from that flavor. The form closes itself when deactivated or left, and on the
 * UserConnect or PowerRestored events, which it subscribes to in Load and drops in Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Win32Display = Matrox.PowerDesk.Win32Wrapper.Win32Display;
using ShouldCloseHandler = System.EventHandler;

namespace Matrox.PowerDesk
{
  public class FormDesktopAreaSelection : System.Windows.Forms.Form
  {
    #region Designer Code
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Unsubscribes from the CustomSystemEvents events added in Load. Removing with a new delegate
    /// works because delegates to the same method on the same instance compare equal.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        mRegionSectionFlavor.Dispose();
        CustomSystemEvents.UserConnect -= new ShouldCloseHandler(FormDesktopAreaSelection_ShouldCloseHandler);
        CustomSystemEvents.PowerRestored -= new ShouldCloseHandler(FormDesktopAreaSelection_ShouldCloseHandler);

        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.ControlBox = false;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormDesktopAreaSelection";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "DesktopAreaSelection";
      this.TopMost = true;
      this.Deactivate += new System.EventHandler(this.FormDesktopAreaSelection_ShouldCloseHandler);
      this.VisibleChanged += new System.EventHandler(this.FormDesktopAreaSelection_VisibleChanged);
      this.MouseUp += new MouseEventHandler(FormDesktopAreaSelection_MouseUp);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormDesktopAreaSelection_KeyUp);
      this.MouseMove += new MouseEventHandler(FormDesktopAreaSelection_MouseMove);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDesktopAreaSelection_KeyDown);
      this.Leave += new System.EventHandler(this.FormDesktopAreaSelection_ShouldCloseHandler);
      this.MouseDown += new MouseEventHandler(FormDesktopAreaSelection_MouseDown);

      this.Load += new System.EventHandler(this.FormDesktopAreaSelection_Load);
      this.ResumeLayout(false);
    }

    #region Overrides
    /// <summary>
    /// Left empty so the form never erases its own background.
    /// </summary>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
    }
    #endregion
    #endregion

    #region End user code
    public FormDesktopAreaSelection(System.Drawing.Rectangle selectableArea, float aspectRatio, bool preserveSelectionImage)
    {
      InitializeComponent();

      // Called before mRegionSectionFlavor exists, which works because RunningIn8Bpp reads only
      // screen settings.
      if (RunningIn8Bpp)
      {
        mRegionSectionFlavor = new RegionSelectionFlavor8bpp(this, selectableArea, aspectRatio, preserveSelectionImage);
      }
      else
      {
        mRegionSectionFlavor = new RegionSelectionFlavorNormal(this, selectableArea, aspectRatio, preserveSelectionImage);
      }
    }

    private void FormDesktopAreaSelection_Load(object sender, System.EventArgs e)
    {
      CustomSystemEvents.UserConnect += new ShouldCloseHandler(FormDesktopAreaSelection_ShouldCloseHandler);
      CustomSystemEvents.PowerRestored += new ShouldCloseHandler(FormDesktopAreaSelection_ShouldCloseHandler);
    }

    private void FormDesktopAreaSelection_ShouldCloseHandler(object sender, System.EventArgs e)
    {
      this.Close();
    }

    private void FormDesktopAreaSelection_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      mRegionSectionFlavor.MouseDownHandler(sender, e);
    }

    private void FormDesktopAreaSelection_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      mRegionSectionFlavor.MouseMoveHandler(sender, e);
    }

    private void FormDesktopAreaSelection_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      mRegionSectionFlavor.MouseUpHandler(sender, e);
    }

    private void FormDesktopAreaSelection_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      mRegionSectionFlavor.KeyDownHandler(sender,e);
    }

    private void FormDesktopAreaSelection_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      mRegionSectionFlavor.KeyUpHandler(sender,e);
    }

    private void FormDesktopAreaSelection_VisibleChanged(object sender, System.EventArgs e)
    {
      // Runs on every visibility change, when the form is hidden as well as when it is shown.
      mRegionSectionFlavor.Init();
    }

    public bool RunningIn8Bpp
    {
      get
      {
        bool runningIn8Bpp = false; 
        
        Screen[] screens = System.Windows.Forms.Screen.AllScreens;
        
        foreach (Screen screen in screens)
        {
          Win32Display.DEVMODE deviceMode = new Win32Display.DEVMODE();
          // EnumDisplaySettings requires dmSize to hold the structure size before the call.
          deviceMode.dmSize = (short)Marshal.SizeOf(deviceMode);
          
          // A screen whose current settings cannot be read is skipped and does not count as 8bpp.
          if (Win32Display.EnumDisplaySettings(screen.DeviceName, Win32Display.ENUM_CURRENT_SETTINGS, ref deviceMode) == true)
          {
            // ORed across screens, so one screen at 32 bits and another at 8 gives true.
            runningIn8Bpp |= deviceMode.dmBitsPerPel == 8;
          }
        }

        return runningIn8Bpp; 
      }
    }

    public System.Drawing.Rectangle SelectedArea
    {
      get
      {
        return mRegionSectionFlavor.SelectedArea;
      }
    }

    public System.Drawing.Image SelectedImage
    {
      get
      {
        return mRegionSectionFlavor.SelectedImage;
      }
    }

    #endregion

    #region Members
    private RegionSelectionFlavor mRegionSectionFlavor;
    #endregion
  }
}
