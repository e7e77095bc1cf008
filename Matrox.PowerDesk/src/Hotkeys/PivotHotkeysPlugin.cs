/*
 * Exposes pivot rotation as three hotkey actions: no rotation, 90° clockwise and 90°
 * counter-clockwise. Each HotkeyRotation holds one target orientation. When its hotkey fires, it
 * picks the display under the mouse cursor and checks that the display is PowerDesk-compatible and
 * supports that orientation, then hands the modified display settings to Applier.PromptAndApply.
 * Rejections show a message box bounded to the display's work area, and unexpected failures show
 * an error box with details. The plugin itself only keeps the manager between Start and Stop and
 * returns copies of its item array.
 */
namespace Matrox.PowerDesk.Hotkeys
{
    using System;
    using System.Windows.Forms;
    using SolleNix;
    using Matrox.PowerDesk.Devices;
    using Matrox.PowerDesk.Escapes;


    public class PivotHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
    {
        #region Private Attributes
        private IHotkeysManager mManager;
        /// <summary>
        /// Fixed at three slots, filled by the constructor in the order 0°, 90°, 270°.
        /// </summary>
        private IHotkeysItem[] mHotkeysItems = new IHotkeysItem[3];
        #endregion

        #region Internal classes

        #region HotkeyRotation
        internal class HotkeyRotation : MarshalByRefObject, IHotkeysItem
        {
            #region Private attributes
            /// <summary>
            /// Set while a message box or the apply prompt is showing, so a repeated hotkey press
            /// returns early instead of opening a second dialog.
            /// </summary>
            private bool       mUserPrompted;
            private string     mHotkeyName;
            private string     mHotkeyDesc;
            private string     mHotkeyItemDescriptor;
            private PivotOrientation mOrientation;
            #endregion

            public HotkeyRotation( PivotOrientation orientation, string hotkeyName, string hotkeyDesc, string hotkeyItemDescriptor)
            {
                mHotkeyName = hotkeyName;
                mHotkeyDesc = hotkeyDesc;
                mHotkeyItemDescriptor = hotkeyItemDescriptor;
                mOrientation = orientation;
            }

            #region IHotkeysItem properties
            string IHotkeysItem.Name
            {
                get
                {
                    return mHotkeyName;
                }
            }

            string IHotkeysItem.Description
            {
                get
                {
                    return mHotkeyDesc;
                }
            }

            string IHotkeysItem.ItemDescriptor
            {
                get
                {
                    return mHotkeyItemDescriptor;
                }
            }

            IHotkeysItem[] IHotkeysItem.SubItems
            {
                get
                {
                    return new IHotkeysItem[0];
                }
            }

            /// <summary>
            /// True as soon as any compatible display supports this item's orientation; with no
            /// displays it is false.
            /// </summary>
            bool IHotkeysItem.Supported
            {
                get
                {
                    foreach(IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
                    {
                        if (IsPivotOrientationSupported(display))
                            return true;
                    }
                    return false;
                }
            }
            #endregion

            #region IHotkeysItem methods
            /// <summary>
            /// The steps run in order: return if a dialog is open, reject an incompatible display
            /// under the cursor, reject an unsupported orientation, then apply. Each early exit
            /// sets mUserPrompted around its message box and clears it afterwards.
            /// </summary>
            void IHotkeysItem.Activate()
            {
                try
                {
                    //
                    // Exit if dialog already opened
                    //
                    if (mUserPrompted)
                        return;

                    // The target is the display under the cursor, so the same hotkey rotates
                    // whichever screen the mouse is on.
                    IAttachedDisplay display = AttachedDisplay.FromPoint(System.Windows.Forms.Cursor.Position);

                    if (!PowerDeskCompatibleDisplay.IsCompatible(display))
                    {
                        mUserPrompted = true;
                        string strMessage = StaticManagers.StringManager.GetString("Message.Text.Pivot.SourceInvalid");
                        string strCaption = StaticManagers.StringManager.GetString("Message.Caption.Error");
                        MessageBoxEx.ShowInBounds(strMessage, strCaption, display.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                        mUserPrompted = false;
                        return;
                    }

                    IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);       

                    if (!IsPivotOrientationSupported(pdDisplay))
                    {
                        mUserPrompted = true;
                        string strMessage = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                        string strCaption = StaticManagers.StringManager.GetString("HotkeysPlugin.Pivot.Caption");
                        MessageBoxEx.ShowInBounds(strMessage, strCaption, display.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                        mUserPrompted = false;
                        return;
                    }

                    // Only PivotOrientation is set here; every other field stays as FromDisplay
                    // returned it.
                    IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);
                    settings.PivotOrientation = mOrientation;
                    mUserPrompted = true;
                    Applier.PromptAndApply(null, settings);
                    mUserPrompted = false;
                }
                catch (DriverStateInvalidException ex)
                {
                    Log.WriteException(ex);
                    mUserPrompted = false;
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);

                    mUserPrompted = true;
                    string strMessage = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
                    string strCaption = StaticManagers.StringManager.GetString("Message.Caption.Error");
                    MessageBoxEx.ShowWithDetails(strMessage, ex.Message, strCaption, MessageBoxExButtons.OK, MessageBoxIcon.Error);
                    mUserPrompted = false;
                }
            }

