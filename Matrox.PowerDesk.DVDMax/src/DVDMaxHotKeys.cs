/*
 * Adds a hotkey to the host's hotkey manager and carries out its action when the key is pressed.
 * DVDMaxHotKeys builds a one-item array in its constructor and hands out copies of it. It also
 * keeps the manager passed to Start until Stop clears it. Each item class reports itself supported
 * when any adapter in PowerDeskCompatibleAdapter.All supports the feature. On Activate, an item
 * checks overall support, then the display and output under the mouse cursor, and falls back to
 * the only supported adapter when the cursor's output is not a valid source. It then changes the
 * feature, applies it, logs failures and shows localized warnings or error details, with
 * mUserPrompted blocking repeat presses while a dialog is open.
 */
using System;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.DVDMax
{
  /// <summary>
  /// Hotkeys plugin for controlling DVDMax.
  /// </summary>
  public class DVDMaxHotKeys : MarshalByRefObject, IHotkeysPlugIn
  {
    /// <summary>
    /// Holds the manager passed to Start; Stop sets it back to null.
    /// </summary>
    private IHotkeysManager mManager                          = null;
    private IHotkeysItem[]  mHotkeysItems                     = null;

    /// <summary>
    /// Constructor for instances of <c>DVDMaxHotKeys</c>.
    /// </summary>
    public DVDMaxHotKeys()
    {
      // The array always holds exactly one entry, the stream toggle item, so Items always returns
      // a one-element array.
      mHotkeysItems    = new IHotkeysItem[ 1 ];
      mHotkeysItems[0] = new DVDMaxToggleStream();
    }

    #region IHotkeysPlugIn Members

    /// <summary>
    /// Starts the hotkeys plugin.
    /// </summary>
    /// <param name="manager">The hotkeys manager to associate
    /// with this plugin.</param>
    /// <returns>
    /// A value of <b>true</b> always.
    /// </returns>
    public bool Start(IHotkeysManager manager)
    {
      mManager = manager;

      return true;
    }

    /// <summary>
    /// Stops the hotkeys plugin.
    /// </summary>
    /// <returns>
    /// A value of <b>true</b> always.
    /// </returns>
    public bool Stop()
    {
      mManager = null;

      return true;
    }

    /// <summary>
    /// Gets the hotkeys items provided by this plugin.
    /// </summary>
    public IHotkeysItem[] Items
    {
      get
      {
        // Clone makes a shallow copy, so a caller replacing an entry in the returned array leaves
        // the plugin's own array intact, while the item objects themselves are shared.
        return ( IHotkeysItem[] )mHotkeysItems.Clone();
      }
    }

    /// <summary>
    /// Gets the visible name of this hotkeys plugin.
    /// </summary>
    public String Caption
    {
      get
      {
        // Looked up through the shared ResourceManager on every read, so the caption follows the
        // current UI culture.
        return StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");
      }
    }


    /// <summary>
    /// Gets the descriptor of this hotkeys plugin.
    /// </summary>
    public String PluginDescriptor
    {
      get
      {
        // Unlike Caption, this descriptor is a fixed string that is not localized.
        return "DVDMax";
      }
    }

    #endregion
  }


  /// <summary>
  /// Represents an enable state hotkeys item provided by
  /// the <c>DVDMaxHotKeys</c> hotkeys plugin.
  /// </summary>
  internal class DVDMaxToggleState : MarshalByRefObject, IHotkeysItem
  {
    /// <summary>
    /// True only while this item has a message box open, so a hotkey press arriving during that
    /// time returns at once instead of opening a second dialog; each branch sets it back to false
    /// after the box closes.
    /// </summary>
    private bool mUserPrompted = false;

    #region IHotkeysItem Members

    /// <summary>
    /// Gets the visible name of this hotkeys item.
    /// </summary>
    public String Name
    {
      get
      {
        return StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleState.Name");
      }
    }

    /// <summary>
    /// Gets the description of this hotkeys item.
    /// </summary>
    public String Description
    {
      get
      {
        return StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleState.Description");
      }
    }

    /// <summary>
    /// Gets the descriptor of this hotkeys item.
    /// </summary>
    public String ItemDescriptor
    {
      get
      {
        return "ToggleState";
      }
    }

    /// <summary>
    /// Gets the child hotkeys items of this hotkeys item.
    /// </summary>
    public IHotkeysItem[] SubItems
    {
      get
      {
        // Returns a new empty array on each call because the item has no children.
        return new IHotkeysItem[ 0 ];
      }
    }

    /// <summary>
    /// Gets a value indicating whether this hotkeys item is
    /// supported; <b>true</b> indicates supported, <b>false</b>
    /// otherwise.
    /// </summary>
    bool IHotkeysItem.Supported
    {
      get
      {
        // The result turns true at the first adapter that supports the feature and the loop stops
        // there; with no adapters, or none supporting it, it stays false.
        bool result = false;

        foreach ( Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter item in Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All )
        {
          if ( Features.DVDMax.IsSupported( item ) )
          {
            result = true;
            break;
          }
        }

        return ( result );
      }
    }

    /// <summary>
    /// Activates this hotkeys item.
    /// </summary>
    public void Activate()
    {
      IDVDMaxDualHead feature = null;

      try
      {
        // Returns before any device checks while an earlier prompt from this item is still
        // showing.
        if ( mUserPrompted )
          return;

        // The system-wide support check runs before any device lookup; failing it shows a warning
        // and ends this press.
        if ( ( Features.DVDMax.IsSupported() == false ) )
        {
          mUserPrompted = true;
          SolleNix.MessageBoxEx.Show( StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                                             StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                             SolleNix.MessageBoxExButtons.OK,
                                             System.Windows.Forms.MessageBoxIcon.Warning );
          mUserPrompted = false;
          return;
        }

        // The display under the cursor is checked first and also positions the warning, since
        // ShowInBounds places the box inside that display's work area.
        Matrox.PowerDesk.Devices.IAttachedDisplay cursorDisplay = Matrox.PowerDesk.Devices.AttachedDisplay.FromPoint( System.Windows.Forms.Cursor.Position );
        if ( Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.IsCompatible( cursorDisplay ) == false )
        {
          mUserPrompted = true;
          SolleNix.MessageBoxEx.ShowInBounds( StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid"),
                                                     StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                                     cursorDisplay.WorkArea,
                                                     SolleNix.MessageBoxExButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Warning );
          mUserPrompted = false;
          return;
        }

        // The output under the cursor is the preferred source; the combination check receives its
        // adapter and a one-element array holding only that output.
        Matrox.PowerDesk.Devices.IAttachedOutput cursorOutput = Matrox.PowerDesk.Devices.AttachedOutput.FromPoint( System.Windows.Forms.Cursor.Position );

        if ( Features.DVDMax.IsSourceCombinationValid( cursorOutput.PowerDeskCompatibleAdapter, new Matrox.PowerDesk.Devices.IAttachedOutput[] { cursorOutput } ) )
          feature = DVDMaxDualHeadSingleton.GetInstance( cursorOutput.PowerDeskCompatibleAdapter );

        // Fallback when the cursor's output gave no instance: an adapter is used only if it is the
        // single supported one. Example: with A and B both supported, compatible becomes A, then
        // null on B, and the loop stops, so feature stays null; with only A supported, A is used.
        if ( feature == null )
        {
          Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter compatible = null;

          foreach ( Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter item in Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All )
          {
            if ( Features.DVDMax.IsSupported( item ) )
            {
              if ( compatible == null )
                compatible = item;
              else
              {
                compatible = null;
                break;
              }
            }
          }

          if ( compatible != null )
            feature = DVDMaxDualHeadSingleton.GetInstance( compatible );
        }
      }
      catch ( Exception ex )
      {
        // Any exception in the lookups is only logged. Feature then stays null, because once it is
        // assigned from the cursor's adapter nothing else in this block runs, and the check below
        // reports the failure.
        Log.WriteException( ex );
      }

      #region Check feature state

      // Null here covers every lookup failure, including a logged exception, and gets the same
      // source-invalid warning as an incompatible display, shown without bounds.
      if ( feature == null )
      {
        mUserPrompted = true;
        SolleNix.MessageBoxEx.Show( StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid"),
                                           StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                           SolleNix.MessageBoxExButtons.OK,
                                           System.Windows.Forms.MessageBoxIcon.Warning );
        mUserPrompted = false;
        return;
      }

      #endregion

      #region Process activation

      try
      {
        // Flips the active state of the instance obtained above; PromptAndApply then applies that
        // change.
        feature.Active = !feature.Active;

        Applier.PromptAndApply( feature );
      }
      catch ( DriverStateInvalidException ex )
      {
        // A DriverStateInvalidException is only logged, with no dialog; every other exception is
        // also shown to the user, with its message as the details text under the error caption.
        Log.WriteException( ex );
      }
      catch ( Exception ex )
      {
        Log.WriteException( ex );

        mUserPrompted = true;
        SolleNix.MessageBoxEx.ShowWithDetails( StaticManagers.StringManager.GetString("Message.Text.FeatureApply"),
                                                      ex.Message,
                                                      StaticManagers.StringManager.GetString("Message.Caption.Error"),
                                                      SolleNix.MessageBoxExButtons.OK,
                                                      System.Windows.Forms.MessageBoxIcon.Error );
        mUserPrompted = false;
      }

      #endregion
    }
    #endregion
  }


  /// <summary>
  /// Represents an enable stream hotkeys item provided by
  /// the <c>DVDMaxHotKeys</c> hotkeys plugin.
  /// </summary>
  internal class DVDMaxToggleStream : MarshalByRefObject, IHotkeysItem
  {
    /// <summary>
    /// Same per-instance prompt guard as in DVDMaxToggleState; it blocks re-entry only while one of
    /// this item's message boxes is open.
    /// </summary>
    private bool mUserPrompted = false;

    #region IHotkeysItem Members

    /// <summary>
    /// Gets the visible name of this hotkeys item.
    /// </summary>
    public String Name
    {
      get
      {
        return StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleStream.Name");
      }
    }

    /// <summary>
    /// Gets the description of this hotkeys item.
    /// </summary>
    public String Description
    {
      get
      {
        return StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleStream.Description");
      }
    }

    /// <summary>
    /// Gets the descriptor of this hotkeys item.
    /// </summary>
    public String ItemDescriptor
    {
      get
      {
        return "ToggleStream";
      }
    }

    /// <summary>
    /// Gets the child hotkeys items of this hotkeys item.
    /// </summary>
    public IHotkeysItem[] SubItems
    {
      get
      {
        return new IHotkeysItem[ 0 ];
      }
    }

    /// <summary>
    /// Gets a value indicating whether this hotkeys item is
    /// supported; <b>true</b> indicates supported, <b>false</b>
    /// otherwise.
    /// </summary>
    bool IHotkeysItem.Supported
    {
      // Same rule as in DVDMaxToggleState: the item is supported if at least one adapter supports
      // the feature.
      get
      {
        bool result = false;

        foreach ( Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter item in Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All )
        {
          if ( Features.DVDMax.IsSupported( item ) )
          {
            result = true;
            break;
          }
        }

        return ( result );
      }
    }

    /// <summary>
    /// Activates this hotkeys item.
    /// </summary>
    public void Activate()
    {
      IDVDMaxDualHead feature = null;

      try
      {
        // A press during an open prompt is ignored rather than queued.
        if ( mUserPrompted )
          return;

        if ( ( Features.DVDMax.IsSupported() == false ) )
        {
          mUserPrompted = true;
          SolleNix.MessageBoxEx.Show( StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                                             StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                             SolleNix.MessageBoxExButtons.OK,
                                             System.Windows.Forms.MessageBoxIcon.Warning );
          mUserPrompted = false;
          return;
        }

        Matrox.PowerDesk.Devices.IAttachedDisplay cursorDisplay = Matrox.PowerDesk.Devices.AttachedDisplay.FromPoint( System.Windows.Forms.Cursor.Position );
        // An incompatible display under the cursor ends the press with a warning placed within
        // that display's work area.
        if ( Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.IsCompatible( cursorDisplay ) == false )
        {
          mUserPrompted = true;
          SolleNix.MessageBoxEx.ShowInBounds( StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid"),
                                                     StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                                     cursorDisplay.WorkArea,
                                                     SolleNix.MessageBoxExButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Warning );
          mUserPrompted = false;
          return;
        }

        Matrox.PowerDesk.Devices.IAttachedOutput cursorOutput = Matrox.PowerDesk.Devices.AttachedOutput.FromPoint( System.Windows.Forms.Cursor.Position );

        // GetInstance is reached here only when the cursor's adapter and output form a valid
        // source combination.
        if ( Features.DVDMax.IsSourceCombinationValid( cursorOutput.PowerDeskCompatibleAdapter, new Matrox.PowerDesk.Devices.IAttachedOutput[] { cursorOutput } ) )
          feature = DVDMaxDualHeadSingleton.GetInstance( cursorOutput.PowerDeskCompatibleAdapter );

        // Same single-adapter fallback as in DVDMaxToggleState: two or more supported adapters
        // leave feature null.
        if ( feature == null )
        {
          Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter compatible = null;

          foreach ( Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter item in Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All )
          {
            if ( Features.DVDMax.IsSupported( item ) )
            {
              if ( compatible == null )
                compatible = item;
              else
              {
                compatible = null;
                break;
              }
            }
          }

          if ( compatible != null )
            feature = DVDMaxDualHeadSingleton.GetInstance( compatible );
        }
      }
      catch ( Exception ex )
      {
        // Logged only; a null feature falls through to the warning below.
        Log.WriteException( ex );
      }

      #region Check feature state

      if ( feature == null )
      {
        mUserPrompted = true;
        SolleNix.MessageBoxEx.Show( StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid"),
                                           StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                           SolleNix.MessageBoxExButtons.OK,
                                           System.Windows.Forms.MessageBoxIcon.Warning );
        mUserPrompted = false;
        return;
      }

      #endregion

      #region Process activation

      try
      {
        // Unlike DVDMaxToggleState, this item does not flip Active. It sets the ToggleStream
        // request on the destination attributes and applies it with Apply rather than
        // PromptAndApply.
        feature.DestinationAttributes.ToggleStream = true;

        // A false result from Apply gets the feature-support warning, not the error dialog used
        // for exceptions.
        if ( Applier.Apply( feature ) == false )
        {
          mUserPrompted = true;
          SolleNix.MessageBoxEx.Show( StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                                             StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
                                             SolleNix.MessageBoxExButtons.OK,
                                             System.Windows.Forms.MessageBoxIcon.Warning );
          mUserPrompted = false;
        }
      }
      catch ( DriverStateInvalidException ex )
      {
        // Driver state errors are logged without a dialog, as in DVDMaxToggleState.
        Log.WriteException( ex );
      }
      catch ( Exception ex )
      {
        Log.WriteException( ex );

        mUserPrompted = true;
        // The exception message goes into the details area, while the main text stays the
        // localized apply-failure string.
        SolleNix.MessageBoxEx.ShowWithDetails( StaticManagers.StringManager.GetString("Message.Text.FeatureApply"),
                                                      ex.Message,
                                                      StaticManagers.StringManager.GetString("Message.Caption.Error"),
                                                      SolleNix.MessageBoxExButtons.OK,
                                                      System.Windows.Forms.MessageBoxIcon.Error );
        mUserPrompted = false;
      }

      #endregion
    }
    #endregion
  }
}
