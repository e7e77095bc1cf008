/*
 * Shows a dialog listing the supported top-level hotkey items of each hotkey plugin, with their
 * sub-items indented below them. The user edits each hotkey in place, duplicates are flagged in
 * red, and the result is written back through a hotkeys manager and assigner. Load builds the rows
 * and tags each editable row with an ItemInformation holding its current and loaded hotkey. Title,
 * caption and separator rows carry no tag, and every loop that reads a tag skips them. Clicking a
 * hotkey cell shows one shared HotKeyControl over it and suspends the manager; that control's
 * Leave or Cancel resumes the manager, applies or drops the edit and reruns conflict detection and
 * coloring. OK and Cancel end in SaveHotKeys or a plain close, and the Closing handler sends every
 * other close through the Cancel logic, using mCloseHandled to know a button already decided.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using SolleNix;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.UI.Properties;
using SolleNix;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
    public class FormHotkeys : Form
    {
        /// <summary>
        /// Spaces each nesting level adds before an item name in the action column: top-level items
        /// get 3, their sub-items 6, and so on.
        /// </summary>
        private const int IndentationSpaces = 3;

        /// <summary>
        /// Pixels reserved beside the hotkey text: Load adds it to the measured hotkey column
        /// width, and the editor is made this much narrower than the cell, so that strip of the
        /// cell stays uncovered.
        /// </summary>
        private const int IconWidth = 25;

        private System.ComponentModel.Container components;
        private ListViewWithScrollEvent ListViewHotkeys;
        private Label LabelHotkeysDescription;
        private PictureBox PictureBoxHotkeys;
        private ColumnHeader ColumnHeaderAction;
        private ColumnHeader ColumnHeaderHotkey;
        private ImageLink ImageLinkOK;
        private ImageLink ImageLinkCancel;
        private GroupBox GroupBoxLign;
        private CheckBox CheckBoxUseAsDefault;
            
        /// <summary>
        /// Per-row state kept in ListViewItem.Tag, for editable rows only; conflict detection,
        /// saving and change detection all walk the list rows and read it from there.
        /// </summary>
        private class ItemInformation
        {
            /// <summary>
            /// Replaced when the editor is left with a valid key; this is the value SaveHotKeys
            /// writes.
            /// </summary>
            public HotkeyInfo hotkey; // current hotkey
            /// <summary>
            /// Set once in BuildListViewItems; HotkeysChanged compares against it, and leaving the
            /// editor with an invalid key restores it.
            /// </summary>
            public HotkeyInfo savedHotkey; // initial hotkey
            public IHotkeysItem item;
            /// <summary>
            /// Recomputed from scratch by UpdateConflictData and read for the red coloring and the
            /// OK prompt.
            /// </summary>
            public bool conflicting; // conflicts exists
        }
        
        /// <summary>
        /// Set true by the OK and Cancel logic just before they call Close, so the Closing handler
        /// lets that close through instead of running the Cancel logic again.
        /// </summary>
        private bool mCloseHandled;

        private IHotkeysManager mManager;
        private IHotkeysAssigner mAssigner;

        /// <summary>
        /// Row whose hotkey cell the editor covers; set on click and read by Leave, scrolling,
        /// resizing and conflict coloring.
        /// </summary>
        private ListViewItem mEditedItem;
        /// <summary>
        /// One editor instance is reused for every row; InitForm parents it to the list view, and
        /// it is shown or hidden as editing starts and ends.
        /// </summary>
        private HotKeyControl mHotkeyControl = new HotKeyControl();
        private FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();
        /// <summary>
        /// Designer background of the list, captured in InitForm and used to repaint cells that no
        /// longer conflict.
        /// </summary>
        private Color mOriginalBackColor;

        /// <summary>
        /// Initial selection targets used by Load; when both are set, the text takes precedence.
        /// </summary>
        private IHotkeysItem mDefaultItem;
        private string mDefaultItemText;

        /// <summary>
        /// Designer text of the description label, shown again when a row without item information
        /// is selected.
        /// </summary>
        private string mNoSelectionText;

        //This is a copy of the original resize policy
        private Size mOrgAutoScaleBaseSize;

        /// <summary>
        /// Besides disposing components, this detaches the editor handlers and the subscriptions to
        /// the two static events; a static event keeps the form reachable and would go on calling
        /// its handlers after disposal.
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
                SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.UserPreferenceChangedHandler);
                ListViewHotkeys.MouseWheel -= new MouseEventHandler(ListViewHotkeys_OnMouseWheel);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHotkeys));
            this.ListViewHotkeys = new ListViewWithScrollEvent();
            this.ColumnHeaderAction = new ColumnHeader();
            this.ColumnHeaderHotkey = new ColumnHeader();
            this.LabelHotkeysDescription = new Label();
            this.PictureBoxHotkeys = new PictureBox();
            this.GroupBoxLign = new GroupBox();
            this.ImageLinkOK = new ImageLink();
            this.ImageLinkCancel = new ImageLink();
            this.CheckBoxUseAsDefault = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxHotkeys)).BeginInit();
            this.SuspendLayout();
            // 
            // ListViewHotkeys
            // 
            this.ListViewHotkeys.AccessibleDescription = null;
            this.ListViewHotkeys.AccessibleName = null;
            resources.ApplyResources(this.ListViewHotkeys, "ListViewHotkeys");
            this.ListViewHotkeys.BackColor = Color.FromArgb(160, 184, 248);
            this.ListViewHotkeys.BackgroundImage = null;
            this.ListViewHotkeys.Columns.AddRange(new ColumnHeader[] {
                this.ColumnHeaderAction,
                this.ColumnHeaderHotkey});
            this.ListViewHotkeys.ForeColor = SystemColors.ControlText;
            this.ListViewHotkeys.FullRowSelect = true;
            this.ListViewHotkeys.GridLines = true;
            this.ListViewHotkeys.HeaderStyle = ColumnHeaderStyle.None;
            this.ListViewHotkeys.MultiSelect = false;
            this.ListViewHotkeys.Name = "ListViewHotkeys";
            this.ListViewHotkeys.UseCompatibleStateImageBehavior = false;
            this.ListViewHotkeys.View = View.Details;
            this.ListViewHotkeys.SelectedIndexChanged += new EventHandler(this.listViewHotkeys_SelectedIndexChanged);
            this.ListViewHotkeys.SizeChanged += new EventHandler(this.ListViewHotkeys_SizeChanged);
            this.ListViewHotkeys.ListViewScroll += new ListViewWithScrollEvent.ListViewScrollEventHandler(this.ListViewHotkeys_ListViewScroll);
            this.ListViewHotkeys.Click += new EventHandler(this.listViewHotkeys_Click);
            // 
            // ColumnHeaderAction
            // 
            resources.ApplyResources(this.ColumnHeaderAction, "ColumnHeaderAction");
            // 
            // ColumnHeaderHotkey
            // 
            resources.ApplyResources(this.ColumnHeaderHotkey, "ColumnHeaderHotkey");
            // 
            // LabelHotkeysDescription
            // 
            this.LabelHotkeysDescription.AccessibleDescription = null;
            this.LabelHotkeysDescription.AccessibleName = null;
            resources.ApplyResources(this.LabelHotkeysDescription, "LabelHotkeysDescription");
            this.LabelHotkeysDescription.ForeColor = SystemColors.ControlText;
            this.LabelHotkeysDescription.Name = "LabelHotkeysDescription";
            // 
            // PictureBoxHotkeys
            // 
            this.PictureBoxHotkeys.AccessibleDescription = null;
            this.PictureBoxHotkeys.AccessibleName = null;
            resources.ApplyResources(this.PictureBoxHotkeys, "PictureBoxHotkeys");
            this.PictureBoxHotkeys.BackgroundImage = null;
            this.PictureBoxHotkeys.Font = null;
            this.PictureBoxHotkeys.ImageLocation = null;
            this.PictureBoxHotkeys.Name = "PictureBoxHotkeys";
            this.PictureBoxHotkeys.TabStop = false;
            // 
            // GroupBoxLign
            // 
            this.GroupBoxLign.AccessibleDescription = null;
            this.GroupBoxLign.AccessibleName = null;
            resources.ApplyResources(this.GroupBoxLign, "GroupBoxLign");
            this.GroupBoxLign.BackgroundImage = null;
            this.GroupBoxLign.Font = null;
            this.GroupBoxLign.Name = "GroupBoxLign";
            this.GroupBoxLign.TabStop = false;
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.AccessibleDescription = null;
            this.ImageLinkOK.AccessibleName = null;
            this.ImageLinkOK.ActiveLinkColor = Color.Black;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.BackgroundImage = null;
            this.ImageLinkOK.HoveringImage = Resources.TaskButton_hot;
            this.ImageLinkOK.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkOK.Image = Resources.TaskButton;
            this.ImageLinkOK.LinkColor = SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Click += new EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = null;
            this.ImageLinkCancel.AccessibleName = null;
            this.ImageLinkCancel.ActiveLinkColor = Color.Black;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.BackgroundImage = null;
            this.ImageLinkCancel.HoveringImage = Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkCancel.Image = Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new EventHandler(this.ImageLinkCancel_Click);
            // 
            // CheckBoxUseAsDefault
            // 
            this.CheckBoxUseAsDefault.AccessibleDescription = null;
            this.CheckBoxUseAsDefault.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxUseAsDefault, "CheckBoxUseAsDefault");
            this.CheckBoxUseAsDefault.BackgroundImage = null;
            this.CheckBoxUseAsDefault.Name = "CheckBoxUseAsDefault";
            // 
            // FormHotkeys
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.FromArgb(160, 184, 248);
            this.BackgroundImage = null;
            this.Controls.Add(this.CheckBoxUseAsDefault);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.LabelHotkeysDescription);
            this.Controls.Add(this.PictureBoxHotkeys);
            this.Controls.Add(this.ListViewHotkeys);
            this.Controls.Add(this.GroupBoxLign);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHotkeys";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormHotkeys_Closing);
            this.Load += new EventHandler(this.FormHotkeys_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxHotkeys)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reapplies the palette workaround colors whenever the display changes, passing
        /// FormPalettizedWorkAround.RunningIn8Bpp as the flag; a DriverStateInvalidException is
        /// logged, and the repaint is then skipped.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs args)
        {
            try
            {
                this.mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
                this.Invalidate();
            }
            catch (DriverStateInvalidException ex)
            {
                Log.WriteException(ex);
            }
        }

        private void UserPreferenceChangedHandler(object sender, UserPreferenceChangedEventArgs args)
        {
            // Reacts only to color preference changes, and only while RunningIn8Bpp is true; the
            // colors are then reapplied with the flag passed as true.
            if (args.Category == UserPreferenceCategory.Color && FormPalettizedWorkAround.RunningIn8Bpp)
            {
                this.mPaletteFix.UpdateControlColor(this, true, true);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Resolves both dependencies from the loaded plugins before any control exists; a missing
        /// manager raises ApplicationException and a missing assigner ArgumentNullException.
        /// </summary>
        public FormHotkeys()
        {
            IHotkeysManager manager = GetHotkeysManager();
            IHotkeysAssigner assigner = GetHotkeysAssigner();
            if (manager == null)
            {
                throw new ApplicationException("hotkeys manager cannot be found");
            }
            if (assigner == null)
            {
                throw new ArgumentNullException("hotkeys assigner cannot be found");
            }
            InitForm(manager, assigner, null, null);
        }

        /// <summary>
        /// Same lookup as the parameterless constructor, but Load then selects the first row whose
        /// full text equals selectedItemText; indented item rows include their leading spaces, so
        /// the text must contain them too.
        /// </summary>
        public FormHotkeys(string selectedItemText)
        {
            IHotkeysManager manager = GetHotkeysManager();
            IHotkeysAssigner assigner = GetHotkeysAssigner();
            if (manager == null)
            {
                throw new ApplicationException("hotkeys manager cannot be found");
            }
            if (assigner == null)
            {
                throw new ArgumentNullException("hotkeys assigner cannot be found");
            }
            InitForm(manager, assigner, null, selectedItemText);
        }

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
        /// Window message number 17 is answered with a result of 1 and never reaches the base
        /// window procedure; every other message takes the normal path.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 17)
            {
                m.Result = (IntPtr) 1;
            }
            else
            {
                base.WndProc (ref m);
            }
        }

        /// <summary>
        /// Returns an instance of the first plugin type that implements IHotkeysManager, or null
        /// when none does; the plugin-lookup constructors turn null into an exception.
        /// </summary>
        public static IHotkeysManager GetHotkeysManager()
        {
            IHotkeysManager manager = null;
            Type[] types = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysManager));
            if (types.Length > 0)
            {
                manager = (IHotkeysManager)PluginInstances.GetPlugin(types[0]);

            }
            return manager;
        }

        /// <summary>
        /// Same lookup as GetHotkeysManager, for IHotkeysAssigner; returns null when no plugin type
        /// implements it.
        /// </summary>
        public static IHotkeysAssigner GetHotkeysAssigner()
        {
            IHotkeysAssigner assigner = null;
            Type[] types = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysAssigner));
            if (types.Length > 0)
            {
                assigner = (IHotkeysAssigner)PluginInstances.GetPlugin(types[0]);

            }
            return assigner;
        }

        /// <summary>
        /// Builds the list in one BeginUpdate/EndUpdate pass: a title row, then for each plugin a
        /// caption row, its item rows and a blank separator, and finally conflict coloring and the
        /// initial selection. The editor's key symbols are set first, so the GetHotkeyString calls
        /// made while building rows already use the localized texts.
        /// </summary>
        private void FormHotkeys_Load(object sender, System.EventArgs e)
        {
            InitHotkeyControlMessages();

            // hide "Use as default" for non-administrators
            CheckBoxUseAsDefault.Visible = EnvironmentEx.CurrentUser.IsAdministrator;

            // Subscribed here rather than in the designer code; Dispose removes it.
            ListViewHotkeys.MouseWheel += new MouseEventHandler(ListViewHotkeys_OnMouseWheel);
            ListViewHotkeys.BeginUpdate();

            ListViewHotkeys.Items.Clear();
            string actionColumnTitle = StaticManagers.StringManager.GetString("HotkeysForm.ColumnTitle.Action");
            string hotkeyColumnTitle = StaticManagers.StringManager.GetString("HotkeysForm.ColumnTitle.Hotkey");
            // insert column title items
            ListViewItem headerItem = new ListViewItem(new string[] { actionColumnTitle, hotkeyColumnTitle }, -1);
            // Shades the title row relative to the list background: 20% darker on a bright
            // background and 20% brighter on a dark one. With the designer color (160,184,248) the
            // brightness is 0.8, so 0.8 × 0.8 × 255 = 163.2, and the row becomes gray
            // (163,163,163). Below 0.5 the brighter result stays under 154, so it never passes
            // 255.
            int backFactor;
            if (ListViewHotkeys.BackColor.GetBrightness() > 0.5f)
            {
                backFactor = (int)(ListViewHotkeys.BackColor.GetBrightness() * 0.8f * 255f);
            }
            else
            {
                backFactor = (int)(ListViewHotkeys.BackColor.GetBrightness() * 1.2f * 255f);
            }

            headerItem.BackColor = Color.FromArgb(backFactor, backFactor, backFactor);

            // The title row has no Tag, so it never opens the editor and is skipped by conflict
            // checks and saving.
            ListViewHotkeys.Items.Add(headerItem);

            // determine column width
            string maxLengthHotkeyString = StaticManagers.StringManager.GetString("HotkeysForm.HotkeyControl.StringMaxLength");

            // The hotkey column is sized from a localized sample of the longest hotkey string,
            // measured in the form font. A width of 87.3 px rounds up to 88, and adding IconWidth
            // gives 113; the action column gets the rest of the client width.
            // ListViewHotkeys_SizeChanged later replaces both widths with halves.
            Graphics g = Graphics.FromHwnd(ListViewHotkeys.Handle);
            float maxLengthWidth = g.MeasureString(maxLengthHotkeyString, this.Font).Width;
            g.Dispose();

            ListViewHotkeys.Columns[1].Width = (int)Math.Ceiling(maxLengthWidth) + IconWidth;
            ListViewHotkeys.Columns[0].Width = ListViewHotkeys.ClientSize.Width - ListViewHotkeys.Columns[1].Width;
            // insert other items

            Type[] hotkeyPlugInTypes =
                PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
            object[] plugins = PluginInstances.GetPlugins(hotkeyPlugInTypes);
            if (plugins != null)
            {
                foreach (IHotkeysPlugIn plugin in plugins)
                {
                    // Plugins without items add nothing. An exception while building one plugin's
                    // rows is logged, and the loop goes on with the next plugin.
                    if (plugin.Items.Length > 0)
                    {
                        try
                        {

                            // Only top-level items are filtered on Supported; BuildListViewItems
                            // adds their sub-items as they are.
                            IHotkeysItem[] items = GetSupportedHotkeysItems(plugin.Items);
                            if (items.Length > 0)
                            {
                                // Caption row for the plugin; it has no Tag, so selecting it shows
                                // the default description.
                                ListViewItem header = new ListViewItem(plugin.Caption);
                                header.UseItemStyleForSubItems = false;
                                ListViewHotkeys.Items.Add(header);

                                ListViewItem[] pluginItems = BuildListViewItems(items, plugin, IndentationSpaces);
                                ListViewHotkeys.Items.AddRange(pluginItems);

                                // add separator after plugin
                                ListViewHotkeys.Items.Add("");
                            }

                        }
                        catch (Exception ex)
                        {
                            Log.WriteException(ex);
                        }
                    }
                }
                // remove last separator
                if (ListViewHotkeys.Items.Count > 1)
                {
                    // Drops the blank separator after the last plugin. With no plugin rows the
                    // list holds only the title row, Count is 1, and nothing is removed.
                    ListViewHotkeys.Items.RemoveAt(ListViewHotkeys.Items.Count - 1);
                }
            }

            // Flags and colors duplicates among the loaded hotkeys before the list is first shown.
            UpdateConflictData();
            UpdateListViewForConflicts();

            ListViewHotkeys.EndUpdate();

            // update initial selection
            if (mDefaultItemText != null)
            {
                // Matches the full row text, padding included; the first match wins.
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
                // Matches by item reference instead, and only among rows that carry
                // ItemInformation.
                foreach (ListViewItem item in ListViewHotkeys.Items)
                {
                    if ((item.Tag is ItemInformation) && ((ItemInformation)item.Tag).item == mDefaultItem)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the items whose Supported is true, in their order. If the input is empty or
        /// nothing is supported, the array is empty, and Load then adds no rows for that plugin.
        /// </summary>
        private IHotkeysItem[] GetSupportedHotkeysItems(IHotkeysItem[] hotkeysItems)
        {
            ArrayList list = new ArrayList();
            foreach (IHotkeysItem item in hotkeysItems)
            {
                if (item.Supported)
                {
                    list.Add(item);
                }
            }
            return (IHotkeysItem[])list.ToArray(typeof(IHotkeysItem));
        }

        /// <summary>
        /// Shared constructor body. InitializeComponent must run first, because the label text,
        /// list color and list font read next only exist after it.
        /// </summary>
        private void InitForm(IHotkeysManager manager,
                              IHotkeysAssigner assigner,
                              IHotkeysItem defaultItem,
                              string defaultItemText)
        {
            mCloseHandled = false;
            InitializeComponent();

            //SetStyle(ControlStyles.DoubleBuffer, true) is needed for this optimization to work.
            SetStyle(
                ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer,
                true);

            // Captures the designer description before any selection replaces it.
            mNoSelectionText = LabelHotkeysDescription.Text;

            // Must be read before any conflict coloring changes cell colors.
            mOriginalBackColor = ListViewHotkeys.BackColor;

            Image hotkeysImage = Resources.Hotkeys;
            PictureBoxHotkeys.Image = hotkeysImage;

            mManager = manager;
            mAssigner = assigner;

            // With the list view as parent, the editor's Location is in list client coordinates,
            // the same space as row Bounds, which the click, scroll and resize handlers rely on.
            mHotkeyControl.Parent = ListViewHotkeys;
            mHotkeyControl.Name = "hotkeyControl";
            mHotkeyControl.AutoSize = false;
            mHotkeyControl.Font = ListViewHotkeys.Font;
            mHotkeyControl.BackColor = Color.White;
            mHotkeyControl.ForeColor = SystemColors.WindowText;
            mHotkeyControl.BorderStyle = BorderStyle.None;

            // Stays hidden until a click on a hotkey cell; Leave and Cancel hide it again.
            mHotkeyControl.Hide();
            mHotkeyControl.Leave += new EventHandler(HotkeyControl_Leave);
            mHotkeyControl.CancelOperation += new HotKeyControl.ProcessCancelOperation(HotkeyControl_Cancel);

            // default item and text
            mDefaultItem = defaultItem;
            mDefaultItemText = defaultItemText;

            mOrgAutoScaleBaseSize = AutoScaleBaseSize;

            //Monitor any display change like desktop size or the screen bit depth
            CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);

            //Monitor any color palette change on the host.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.UserPreferenceChangedHandler);

            // Applies the palette workaround colors once at startup; later changes come through
            // the two event handlers.
            this.mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
        }

        /// <summary>
        /// Flattens items and their SubItems depth first into rows, each child placed right after
        /// its parent with IndentationSpaces more padding. With spaces = 3, a 4-character name
        /// becomes 7 characters, and its children get 6 leading spaces. Each row's hotkey comes
        /// from the manager and is stored as both the current and the saved value.
        /// </summary>
        private ListViewItem[] BuildListViewItems(IHotkeysItem[] items, IHotkeysPlugIn plugin, int spaces)
        {
            ArrayList list = new ArrayList();
            string none = StaticManagers.StringManager.GetString("HotkeysForm.Key.None");
            foreach (IHotkeysItem item in items)
            {
                HotkeyInfo hotkey;
                mManager.GetItemHotkey(item, out hotkey);

                // Modifiers and virtual key are combined into one Keys value to render the text,
                // for example Keys.Control (0x20000) | 0x41 gives 0x20041.
                string hotkeyString = mHotkeyControl.GetHotkeyString(new KeyEventArgs((Keys)(hotkey.modifiers | hotkey.virtualKey)));

                string itemString = item.Name.PadLeft(item.Name.Length + spaces);
                ListViewItem listViewItem = new ListViewItem(new string[] { itemString, hotkeyString }, -1);

                // Lets each cell keep its own background, which the per-cell red conflict coloring
                // needs.
                listViewItem.UseItemStyleForSubItems = false;

                ItemInformation itemInfo = new ItemInformation();
                itemInfo.hotkey = hotkey;
                itemInfo.savedHotkey = hotkey;
                itemInfo.item = item;
                itemInfo.conflicting = false;

                listViewItem.Tag = itemInfo;
                list.Add(listViewItem);

                // add sub-items
                ListViewItem[] itemsChildren = BuildListViewItems(item.SubItems, plugin, spaces + IndentationSpaces);
                list.AddRange(itemsChildren);
            }
            return (ListViewItem[])list.ToArray(typeof(ListViewItem));
        }

        /// <summary>
        /// First removes the stored hotkeys of supported items, so the reassignments start from an
        /// empty state. Then for every tagged row it deletes clashing hotkeys of unsupported items
        /// and writes the row's hotkey through the assigner, with the check box state as the
        /// default flag. Rows without a hotkey are written too.
        /// </summary>
        private void SaveHotKeys()
        {
            // remove all supported hotkeys
            FlushSupportedHotkeys();
            // save all supported hotkeys
            foreach (ListViewItem item in ListViewHotkeys.Items)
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
        /// Visits each plugin's top-level items only, and deletes the stored hotkey of each one
        /// that is Supported and for which the manager reports a hotkey.
        /// </summary>
        private void FlushSupportedHotkeys()
        {
            Type[] hotkeyPlugInTypes =
                PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
            object[] plugins = PluginInstances.GetPlugins(hotkeyPlugInTypes);
            if (plugins != null)
            {
                foreach (IHotkeysPlugIn plugIn in plugins)
                {
                    foreach (IHotkeysItem item in plugIn.Items)
                    {
                        HotkeyInfo loadedHotkey;
                        if (item.Supported && mManager.GetItemHotkey(item, out loadedHotkey))
                        {
                            mManager.DeleteItemHotkey(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A hotkey whose modifiers and key are both zero clashes with nothing, so it returns at
        /// once. Otherwise it walks each plugin's top-level items that differ from the given item
        /// in both name and descriptor. It deletes the stored hotkey of any unsupported one whose
        /// modifiers and virtual key equal the new hotkey. Those unsupported top-level items never
        /// appear in the list, so their clashes are cleared only here.
        /// </summary>
        private void DeleteUnsupportedHotkeysInConflict(
                                                        HotkeyInfo newHotkeyInfo,
                                                        IHotkeysItem newHotkeysItem)
        {
            if (newHotkeyInfo.modifiers == 0 && newHotkeyInfo.virtualKey == 0)
            {
                return;
            }

            Type[] hotkeyPlugInTypes =
                PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
            object[] plugins = PluginInstances.GetPlugins(hotkeyPlugInTypes);
            if (plugins != null)
            {
                foreach (IHotkeysPlugIn plugIn in plugins)
                {
                    foreach (IHotkeysItem item in plugIn.Items)
                    {
                        if (item.Name != newHotkeysItem.Name && item.ItemDescriptor != newHotkeysItem.ItemDescriptor)
                        {
                            HotkeyInfo loadedHotkey;
                            mManager.GetItemHotkey(item, out loadedHotkey);
                            if (loadedHotkey.modifiers == newHotkeyInfo.modifiers &&
                                loadedHotkey.virtualKey == newHotkeyInfo.virtualKey &&
                                !item.Supported)
                            {
                                mManager.DeleteItemHotkey(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Localizes the modifier symbols, the "none" symbol and the three built-in error texts,
        /// then registers the key combinations listed below with SetKeyErrorMessage. Some
        /// combinations are registered more than once.
        /// </summary>
        private void InitHotkeyControlMessages()
        {
            // set key symbols
            string controlKey = StaticManagers.StringManager.GetString("HotkeysForm.Key.Ctrl");
            mHotkeyControl.SetKeySymbol(Keys.ControlKey, controlKey);
            string altKey = StaticManagers.StringManager.GetString("HotkeysForm.Key.Alt");
            mHotkeyControl.SetKeySymbol(Keys.Menu, altKey);
            string shiftKey = StaticManagers.StringManager.GetString("HotkeysForm.Key.Shift");
            mHotkeyControl.SetKeySymbol(Keys.ShiftKey, shiftKey);
            string noneKey = StaticManagers.StringManager.GetString("HotkeysForm.Key.None");
            mHotkeyControl.SetKeySymbol(Keys.None, noneKey);

            // set generic built-in error messages
            string needsModifier = StaticManagers.StringManager.GetString("HotkeysForm.GenericError.ModifierNeeded");
            // Each built-in error ID gets its localized text; the control itself decides when to
            // show it.
            mHotkeyControl.SetGenericBuiltInErrorMessage(HotKeyControl.ErrorMessageID.ModifierNeeded, needsModifier);

            string shiftFKey = StaticManagers.StringManager.GetString("HotkeysForm.GenericError.ShiftFunctionKey");
            mHotkeyControl.SetGenericBuiltInErrorMessage(HotKeyControl.ErrorMessageID.ShiftFunctionKey, shiftFKey);

            string reservedKey = StaticManagers.StringManager.GetString("HotkeysForm.GenericError.KeyReservedForWindowsFunction");
            mHotkeyControl.SetGenericBuiltInErrorMessage(HotKeyControl.ErrorMessageID.KeyReservedForWindowsFunction, reservedKey);

            // set specific generic error
            mHotkeyControl.SetKeyErrorMessage(Keys.Left);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Right);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Up);
            mHotkeyControl.SetKeyErrorMessage(Keys.RButton | Keys.MButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Down);
            mHotkeyControl.SetKeyErrorMessage(Keys.Back | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Home);
            mHotkeyControl.SetKeyErrorMessage(Keys.MButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.End);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.RButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Prior);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Next);
            mHotkeyControl.SetKeyErrorMessage(Keys.RButton | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Tab);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.Back | Keys.Control);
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
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Subtract | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.F4 | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.F6 | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.MButton | Keys.Back | Keys.Space | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Snapshot);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.F6 | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.Back | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.Back | Keys.Alt);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.Return);
            mHotkeyControl.SetKeyErrorMessage(Keys.LButton | Keys.MButton | Keys.Back | Keys.Control);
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
            mHotkeyControl.SetKeyErrorMessage(Keys.IMEAccept | Keys.B);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.IMEAccept | Keys.B | Keys.Control);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps);
            mHotkeyControl.SetKeyErrorMessage(Keys.Sleep | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.Apps | Keys.Shift);
            mHotkeyControl.SetKeyErrorMessage(Keys.LWin);
            mHotkeyControl.SetKeyErrorMessage(Keys.IMEAccept | Keys.B);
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
        }

        /// <summary>
        /// Clears every flag, then puts each hotkey that has both a modifier and a key into a table
        /// keyed by modifiers | virtualKey. A later row with the same value flags itself and the
        /// row already in the table. For Ctrl+A both rows give 0x20041 and both turn red; a third
        /// such row is checked against that same first row. Hotkeys missing a modifier or a key are
        /// never compared. Returns whether any duplicate was found.
        /// </summary>
        private bool UpdateConflictData()
        {
            bool conflictPresent = false;

            // remove conflicts
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                ItemInformation itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null)
                {
                    itemInfo.conflicting = false;
                }
            }
            // update conflicts
            {
                Hashtable table = new Hashtable();
                foreach (ListViewItem item in ListViewHotkeys.Items)
                {
                    ItemInformation itemInfo = (ItemInformation)item.Tag;
                    if (itemInfo != null)
                    {
                        if (itemInfo.hotkey.virtualKey != 0 && itemInfo.hotkey.modifiers != 0)
                        {
                            if (table.ContainsKey(itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey))
                            {
                                conflictPresent = true;
                                ((ItemInformation)table[itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey]).conflicting = true;
                                itemInfo.conflicting = true;
                            }
                            else
                            {
                                table.Add(itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey, itemInfo);
                            }
                        }
                    }
                }
                return conflictPresent;
            }
        }

        /// <summary>
        /// Paints every cell of tagged rows red or back to the original color, then refreshes the
        /// editor overlay, which colors the edited cell separately.
        /// </summary>
        private void UpdateListViewForConflicts()
        {
            // update items for conflicts
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                if (item.Tag != null)
                {
                    bool conflicting = ((ItemInformation)item.Tag).conflicting;
                    for (int i = 0; i < item.SubItems.Count; i++)
                    {
                        if (conflicting)
                        {
                            item.SubItems[i].BackColor = Color.Red;
                        }
                        else
                        {
                            item.SubItems[i].BackColor = mOriginalBackColor;
                        }
                    }
                }
            }
            UpdateHotkeyControlForConflicts();
        }

        /// <summary>
        /// Acts only while editing. A conflicting edited row gets a red cell and a red editor with
        /// its text selected; otherwise both become white, not the list color.
        /// </summary>
        private void UpdateHotkeyControlForConflicts()
        {
            // update edit box
            if (mHotkeyControl.Visible && mEditedItem != null)
            {
                ItemInformation itemInfo = (ItemInformation)mEditedItem.Tag;
                if (itemInfo != null && itemInfo.conflicting)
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
        /// Reads the flags as last computed by UpdateConflictData, without recomputing them.
        /// </summary>
        private bool IsConflictPresent()
        {
            bool conflictPresent = false;

            // determine whether any conflicts exist
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                ItemInformation itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null && (itemInfo.conflicting == true))
                {
                    conflictPresent = true;
                    break;
                }
            }
            return conflictPresent;
        }

        /// <summary>
        /// Returns true at the first tagged row whose hotkey no longer equals its loaded value, and
        /// false for a list with no tagged rows.
        /// </summary>
        private bool HotkeysChanged()
        {
            // determine whether any hotkey changed
            bool changed = false;
            foreach (ListViewItem item in ListViewHotkeys.Items)
            {
                ItemInformation itemInfo = (ItemInformation)item.Tag;
                if (itemInfo != null)
                {
                    changed = !itemInfo.hotkey.Equals(itemInfo.savedHotkey);
                    if (changed)
                    {
                        break;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Any close not started by OK or Cancel runs the Cancel logic. The close goes ahead only
        /// if that logic set mCloseHandled, so choosing Cancel in its prompt keeps the form open.
        /// </summary>
        private void FormHotkeys_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!mCloseHandled)
            {
                ImageLinkCancel_Click(this, new EventArgs());
                e.Cancel = !mCloseHandled;
            }
        }

        /// <summary>
        /// Ends editing without changing the row's hotkey: resumes the manager suspended on click,
        /// hides the editor, then recolors.
        /// </summary>
        private void HotkeyControl_Cancel(object sender, System.EventArgs e)
        {
            // resume hotkeys processing
            mManager.Resume();
            // hide control
            mHotkeyControl.Hide();

            UpdateConflictData();
            UpdateListViewForConflicts();
        }

        /// <summary>
        /// With no selection, the label keeps its last text.
        /// </summary>
        private void listViewHotkeys_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count > 0)
            {
                ListViewItem item = ((ListView)sender).SelectedItems[0];
                if (item.Tag != null && item.Tag is ItemInformation)
                {
                    LabelHotkeysDescription.Text = ((ItemInformation)item.Tag).item.Description;
                }
                else
                {
                    LabelHotkeysDescription.Text = mNoSelectionText;
                }
            }
        }

        /// <summary>
        /// Wheel scrolling moves rows without going through ListViewScroll, so it is routed to the
        /// same repositioning.
        /// </summary>
        private void ListViewHotkeys_OnMouseWheel(Object sender, MouseEventArgs args)
        {
            ListViewHotkeys_ListViewScroll();
        }

        /// <summary>
        /// Keeps the open editor on the selected row's new vertical position, one pixel right of
        /// the column boundary.
        /// </summary>
        private void ListViewHotkeys_ListViewScroll()
        {
            if (mHotkeyControl.Visible && mEditedItem != null)
            {
                int x = mEditedItem.ListView.Columns[0].Width;
                int y = mEditedItem.ListView.SelectedItems[0].Bounds.Y;
                mHotkeyControl.Location = new Point(x + 1, y); 
            }
        }

        /// <summary>
        /// Opens the editor only for a selected tagged row, and only when the pointer lies within
        /// that row's hotkey column area; clicks on the action column just select.
        /// </summary>
        private void listViewHotkeys_Click(object sender, System.EventArgs e)
        {
            // show editable control
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count > 0 && lv.SelectedItems[0].Tag != null)
            {
                // determine correct position
                int x = lv.Columns[0].Width;
                int y = lv.SelectedItems[0].Bounds.Y;
                Rectangle hotkeyRectangle =
                    new Rectangle(x, y, lv.ClientSize.Width - lv.Columns[0].Width, lv.SelectedItems[0].Bounds.Height);

                // Suspends the manager for as long as the editor is open; Leave and Cancel resume
                // it.
                if (hotkeyRectangle.Contains(lv.PointToClient(Control.MousePosition)))
                {
                    // suspend hotkeys processing
                    mManager.Suspend();

                    // load hotkey
                    HotkeyInfo hotkey = ((ItemInformation)ListViewHotkeys.SelectedItems[0].Tag).hotkey;
                    // Loads the row's current hotkey into the editor as one combined Keys value.
                    mHotkeyControl.Hotkey = new KeyEventArgs((Keys)(hotkey.modifiers + hotkey.virtualKey));

                    mHotkeyControl.Location = new Point(x + 1, y);
                    // The editor starts one pixel right of the column edge and covers the hotkey
                    // cell except IconWidth pixels of width and one pixel of height.
                    mHotkeyControl.Size = new Size(hotkeyRectangle.Width - IconWidth, hotkeyRectangle.Height - 1);

                    mHotkeyControl.Show();
                    mHotkeyControl.Focus();

                    // Set after Show, because UpdateHotkeyControlForConflicts acts only when the
                    // editor is visible and an edited row is set.
                    mEditedItem = ListViewHotkeys.SelectedItems[0];
                    UpdateHotkeyControlForConflicts();
                }
            }
        }

        /// <summary>
        /// Commits or drops the edit, then ends editing the same way Cancel does.
        /// </summary>
        private void HotkeyControl_Leave(object sender, System.EventArgs e)
        {
            HotKeyControl ctrl = (HotKeyControl)sender;

            ItemInformation itemInfo;
            // A valid key replaces the row's hotkey and text. An invalid one restores the hotkey
            // that was loaded, and the cell text shows that hotkey again.
            if (ctrl.ValidKey)
            {
                // set hotkey info
                itemInfo = (ItemInformation)mEditedItem.Tag;
                if (itemInfo != null)
                {
                    HotkeyInfo newHotkey = new HotkeyInfo();
                    // Modifiers and key code are stored apart: Ctrl+A gives modifiers 0x20000 and
                    // virtualKey 0x41, and their OR rebuilds the Keys value used for text and
                    // conflicts.
                    newHotkey.modifiers = (uint)ctrl.Hotkey.Modifiers;
                    newHotkey.virtualKey = (uint)ctrl.Hotkey.KeyCode;
                    itemInfo.hotkey = newHotkey;

                    UpdateConflictData();
                    UpdateListViewForConflicts();
                }
                // set item subitem
                mEditedItem.SubItems[1].Text = ctrl.Text;
            }
            else
            {
                // restore hotkey
                itemInfo = (ItemInformation)mEditedItem.Tag;
                itemInfo.hotkey = itemInfo.savedHotkey;
                mEditedItem.SubItems[1].Text = mHotkeyControl.GetHotkeyString(new KeyEventArgs((Keys)(itemInfo.hotkey.modifiers | itemInfo.hotkey.virtualKey)));
            }

            // resume hotkeys processing
            mManager.Resume();
            // hide control
            mHotkeyControl.Hide();

            // Recomputed again after hiding, so the edited cell takes the same coloring as the
            // other rows instead of the editor's white.
            UpdateConflictData();
            UpdateListViewForConflicts();
        }

        /// <summary>
        /// Resizing splits the client width evenly, replacing the measured widths from Load; a 400
        /// px client area gives 200 px per column. An open editor gets the same placement as on
        /// click.
        /// </summary>
        private void ListViewHotkeys_SizeChanged(object sender, System.EventArgs e)
        {
            // update list view columns
            ListViewHotkeys.BeginUpdate();
            ListViewHotkeys.Columns[0].Width = ListViewHotkeys.ClientSize.Width / 2;
            ListViewHotkeys.Columns[1].Width = ListViewHotkeys.ClientSize.Width / 2;
            ListViewHotkeys.EndUpdate();

            // resize editable control if it's visible
            if (mHotkeyControl.Visible && mEditedItem != null)
            {
                int x = mEditedItem.ListView.Columns[0].Width;
                int y = mEditedItem.ListView.SelectedItems[0].Bounds.Y;
                Rectangle hotkeyRectangle =
                    new Rectangle(x,
                            y,
                            mEditedItem.ListView.ClientSize.Width - mEditedItem.ListView.Columns[0].Width,
                            mEditedItem.ListView.SelectedItems[0].Bounds.Height);

                mHotkeyControl.Location = new Point(x + 1, y);
                mHotkeyControl.Size = new Size(hotkeyRectangle.Width - IconWidth, hotkeyRectangle.Height - 1);
            }
        }

        /// <summary>
        /// Moving focus to OK first makes an open editor lose focus, so its Leave handler commits
        /// the pending edit before conflicts are checked. With conflicts nothing is saved: No
        /// closes the dialog and Yes keeps it open. Without conflicts the hotkeys are saved and the
        /// dialog closes.
        /// </summary>
        private void ImageLinkOK_Click(object sender, System.EventArgs e)
        {
            bool dialogClose = false;

            this.ImageLinkOK.Focus();

            DialogResultEx answer = DialogResultEx.No;
            if (IsConflictPresent())
            {
                string msg=StaticManagers.StringManager.GetString("HotkeysForm.Message.HotkeysConflicts.Text");
                string caption=StaticManagers.StringManager.GetString("Message.Caption.Warning");
                answer=MessageBoxEx.ShowOwned(
                    this,
                    msg,
                    caption,
                    MessageBoxExButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxExDefaultButton.Button1);
            }
            else
            {
                SaveHotKeys();
            }

            if (answer == DialogResultEx.No)
            {
                dialogClose = true;
            }

            if (dialogClose)
            {
                mCloseHandled = true;
                Close();
            }

        }

        /// <summary>
        /// Prompts only when something changed and no conflict exists; Yes saves and closes, and No
        /// closes without saving. If nothing changed, or a conflict exists, it closes without
        /// saving.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            bool dialogClose = false;

            // Same focus move as in OK, so a pending edit is committed before HotkeysChanged and
            // IsConflictPresent run.
            this.ImageLinkOK.Focus();

            DialogResultEx answer = DialogResultEx.No;
            if (HotkeysChanged() && !IsConflictPresent())
            {
                string msg = StaticManagers.StringManager.GetString("HotkeysForm.Message.HotkeysUnsaved.Text");
                string caption = StaticManagers.StringManager.GetString("Message.Caption.Warning");
                answer = 
                    MessageBoxEx.ShowOwned(
                            this,
                            msg,
                            caption,
                            MessageBoxExButtons.YesNoCancel,
                            MessageBoxIcon.Question,
                            MessageBoxExDefaultButton.Button1);
            }

            switch (answer)
            {
                // Cancel in the prompt keeps the dialog open. If this was reached from Closing,
                // that close is cancelled there, because mCloseHandled stays false.
                case DialogResultEx.Cancel:
                    ListViewHotkeys.Focus();
                    break;
                case DialogResultEx.Yes:
                    SaveHotKeys();
                    dialogClose = true;
                    break;
                default:
                    dialogClose = true;
                    break;
            }

            if (dialogClose)
            {
                mCloseHandled = true;
                Close();
            }
        }
	}
}