            /// <summary>
            /// Requires both that pivot orientation is adjustable on the display and that this
            /// item's orientation is in its supported list. For example, a display listing only 0°
            /// and 90° makes the 270° item return false.
            /// </summary>
            private bool IsPivotOrientationSupported(IPowerDeskCompatibleDisplay pdDisplay)
            {
                IPowerDeskCompatibleDisplaySettings settings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);

                if (settings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotOrientation))
                {
                    foreach (PivotOrientation orientation in settings.SupportedPivotOrientations)
                    {
                        if (orientation == mOrientation)
                            return true;
                    }
                }
                return false;
            }


            #endregion
        }
        #endregion	// HotkeyRotation

        #endregion

        public PivotHotkeysPlugin()
        {
            // Pivot_270 backs the counter-clockwise item, matching the resource keys used for its
            // name and description.
            mHotkeysItems[0] = new HotkeyRotation(
                            PivotOrientation.Pivot_0, 
                            StaticManagers.StringManager.GetString("HotkeysItem.PivotNoRotation.Name"),
                            StaticManagers.StringManager.GetString("HotkeysItem.PivotNoRotation.Description"),
                            "NoRotation");
            mHotkeysItems[1] = new HotkeyRotation(
                            PivotOrientation.Pivot_90,
                            StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CWRotation.Name"),
                            StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CWRotation.Description"),
                            "90CWRotation");
            mHotkeysItems[2] = new HotkeyRotation(
                            PivotOrientation.Pivot_270,
                            StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CCWRotation.Name"),
                            StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CCWRotation.Description"),
                            "90CCWRotation");
        }

        #region IHotkeysPlugIn methods
        /// <summary>
        /// Throws on a null manager; otherwise it keeps the reference and always reports success.
        /// </summary>
        bool IHotkeysPlugIn.Start(IHotkeysManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");

            mManager = manager;

            return true;
        }


        /// <summary>
        /// Always reports success; after this call the plugin holds no manager reference.
        /// </summary>
        bool IHotkeysPlugIn.Stop()
        {
            mManager = null;
            return true;
        }
        #endregion

        #region IHotkeysPlugIn properties

        IHotkeysItem[] IHotkeysPlugIn.Items
        {
            get
            {
                // A shallow copy, so callers cannot replace entries in the plugin's own array,
                // though the items themselves are shared.
                return (IHotkeysItem[])mHotkeysItems.Clone();
            }
        }

        string IHotkeysPlugIn.Caption
        {
            get
            {
                return StaticManagers.StringManager.GetString("HotkeysPlugin.Pivot.Caption");
            }
        }

        string IHotkeysPlugIn.Descriptor
        {
            get
            {
                return "HotkeyItem.Matrox.PowerDesk.Hotkeys.Pivot.";
            }
        }
        #endregion
    }
}
