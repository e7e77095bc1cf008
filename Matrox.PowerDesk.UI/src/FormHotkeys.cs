/*
 * Shows a two-column list of every supported hotkey action from the loaded plug-ins, lets the user
 * edit a shortcut in place, and saves the result through the assigner. Load builds the rows from
 * the plug-ins and tags each action row with an ItemInformation that holds its current and loaded
 * hotkeys, while header, caption and blank rows carry no tag. A click in the hotkey column
 * suspends the manager and places the hidden HotKeyControl over the cell. The editor's Leave or
 * cancel event then commits or reverts the edit, resumes the manager and reruns conflict detection
 * and coloring. The OK and Cancel links, and form closing through the cancel logic, decide between
 * prompting, saving through SaveHotKeys and closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Escapes;
using Microsoft.Win32;
using System.Reflection;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
    public class FormHotkeys : Form
    {
        /// <summary>
        /// Per-row state stored in the Tag of every action row. Header, plug-in caption and blank
        /// separator rows have a null Tag, which is how every loop below tells action rows apart.
        /// </summary>
        private class ItemInformation
        {
            /// <summary>
            /// Hotkey currently shown for the row; HotkeyControl_Leave replaces it and SaveHotKeys
            /// writes it out.
            /// </summary>
            public HotkeyInfo hotkey;
            /// <summary>
            /// Hotkey read from the manager when the row was built; HotkeysChanged compares against
            /// it and an invalid edit restores it.
            /// </summary>
            public HotkeyInfo savedHotkey;
            public IHotkeysItem item;
            /// <summary>
            /// Set only by UpdateConflictData, which clears it on every row before recomputing.
            /// </summary>
            public bool conflicting;
        }

        /// <summary>
        /// Spaces added per nesting level in front of action names: top level actions get 3, their
        /// sub-items 6, and so on.
        /// </summary>
        private const int IndentationSpaces = 3;
        /// <summary>
        /// Width in pixels reserved at the right of the hotkey column; it is added to the measured
        /// text width at load and subtracted from the editor's width.
        /// </summary>
        private const int IconWidth = 25;
        /// <summary>
        /// Lets FormHotkeys_Closing tell whether one of the link handlers has already run; while it
        /// is false, closing the form runs the cancel logic.
        /// </summary>
        private bool mCloseHandled = false;

        /// <summary>
        /// Read for current hotkeys, suspended while the editor is open and cleared by the save
        /// steps; mAssigner receives the final assignments.
        /// </summary>
        private IHotkeysManager mManager = null;
        private IHotkeysAssigner mAssigner = null;
        /// <summary>
        /// List view back color captured in InitForm and restored on rows that stop conflicting.
        /// </summary>
        private Color mOriginalBackColor;
        /// <summary>
        /// Single in-place editor reused for every row; it is parented to the list view, so its
        /// Location is in list view client coordinates.
        /// </summary>
        private HotKeyControl mHotkeyControl = new HotKeyControl();
        /// <summary>
        /// Designer text of the description label, shown again when a row without an action is
        /// selected.
        /// </summary>
        private string mNoSelectionText;
        /// <summary>
        /// Row the editor was last opened on; set by listViewHotkeys_Click and read by the Leave
        /// handler and the positioning code.
        /// </summary>
        private ListViewItem mEditedItem = null;
        /// <summary>
        /// At most one of these two is set, depending on the constructor used, and only
        /// FormHotkeys_Load reads them to preselect a row; the text takes precedence.
        /// </summary>
        private IHotkeysItem mDefaultItem = null;
        private string mDefaultItemText = null;
        /// <summary>
        /// AutoScaleBaseSize as loaded from resources, kept for rescaling MinimumSize once the form
        /// has loaded.
        /// </summary>
        Size mOrgAutoScaleBaseSize;
        private FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();

        #region Constructors

        /// <summary>
        /// Opens the dialog with no preselected row; both dependencies are required.
        /// </summary>
        public FormHotkeys(IHotkeysManager manager, IHotkeysAssigner assigner)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("hotkeys manager");
            }

            if (assigner == null)
            {
                throw new ArgumentNullException("hotkeys assigner");
            }

            InitForm(manager, assigner, null, null);
        }

        /// <summary>
        /// Preselects the row whose ItemInformation holds this same item object.
        /// </summary>
        public FormHotkeys(IHotkeysManager manager, IHotkeysAssigner assigner, IHotkeysItem selectedItem)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("hotkeys manager");
            }

            if (assigner == null)
            {
                throw new ArgumentNullException("hotkeys assigner");
            }

            if (selectedItem == null)
            {
                throw new ArgumentNullException("selectedItem");
            }

            InitForm(manager, assigner, selectedItem, null);
        }

        /// <summary>
        /// Preselects the first row whose first-column text equals this string.
        /// </summary>
        public FormHotkeys(IHotkeysManager manager, IHotkeysAssigner assigner, string selectedItemText)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("hotkeys manager");
            }

            if (assigner == null)
            {
                throw new ArgumentNullException("hotkeys assigner");
            }

            if (selectedItemText == null)
            {
                throw new ArgumentNullException("selectedItemText");
            }

            InitForm(manager, assigner, null, selectedItemText);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Detaches the editor's handlers and the two static event subscriptions made in InitForm;
        /// a static event subscription would otherwise keep this form reachable after it closes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (mHotkeyControl != null)
                {
                    mHotkeyControl.Leave -= new EventHandler(HotkeyControl_Leave);
                    mHotkeyControl.CancelOperation -= new HotKeyControl.ProcessCancelOperation(HotkeyControl_Cancel);
                }
                CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
                SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event handlers

        protected override void WndProc(ref Message m)
        {
            // Message 17 is answered with a result of 1 and not passed to the base form; every
            // other message goes through normal handling.
            if (m.Msg == 17)
            {
                m.Result = (System.IntPtr)1;
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Reapplies palette colors after a display change; a DriverStateInvalidException is logged
        /// rather than propagated.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs args)
        {
            try
            {
                mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
                Invalidate();
            }
            catch (DriverStateInvalidException e)
            {
                Log.WriteException(e);
            }
        }

        /// <summary>
        /// Reacts only to color preference changes, and only while
        /// FormPalettizedWorkAround.RunningIn8Bpp is true.
        /// </summary>
        private void UserPreferenceChangedHandler(object sender,
            UserPreferenceChangedEventArgs args)
        {
            if ((args.Category == UserPreferenceCategory.Color) &&
                FormPalettizedWorkAround.RunningIn8Bpp)
            {
                mPaletteFix.UpdateControlColor(this, true, true);
                Invalidate();
            }
        }

        //Called by the Form_Load event.
        private void FormHotkeys_Load(object sender, EventArgs e)
        {
            // Key names and error texts must be set on the editor before BuildListViewItems asks
            // it to format each hotkey.
            InitHotkeyControlMessages();
            // The default checkbox is shown only to administrators; its state is passed to every
            // SetItemHotkey call on save.
            CheckBoxUseAsDefault.Visible = Matrox.PowerDesk.EnvironmentEx.CurrentUser.IsAdministrator;

            ListViewHotkeys.BeginUpdate();
            ListViewHotkeys.Items.Clear();

            string actionString = StaticManagers.StringManager.GetString("HotkeysForm.ColumnTitle.Action");
            string hotkeyString = StaticManagers.StringManager.GetString("HotkeysForm.ColumnTitle.Hotkey");
            // The header is an ordinary first row, because the designer hides the real column
            // headers; it has no Tag, so it can never be edited.
            ListViewItem header = new ListViewItem(new string[] { actionString, hotkeyString }, -1);
            int grey;
            // The grey is always within 0 to 255: a light background is darkened by 0.8 and a dark
            // one lightened by 1.2. With the designer color 160,184,248, brightness is
            // (248+160)/2/255 = 0.8, giving (int)(0.64*255) = 163; a brightness of 0.4 gives 122.
            if (ListViewHotkeys.BackColor.GetBrightness() > 0.5f)
            {
                grey = (int)((ListViewHotkeys.BackColor.GetBrightness() * 0.8f) * 255f);
            }
            else
            {
                grey = (int)((ListViewHotkeys.BackColor.GetBrightness() * 1.2f) * 255f);
            }
            header.BackColor = Color.FromArgb(grey, grey, grey);
            ListViewHotkeys.Items.Add(header);

            //Change the width of the key column to the maximum width witch is
            //the width of the longest key string + width of the icon. We need to
            //do that because the List View control does not support multiline mode
            //(cf MS KB Q328882). We cannot use TextBox or possibly other control for
            //that purpose because the List View cannot be scrolled with them.
            string keyStringMax = StaticManagers.StringManager.GetString("HotkeysForm.HotkeyControl.StringMaxLength");
            // Measures a localized sample of the longest hotkey text with the form font; the
            // Graphics object is disposed right after measuring.
            Graphics graphics = Graphics.FromHwnd(ListViewHotkeys.Handle);
            SizeF lengthSize = graphics.MeasureString(keyStringMax, this.Font);
            float columnLength = lengthSize.Width;
            graphics.Dispose();

            // A measured width of 80.3 px gives a hotkey column of 81 + 25 = 106 px, and the
            // action column takes the rest of the client width.
            ListViewHotkeys.Columns[1].Width = (int)Math.Ceiling(columnLength) + IconWidth;
            ListViewHotkeys.Columns[0].Width = (ListViewHotkeys.ClientSize.Width - ListViewHotkeys.Columns[1].Width);

            // Each IHotkeysPlugIn contributes a group: a caption row, then its supported actions
            // with their sub-items indented, then a blank separator row. A plug-in with no items,
            // or with no supported items, adds nothing.
            Type[] pluginType = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
            object[] plugInArray = PluginInstances.GetPlugins(pluginType);
            if (plugInArray != null)
            {
                foreach (IHotkeysPlugIn plugin in plugInArray)
                {
                    if (plugin.Items.Length > 0)
                    {
                        // A failure while building one plug-in's group is logged, and the loop
                        // moves on to the next plug-in.
                        try
                        {
                            IHotkeysItem[] pluginItems = GetSupportedHotkeysItems(plugin.Items);
                            if (pluginItems.Length > 0)
                            {
                                ListViewItem pluginListItem = new ListViewItem(plugin.Caption);
                                // Per-subitem back colors only take effect when this is false,
                                // which the conflict coloring relies on.
                                pluginListItem.UseItemStyleForSubItems = false;
                                ListViewHotkeys.Items.Add(pluginListItem);
                                ListViewItem[] itemListItem = BuildListViewItems(pluginItems, plugin, IndentationSpaces);
                                ListViewHotkeys.Items.AddRange(itemListItem);
                                ListViewHotkeys.Items.Add("");
                            }
                        }
                        catch (Exception exception)
                        {
                            Log.WriteException(exception);
                        }
                    }
                }

                //remove the last empty entry to fix UI considerations
                if (ListViewHotkeys.Items.Count > 1)
                {
                    // Drops the final row, which is the blank separator after the last group when
                    // any group was added.
                    ListViewHotkeys.Items.RemoveAt(ListViewHotkeys.Items.Count - 1);
                }
            }

            // Conflict flags must be computed before coloring, and both run inside the update
            // block so the list is painted once.
            UpdateConflictData();
            UpdateListViewForConflicts();
            ListViewHotkeys.EndUpdate();

            // Text matching compares the whole first-column text, which for action rows includes
            // the indentation spaces, so an unpadded name matches only a caption or header row.
            if (mDefaultItemText != null)
            {
                foreach (ListViewItem item in ListViewHotkeys.Items)
                {
                    if (item.Text.Equals(mDefaultItemText))
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
            else if (mDefaultItem != null)
            {
                // Reference match against the action object stored in each row's ItemInformation.
                foreach (ListViewItem item in ListViewHotkeys.Items)
                {
                    if (item.Tag is ItemInformation && ((ItemInformation)item.Tag).item == mDefaultItem)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
            // Rescales the minimum size using the current font and the base size recorded in
            // InitForm.
            MinimumSize = FormResizeUtil.Resize(this.Font, mOrgAutoScaleBaseSize, MinimumSize);
        }

        /// <summary>
        /// Keeps only items whose Supported flag is true, in their original order; an empty input
        /// yields an empty array. It filters one level only, and BuildListViewItems recurses into
        /// SubItems as given.
        /// </summary>
        private IHotkeysItem[] GetSupportedHotkeysItems(IHotkeysItem[] hotkeysItems)
        {
            ArrayList list = new ArrayList();
            foreach (IHotkeysItem hotkeysItem in hotkeysItems)
            {
                if (hotkeysItem.Supported)
                {
                    list.Add(hotkeysItem);
                }
            }

            return ((IHotkeysItem[])list.ToArray(typeof(IHotkeysItem)));
        }

        #endregion

        #region Private operations

        /// <summary>
        /// Shared setup for all constructors. InitializeComponent runs first because the steps
        /// below read designer controls; the editor is then prepared, and display and preference
        /// events are subscribed for Dispose to remove later.
        /// </summary>
        private void InitForm(IHotkeysManager manager, IHotkeysAssigner assigner, IHotkeysItem defaultItem, string defaultItemText)
        {
            mCloseHandled = false;
            InitializeComponent();
            SetStyle(ControlStyles.DoubleBuffer| ControlStyles.AllPaintingInWmPaint    | ControlStyles.UserPaint, true);
            // Captured before any selection changes the label.
            mNoSelectionText = LabelHotkeysDescription.Text;
            // Captured before any conflict coloring.
            mOriginalBackColor = ListViewHotkeys.BackColor;

            //Load the image from the resource file.
            Assembly hotkeysAssembly = Assembly.GetExecutingAssembly();
            System.Drawing.Image er = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(hotkeysAssembly, "Hotkeys.png");
            PictureBoxHotkeys.Image = er;

            mManager = manager;
            mAssigner = assigner;

            //hotkeyControl is the control that is used to modify hotkeys.
            //We use our own control to display the combination keys.
            mHotkeyControl.Parent = ListViewHotkeys;
            mHotkeyControl.Name = "hotkeyControl";
            mHotkeyControl.AutoSize = false;
            mHotkeyControl.Font = ListViewHotkeys.Font;
            mHotkeyControl.BackColor = Color.White;
            mHotkeyControl.ForeColor = SystemColors.WindowText;
            mHotkeyControl.BorderStyle = BorderStyle.None;
            // Stays hidden until a click in the hotkey column shows it.
            mHotkeyControl.Hide();
            // Leave commits or reverts the edit and CancelOperation discards it; both resume the
            // manager suspended by the click.
            mHotkeyControl.Leave += new EventHandler(HotkeyControl_Leave);
            mHotkeyControl.CancelOperation += new HotKeyControl.ProcessCancelOperation(HotkeyControl_Cancel);

            //Initialize the none default member
            mDefaultItem = defaultItem;
            mDefaultItemText = defaultItemText;
            mOrgAutoScaleBaseSize = AutoScaleBaseSize;
            CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
            // Applies palette colors once at construction, as the later handlers do on change.
            mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
        }

        //Build the items stored in the plugin in the form of ListViewItem array.
        //Do this recursively with the subitems. The spaces argument give the number 
        //of spaces to indent the item's name.
        private ListViewItem[] BuildListViewItems(IHotkeysItem[] items, IHotkeysPlugIn plugin, int spaces)
        {
            // Rows come out in depth-first order: each item is followed directly by all of its
            // descendants, with the indentation growing by IndentationSpaces per level.
            ArrayList result = new ArrayList();
            string emptyString = StaticManagers.StringManager.GetString("HotkeysForm.Key.None");

            foreach (IHotkeysItem item in items)
            {
                HotkeyInfo hotkey;
                mManager.GetItemHotkey(item, out hotkey);
                // Combines modifier bits and key code into one Keys value for display. For
                // example, modifiers Control|Alt (0x60000) with key code 0x44 give Keys.D with
                // Ctrl and Alt, the same encoding HotkeyControl_Leave writes.
                string hotkeyString = mHotkeyControl.GetHotkeyString(new KeyEventArgs((Keys)(hotkey.modifiers | hotkey.virtualKey)));
                // PadLeft to Length + spaces prepends exactly that many blanks; Zoom at the top
                // level becomes three spaces followed by Zoom.
                string itemName = item.Name.PadLeft(item.Name.Length + spaces);

                ListViewItem listItem = new ListViewItem(new string[] { itemName, hotkeyString }, -1);
                listItem.UseItemStyleForSubItems = false;
                ItemInformation itemInformation = new ItemInformation();
                itemInformation.hotkey = hotkey;
                // Both start equal, so HotkeysChanged reports no change until an edit.
                itemInformation.savedHotkey = hotkey;
                itemInformation.item = item;
                itemInformation.conflicting = false;
                listItem.Tag = itemInformation;
                result.Add(listItem);

                // An empty SubItems array ends the recursion with an empty result.
                ListViewItem[] subItems = BuildListViewItems(item.SubItems, plugin, spaces + IndentationSpaces);
                result.AddRange(subItems);
            }

            return ((ListViewItem[])result.ToArray(typeof(ListViewItem)));
        }

        /// <summary>
        /// Writes every action row through the assigner, after clearing supported hotkeys in the
        /// manager and removing unsupported items that hold the same key. CheckBoxUseAsDefault
        /// supplies the last SetItemHotkey argument for all rows.
        /// </summary>
        private void SaveHotKeys()
        {
            //The hotkeys needs to be flushed from the manager to assure that the unnsuported
            //hotkeys don't cause conflicts that won't be revealed in the dialog.
            FlushSupportedHotkeys();

            // Rows with a null Tag (header, captions and separators) are skipped.
            foreach(ListViewItem item in ListViewHotkeys.Items)
            {
                ItemInformation itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null)
                {
                    DeleteUnsupportedHotkeysInConflict(itemInfo.hotkey, itemInfo.item);
                    mAssigner.SetItemHotkey(itemInfo.hotkey, itemInfo.item, CheckBoxUseAsDefault.Checked);
                }
            }
        }

        /// <summary>
        /// Deletes the manager's hotkey for every supported top-level item of every plug-in that
        /// currently has one; only plugin.Items is walked, not SubItems.
        /// </summary>
        private void FlushSupportedHotkeys()
        {
            Type[] pluginType = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
            object[] plugInArray = PluginInstances.GetPlugins(pluginType);

            if (plugInArray != null)
            {
                foreach (IHotkeysPlugIn plugin in plugInArray)
                {
                    foreach (IHotkeysItem item in plugin.Items)
                    {
                        if (item.Supported)
                        {
                            HotkeyInfo hi;
                            if (mManager.GetItemHotkey(item, out hi))
                            {
                                mManager.DeleteItemHotkey(item);
                            }
                        }
                    }
                }
            }
        }

        // Delete hotkeys not handled the current plugin but with the same hotkeys
        // so that they don't conflict with the one the dialog handle... 
        // only if the hotkeys is not empty...
        private void DeleteUnsupportedHotkeysInConflict(HotkeyInfo newHotkeyInfo, IHotkeysItem newHotkeysItem)
        {
            // An empty hotkey, with no modifiers and no key, cannot collide, so nothing is
            // deleted.
            if (newHotkeyInfo.modifiers == 0 && newHotkeyInfo.virtualKey == 0)
            {
                return;
            }

            Type[] pluginType = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
            object[] plugInArray = PluginInstances.GetPlugins(pluginType);

            if (plugInArray != null)
            {
                foreach (IHotkeysPlugIn plugin in plugInArray)
                {
                    foreach (IHotkeysItem item in plugin.Items)
                    {
                        // Only items whose Name and ItemDescriptor both differ from the new item's
                        // are examined. Among those, an unsupported item holding exactly the same
                        // modifiers and key loses its hotkey in the manager.
                        if (item.Name != newHotkeysItem.Name && item.ItemDescriptor != newHotkeysItem.ItemDescriptor)
                        {
                            HotkeyInfo hi;
                            mManager.GetItemHotkey(item, out hi);
                            if ((hi.modifiers == newHotkeyInfo.modifiers) && (hi.virtualKey == newHotkeyInfo.virtualKey)
                                && (item.Supported == false))
                            {
                                mManager.DeleteItemHotkey(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the editor localized names for Ctrl, Alt, Shift and the empty key, and localized
        /// texts for its three generic errors; this runs on every load, before any row is
        /// formatted.
        /// </summary>
        private void InitHotkeyControlMessages()
        {
            string modFCTLString = StaticManagers.StringManager.GetString("HotkeysForm.Key.Ctrl");
            mHotkeyControl.SetKeySymbol(Keys.ControlKey, modFCTLString);
            string modFALTString = StaticManagers.StringManager.GetString("HotkeysForm.Key.Alt");
            mHotkeyControl.SetKeySymbol(Keys.Menu, modFALTString);
            string modSHIFTString = StaticManagers.StringManager.GetString("HotkeysForm.Key.Shift");
            mHotkeyControl.SetKeySymbol(Keys.ShiftKey, modSHIFTString);
            string keyNONEString = StaticManagers.StringManager.GetString("HotkeysForm.Key.None");
            mHotkeyControl.SetKeySymbol(Keys.None, keyNONEString);

            string ctrlFShiftFCombinationNeededString
                = StaticManagers.StringManager.GetString("HotkeysForm.GenericError.ModifierNeeded");
            mHotkeyControl.SetGenericBuiltInErrorMessage(HotKeyControl.ErrorMessageModifierNeeded, ctrlFShiftFCombinationNeededString);
            string shiftFKeyNotAllowedString = StaticManagers.StringManager.GetString("HotkeysForm.GenericError.ShiftFunctionKey");
            mHotkeyControl.SetGenericBuiltInErrorMessage(HotKeyControl.ErrorMessageShiftFunctionKey, shiftFKeyNotAllowedString);
            string keyReservedString = StaticManagers.StringManager.GetString("HotkeysForm.GenericError.KeyReservedForWindowsFunction");
            mHotkeyControl.SetGenericBuiltInErrorMessage(HotKeyControl.ErrorMessageKeyReservedForWindowsFunction, keyReservedString);

        #region Enumeration keys error Messages
            // Passes each key or key combination below to SetKeyErrorMessage in turn, combining a
            // key code with Control, Alt or Shift bits as written.
            mHotkeyControl.SetKeyErrorMessage(Keys.Left);
            mHotkeyControl.SetKeyErrorMessage(Keys.Left | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Right);
            mHotkeyControl.SetKeyErrorMessage(Keys.Right | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Up);
            mHotkeyControl.SetKeyErrorMessage(Keys.Up | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Down);
            mHotkeyControl.SetKeyErrorMessage(Keys.Down | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Home);
            mHotkeyControl.SetKeyErrorMessage(Keys.Home | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.End);
            mHotkeyControl.SetKeyErrorMessage(Keys.End | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Prior);
            mHotkeyControl.SetKeyErrorMessage(Keys.Prior | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Next);
            mHotkeyControl.SetKeyErrorMessage(Keys.Next | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Tab);
            mHotkeyControl.SetKeyErrorMessage(Keys.Tab | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.C | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.O | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.P | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.S | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.V | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.X | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Z | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.F1);
            mHotkeyControl.SetKeyErrorMessage(Keys.F1 | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.F10 | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.Space);
            mHotkeyControl.SetKeyErrorMessage(Keys.OemMinus | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Subtract | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Enter | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Enter | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.F4 | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.F6 | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.PrintScreen | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.PrintScreen);
            mHotkeyControl.SetKeyErrorMessage(Keys.Escape | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.F6 | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Tab | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Delete | Keys.Control | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Back | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Insert | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.Insert | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Delete | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.Enter);
            mHotkeyControl.SetKeyErrorMessage(Keys.Enter | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps);
            mHotkeyControl.SetKeyErrorMessage(Keys.LWin);
            mHotkeyControl.SetKeyErrorMessage(Keys.RWin);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F13);
            mHotkeyControl.SetKeyErrorMessage(Keys.LWin);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep);
            mHotkeyControl.SetKeyErrorMessage((Keys)94);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage((Keys)94 | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.LWin);
            mHotkeyControl.SetKeyErrorMessage((Keys)94);
            mHotkeyControl.SetKeyErrorMessage(Keys.LWin);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F13);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F14);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F15);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F16);
            mHotkeyControl.SetKeyErrorMessage(Keys.F16);
            mHotkeyControl.SetKeyErrorMessage(Keys.F13);
            mHotkeyControl.SetKeyErrorMessage(Keys.F16);
            mHotkeyControl.SetKeyErrorMessage(Keys.F14);
            mHotkeyControl.SetKeyErrorMessage(Keys.F16);
            mHotkeyControl.SetKeyErrorMessage(Keys.F15);
            mHotkeyControl.SetKeyErrorMessage(Keys.F16);
            mHotkeyControl.SetKeyErrorMessage(Keys.F16);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F13);
            mHotkeyControl.SetKeyErrorMessage(Keys.F12);
            mHotkeyControl.SetKeyErrorMessage(Keys.F14);
            mHotkeyControl.SetKeyErrorMessage(Keys.Escape);
            mHotkeyControl.SetKeyErrorMessage(Keys.Back);
            mHotkeyControl.SetKeyErrorMessage(Keys.Capital);
            mHotkeyControl.SetKeyErrorMessage(Keys.BrowserHome);
            mHotkeyControl.SetKeyErrorMessage(Keys.LaunchMail);

        #endregion
        }

        /// <summary>
        /// Recomputes every row's conflicting flag from scratch and returns true when any duplicate
        /// exists. Only hotkeys with both a key and at least one modifier take part, so rows with
        /// no hotkey or a bare key never conflict. The Hashtable is keyed on modifiers | virtualKey
        /// and remembers the first row for each combination.
        /// </summary>
        private bool UpdateConflictData()
        {
            bool result = false;
            ItemInformation itemInfo;

            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null)
                {
                    itemInfo.conflicting = false;
                }
            }

            Hashtable conflictTable = new Hashtable();
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                itemInfo = (ItemInformation)item.Tag;
                // If two rows both hold Ctrl+Alt+D (0x60000 | 0x44 = 0x60044), the first is stored
                // and the second finds the key, so both become conflicting; a third would mark
                // itself and the first again.
                if (itemInfo != null && itemInfo.hotkey.virtualKey != 0 && itemInfo.hotkey.modifiers != 0)
                {
                    if (conflictTable.ContainsKey(itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey))
                    {
                        result = true;
                        ((ItemInformation)conflictTable[itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey]).conflicting = true;
                        itemInfo.conflicting = true;
                    }
                    else
                    {
                        conflictTable.Add(itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey, itemInfo);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Paints every cell of each action row red when it conflicts and the captured original
        /// back color otherwise, then updates the editor to match; call it after
        /// UpdateConflictData.
        /// </summary>
        private void UpdateListViewForConflicts()
        {
            bool conflict;
            ItemInformation itemInfo;
            foreach (ListViewItem listViewItem in ListViewHotkeys.Items)
            {
                if (listViewItem.Tag != null)
                {            
                    itemInfo = (ItemInformation)listViewItem.Tag;
                    conflict = itemInfo.conflicting;
                    for (int j = 0; j < listViewItem.SubItems.Count; j++)
                    {
                        if (conflict)
                        {
                            listViewItem.SubItems[j].BackColor = Color.Red;
                        }
                        else
                        {
                            listViewItem.SubItems[j].BackColor = mOriginalBackColor;
                        }
                    }
                }
            }
            UpdateHotkeyControlForConflicts();
        }

        // This function intends to color the HotkeyControl (in white or red, depending the presence
        // of a conflict).
        private void UpdateHotkeyControlForConflicts()
        {
            //If the hotkeyControl is visible
            if (mHotkeyControl.Visible && mEditedItem != null)
            {
                // Runs only while the editor is showing on a row. A conflict turns both the edited
                // cell and the editor red and selects the editor text; otherwise both become white
                // rather than the list's original color.
                ItemInformation itemInfo = (ItemInformation)mEditedItem.Tag;
                if (itemInfo != null && itemInfo.conflicting == true)
                {
                    mEditedItem.SubItems[1].BackColor = Color.Red;
                    mHotkeyControl.BackColor = Color.Red;
                    mHotkeyControl.SelectAll();
                }
                else
                {
                    mEditedItem.SubItems[1].BackColor = Color.White;
                    mHotkeyControl.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Reads the flags left by the last UpdateConflictData and stops at the first conflicting
        /// row; it does not recompute them.
        /// </summary>
        private bool IsConflictPresent()
        {
            bool result = false;
            ItemInformation itemInfo;
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null && itemInfo.conflicting == true)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true as soon as one action row's current hotkey differs from the one loaded, and
        /// false for an empty list or when nothing was edited.
        /// </summary>
        private bool HotkeysChanged()
        {
            bool result = false;
            ItemInformation itemInfo;
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null)
                {
                    result = !itemInfo.hotkey.Equals(itemInfo.savedHotkey);
                    if (result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// While no link handler has finished, closing runs the cancel logic, so the
        /// unsaved-changes prompt can also appear when the window is closed from its title bar.
        /// </summary>
        private void FormHotkeys_Closing(object sender, CancelEventArgs e)
        {
            if (!mCloseHandled)
            {
                ImageLinkCancel_Click(this, new EventArgs());
                e.Cancel = !mCloseHandled;
            }
        }

        #endregion

        #region Events handler for _hotkeyControl and _ListViewHotkeys controls

        /// <summary>
        /// Discards the edit in progress. The row's hotkey was never changed, since only Leave
        /// writes it, so this just resumes the manager, hides the editor and refreshes the colors.
        /// </summary>
        private void HotkeyControl_Cancel(object sender, EventArgs e)
        {
            mManager.Resume();
            mHotkeyControl.Hide();
            UpdateConflictData();
            UpdateListViewForConflicts();
        }

        /// <summary>
        /// Shows the selected action's description, or the original label text for header, caption
        /// and blank rows; when the selection becomes empty, the label keeps its last text.
        /// </summary>
        private void listViewHotkeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView thisControl = (ListView)sender;
            if (thisControl.SelectedItems.Count > 0)
            {
                ListViewItem lvi = ((ListView)sender).SelectedItems[0];
                if (lvi.Tag != null && lvi.Tag is ItemInformation)
                {
                    LabelHotkeysDescription.Text = ((ItemInformation)lvi.Tag).item.Description;
                }
                else
                {
                    LabelHotkeysDescription.Text = mNoSelectionText;
                }
            }
        }

        /// <summary>
        /// Keeps the open editor over the hotkey cell while the list scrolls, using the first
        /// selected row's new Y; this assumes the edited row is still the selected one.
        /// </summary>
        private void ListViewHotkeys_ListViewScroll()
        {
            if (mHotkeyControl.Visible && mEditedItem != null)
            {
                int newX = mEditedItem.ListView.Columns[0].Width;
                int newY = mEditedItem.ListView.SelectedItems[0].Bounds.Y;
                mHotkeyControl.Location = new Point(newX + 1, newY);
            }
        }

        /// <summary>
        /// Opens the editor only for a click inside the hotkey column of a selected action row.
        /// </summary>
        private void listViewHotkeys_Click(object sender, EventArgs e)
        {
            ListView thisControl = (ListView)sender;
            if (thisControl.SelectedItems.Count > 0 && thisControl.SelectedItems[0].Tag != null)
            {
                int newX = thisControl.Columns[0].Width;
                int newY = thisControl.SelectedItems[0].Bounds.Y;
                int newWidth = thisControl.ClientSize.Width - thisControl.Columns[0].Width;
                int newHeight = thisControl.SelectedItems[0].Bounds.Height;
                // With an action column of 200 px, a client width of 320, and a row at Y 40 with
                // height 17, the hit area is (200, 40, 120, 17) and the editor goes to (201, 40)
                // with size 95 by 16.
                Rectangle checkRectangle = new Rectangle(newX, newY, newWidth, newHeight);
                if (checkRectangle.Contains(thisControl.PointToClient(Control.MousePosition)))
                {
                    // Paired with Resume in HotkeyControl_Leave and HotkeyControl_Cancel.
                    mManager.Suspend();
                    HotkeyInfo hotkey = ((ItemInformation)ListViewHotkeys.SelectedItems[0].Tag).hotkey;
                    // Adding modifiers and key code gives the same value as the bitwise OR used
                    // elsewhere, because the modifier bits lie above the key code bits.
                    mHotkeyControl.Hotkey = new KeyEventArgs((Keys)(hotkey.modifiers + hotkey.virtualKey));
                    mHotkeyControl.Location = new Point(newX + 1, newY);
                    mHotkeyControl.Size = new Size(newWidth - IconWidth, newHeight - 1);
                    mHotkeyControl.Show();
                    mHotkeyControl.Focus();
                    // Records which row the editor belongs to, for the Leave handler and the
                    // conflict coloring.
                    mEditedItem = ListViewHotkeys.SelectedItems[0];
                    UpdateHotkeyControlForConflicts();
                }
            }
        }

        /// <summary>
        /// Commits a valid recorded key to the edited row: the Modifiers bits become
        /// HotkeyInfo.modifiers and KeyValue becomes virtualKey, then conflicts are recomputed and
        /// the cell text is copied from the editor. An invalid key restores the loaded hotkey
        /// instead and shows it again in the cell.
        /// </summary>
        private void HotkeyControl_Leave(object sender, EventArgs e)
        {
            HotKeyControl hotkeyControl = (HotKeyControl)sender;
            if (hotkeyControl.ValidKey)
            {
                ItemInformation itemInfo = (ItemInformation)mEditedItem.Tag;
                if (itemInfo != null)
                {
                    HotkeyInfo hotkeyInfo = new HotkeyInfo();
                    hotkeyInfo.modifiers = (uint)((int)hotkeyControl.Hotkey.Modifiers);
                    hotkeyInfo.virtualKey = (uint)hotkeyControl.Hotkey.KeyValue;
                    itemInfo.hotkey = hotkeyInfo;
                    UpdateConflictData();
                    UpdateListViewForConflicts();
                }

                mEditedItem.SubItems[1].Text = hotkeyControl.Text;
            }
            else
            {
                ItemInformation itemInfo = (ItemInformation)mEditedItem.Tag;
                itemInfo.hotkey = itemInfo.savedHotkey;
                mEditedItem.SubItems[1].Text = mHotkeyControl.GetHotkeyString(new KeyEventArgs((Keys)(itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey)));
            }
            mManager.Resume();
            mHotkeyControl.Hide();
            // Recomputed after hiding, so the edited cell is repainted with the list's own colors,
            // since UpdateHotkeyControlForConflicts skips an invisible editor.
            UpdateConflictData();
            UpdateListViewForConflicts();
        }

        /// <summary>
        /// Splits the client width evenly, so 320 px gives 160 and 160, replacing the measured
        /// widths set at load; it then resizes an open editor to the new hotkey column.
        /// </summary>
        private void ListViewHotkeys_SizeChanged(object sender, EventArgs e)
        {
            ListViewHotkeys.BeginUpdate();
            ListViewHotkeys.Columns[0].Width = ListViewHotkeys.ClientSize.Width / 2;
            ListViewHotkeys.Columns[1].Width = ListViewHotkeys.ClientSize.Width / 2;
            ListViewHotkeys.EndUpdate();
            if (mHotkeyControl.Visible && mEditedItem != null)
            {
                int newX = mEditedItem.ListView.Columns[0].Width;
                int newY = mEditedItem.ListView.SelectedItems[0].Bounds.Y;
                int newWidth = mEditedItem.ListView.ClientSize.Width - mEditedItem.ListView.Columns[0].Width;
                int newHeight = mEditedItem.ListView.SelectedItems[0].Bounds.Height;
                mHotkeyControl.Location = new Point(newX + 1, newY);
                mHotkeyControl.Size = new Size(newWidth - IconWidth, newHeight - 1);
            }
        }

        /// <summary>
        /// With conflicts present, asks Yes/No/Cancel: only No closes the dialog, without saving,
        /// and any other answer leaves it open. Without conflicts, it saves and closes.
        /// </summary>
        private void ImageLinkOK_Click(object sender, EventArgs e)
        {
            // Taking focus from an open editor raises its Leave event, which commits the edit
            // before conflicts are checked.
            ImageLinkOK.Focus();
            DialogResultEx result = DialogResultEx.No;
            if (IsConflictPresent())
            {
                string warningText = StaticManagers.StringManager.GetString("HotkeysForm.Message.HotkeysConflicts.Text");
                string warningTitle = StaticManagers.StringManager.GetString("Message.Caption.Warning");
                result = MessageBoxEx.ShowOwned(this, warningText, warningTitle, MessageBoxExButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxExDefaultButton.Button1);
            }
            else
            {
                SaveHotKeys();
            }

            if (result == DialogResultEx.No)
            {
                mCloseHandled = true;
                Close();
            }
        }

        /// <summary>
        /// Asks about unsaved edits only when something changed and no conflict is flagged. OK
        /// saves and then closes, while Cancel returns focus to the list and keeps the dialog open;
        /// when there is no prompt, the dialog closes without saving.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            // Moving focus first makes an open editor commit its edit through Leave before
            // HotkeysChanged runs.
            this.ImageLinkOK.Focus();
            DialogResultEx result = DialogResultEx.No;
            if (HotkeysChanged() && !IsConflictPresent())
            {
                string warningText = StaticManagers.StringManager.GetString("HotkeysForm.Message.HotkeysUnsaved.Text");
                string warningTitle = StaticManagers.StringManager.GetString("Message.Caption.Warning");
                result = MessageBoxEx.ShowOwned(this, warningText, warningTitle, MessageBoxExButtons.OKCancel, MessageBoxIcon.Question, MessageBoxExDefaultButton.Button1);
            }

            if (result == DialogResultEx.Cancel)
            {
                ListViewHotkeys.Focus();
            }
            else
            {
                //shut the dialog box
                if (result == DialogResultEx.OK)
                {
                    SaveHotKeys();
                }
                mCloseHandled = true;
                Close();
            }
        }
        #endregion

    #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// List view whose ListViewScroll event drives ListViewHotkeys_ListViewScroll to keep the
        /// editor aligned.
        /// </summary>
        private ListViewWithScrollEvent ListViewHotkeys;
        private System.Windows.Forms.Label LabelHotkeysDescription;
        private System.Windows.Forms.PictureBox PictureBoxHotkeys;
        private System.Windows.Forms.ColumnHeader ColumnHeaderAction;
        private System.Windows.Forms.ColumnHeader ColumnHeaderHotkey;
        private SolleNix.ImageLink ImageLinkOK;
        private SolleNix.ImageLink ImageLinkCancel;
        private System.Windows.Forms.GroupBox GroupBoxLign;
        private System.Windows.Forms.CheckBox CheckBoxUseAsDefault;

        /// <summary>
        /// Most properties come from the form's resources. The list is in details view with no
        /// header row, single selection and full-row select, and the handlers above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormHotkeys));
            this.ListViewHotkeys = new Matrox.PowerDesk.UI.ListViewWithScrollEvent();
            this.ColumnHeaderAction = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderHotkey = new System.Windows.Forms.ColumnHeader();
            this.LabelHotkeysDescription = new System.Windows.Forms.Label();
            this.PictureBoxHotkeys = new System.Windows.Forms.PictureBox();
            this.GroupBoxLign = new System.Windows.Forms.GroupBox();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.CheckBoxUseAsDefault = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ListViewHotkeys
            // 
            this.ListViewHotkeys.AccessibleDescription = ((string)(resources.GetObject("ListViewHotkeys.AccessibleDescription")));
            this.ListViewHotkeys.AccessibleName = ((string)(resources.GetObject("ListViewHotkeys.AccessibleName")));
            this.ListViewHotkeys.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("ListViewHotkeys.Alignment")));
            this.ListViewHotkeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListViewHotkeys.Anchor")));
            this.ListViewHotkeys.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.ListViewHotkeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListViewHotkeys.BackgroundImage")));
            this.ListViewHotkeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                               this.ColumnHeaderAction,
                                                                                               this.ColumnHeaderHotkey});
            this.ListViewHotkeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListViewHotkeys.Dock")));
            this.ListViewHotkeys.Enabled = ((bool)(resources.GetObject("ListViewHotkeys.Enabled")));
            this.ListViewHotkeys.Font = ((System.Drawing.Font)(resources.GetObject("ListViewHotkeys.Font")));
            this.ListViewHotkeys.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ListViewHotkeys.FullRowSelect = true;
            this.ListViewHotkeys.GridLines = true;
            this.ListViewHotkeys.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewHotkeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListViewHotkeys.ImeMode")));
            this.ListViewHotkeys.LabelWrap = ((bool)(resources.GetObject("ListViewHotkeys.LabelWrap")));
            this.ListViewHotkeys.Location = ((System.Drawing.Point)(resources.GetObject("ListViewHotkeys.Location")));
            this.ListViewHotkeys.MultiSelect = false;
            this.ListViewHotkeys.Name = "ListViewHotkeys";
            this.ListViewHotkeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListViewHotkeys.RightToLeft")));
            this.ListViewHotkeys.Size = ((System.Drawing.Size)(resources.GetObject("ListViewHotkeys.Size")));
            this.ListViewHotkeys.TabIndex = ((int)(resources.GetObject("ListViewHotkeys.TabIndex")));
            this.ListViewHotkeys.Text = resources.GetString("ListViewHotkeys.Text");
            this.ListViewHotkeys.View = System.Windows.Forms.View.Details;
            this.ListViewHotkeys.Visible = ((bool)(resources.GetObject("ListViewHotkeys.Visible")));
            this.ListViewHotkeys.SizeChanged += new System.EventHandler(this.ListViewHotkeys_SizeChanged);
            this.ListViewHotkeys.ListViewScroll += new Matrox.PowerDesk.UI.ListViewWithScrollEvent.ListViewScrollEventHandler(this.ListViewHotkeys_ListViewScroll);
            this.ListViewHotkeys.Click += new System.EventHandler(this.listViewHotkeys_Click);
            this.ListViewHotkeys.SelectedIndexChanged += new System.EventHandler(this.listViewHotkeys_SelectedIndexChanged);
            // 
            // ColumnHeaderAction
            // 
            this.ColumnHeaderAction.Text = resources.GetString("ColumnHeaderAction.Text");
            this.ColumnHeaderAction.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ColumnHeaderAction.TextAlign")));
            this.ColumnHeaderAction.Width = ((int)(resources.GetObject("ColumnHeaderAction.Width")));
            // 
            // ColumnHeaderHotkey
            // 
            this.ColumnHeaderHotkey.Text = resources.GetString("ColumnHeaderHotkey.Text");
            this.ColumnHeaderHotkey.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ColumnHeaderHotkey.TextAlign")));
            this.ColumnHeaderHotkey.Width = ((int)(resources.GetObject("ColumnHeaderHotkey.Width")));
            // 
            // LabelHotkeysDescription
            // 
            this.LabelHotkeysDescription.AccessibleDescription = ((string)(resources.GetObject("LabelHotkeysDescription.AccessibleDescription")));
            this.LabelHotkeysDescription.AccessibleName = ((string)(resources.GetObject("LabelHotkeysDescription.AccessibleName")));
            this.LabelHotkeysDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelHotkeysDescription.Anchor")));
            this.LabelHotkeysDescription.AutoSize = ((bool)(resources.GetObject("LabelHotkeysDescription.AutoSize")));
            this.LabelHotkeysDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelHotkeysDescription.Dock")));
            this.LabelHotkeysDescription.Enabled = ((bool)(resources.GetObject("LabelHotkeysDescription.Enabled")));
            this.LabelHotkeysDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelHotkeysDescription.Font")));
            this.LabelHotkeysDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelHotkeysDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelHotkeysDescription.Image")));
            this.LabelHotkeysDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHotkeysDescription.ImageAlign")));
            this.LabelHotkeysDescription.ImageIndex = ((int)(resources.GetObject("LabelHotkeysDescription.ImageIndex")));
            this.LabelHotkeysDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelHotkeysDescription.ImeMode")));
            this.LabelHotkeysDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelHotkeysDescription.Location")));
            this.LabelHotkeysDescription.Name = "LabelHotkeysDescription";
            this.LabelHotkeysDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelHotkeysDescription.RightToLeft")));
            this.LabelHotkeysDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelHotkeysDescription.Size")));
            this.LabelHotkeysDescription.TabIndex = ((int)(resources.GetObject("LabelHotkeysDescription.TabIndex")));
            this.LabelHotkeysDescription.Text = resources.GetString("LabelHotkeysDescription.Text");
            this.LabelHotkeysDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHotkeysDescription.TextAlign")));
            this.LabelHotkeysDescription.Visible = ((bool)(resources.GetObject("LabelHotkeysDescription.Visible")));
            // 
            // PictureBoxHotkeys
            // 
            this.PictureBoxHotkeys.AccessibleDescription = ((string)(resources.GetObject("PictureBoxHotkeys.AccessibleDescription")));
            this.PictureBoxHotkeys.AccessibleName = ((string)(resources.GetObject("PictureBoxHotkeys.AccessibleName")));
            this.PictureBoxHotkeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxHotkeys.Anchor")));
            this.PictureBoxHotkeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxHotkeys.BackgroundImage")));
            this.PictureBoxHotkeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxHotkeys.Dock")));
            this.PictureBoxHotkeys.Enabled = ((bool)(resources.GetObject("PictureBoxHotkeys.Enabled")));
            this.PictureBoxHotkeys.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxHotkeys.Font")));
            this.PictureBoxHotkeys.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxHotkeys.Image")));
            this.PictureBoxHotkeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxHotkeys.ImeMode")));
            this.PictureBoxHotkeys.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxHotkeys.Location")));
            this.PictureBoxHotkeys.Name = "PictureBoxHotkeys";
            this.PictureBoxHotkeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxHotkeys.RightToLeft")));
            this.PictureBoxHotkeys.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxHotkeys.Size")));
            this.PictureBoxHotkeys.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxHotkeys.SizeMode")));
            this.PictureBoxHotkeys.TabIndex = ((int)(resources.GetObject("PictureBoxHotkeys.TabIndex")));
            this.PictureBoxHotkeys.TabStop = false;
            this.PictureBoxHotkeys.Text = resources.GetString("PictureBoxHotkeys.Text");
            this.PictureBoxHotkeys.Visible = ((bool)(resources.GetObject("PictureBoxHotkeys.Visible")));
            // 
            // GroupBoxLign
            // 
            this.GroupBoxLign.AccessibleDescription = ((string)(resources.GetObject("GroupBoxLign.AccessibleDescription")));
            this.GroupBoxLign.AccessibleName = ((string)(resources.GetObject("GroupBoxLign.AccessibleName")));
            this.GroupBoxLign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxLign.Anchor")));
            this.GroupBoxLign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxLign.BackgroundImage")));
            this.GroupBoxLign.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxLign.Dock")));
            this.GroupBoxLign.Enabled = ((bool)(resources.GetObject("GroupBoxLign.Enabled")));
            this.GroupBoxLign.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxLign.Font")));
            this.GroupBoxLign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxLign.ImeMode")));
            this.GroupBoxLign.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxLign.Location")));
            this.GroupBoxLign.Name = "GroupBoxLign";
            this.GroupBoxLign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxLign.RightToLeft")));
            this.GroupBoxLign.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxLign.Size")));
            this.GroupBoxLign.TabIndex = ((int)(resources.GetObject("GroupBoxLign.TabIndex")));
            this.GroupBoxLign.TabStop = false;
            this.GroupBoxLign.Text = resources.GetString("GroupBoxLign.Text");
            this.GroupBoxLign.Visible = ((bool)(resources.GetObject("GroupBoxLign.Visible")));
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOK.AccessibleDescription")));
            this.ImageLinkOK.AccessibleName = ((string)(resources.GetObject("ImageLinkOK.AccessibleName")));
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.Color.Black;
            this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
            this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
            this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
            this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
            this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
            this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
            this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
            this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
            this.ImageLinkOK.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.HoveringImage")));
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.Image")));
            this.ImageLinkOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOK.ImeMode")));
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOK.Location")));
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOK.RightToLeft")));
            this.ImageLinkOK.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.Size")));
            this.ImageLinkOK.TabIndex = ((int)(resources.GetObject("ImageLinkOK.TabIndex")));
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
            this.ImageLinkOK.Visible = ((bool)(resources.GetObject("ImageLinkOK.Visible")));
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCancel.AccessibleDescription")));
            this.ImageLinkCancel.AccessibleName = ((string)(resources.GetObject("ImageLinkCancel.AccessibleName")));
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.Color.Black;
            this.ImageLinkCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCancel.Anchor")));
            this.ImageLinkCancel.AutoScroll = ((bool)(resources.GetObject("ImageLinkCancel.AutoScroll")));
            this.ImageLinkCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMargin")));
            this.ImageLinkCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMinSize")));
            this.ImageLinkCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.BackgroundImage")));
            this.ImageLinkCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCancel.Dock")));
            this.ImageLinkCancel.Enabled = ((bool)(resources.GetObject("ImageLinkCancel.Enabled")));
            this.ImageLinkCancel.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCancel.Font")));
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.Image")));
            this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
            this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
            this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
            this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // CheckBoxUseAsDefault
            // 
            this.CheckBoxUseAsDefault.AccessibleDescription = ((string)(resources.GetObject("CheckBoxUseAsDefault.AccessibleDescription")));
            this.CheckBoxUseAsDefault.AccessibleName = ((string)(resources.GetObject("CheckBoxUseAsDefault.AccessibleName")));
            this.CheckBoxUseAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxUseAsDefault.Anchor")));
            this.CheckBoxUseAsDefault.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxUseAsDefault.Appearance")));
            this.CheckBoxUseAsDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxUseAsDefault.BackgroundImage")));
            this.CheckBoxUseAsDefault.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxUseAsDefault.CheckAlign")));
            this.CheckBoxUseAsDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxUseAsDefault.Dock")));
            this.CheckBoxUseAsDefault.Enabled = ((bool)(resources.GetObject("CheckBoxUseAsDefault.Enabled")));
            this.CheckBoxUseAsDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxUseAsDefault.FlatStyle")));
            this.CheckBoxUseAsDefault.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxUseAsDefault.Font")));
            this.CheckBoxUseAsDefault.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxUseAsDefault.Image")));
            this.CheckBoxUseAsDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxUseAsDefault.ImageAlign")));
            this.CheckBoxUseAsDefault.ImageIndex = ((int)(resources.GetObject("CheckBoxUseAsDefault.ImageIndex")));
            this.CheckBoxUseAsDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxUseAsDefault.ImeMode")));
            this.CheckBoxUseAsDefault.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxUseAsDefault.Location")));
            this.CheckBoxUseAsDefault.Name = "CheckBoxUseAsDefault";
            this.CheckBoxUseAsDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxUseAsDefault.RightToLeft")));
            this.CheckBoxUseAsDefault.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxUseAsDefault.Size")));
            this.CheckBoxUseAsDefault.TabIndex = ((int)(resources.GetObject("CheckBoxUseAsDefault.TabIndex")));
            this.CheckBoxUseAsDefault.Text = resources.GetString("CheckBoxUseAsDefault.Text");
            this.CheckBoxUseAsDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxUseAsDefault.TextAlign")));
            this.CheckBoxUseAsDefault.Visible = ((bool)(resources.GetObject("CheckBoxUseAsDefault.Visible")));
            // 
            // FormHotkeys
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.CheckBoxUseAsDefault,
                                                                           this.ImageLinkCancel,
                                                                           this.ImageLinkOK,
                                                                           this.LabelHotkeysDescription,
                                                                           this.PictureBoxHotkeys,
                                                                           this.ListViewHotkeys,
                                                                           this.GroupBoxLign});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FormHotkeys";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormHotkeys_Closing);
            this.Load += new System.EventHandler(this.FormHotkeys_Load);
            this.ResumeLayout(false);

        }
    #endregion
    }
}
