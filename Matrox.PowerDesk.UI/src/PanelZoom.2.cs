/*
 * Shows and edits the dual-head zoom settings for one attached output. The zoom object's supported
 * and adjustable attributes decide which controls are visible and enabled, its current values are
 * copied into them, and user edits are written back and then passed to Applier.PromptAndApply.
 * Setting InitialDevice chooses the adapter, fetches the shared zoom instance for it and
 * re-subscribes to its change event. Becoming visible or receiving an outside change notification
 * re-runs initialization, while a support or availability change returns to the previous
 * sub-panel. DriverStateInvalidException is only logged; other errors are logged and shown, and
 * the panel closes if zoom is no longer supported.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Resources;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.UI.Properties;
using SolleNix;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
  internal class PanelZoom : System.Windows.Forms.UserControl,
    IPageDeviceSpecific,
    IPowerDeskPage
  {
    /// <summary>
    /// Shared zoom object for the current adapter, set in InitialDevice only when the adapter
    /// reports zoom support; until then it is null, which the event registration methods check for.
    /// </summary>
    private Matrox.PowerDesk.Features.IZoomDualHead mZoomDH;
    private IAttachedOutput mSourceOutput;
    private IPowerDeskCompatibleAdapter mAdapter;
    /// <summary>
    /// Records whether ZoomChanged is subscribed, so register and unregister can be called
    /// repeatedly without adding the handler twice or removing one that is not attached.
    /// </summary>
    private bool mEventsRegistred;

    /// <summary>
    /// True while code, not the user, is setting control values; the panning and filtering handlers
    /// return at once while it is set, so values read from the device are not written straight back
    /// and reapplied.
    /// </summary>
    private bool mInternalUpdate;

    /// <summary>
    /// Result of Zoom.IsSupported for the current adapter, computed in InitialDevice; most handlers
    /// and UpdateAllControls do nothing when it is false.
    /// </summary>
    private bool mZoomSupported;
    /// <summary>
    /// The Supported flags decide which controls are visible, and the Adjustable flags below decide
    /// whether visible ones are enabled; InitAllControls refreshes both sets.
    /// </summary>
    private bool mFilteringSupported;
    private bool mPanningSupported;
    private bool mSourceRectangleSupported;

    private bool mFilteringAdjustable;
    private bool mPanningAdjustable;
    private bool mSourceRectangleAdjustable;

    /// <summary>
    /// Loaded from resources on first request and cached after that.
    /// </summary>
    private Image mDefaultImage;
    /// <summary>
    /// Borrowed from the top-level FormControlPanel in PanelZoom_Load and used only to attach
    /// description texts to controls.
    /// </summary>
    private ControlDescriptionManager mDescManager;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox GroupBoxSettings;
    private System.Windows.Forms.Label LabelPanning;
    private System.Windows.Forms.ComboBox ComboBoxPanning;
    private System.Windows.Forms.CheckBox CheckBoxFiltering;
    private SolleNix.ImageLink ImageLinkSelectRegion;
    private SolleNix.ImageLink ImageLinkBack;
    private SolleNix.ImageLink ImageLinkDisableZoom;
    private SolleNix.ImageLink ImageLinkHotKeys;

    public PanelZoom()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    #region IPowerDeskPage Members

    string IPowerDeskPage.TitleText
    {
      get
      {
        return StaticManagers.StringManager.GetString("PanelTitle.Zoom.DH");
      }
    }

    Image IPowerDeskPage.DefaultImage
    {
      get
      {
        if (mDefaultImage == null)
        {
          // Loaded only on the first access; later reads return the cached image.
          mDefaultImage = Resources.Zoom_Settings;
        }
        return mDefaultImage;
      }
    }

    string IPowerDeskPage.DefaultDescriptionText
    {
      get
      {
        return StaticManagers.StringManager.GetString("PanelZoomDH.Description.Default");
      }
    }

    void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
    {
      // Also requires a zoom instance, which exists only after InitialDevice has found an adapter
      // that supports zoom.
      if (!mEventsRegistred && mZoomDH != null)
      {
        mZoomDH.ZoomChanged += new FeatureChangeHandler(this.ZoomChanged);
        mEventsRegistred = true;
      }
    }

    void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
    {
      // Removes the same handler method that RegisterEventsWhenBecomeVisible added; the flag
      // prevents a removal when nothing is attached.
      if (mEventsRegistred && mZoomDH != null)
      {
        mZoomDH.ZoomChanged -= new FeatureChangeHandler(this.ZoomChanged);
        mEventsRegistred = false;
      }
    }

    IDevice IPageDeviceSpecific.InitialDevice
    {
      get
      {
        return mSourceOutput;
      }
      set
      {
        // Keeps the previous output so the page is rebuilt only when the device actually changes.
        IAttachedOutput  oldSourceOutput = mSourceOutput;
        mSourceOutput = value as IAttachedOutput;

        bool newOutputAttached = false;

        // object.Equals also handles null on either side, so assigning the same output again, or
        // null twice, leaves the page untouched.
        if (!object.Equals(mSourceOutput, oldSourceOutput))
        {
          newOutputAttached = true;
        }

        if (newOutputAttached)
        {
          if (mSourceOutput != null)
          {
            // When the new value is null or not an IAttachedOutput, the adapter is not reassigned
            // here.
            mAdapter = mSourceOutput.PowerDeskCompatibleAdapter;
          }
          (this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
          mZoomSupported = Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter);
          if (mZoomSupported)
          {
            // Registration after the singleton lookup attaches ZoomChanged to the instance for the
            // new adapter.
            mZoomDH = Matrox.PowerDesk.Features.ZoomDualHeadSingleton.GetInstance(mAdapter);
            (this as IPowerDeskPage).RegisterEventsWhenBecomeVisible();
          }
          // A hidden page is not initialized now; PanelZoom_VisibleChanged calls InitAllControls
          // when it is shown.
          if (this.Visible)
          {
            InitAllControls();
          }
        }
      }
    }

    void IPageDeviceSpecific.Refresh()
    {
    }

    /// <summary>
    /// Builds a message from up to three resource strings. For example, an invalid adapter gives
    /// the formatted header with the page title, then "\r\n" and the device-invalid text. The
    /// feature check below runs only for a valid adapter, so at most one of the two extra lines is
    /// added.
    /// </summary>
    bool IPageDeviceSpecific.Validate(out string details)
    {
      bool detailValid = true;
      bool deviceValid = true;
      bool featureValid = true;
      details = "";

      if (!mAdapter.Valid)
      {
        deviceValid = detailValid = false;
      }
      if (mAdapter.Valid && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
      {
        featureValid = detailValid = false;
      }

      if (detailValid == false)
      {
        string stringFormat = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
        // The page title is inserted into the format string as its first argument.
        details = string.Format(stringFormat, (this as IPowerDeskPage).TitleText);
      }
      if (deviceValid == false)
      {
        //different carriage return for details...
        details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
      }
      if (featureValid == false)
      {
        //different carriage return for details...
        details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
      }

      return detailValid;
    }

    #endregion


    private void PanelZoom_Load(object sender, System.EventArgs e)
    {
      // Requires the page to be hosted in a FormControlPanel; the description manager comes from
      // that form.
      FormControlPanel form = (FormControlPanel)this.TopLevelControl;
      mDescManager = form.ControlDescriptionManager;

      ResourceManager res = StaticManagers.StringManager;

      string strPanning = res.GetString("ZoomPanel.Description.Panning");
      string strFiltering = res.GetString("ZoomPanel.Description.Filtering");
      string strSelectRegion = res.GetString("ZoomPanel.Description.SelectRegion");
      string strDisableZoom = res.GetString("ZoomPanel.Description.DisableZoom");
      string strBack = res.GetString("ControlPanel.Description.Back");
      string strHotkeys = res.GetString("ControlPanel.Description.Hotkeys");
      // The label and the combo box share one description, so hovering either one shows the same
      // panning text.
      mDescManager.AddControl(this.LabelPanning, strPanning);
      mDescManager.AddControl(this.ComboBoxPanning, strPanning);
      mDescManager.AddControl(this.CheckBoxFiltering, strFiltering);
      mDescManager.AddControl(this.ImageLinkSelectRegion, strSelectRegion);
      mDescManager.AddControl(this.ImageLinkDisableZoom, strDisableZoom);;
      mDescManager.AddControl(this.ImageLinkBack, strBack);
      mDescManager.AddControl(this.ImageLinkHotKeys, strHotkeys);
    }

    /// <summary>
    /// Rebuilds the controls every time the page becomes visible, so they show the current device
    /// state rather than what they showed when the page was last hidden.
    /// </summary>
    private void PanelZoom_VisibleChanged(object sender, System.EventArgs e)
    {
      if (this.Visible)
      {
        InitAllControls();        
      }
    }

    /// <summary>
    /// Sets visibility and enabled state from the zoom attributes and then fills in the values
    /// through UpdateAllControls. It is called from InitialDevice, on becoming visible, and from
    /// ZoomChanged.
    /// </summary>
    private void InitAllControls()
    {
      mInternalUpdate = true;
      try
      {
        // The hotkeys link appears when at least one item of a new ZoomHotkeysPlugin is supported;
        // the loop stops at the first supported item.
        IHotkeysPlugIn plugIn = new ZoomHotkeysPlugin();
        bool supported = false;
        foreach (IHotkeysItem item in plugIn.Items)
        {
          if (item.Supported)
          {
            supported = true;
            break;
          }
        }
        this.ImageLinkHotKeys.Visible = supported;

        mFilteringSupported = mZoomDH.DestinationAttributes.IsSupported(ZoomDestinationAttribute.FilteringType);
        mPanningSupported = mZoomDH.SourceAttributes.IsSupported(ZoomSourceAttribute.PanningStyle);
        mSourceRectangleSupported = mZoomDH.SourceAttributes.IsSupported(ZoomSourceAttribute.SourceRect);

        mFilteringAdjustable = mZoomDH.DestinationAttributes.IsAdjustable(ZoomDestinationAttribute.FilteringType);
        mPanningAdjustable = mZoomDH.SourceAttributes.IsAdjustable(ZoomSourceAttribute.PanningStyle);
        mSourceRectangleAdjustable = mZoomDH.SourceAttributes.IsAdjustable(ZoomSourceAttribute.SourceRect);

        // Both region links depend on source-rectangle support, because selecting a region writes
        // SourceRect and disabling zoom is offered with it.
        this.ImageLinkDisableZoom.Visible = mZoomSupported && mSourceRectangleSupported;
        this.ImageLinkSelectRegion.Visible = mZoomSupported && mSourceRectangleSupported;
        this.CheckBoxFiltering.Visible = mZoomSupported && mFilteringSupported;
        this.ComboBoxPanning.Visible = mZoomSupported && mPanningSupported;

        // Enabled state is set independently of visibility; a visible but non-adjustable control
        // is shown greyed out.
        this.ImageLinkSelectRegion.Enabled = mSourceRectangleAdjustable;
        this.CheckBoxFiltering.Enabled = mFilteringAdjustable;
        this.ComboBoxPanning.Enabled = mPanningAdjustable;

        // UpdateAllControls keeps mInternalUpdate set while it fills in values and clears it again
        // when it ends.
        UpdateAllControls();
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
      catch (Exception exc)
      {
        Log.WriteException(exc);
        if (mAdapter!=null && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), exc.Message,
                                            StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          ClosePanel();
        }
        else
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message,
                                            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
        }
      }
      // Runs after either catch as well, so a failed initialization does not leave the change
      // handlers suppressed.
      mInternalUpdate = false;
    }

    private void UpdateAllControls()
    {
      // Returns before touching mInternalUpdate or any control when zoom is not supported.
      if (!mZoomSupported)
        return;

      mInternalUpdate = true;
      try
      {
        // The disable link is enabled only while zoom is active, so there is something to turn
        // off.
        this.ImageLinkDisableZoom.Enabled = mZoomSupported && mZoomDH.Active;

        // Any filtering type other than point sampling shows as checked, while the handler below
        // only writes Bilinear or None.
        if (mFilteringSupported)
          this.CheckBoxFiltering.Checked = (mZoomDH.DestinationAttributes.FilteringType == ZoomFilteringType.None) ? false : true;

        if (mPanningSupported)
        {
          // Maps the style to the combo index: None is 0, Edge is 1, Center is 2, and any other
          // value falls to 0 through default. Setting SelectedIndex raises SelectedIndexChanged,
          // which mInternalUpdate turns into a no-op.
          switch (mZoomDH.SourceAttributes.PanningStyle)
          {
            case ZoomPanningStyle.None:
            default:
              this.ComboBoxPanning.SelectedIndex = 0;
              break;
            case ZoomPanningStyle.Edge:
              this.ComboBoxPanning.SelectedIndex = 1;
              break;
            case ZoomPanningStyle.Center:
              this.ComboBoxPanning.SelectedIndex = 2;
              break;
          }
        }
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
      catch (Exception exc)
      {
        Log.WriteException(exc);
        if (mAdapter!=null && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), exc.Message,
                                            StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          ClosePanel();
        }
        else
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message,
                                            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
        }
      }
      mInternalUpdate = false;
    }

    /// <summary>
    /// Returns to the previous sub-panel of the hosting FormControlPanel.
    /// </summary>
    private void ClosePanel()
    {
      FormControlPanel form = (FormControlPanel)this.TopLevelControl;
      form.ShowPreviousSubPanel();
    }

    /// <summary>
    /// Handles notifications from the zoom instance. A notification whose sender is this panel is
    /// skipped. Support or Availability bits mean the page may no longer apply, so it closes; any
    /// other change only rebuilds the controls. For example, a change carrying only other flags
    /// calls InitAllControls.
    /// </summary>
    private void ZoomChanged(object sender, FeatureChanges changes)
    {
      try
      {
        if (sender != this)
        {
          if ((changes & FeatureChanges.Support) == FeatureChanges.Support ||
            (changes & FeatureChanges.Availability) == FeatureChanges.Availability)
          {
            ClosePanel();
          }
          else
          {
            InitAllControls();
          }
        }
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
    }

    private void ImageLinkSelectRegion_Click(object sender, System.EventArgs e)
    {
      FormDesktopAreaSelection form = null;
      try
      {
        // Does nothing unless both zoom and source rectangles are supported; the finally block
        // still runs but finds no dialog to dispose.
        if (!mZoomSupported || !mSourceRectangleSupported)
          return;

        // The selection dialog gets the output's area and the destination aspect ratio as a float.
        form =  
                new FormDesktopAreaSelection(mSourceOutput.Area, 
                (float)mZoomDH.DestinationAspectRatio, false);
      
        form.ShowDialog(this.TopLevelControl as Form);
      
        Rectangle selectedArea = form.SelectedArea;
        // An empty selection, such as a cancelled dialog, leaves the zoom settings unchanged; the
        // controls are still refreshed below.
        if (!selectedArea.IsEmpty)
        {
          //position the source rect
          mZoomDH.SourceAttributes.SourceRect = selectedArea;

          //apply the change
          if (!mZoomDH.Active)
            mZoomDH.Active = true;

          // Only center panning moves the cursor. The selection is relative to the output, so the
          // output origin is added. Example: output at (1280, 0) and selection (100, 50, 400x300)
          // give x = 100 + 200 + 1280 = 1580 and y = 50 + 150 + 0 = 200.
          if (mZoomDH.SourceAttributes.PanningStyle == ZoomPanningStyle.Center)
          {
            //we changed the source rect, we have to put the cusor in the center afterwards
            int x = selectedArea.Left + selectedArea.Width/2 + mSourceOutput.Area.Left;
            int y = selectedArea.Top + selectedArea.Height/2 + mSourceOutput.Area.Top;
            Point newPosition = new Point(x, y);
            Cursor.Position = newPosition;
          }
          // A false result from PromptAndApply shows a warning; the controls are refreshed
          // afterwards either way.
          if (!Matrox.PowerDesk.Applier.PromptAndApply(this, mZoomDH))
          {
            string message = StaticManagers.StringManager.GetString("Message.Text.FeatureApplicationFailed");
            string caption = StaticManagers.StringManager.GetString("Application.Title.Generic");

            MessageBoxEx.ShowOwned(this, message, caption, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          }
        }

        UpdateAllControls();
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
      catch(Exception exc)
      {
        Log.WriteException(exc);
        if (mAdapter!=null && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          ClosePanel();
        }
        else
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
        }
      }
      finally
      {
        // The dialog is disposed whether the method ends normally or by an exception; it stays
        // null on the early return.
        if (form != null)
          form.Dispose();
      }
    }

    private void ImageLinkDisableZoom_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (!mZoomSupported)
          return;

        // Writes and applies only when zoom is currently active; otherwise it just refreshes the
        // controls.
        if (mZoomDH.Active)
        {
          mZoomDH.Active = false;
          Matrox.PowerDesk.Applier.PromptAndApply(this, mZoomDH);
        }
        UpdateAllControls();
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
      catch (Exception exc)
      {
        Log.WriteException(exc);
        if (mAdapter!=null && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          ClosePanel();
        }
        else
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    /// <summary>
    /// Writes the chosen panning style and applies it. An index outside 0 to 2, such as -1 with no
    /// selection, leaves the style unchanged but still goes through PromptAndApply.
    /// </summary>
    private void ComboBoxPanning_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (mInternalUpdate || !mZoomSupported)
        return;

      try
      {
        switch (this.ComboBoxPanning.SelectedIndex)
        {
          case 0: //point present
            mZoomDH.SourceAttributes.PanningStyle = ZoomPanningStyle.None;
            break;
          case 1: //cursor present
            mZoomDH.SourceAttributes.PanningStyle = ZoomPanningStyle.Edge;
            break;
          case 2: //cursor centered
            mZoomDH.SourceAttributes.PanningStyle = ZoomPanningStyle.Center;
            break;
        }
        if (!Matrox.PowerDesk.Applier.PromptAndApply(this, mZoomDH))
        {
          string message = StaticManagers.StringManager.GetString("Message.Text.FeatureApplicationFailed");
          string caption = StaticManagers.StringManager.GetString("Application.Title.Generic");

          MessageBoxEx.ShowOwned(this, message, caption, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
        }
        // Reads the style back from the device, so the combo shows what the zoom instance holds
        // after applying rather than what was picked.
        UpdateAllControls();
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
      catch (Exception exc)
      {
        Log.WriteException(exc);
        if (mAdapter!=null && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          ClosePanel();
        }
        else
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    /// <summary>
    /// Checked maps to Bilinear and unchecked to None; the non-short-circuit OR evaluates both
    /// flags, with the same result as the combo handler's guard.
    /// </summary>
    private void CheckBoxFiltering_CheckedChanged(object sender, System.EventArgs e)
    {
      if (mInternalUpdate | !mZoomSupported)
        return;

      try
      {
        if (this.CheckBoxFiltering.Checked)
          mZoomDH.DestinationAttributes.FilteringType = ZoomFilteringType.Bilinear;
        else
          mZoomDH.DestinationAttributes.FilteringType = ZoomFilteringType.None;

        if (!Matrox.PowerDesk.Applier.PromptAndApply(this, mZoomDH))
        {
          string message = StaticManagers.StringManager.GetString("Message.Text.FeatureApplicationFailed");
          string caption = StaticManagers.StringManager.GetString("Application.Title.Generic");

          MessageBoxEx.ShowOwned(this, message, caption, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
        }
        // Re-reads the filtering type, so the checkbox reflects the device value after applying.
        UpdateAllControls();
      }
      catch (DriverStateInvalidException exc)
      {  // try to hide the internal error, reboot will be required
        Log.WriteException(exc);
      }
      catch (Exception exc)
      {
        Log.WriteException(exc);
        if (mAdapter!=null && !Matrox.PowerDesk.Features.Zoom.IsSupported(mAdapter))
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Warning"), MessageBoxExButtons.OK, MessageBoxIcon.Warning);
          ClosePanel();
        }
        else
        {
          MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message,
            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void ImageLinkBack_Click(object sender, System.EventArgs e)
    {
      // Goes back without applying anything; edits are applied as soon as they are made.
      ClosePanel();
    }

    private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
    {
      // A new plugin instance supplies only the caption for the hotkeys dialog, which is disposed
      // once it closes.
      IHotkeysPlugIn plugIn = new ZoomHotkeysPlugin();
      FormHotkeys formHotKey = new FormHotkeys(plugIn.Caption);
      formHotKey.ShowDialog(this.TopLevelControl as Form);
      formHotKey.Dispose();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed and the zoom event handler removed only on explicit
      // disposal, so the shared zoom instance stops calling into this panel.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        (this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();  //just to make sure it is unregistered
      }
      // The base class releases the control's own resources in both the disposing and the
      // finalizing path.
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelZoom));
      this.GroupBoxSettings = new System.Windows.Forms.GroupBox();
      this.LabelPanning = new System.Windows.Forms.Label();
      this.ComboBoxPanning = new System.Windows.Forms.ComboBox();
      this.CheckBoxFiltering = new System.Windows.Forms.CheckBox();
      this.ImageLinkSelectRegion = new SolleNix.ImageLink();
      this.ImageLinkBack = new SolleNix.ImageLink();
      this.ImageLinkDisableZoom = new SolleNix.ImageLink();
      this.ImageLinkHotKeys = new SolleNix.ImageLink();
      this.GroupBoxSettings.SuspendLayout();
      this.SuspendLayout();
      // 
      // GroupBoxSettings
      // 
      this.GroupBoxSettings.Controls.Add(this.LabelPanning);
      this.GroupBoxSettings.Controls.Add(this.ComboBoxPanning);
      this.GroupBoxSettings.Controls.Add(this.CheckBoxFiltering);
      this.GroupBoxSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.GroupBoxSettings, "GroupBoxSettings");
      this.GroupBoxSettings.Name = "GroupBoxSettings";
      this.GroupBoxSettings.TabStop = false;
      // 
      // LabelPanning
      // 
      resources.ApplyResources(this.LabelPanning, "LabelPanning");
      this.LabelPanning.Name = "LabelPanning";
      // 
      // ComboBoxPanning
      // 
      this.ComboBoxPanning.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.ComboBoxPanning, "ComboBoxPanning");
      this.ComboBoxPanning.Items.AddRange(new object[] {
            resources.GetString("ComboBoxPanning.Items"),
            resources.GetString("ComboBoxPanning.Items1"),
            resources.GetString("ComboBoxPanning.Items2")});
      this.ComboBoxPanning.Name = "ComboBoxPanning";
      this.ComboBoxPanning.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPanning_SelectedIndexChanged);
      // 
      // CheckBoxFiltering
      // 
      resources.ApplyResources(this.CheckBoxFiltering, "CheckBoxFiltering");
      this.CheckBoxFiltering.Name = "CheckBoxFiltering";
      this.CheckBoxFiltering.CheckedChanged += new System.EventHandler(this.CheckBoxFiltering_CheckedChanged);
      // 
      // ImageLinkSelectRegion
      // 
      this.ImageLinkSelectRegion.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this.ImageLinkSelectRegion, "ImageLinkSelectRegion");
      this.ImageLinkSelectRegion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkSelectRegion.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
      this.ImageLinkSelectRegion.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkSelectRegion.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
      this.ImageLinkSelectRegion.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkSelectRegion.Name = "ImageLinkSelectRegion";
      this.ImageLinkSelectRegion.TabStop = true;
      this.ImageLinkSelectRegion.Click += new System.EventHandler(this.ImageLinkSelectRegion_Click);
      // 
      // ImageLinkBack
      // 
      this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
      this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
      this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
      this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkBack.Name = "ImageLinkBack";
      this.ImageLinkBack.TabStop = true;
      this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
      // 
      // ImageLinkDisableZoom
      // 
      this.ImageLinkDisableZoom.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this.ImageLinkDisableZoom, "ImageLinkDisableZoom");
      this.ImageLinkDisableZoom.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkDisableZoom.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
      this.ImageLinkDisableZoom.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkDisableZoom.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
      this.ImageLinkDisableZoom.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkDisableZoom.Name = "ImageLinkDisableZoom";
      this.ImageLinkDisableZoom.TabStop = true;
      this.ImageLinkDisableZoom.Click += new System.EventHandler(this.ImageLinkDisableZoom_Click);
      // 
      // ImageLinkHotKeys
      // 
      this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this.ImageLinkHotKeys, "ImageLinkHotKeys");
      this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkHotKeys.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
      this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkHotKeys.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
      this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
      this.ImageLinkHotKeys.TabStop = true;
      this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
      // 
      // PanelZoom
      // 
      this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
      this.Controls.Add(this.ImageLinkHotKeys);
      this.Controls.Add(this.ImageLinkDisableZoom);
      this.Controls.Add(this.ImageLinkSelectRegion);
      this.Controls.Add(this.ImageLinkBack);
      this.Controls.Add(this.GroupBoxSettings);
      resources.ApplyResources(this, "$this");
      this.Name = "PanelZoom";
      this.VisibleChanged += new System.EventHandler(this.PanelZoom_VisibleChanged);
      this.Load += new System.EventHandler(this.PanelZoom_Load);
      this.GroupBoxSettings.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
