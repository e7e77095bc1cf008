/*
 * Registers two PixelTouch hotkeys with the hotkeys host: one steps the zoom level and the other
 * steps the panning style. The plugin class hands out the two items. Each item reports whether any
 * output supports the feature. On Activate, an item finds a PixelTouch instance through
 * PixelTouchFinder, checks it, moves the cursor onto its output, changes one setting and applies
 * it through Applier. Each Activate holds a lock on its own item and uses a per-item flag, so that
 * while one of its dialogs is open a further activation of that item does not open another.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.PixelTouch
{
    /// <summary>
    /// Derives from MarshalByRefObject, so a host in another application domain works with it
    /// through a proxy rather than a copy.
    /// </summary>
    public class PixelTouchHotKeys : MarshalByRefObject, IHotkeysPlugIn
    {
        #region Constructors

        public PixelTouchHotKeys() 
        { 
            // initializer
            mHotkeysItems = 
                new IHotkeysItem[]	                
	            {
		            new PixelTouchZoomFactor(),
		            new PixelTouchPanStyle()
	            };
        }

        #endregion

        #region IHotkeysPlugin members

        /// <summary>
        /// Rejects a null manager with ArgumentNullException before storing it; otherwise it always
        /// reports success.
        /// </summary>
        bool IHotkeysPlugIn.Start(IHotkeysManager manager)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            mManager = manager;

            return true;
        }

        /// <summary>
        /// Drops the manager reference stored by Start and always returns true.
        /// </summary>
        bool IHotkeysPlugIn.Stop()
        {
            mManager = null;

            return true;
        }

        IHotkeysItem [] IHotkeysPlugIn.Items
        {
            // Array.Clone makes a shallow copy, so callers can replace entries without touching
            // the plugin's array, while the item objects themselves stay shared.
            get { return (IHotkeysItem [])mHotkeysItems.Clone(); }
        }        

        string IHotkeysPlugIn.Caption
        {
	                get 
	                {
                        // Looked up from the resources on each read, so the text follows the
                        // current UI culture.
                        return StaticManagers.StringManager.GetString(
                            "HotkeysPlugin.Caption");
	                }
        }

        string IHotkeysPlugIn.PluginDescriptor
        {
	        // A fixed identifier that is not localized, unlike Caption.
	        get { return "PixelTouch"; }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the manager between Start and Stop; it is null before Start and after Stop.
        /// </summary>
        IHotkeysManager mManager;
        IHotkeysItem[] mHotkeysItems;

        #endregion
    }

    internal class PixelTouchZoomFactor : MarshalByRefObject, IHotkeysItem
    {
        #region IHotkeysItem Members

        string IHotkeysItem.Name
        {
	        get 
	        { 
                return StaticManagers.StringManager.GetString(
                    "HotkeysItem.PixelTouch.ZoomFactor.Name"); 
            }
        }

        string IHotkeysItem.Description
        {
	        get 
	        { 
                return StaticManagers.StringManager.GetString(
                    "HotkeysItem.PixelTouch.ZoomFactor.Description"); 
            }
        }

        string IHotkeysItem.ItemDescriptor
        {
	        // Fixed, non-localized identifier for this item, unlike Name and Description.
	        get { return "ZoomFactor"; }
        }

        IHotkeysItem [] IHotkeysItem.SubItems
        {
	        // Returns a new empty array on each read, because this item has no sub-items.
	        get {return new IHotkeysItem[]{};}
        }

        bool IHotkeysItem.Supported
        {
	        get 
	        {
                // Scans every output of every compatible adapter and stops at the first one that
                // is valid, yields a PixelTouch instance, allows zoom to be adjusted and lists at
                // least one supported zoom. With no adapters or outputs, the result stays false.
                bool isSupported = false;
                foreach (IPowerDeskCompatibleAdapter powerDeskAdapter in
                    PowerDeskCompatibleAdapter.All)
                {
                    foreach (IAttachedOutput attachedOutput in
                        powerDeskAdapter.AttachedOutputs)
                    {
                        IPixelTouch pixelTouch = null;
                        if (Features.PixelTouch.IsOutputValid(attachedOutput))
                        {
                            pixelTouch = 
                                PixelTouchSingleton.GetInstance(
                                attachedOutput);

                            if (pixelTouch != null)
                            {
                                if (pixelTouch.IsAdjustable(
                                    PixelTouchAttribute.Zoom)
                                    && pixelTouch.SupportedZooms.Length > 0)
                                {
                                    pixelTouch = 
                                        PixelTouchSingleton.GetInstance(
                                        attachedOutput);

                                    isSupported = true;
                                    break;
                                }
                            }
                        }
                    }

                    // The inner break only leaves the output loop; this check stops the adapter
                    // loop as well.
                    if (isSupported == true)
                    {
                        break;
                    }
                }

                return isSupported;
	        }
        }

        void IHotkeysItem.Activate()
        {
            // Monitor.Enter with a ref flag sets the flag only once the lock is held, so the
            // finally block releases the lock only when it was actually taken.
            bool bAcquiredLock = false;

            try
            {
                Monitor.Enter(this, ref bAcquiredLock);

                // Monitor is re-entrant, so a second Activate on the thread that already holds the
                // lock, for example while a dialog below is open, gets past Enter. This flag makes
                // such a call return without opening another dialog. Calls on other threads wait
                // at Enter until the first call finishes.
                if (mUserPrompted)
                {
                    return;
                }

                // This global support check runs before any output lookup, so the cursor is
                // neither read nor moved when the feature is unavailable.
                if (Features.PixelTouch.IsSupported() == false)
                {
                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.FeatureSupport");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "HotkeysPlugin.Caption");

                    MessageBoxEx.Show(text, title,
                        SolleNix.MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    mUserPrompted = false;

                    return;
                }

                Point cursorPosition = Cursor.Position;

                // Null when the cursor's output is not usable and there is not exactly one usable
                // output elsewhere, or when the lookup threw.
                IPixelTouch pixelTouch = 
                    PixelTouchFinder.Find(cursorPosition);

                // This warning sets the prompted flag while it is open, like the others.
                if (pixelTouch == null)
                {
                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.PixelTouchSourceInvalid");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "Message.Caption.Error");

                    MessageBoxEx.Show(text, title,
                        SolleNix.MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    mUserPrompted = false;

                    return;
                }

                // An output can pass the finder without allowing zoom changes; that case gets the
                // same feature warning as the global check.
                if ((pixelTouch.IsAdjustable(PixelTouchAttribute.Zoom) 
                    == false))
                {
                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.FeatureSupport");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "HotkeysPlugin.Caption");

                    MessageBoxEx.Show(text, title,
                        SolleNix.MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    mUserPrompted = false;

                    return;
                }

                Rectangle desktopArea = pixelTouch.Output.Area;

                // Moves the cursor to the centre of the chosen output when it lies elsewhere, as
                // happens when the finder fell back to the single valid output. For an area at X
                // 1920, Y 0, sized 1280 by 1024, the cursor goes to (2560, 512); odd sizes round
                // down through integer division.
                if (desktopArea.Contains(cursorPosition) == false)
                {
                    Cursor.Position =
                        new Point((desktopArea.X + (desktopArea.Width / 2)), 
                        (desktopArea.Y + (desktopArea.Height / 2)));
                }

                try
                {
                    // Each press steps through a cycle: inactive becomes active at 2x, active at
                    // 2x becomes 4x, and active at any other zoom turns PixelTouch off. Three
                    // presses starting from off give 2x, then 4x, then off.
                    if (pixelTouch.Active == false)
                    {
                        // Zoom is set before Active, so the instance already carries 2x when it is
                        // switched on.
                        pixelTouch.CurrentZoom = Features.PixelTouchZoomFactor.ZoomX2;
                        pixelTouch.Active = true;
                    }
                    else
                    {
                        if (pixelTouch.CurrentZoom ==
                            Features.PixelTouchZoomFactor.ZoomX2)
                        {
                            pixelTouch.CurrentZoom =
                                Features.PixelTouchZoomFactor.ZoomX4;
                        }
                        else
                        {
                            // The zoom value is left as it is here; only the active state changes.
                            pixelTouch.Active = false;
                        }
                    }

                    // apply - prompt if needed, the dialog will handle all
                    // unknown exceptions
                    IApplicable applicable = pixelTouch;
                    Applier.PromptAndApply(applicable);
                }
                catch (DriverStateInvalidException driverStateInvalidException)
                {
                    // A driver-state failure is only logged, with no dialog to the user.
                    Log.WriteException(driverStateInvalidException);
                }
                catch (Exception exception)
                {
                    // Any other failure is logged and then shown as an error, with the exception
                    // message as detail text, under the same prompted flag as the warnings.
                    Log.WriteException(exception);

                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.FeatureApply");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "Message.Caption.Error");

                    MessageBoxEx.ShowWithDetails(text,
                        exception.Message,
                        title,
                        SolleNix.MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    mUserPrompted = false;
                }
            }
            finally
            {
                if (bAcquiredLock == true)
                {
                    Monitor.Exit(this);
                }
            }
        }

        #endregion

        /// <summary>
        /// Set while one of this item's dialogs is open and cleared when it closes; it is read and
        /// written only under the lock on this instance.
        /// </summary>
        private bool mUserPrompted;
    }

    /// <summary>
    /// Hotkey that cycles panning: Center, then Edge, then None, then Center again.
    /// </summary>
    internal class PixelTouchPanStyle : MarshalByRefObject, IHotkeysItem
    {
        #region IHotkeysItem Members

        string IHotkeysItem.Name
        {
            get
            {
                return StaticManagers.StringManager.GetString(
                    "HotkeysItem.PixelTouch.PanningStyle.Name");
            }
        }

        string IHotkeysItem.Description
        {
            get
            {
                return StaticManagers.StringManager.GetString(
                    "HotkeysItem.PixelTouch.PanningStyle.Description");
            }
        }

        string IHotkeysItem.ItemDescriptor
        {
            get { return "PanningStyle"; }
        }

        IHotkeysItem[] IHotkeysItem.SubItems
        {
            get { return new IHotkeysItem[] { }; }
        }

        bool IHotkeysItem.Supported
        {
            get
            {
                // Uses the zoom attribute and the supported zoom list as its test, the same test
                // as the zoom item, not the panning style attribute.
                bool isSupported = false;
                foreach (IPowerDeskCompatibleAdapter powerDeskAdapter in
                   PowerDeskCompatibleAdapter.All)
                {
                    foreach (IAttachedOutput attachedOutput in
                        powerDeskAdapter.AttachedOutputs)
                    {
                        IPixelTouch pixelTouch = null;
                        if (Features.PixelTouch.IsOutputValid(attachedOutput))
                        {
                            pixelTouch =
                                PixelTouchSingleton.GetInstance(
                                attachedOutput);

                            if (pixelTouch != null)
                            {
                                if (pixelTouch.IsAdjustable(
                                    PixelTouchAttribute.Zoom)
                                    && pixelTouch.SupportedZooms.Length > 0)
                                {
                                    pixelTouch =
                                        PixelTouchSingleton.GetInstance(
                                        attachedOutput);

                                    isSupported = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (isSupported == true)
                    {
                        break;
                    }
                }

                return isSupported;
            }
        }

        void IHotkeysItem.Activate()
        {
            bool bAcquiredLock = false;

            try
            {
                // Same locking and prompted-flag guard as the zoom item's Activate.
                Monitor.Enter(this, ref bAcquiredLock);

                if (mUserPrompted)
                {
                    return;
                }

                if (Features.PixelTouch.IsSupported() == false)
                {
                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.FeatureSupport");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "HotkeysPlugin.Caption");

                    MessageBoxEx.Show(text, title,
                        SolleNix.MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    mUserPrompted = false;

                    return;
                }

                Point cursorPosition = Cursor.Position;

                IPixelTouch pixelTouch =
                    PixelTouchFinder.Find(cursorPosition);

                if (pixelTouch == null)
                {
                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.PixelTouchSourceInvalid");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "Message.Caption.Error");

                    MessageBoxEx.Show(text, title,
                        MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    mUserPrompted = false;

                    return;
                }

                // Here the output must allow the panning style to be adjusted; zoom adjustability
                // is not checked in this method.
                if (pixelTouch.IsAdjustable(PixelTouchAttribute.PanningStyle)
                    == false)
                {
                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.FeatureSupport");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "HotkeysPlugin.Caption");

                    MessageBoxEx.Show(text, title,
                        MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    mUserPrompted = false;

                    return;
                }

                Rectangle desktopArea = pixelTouch.Output.Area;

                // Same centring as the zoom item: the cursor is placed at the middle of the chosen
                // output when it is outside it.
                if (desktopArea.Contains(cursorPosition) == false)
                {
                    Cursor.Position =
                        new Point((desktopArea.X + (desktopArea.Width / 2)),
                        (desktopArea.Y + (desktopArea.Height / 2)));
                }

                try
                {
                    // The style only changes while PixelTouch is active. When it is inactive,
                    // nothing is changed or applied and no message is shown. The null test repeats
                    // the earlier check, which has already returned on null.
                    if ((pixelTouch != null) && (pixelTouch.Active))
                    {
                        // A style outside these three cases is left as it is but is still passed
                        // to PromptAndApply below.
                        switch (pixelTouch.PanningStyle)
                        {
                            case PixelTouchPanningStyle.Center:

                                pixelTouch.PanningStyle =
                                    PixelTouchPanningStyle.Edge;
                                break;
                            case PixelTouchPanningStyle.Edge:

                                pixelTouch.PanningStyle =
                                    PixelTouchPanningStyle.None;
                                break;
                            case PixelTouchPanningStyle.None:

                                pixelTouch.PanningStyle =
                                    PixelTouchPanningStyle.Center;
                                break;
                        }

                        // apply - prompt if needed, the dialog will handle all
                        // unknown exceptions
                        IApplicable applicable = pixelTouch;
                        Applier.PromptAndApply(applicable);
                    }
                }
                catch (DriverStateInvalidException driverStateInvalidException)
                {
                    // Failures are handled as in the zoom item: driver-state errors are only
                    // logged, and others are logged and shown with details.
                    Log.WriteException(driverStateInvalidException);
                }
                catch (Exception exception)
                {
                    Log.WriteException(exception);

                    mUserPrompted = true;

                    string text =
                        StaticManagers.StringManager.GetString(
                            "Message.Text.FeatureApply");

                    string title =
                        StaticManagers.StringManager.GetString(
                            "Message.Caption.Error");

                    MessageBoxEx.ShowWithDetails(text,
                        exception.Message,
                        title,
                        SolleNix.MessageBoxExButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    mUserPrompted = false;
                }
            }
            finally
            {
                if (bAcquiredLock == true)
                {
                    Monitor.Exit(this);
                }
            }
        }

        #endregion

        /// <summary>
        /// Per-instance dialog guard, used the same way as in the zoom item.
        /// </summary>
        private bool mUserPrompted;
    }
}
