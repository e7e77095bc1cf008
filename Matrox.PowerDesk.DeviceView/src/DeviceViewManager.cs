/*
 * Reads the computer's compatible boards, their outputs and the attached displays into a flat list
 * of items, lays them out as rectangles on a panel, paints them and turns left clicks into a
 * selection and click events. The order of items in the list matters: each board is followed by
 * its own connectors, and each display by the outputs that make it up, and the layout and
 * highlight passes rely on that order. Every change of visibility, selectability or selection ends
 * in Render, which lays out all items again and invalidates the panel; the actual drawing happens
 * later in the panel's Paint handler. A change of display configuration rebuilds the list on the
 * panel's thread and carries states and the selection over from the old items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Devices.Util;

namespace Matrox.PowerDesk.DeviceView
{
    /// <summary>
    /// Draws the computer's PowerDesk compatible boards, their outputs and the desktop (its displays,
    /// or the outputs that make them up) on a RenderPanel, and lets the user pick one of them with the
    /// mouse. Each kind of element can be hidden, and each element made selectable or not; the
    /// selected element is drawn bright, the elements that cannot be selected dim. The view rebuilds
    /// itself when the display configuration changes.
    /// </summary>
    public class DeviceViewManager : IDisposable
    {
        #region events
        /// <summary>
        /// Event data for AttachedOutputClicked, holding the output that was clicked as the view
        /// holds it.
        /// </summary>
        public class AttachedOutputClickEventArgs : EventArgs
        {
            private IAttachedOutput mAttachedOutput;

            public AttachedOutputClickEventArgs(IAttachedOutput attachedOutput)
            {
                mAttachedOutput = attachedOutput;
            }

            public IAttachedOutput AttachedOutput
            {
                get { return mAttachedOutput; }
            }
        }

        /// <summary>
        /// Event data for DisplayClicked, holding the display that was clicked.
        /// </summary>
        public class DisplayClickEventArgs : EventArgs
        {
            private IAttachedDisplay mDisplay;

            public DisplayClickEventArgs(IAttachedDisplay display)
            {
                mDisplay = display;
            }

            public IAttachedDisplay Display
            {
                get { return mDisplay; }
            }
        }

        public delegate void AttachedOutputClickHandler(object sender, AttachedOutputClickEventArgs e);
        public delegate void DisplayClickHandler(object sender, DisplayClickEventArgs e);

        /// <summary>
        /// Raised when the user clicks a selectable attached output, on the board or on the desktop.
        /// </summary>
        public event AttachedOutputClickHandler AttachedOutputClicked;
        /// <summary>
        /// Raised when the user clicks a selectable display of the desktop.
        /// </summary>
        public event DisplayClickHandler DisplayClicked;
        /// <summary>
        /// Raised after any click of the user on a selectable element, once SelectedDevice holds it.
        /// </summary>
        public event EventHandler SelectionChanged;
        #endregion

        #region private types
        /// <summary>
        /// Output is a connector drawn on a board, DesktopOutput the same kind of device drawn on
        /// the desktop inside its display, so one device can appear once as each.
        /// </summary>
        private enum ItemKind
        {
            Adapter,
            Output,
            Display,
            DesktopOutput
        }

        /// <summary>
        /// One element drawn in the view.
        /// </summary>
        private class DeviceViewItem
        {
            /// <summary>
            /// For an Output item this is the attached form of the output when it drives part of
            /// the desktop, otherwise the plain output.
            /// </summary>
            public IDevice              Device;
            public ItemKind             Kind;
            public string               Text = "";
            /// <summary>
            /// Stays empty when the item is not laid out (hidden kind, zero-sized area, display off
            /// the desktop); an empty rectangle is neither drawn nor hit.
            /// </summary>
            public Rectangle            Bounds = Rectangle.Empty;
            public DeviceViewState      State = DeviceViewState.Selectable;
            public DeviceViewHighlight  Highlight = DeviceViewHighlight.None;
            /// <summary>
            /// For an output of the desktop, the display it lies on.
            /// </summary>
            public DeviceViewItem       Display = null;

            public DeviceViewItem(IDevice device, ItemKind kind)
            {
                Device = device;
                Kind = kind;
            }
        }
        #endregion

        #region private members
        /// <summary>
        /// Gap in pixels kept around the panel's edge and between neighbouring elements.
        /// </summary>
        private const int ViewMargin = 4;

        private RenderPanel                         mPanel;
        private DeviceViewDesktopComponentsToShow   mComponentsToShow;
        private DeviceViewImageStyle                mImageStyle;
        /// <summary>
        /// Items in build order: each adapter followed by its outputs, then each display followed
        /// by its desktop outputs.
        /// </summary>
        private ArrayList                           mItems = new ArrayList();
        /// <summary>
        /// Holds the device as the view's item holds it, not the instance passed to SelectDevice,
        /// and survives rebuilds when an equal device is still present.
        /// </summary>
        private IDevice                             mSelectedDevice = null;

        private bool    mAdaptersVisible = true;
        private bool    mDesktopComponentsVisible = true;
        private bool    mOutputsVisible = true;
        private bool    mDescriptionAvailable = true;
        /// <summary>
        /// State given to the elements of each kind when the view is rebuilt, as last set by the
        /// MakeAll*Selectable methods.
        /// </summary>
        private bool    mAdaptersSelectable = true;
        private bool    mDesktopComponentsSelectable = true;
        private bool    mOutputsSelectable = true;
        /// <summary>
        /// Nesting count of SuspendRender calls; layout and painting only happen while it is zero.
        /// </summary>
        private int     mRenderSuspended = 0;

        /// <summary>
        /// One tool tip for the whole panel, whose text is swapped as the hovered element changes.
        /// </summary>
        private ToolTip         mToolTip = new ToolTip();
        /// <summary>
        /// Lets MouseMove change the tool tip only when the pointer passes onto another element,
        /// not on every move.
        /// </summary>
        private DeviceViewItem  mHoveredItem = null;
        #endregion

        #region constructors
        public DeviceViewManager(RenderPanel panel, DeviceViewDesktopComponentsToShow componentsToShow)
            : this(panel, componentsToShow, DeviceViewImageStyle.Generic)
        {
        }

        public DeviceViewManager(RenderPanel panel, DeviceViewDesktopComponentsToShow componentsToShow, DeviceViewImageStyle imageStyle)
        {
            if (panel == null) { throw new ArgumentNullException("panel"); }

            // The panel's events are hooked before the first build, so the panel must outlive this
            // object until Dispose unhooks them.
            mPanel = panel;
            mComponentsToShow = componentsToShow;
            mImageStyle = imageStyle;

            mPanel.Paint += new PaintEventHandler(Panel_Paint);
            mPanel.Resize += new EventHandler(Panel_Resize);
            mPanel.MouseDown += new MouseEventHandler(Panel_MouseDown);
            mPanel.MouseMove += new MouseEventHandler(Panel_MouseMove);
            // The display-change notification can come from another thread; DisplayChanged moves
            // it onto the panel's thread.
            CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);

            // BuildItems ends by reselecting, which already renders once; the Render after it lays
            // out again with the same data.
            BuildItems();
            Render();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Hiding the adapters alone still draws the boards when the outputs are visible, but
        /// without their names and without letting them be clicked.
        /// </summary>
        public bool AdaptersVisible
        {
            get { return mAdaptersVisible; }
            set { mAdaptersVisible = value; Render(); }
        }

        /// <summary>
        /// Whether the desktop is drawn: its displays, or the outputs that make them up, as chosen
        /// in the constructor.
        /// </summary>
        public bool DesktopComponentsVisible
        {
            get { return mDesktopComponentsVisible; }
            set { mDesktopComponentsVisible = value; Render(); }
        }

        public bool OutputsVisible
        {
            get { return mOutputsVisible; }
            set { mOutputsVisible = value; Render(); }
        }

        /// <summary>
        /// Whether hovering an element shows its description in a tool tip.
        /// </summary>
        public bool DescriptionAvailable
        {
            get { return mDescriptionAvailable; }
            set
            {
                mDescriptionAvailable = value;
                if (!value)
                {
                    // Clearing the hovered item makes the tool tip come back at once when
                    // descriptions are turned on again over the same element.
                    mToolTip.SetToolTip(mPanel, null);
                    mHoveredItem = null;
                }
            }
        }

        /// <summary>
        /// The device of the selected element, or null.
        /// </summary>
        public IDevice SelectedDevice
        {
            get { return mSelectedDevice; }
        }

        /// <summary>
        /// The attached outputs in the view, those of the desktop first.
        /// </summary>
        public IAttachedOutput[] AttachedOutputs
        {
            get
            {
                ArrayList outputs = new ArrayList();
                // Desktop outputs are collected first, so an output shown both on its board and on
                // the desktop is listed once, in desktop order; plain board outputs are skipped
                // because they are not IAttachedOutput.
                foreach (ItemKind kind in new ItemKind[] {ItemKind.DesktopOutput, ItemKind.Output})
                {
                    foreach (DeviceViewItem item in mItems)
                    {
                        if (item.Kind == kind && item.Device is IAttachedOutput && !ContainsDevice(outputs, item.Device))
                        {
                            outputs.Add(item.Device);
                        }
                    }
                }
                return (IAttachedOutput[])outputs.ToArray(typeof(IAttachedOutput));
            }
        }

        /// <summary>
        /// The displays of the desktop in the view.
        /// </summary>
        public IAttachedDisplay[] Displays
        {
            get
            {
                ArrayList displays = new ArrayList();
                // Returns every display read, including those not attached to the desktop, whether
                // or not the desktop is visible.
                foreach (DeviceViewItem item in mItems)
                {
                    if (item.Kind == ItemKind.Display)
                    {
                        displays.Add(item.Device);
                    }
                }
                return (IAttachedDisplay[])displays.ToArray(typeof(IAttachedDisplay));
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Stores the choice so that boards read at a later rebuild get it too, then applies it to
        /// the boards already in the view.
        /// </summary>
        public void MakeAllAdaptersSelectable(bool selectable)
        {
            mAdaptersSelectable = selectable;
            SetState(ItemKind.Adapter, selectable);
        }

        /// <summary>
        /// Displays and desktop outputs share one setting, so both kinds change together.
        /// </summary>
        public void MakeAllDesktopComponentsSelectable(bool selectable)
        {
            mDesktopComponentsSelectable = selectable;
            SetState(ItemKind.Display, selectable);
            SetState(ItemKind.DesktopOutput, selectable);
        }

        public void MakeAllOutputsSelectable(bool selectable)
        {
            mOutputsSelectable = selectable;
            SetState(ItemKind.Output, selectable);
        }

        /// <summary>
        /// Makes every element that shows this device selectable or not.
        /// </summary>
        public void MakeDeviceSelectable(IDevice device, bool selectable)
        {
            // Applies to every kind: an output shown on its board and on the desktop changes in
            // both places. The state is not stored per kind, but a rebuild carries it over to an
            // equal device of the same kind.
            foreach (DeviceViewItem item in mItems)
            {
                if (SameDevice(item.Device, device))
                {
                    item.State = selectable ? DeviceViewState.Selectable : DeviceViewState.Disabled;
                }
            }
            UpdateHighlights();
        }

        /// <summary>
        /// Selects the elements that show this device; a device the view doesn't hold (or null)
        /// leaves nothing selected.
        /// </summary>
        public void SelectDevice(IDevice device)
        {
            // The first matching item supplies the device; UpdateHighlights then brightens every
            // item equal to it, so one output is framed both on its board and on the desktop.
            mSelectedDevice = null;
            foreach (DeviceViewItem item in mItems)
            {
                if (SameDevice(item.Device, device))
                {
                    mSelectedDevice = item.Device;
                    break;
                }
            }
            // Selection does not check the state, so a device that cannot be selected can still be
            // selected from code and is drawn bright.
            UpdateHighlights();
        }

        /// <summary>
        /// SuspendRender and ResumeRender are paired: the view is drawn again once every
        /// SuspendRender has its ResumeRender.
        /// </summary>
        public void SuspendRender()
        {
            mRenderSuspended++;
        }

        public void ResumeRender()
        {
            // An unpaired ResumeRender does not push the count below zero; it only renders, which
            // does nothing while other suspensions remain.
            if (mRenderSuspended > 0)
            {
                mRenderSuspended--;
            }
            // Render itself checks the count, so only the call that brings it back to zero lays
            // out and invalidates.
            Render();
        }

        public void Dispose()
        {
            // A null panel marks the object as disposed, so a second Dispose does nothing.
            if (mPanel != null)
            {
                // Removing with a new delegate works because delegates compare equal when they
                // target the same method on the same object.
                CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
                mPanel.Paint -= new PaintEventHandler(Panel_Paint);
                mPanel.Resize -= new EventHandler(Panel_Resize);
                mPanel.MouseDown -= new MouseEventHandler(Panel_MouseDown);
                mPanel.MouseMove -= new MouseEventHandler(Panel_MouseMove);
                mToolTip.Dispose();
                mItems.Clear();
                // With the panel gone, Render and DisplayChanged return at once, so a late
                // notification does nothing.
                mPanel = null;
            }
        }
        #endregion

        #region building the view
        /// <summary>
        /// Reads the boards, their outputs and the desktop. An element that existed before keeps its
        /// state; a new one takes the state last given to its kind.
        /// </summary>
        private void BuildItems()
        {
            // The old list is kept only to copy states from; the new one replaces mItems before
            // any device is read, so a failure part way leaves the new, shorter list in place.
            ArrayList oldItems = mItems;
            mItems = new ArrayList();

            try
            {
                foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
                {
                    DeviceViewItem adapterItem = new DeviceViewItem(adapter, ItemKind.Adapter);
                    adapterItem.Text = adapter.Description;
                    mItems.Add(adapterItem);

                    // An output attached to the desktop is shown by its attached form, so that
                    // clicks hand out IAttachedOutput.
                    IAttachedOutput[] attachedOutputs = adapter.AttachedOutputs;
                    // Every output of the board gets an item; Index links it to the adapter's
                    // attached outputs, and when several share the index the last one wins.
                    foreach (IOutput output in adapter.Outputs)
                    {
                        IDevice device = output;
                        foreach (IAttachedOutput attachedOutput in attachedOutputs)
                        {
                            if (attachedOutput.Index == output.Index)
                            {
                                device = attachedOutput;
                            }
                        }
                        DeviceViewItem outputItem = new DeviceViewItem(device, ItemKind.Output);
                        // The board connector is labelled by the character form of its index.
                        outputItem.Text = Conversions.IntIndexToChar(output.Index).ToString();
                        mItems.Add(outputItem);
                    }
                }

                foreach (IAttachedDisplay display in AttachedDisplay.All)
                {
                    DeviceViewItem displayItem = new DeviceViewItem(display, ItemKind.Display);
                    // A display is labelled with its number on the desktop, which its desktop
                    // outputs reuse as a prefix.
                    displayItem.Text = display.DesktopIndex.ToString();
                    mItems.Add(displayItem);

                    // Outputs of the desktop are read only when the constructor asked for them and
                    // the display is of the compatible kind; otherwise the desktop shows only
                    // whole displays.
                    if ((mComponentsToShow & DeviceViewDesktopComponentsToShow.ShowOutputs) != 0 &&
                        PowerDeskCompatibleDisplay.IsCompatible(display))
                    {
                        IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        IAttachedOutput[] outputs = pdDisplay.AttachedOutputs;
                        UserFriendlyOutputIndexTranslator translator = new UserFriendlyOutputIndexTranslator(pdDisplay);
                        foreach (IAttachedOutput output in outputs)
                        {
                            DeviceViewItem outputItem = new DeviceViewItem(output, ItemKind.DesktopOutput);
                            // The link to the display lets a disabled output borrow the display's
                            // highlight and pass clicks on to it.
                            outputItem.Display = displayItem;
                            outputItem.Text = displayItem.Text;
                            int friendlyIndex = 0;
                            // A display made of one output keeps the bare display number; with
                            // several, each gets a letter from its user-friendly index, and one
                            // whose index cannot be translated keeps the bare number.
                            if (outputs.Length > 1 && translator.GetUserFriendlyIndex(output.Index, ref friendlyIndex))
                            {
                                outputItem.Text += Conversions.IntIndexToChar(friendlyIndex);
                            }
                            mItems.Add(outputItem);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A device that goes away while it is read leaves the view with what was read.
                Log.WriteException(e);
            }

            // Each new item starts with the state last set for its kind, then takes the state of
            // an old item of the same kind showing an equal device; a display's state therefore
            // never leaks to its outputs.
            foreach (DeviceViewItem item in mItems)
            {
                item.State = KindSelectable(item.Kind) ? DeviceViewState.Selectable : DeviceViewState.Disabled;
                foreach (DeviceViewItem oldItem in oldItems)
                {
                    if (oldItem.Kind == item.Kind && SameDevice(oldItem.Device, item.Device))
                    {
                        item.State = oldItem.State;
                    }
                }
            }

            // The old items are gone, so a stale hovered item would keep the tool tip from
            // updating for the element now under the pointer.
            mHoveredItem = null;
            // Reselecting the previous device finds it again if it is still present or clears the
            // selection if it left; either way highlights are recomputed and the view rendered.
            IDevice selected = mSelectedDevice;
            SelectDevice(selected);
        }

        private bool KindSelectable(ItemKind kind)
        {
            switch (kind)
            {
                case ItemKind.Adapter:
                    return mAdaptersSelectable;
                case ItemKind.Output:
                    return mOutputsSelectable;
                // Display and DesktopOutput both fall here, matching the single setting for the
                // desktop.
                default:
                    return mDesktopComponentsSelectable;
            }
        }

        /// <summary>
        /// Used by the MakeAll*Selectable methods; per-device states set earlier for that kind are
        /// overwritten.
        /// </summary>
        private void SetState(ItemKind kind, bool selectable)
        {
            foreach (DeviceViewItem item in mItems)
            {
                if (item.Kind == kind)
                {
                    item.State = selectable ? DeviceViewState.Selectable : DeviceViewState.Disabled;
                }
            }
            UpdateHighlights();
        }

        /// <summary>
        /// The selected elements are bright, those that cannot be selected dim.
        /// </summary>
        private void UpdateHighlights()
        {
            // Display items come before their own outputs in the list, so when an output borrows
            // its display's highlight the display's value for this pass is already set.
            foreach (DeviceViewItem item in mItems)
            {
                // Selection wins over state: a selected item is bright even if it cannot be
                // selected.
                if (mSelectedDevice != null && SameDevice(item.Device, mSelectedDevice))
                {
                    item.Highlight = DeviceViewHighlight.Bright;
                }
                else if (item.State == DeviceViewState.Disabled)
                {
                    // An output of the desktop that cannot be selected shows its display, which
                    // a click on it selects.
                    item.Highlight = (item.Display != null) ? item.Display.Highlight : DeviceViewHighlight.Dim;
                }
                else
                {
                    item.Highlight = DeviceViewHighlight.None;
                }
            }
            Render();
        }

        /// <summary>
        /// Null never matches, so a null selection highlights nothing. Equality is tried both ways
        /// so that an output and its attached form can match whichever one overrides Equals.
        /// </summary>
        private static bool SameDevice(IDevice a, IDevice b)
        {
            if (a == null || b == null)
            {
                return false;
            }
            return a.Equals(b) || b.Equals(a);
        }

        /// <summary>
        /// Linear search using the same equality as the rest of the view, so AttachedOutputs lists
        /// an output once even when two different instances show it.
        /// </summary>
        private static bool ContainsDevice(ArrayList devices, IDevice device)
        {
            foreach (IDevice d in devices)
            {
                if (SameDevice(d, device))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsShown(DeviceViewItem item)
        {
            switch (item.Kind)
            {
                case ItemKind.Adapter:
                    // A board is drawn when only its outputs are visible, as the ground its
                    // connectors sit on.
                    return mAdaptersVisible || mOutputsVisible;
                case ItemKind.Output:
                    return mOutputsVisible;
                default:
                    return mDesktopComponentsVisible;
            }
        }

        /// <summary>
        /// The desktop takes the upper part of the panel and the boards the lower part, or the
        /// whole panel when the other is hidden. A board is drawn when its adapter or its outputs
        /// are visible.
        /// </summary>
        private void LayoutItems()
        {
            Rectangle client = mPanel.ClientRectangle;
            // Example: a 400 by 300 panel gives the client area (4, 4, 392, 292).
            client.Inflate(-ViewMargin, -ViewMargin);

            bool boardsShown = mAdaptersVisible || mOutputsVisible;
            Rectangle desktopArea = client;
            Rectangle boardArea = client;
            if (boardsShown && mDesktopComponentsVisible)
            {
                // With both halves shown, in that example the desktop gets 292 * 55 / 100 = 160
                // pixels, and the boards start at 4 + 160 + 4 = 168 with a height of 296 - 168 =
                // 128.
                desktopArea.Height = client.Height * 55 / 100;
                boardArea.Y = desktopArea.Bottom + ViewMargin;
                boardArea.Height = client.Bottom - boardArea.Y;
            }

            foreach (DeviceViewItem item in mItems)
            {
                // Every item is cleared first, so elements of a hidden kind keep empty bounds and
                // are neither drawn nor hit.
                item.Bounds = Rectangle.Empty;
            }
            if (boardsShown)
            {
                LayoutBoards(boardArea);
            }
            if (mDesktopComponentsVisible)
            {
                LayoutDesktop(desktopArea);
            }
        }

        private void LayoutBoards(Rectangle area)
        {
            ArrayList boards = new ArrayList();
            foreach (DeviceViewItem item in mItems)
            {
                if (item.Kind == ItemKind.Adapter)
                {
                    boards.Add(item);
                }
            }
            // A panel shrunk below the margins gives a non-positive area; nothing is laid out then
            // and every item stays empty.
            if (boards.Count == 0 || area.Width <= 0 || area.Height <= 0)
            {
                return;
            }

            // Boards share the height equally; with 128 pixels and two boards each row is 64
            // pixels tall, of which the board takes 60 and leaves the margin below.
            int rowHeight = area.Height / boards.Count;
            int row = 0;
            DeviceViewItem board = null;
            ArrayList outputs = new ArrayList();
            // Relies on the build order: outputs are gathered until the next adapter appears, then
            // laid out on the board before it. The first call has no board and only empties the
            // list.
            foreach (DeviceViewItem item in mItems)
            {
                if (item.Kind == ItemKind.Adapter)
                {
                    LayoutOutputs(board, outputs);
                    board = item;
                    board.Bounds = new Rectangle(area.X, area.Y + row * rowHeight, area.Width, rowHeight - ViewMargin);
                    row++;
                }
                else if (item.Kind == ItemKind.Output)
                {
                    outputs.Add(item);
                }
            }
            // The outputs gathered after the last adapter belong to it and are laid out here.
            LayoutOutputs(board, outputs);
        }

        /// <summary>
        /// Places the connectors of a board in a row along its lower edge.
        /// </summary>
        private void LayoutOutputs(DeviceViewItem board, ArrayList outputs)
        {
            if (board != null && outputs.Count > 0)
            {
                // Connectors are at most 36 pixels wide and shrink to share the board's width;
                // with a 392-pixel board and 3 outputs, (392 - 4) / 3 - 4 = 125, so they stay 36
                // wide.
                int width = Math.Min(36, (board.Bounds.Width - ViewMargin) / outputs.Count - ViewMargin);
                // At most 22 pixels tall and never more than half the board; a 60-pixel board
                // gives min(22, 30) = 22.
                int height = Math.Min(22, board.Bounds.Height / 2);
                // The row is right-aligned: with a board whose right edge is at 396, three
                // connectors start at 396 - 3 * 40 = 276, then 316 and 356, the last ending at
                // 392, one margin from the edge.
                int x = board.Bounds.Right - outputs.Count * (width + ViewMargin);
                foreach (DeviceViewItem output in outputs)
                {
                    output.Bounds = new Rectangle(x, board.Bounds.Bottom - height - ViewMargin, width, height);
                    x += width + ViewMargin;
                }
            }
            // Emptied in every case so the caller can reuse the list for the next board.
            outputs.Clear();
        }

        /// <summary>
        /// Draws the desktop to scale: the union of the displays' areas fills the area given, with
        /// its proportions kept.
        /// </summary>
        private void LayoutDesktop(Rectangle area)
        {
            Rectangle desktop = Rectangle.Empty;
            // Display and desktop output areas both widen the union; outputs lie inside their
            // displays, so in practice the displays set its size.
            foreach (DeviceViewItem item in mItems)
            {
                Rectangle deviceArea = DesktopArea(item);
                if (!deviceArea.IsEmpty)
                {
                    desktop = desktop.IsEmpty ? deviceArea : Rectangle.Union(desktop, deviceArea);
                }
            }
            // No display on the desktop, or no room, leaves all desktop items empty.
            if (desktop.IsEmpty || area.Width <= 0 || area.Height <= 0)
            {
                return;
            }

            // One factor for both axes keeps the proportions. Example: two 1920 by 1080 displays
            // side by side in a 392 by 160 area give a desktop of 3840 by 1080 and scale = min(392
            // / 3840, 160 / 1080) = 392 / 3840.
            double scale = Math.Min((double)area.Width / desktop.Width, (double)area.Height / desktop.Height);
            // The scaled desktop is centred; in that example it is 392 by 110 pixels, so offsetX =
            // 4 and offsetY = 4 + (160 - 110) / 2 = 29.
            int offsetX = area.X + (area.Width - (int)(desktop.Width * scale)) / 2;
            int offsetY = area.Y + (area.Height - (int)(desktop.Height * scale)) / 2;
            foreach (DeviceViewItem item in mItems)
            {
                Rectangle deviceArea = DesktopArea(item);
                if (!deviceArea.IsEmpty)
                {
                    // Positions are taken relative to the desktop's left and top, so negative
                    // desktop coordinates work. The right and bottom edges are pulled in by one
                    // pixel so neighbours do not overlap: the left display ends at 4 + 196 - 1 =
                    // 199 and the right one starts at 200.
                    item.Bounds = Rectangle.FromLTRB(
                        offsetX + (int)((deviceArea.Left - desktop.Left) * scale),
                        offsetY + (int)((deviceArea.Top - desktop.Top) * scale),
                        offsetX + (int)((deviceArea.Right - desktop.Left) * scale) - 1,
                        offsetY + (int)((deviceArea.Bottom - desktop.Top) * scale) - 1);
                }
            }
        }

        /// <summary>
        /// The area of a desktop element in desktop coordinates; empty for the other elements and
        /// for a display that is not attached to the desktop.
        /// </summary>
        private static Rectangle DesktopArea(DeviceViewItem item)
        {
            // Reading a device that has just gone away can throw; the element then counts as off
            // the desktop and is not laid out.
            try
            {
                if (item.Kind == ItemKind.Display)
                {
                    IAttachedDisplay display = (IAttachedDisplay)item.Device;
                    if (display.AttachedToDesktop)
                    {
                        return display.Area;
                    }
                }
                else if (item.Kind == ItemKind.DesktopOutput)
                {
                    // Desktop outputs are taken to be on the desktop without a further check,
                    // since they were read from a display that makes it up.
                    return ((IAttachedOutput)item.Device).Area;
                }
            }
            catch (Exception e)
            {
                Log.WriteException(e);
            }
            return Rectangle.Empty;
        }
        #endregion

        #region drawing
        /// <summary>
        /// Laying out here, not in Paint, keeps Bounds current for hit testing between paints;
        /// Invalidate only requests the repaint.
        /// </summary>
        private void Render()
        {
            if (mPanel != null && mRenderSuspended == 0)
            {
                LayoutItems();
                mPanel.Invalidate();
            }
        }

        private void Panel_Resize(object sender, EventArgs e)
        {
            Render();
        }

        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            // Nothing, not even the background, is painted while rendering is suspended.
            if (mRenderSuspended != 0)
            {
                return;
            }

            Graphics g = e.Graphics;
            using (Brush background = new SolidBrush(mPanel.BackColor))
            {
                g.FillRectangle(background, mPanel.ClientRectangle);
            }

            // Boards first, then their connectors, then the displays and the outputs laid on them.
            foreach (ItemKind kind in new ItemKind[] {ItemKind.Adapter, ItemKind.Output, ItemKind.Display, ItemKind.DesktopOutput})
            {
                foreach (DeviceViewItem item in mItems)
                {
                    if (item.Kind == kind && IsShown(item) && !item.Bounds.IsEmpty)
                    {
                        DrawItem(g, item);
                    }
                }
            }
        }

        private void DrawItem(Graphics g, DeviceViewItem item)
        {
            Color fill;
            Color text;
            switch (item.Kind)
            {
                case ItemKind.Adapter:
                    // Boards get a grey tone in the medical image style and a green tone
                    // otherwise.
                    fill = (mImageStyle == DeviceViewImageStyle.Medical) ? Color.FromArgb(64, 64, 72) : Color.FromArgb(0, 112, 64);
                    text = Color.White;
                    break;
                case ItemKind.Output:
                    // A connector that drives part of the desktop is drawn light, an unused one
                    // darker.
                    fill = (item.Device is IAttachedOutput) ? Color.FromArgb(216, 216, 224) : Color.FromArgb(136, 136, 144);
                    text = Color.Black;
                    break;
                case ItemKind.Display:
                    fill = Color.FromArgb(232, 240, 255);
                    text = Color.FromArgb(32, 40, 120);
                    break;
                default:
                    fill = Color.FromArgb(208, 224, 255);
                    text = Color.FromArgb(32, 40, 120);
                    break;
            }

            Rectangle bounds = item.Bounds;
            using (Brush brush = new SolidBrush(fill))
            {
                g.FillRectangle(brush, bounds);
            }
            using (Pen pen = new Pen(Color.FromArgb(24, 24, 48)))
            {
                g.DrawRectangle(pen, bounds);
            }

            // A board whose adapter is hidden is still filled and framed behind its connectors,
            // but its name is left out.
            if (item.Kind != ItemKind.Adapter || mAdaptersVisible)
            {
                StringFormat format = new StringFormat();
                format.Trimming = StringTrimming.EllipsisCharacter;
                // Board names sit in the upper left corner, out of the way of the connectors along
                // the lower edge; every other label is centred.
                if (item.Kind == ItemKind.Adapter)
                {
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Near;
                }
                else
                {
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                }
                Rectangle textBounds = bounds;
                textBounds.Inflate(-2, -2);
                using (Brush brush = new SolidBrush(text))
                {
                    g.DrawString(item.Text, mPanel.Font, brush, textBounds, format);
                }
            }

            if (item.Highlight == DeviceViewHighlight.Bright)
            {
                // The selection frame is drawn one pixel inside the element so its 3-pixel pen
                // stays mostly within the bounds.
                using (Pen pen = new Pen(Color.Orange, 3))
                {
                    Rectangle frame = bounds;
                    frame.Inflate(-1, -1);
                    g.DrawRectangle(pen, frame);
                }
            }
            else if (item.Highlight == DeviceViewHighlight.Dim)
            {
                // Dimming lays the panel's background colour over the element at an alpha of 96
                // out of 255, so it fades toward the background rather than vanishing.
                using (Brush brush = new SolidBrush(Color.FromArgb(96, mPanel.BackColor)))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
        }
        #endregion

        #region mouse
        /// <summary>
        /// The element under the point, the topmost first; hidden elements, and boards whose
        /// adapter is hidden, are skipped.
        /// </summary>
        private DeviceViewItem HitTest(Point point)
        {
            foreach (ItemKind kind in new ItemKind[] {ItemKind.DesktopOutput, ItemKind.Display, ItemKind.Output, ItemKind.Adapter})
            {
                foreach (DeviceViewItem item in mItems)
                {
                    // Boards whose adapter is hidden cannot be clicked or hovered even though they
                    // are drawn, so a click on them finds nothing.
                    if (item.Kind == kind && IsShown(item) && item.Bounds.Contains(point) &&
                        (kind != ItemKind.Adapter || mAdaptersVisible))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        private void Panel_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button selects; other buttons are ignored without changing anything.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            DeviceViewItem item = HitTest(new Point(e.X, e.Y));
            // A desktop output that cannot be selected hands the click to its display; if that
            // display cannot be selected either, the click is ignored.
            if (item != null && item.State != DeviceViewState.Selectable && item.Display != null)
            {
                item = item.Display;
            }
            if (item == null || item.State != DeviceViewState.Selectable)
            {
                return;
            }

            // The selection is set before any event is raised, so handlers already see the new
            // SelectedDevice.
            SelectDevice(item.Device);

            // A board connector that drives part of the desktop also raises this event, since its
            // item holds the attached output; a click on a board raises only SelectionChanged. A
            // click on the element already selected raises the events again.
            if (item.Device is IAttachedOutput && AttachedOutputClicked != null)
            {
                AttachedOutputClicked(this, new AttachedOutputClickEventArgs((IAttachedOutput)item.Device));
            }
            else if (item.Kind == ItemKind.Display && DisplayClicked != null)
            {
                DisplayClicked(this, new DisplayClickEventArgs((IAttachedDisplay)item.Device));
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        private void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (!mDescriptionAvailable)
            {
                return;
            }

            DeviceViewItem item = HitTest(new Point(e.X, e.Y));
            if (item != mHoveredItem)
            {
                mHoveredItem = item;
                // A null text removes the tool tip when the pointer leaves every element.
                mToolTip.SetToolTip(mPanel, (item != null) ? Describe(item) : null);
            }
        }

        /// <summary>
        /// The text of the tool tip: the board's name; the output and its monitor; the display or
        /// output of the desktop with its resolution.
        /// </summary>
        private string Describe(DeviceViewItem item)
        {
            try
            {
                switch (item.Kind)
                {
                    case ItemKind.Adapter:
                        return item.Text;
                    case ItemKind.Output:
                    {
                        // The output's label is put into a format string from the string manager.
                        string description = String.Format(StaticManagers.StringManager.GetString("DeviceView.Information.Output"), item.Text);
                        if (item.Device is IAttachedOutput)
                        {
                            // A connector in use adds its monitor line; an unused one gets the
                            // unused text instead.
                            return description + "\r\n" + MonitorDescription((IOutput)item.Device);
                        }
                        return description + "\r\n" + StaticManagers.StringManager.GetString("DeviceView.Information.Unused");
                    }
                    case ItemKind.Display:
                    {
                        Rectangle area = ((IAttachedDisplay)item.Device).Area;
                        // The resolution is the size of the display's area on the desktop.
                        return String.Format(StaticManagers.StringManager.GetString("DeviceView.Information.Display"), item.Text) + "\r\n" +
                            String.Format(StaticManagers.StringManager.GetString("DeviceView.Information.Resolution"), area.Width, area.Height);
                    }
                    default:
                    {
                        Rectangle area = ((IAttachedOutput)item.Device).Area;
                        return String.Format(StaticManagers.StringManager.GetString("DeviceView.Information.Display"), item.Text) + "\r\n" +
                            String.Format(StaticManagers.StringManager.GetString("DeviceView.Information.Resolution"), area.Width, area.Height) + "\r\n" +
                            MonitorDescription((IOutput)item.Device);
                    }
                }
            }
            catch (Exception e)
            {
                // If a device cannot be read the tool tip falls back to the element's label.
                Log.WriteException(e);
                return item.Text;
            }
        }

        private static string MonitorDescription(IOutput output)
        {
            IPowerDeskCompatibleMonitor monitor = output.PowerDeskCompatibleMonitor;
            // An output with no compatible monitor still gets the monitor line, with an empty
            // model.
            string model = (monitor != null) ? monitor.Model : "";
            return String.Format(StaticManagers.StringManager.GetString("DeviceView.Information.Monitor"), model);
        }
        #endregion

        #region system events
        private void DisplayChanged(object sender, EventArgs e)
        {
            // The field is copied first so that a Dispose on another thread setting it to null
            // cannot cause a null dereference part way through.
            RenderPanel panel = mPanel;
            if (panel == null)
            {
                return;
            }
            if (panel.InvokeRequired)
            {
                // Without a window handle the call cannot be marshalled, so the change is dropped;
                // the view is rebuilt at the next notification.
                if (panel.IsHandleCreated)
                {
                    // BeginInvoke queues this same handler on the panel's thread without waiting,
                    // where InvokeRequired is false and the rebuild runs.
                    panel.BeginInvoke(new EventHandler(DisplayChanged), new object[] {sender, e});
                }
                return;
            }
            // The rebuild ends with a reselect, which renders the new layout.
            BuildItems();
        }
        #endregion
    }
}
