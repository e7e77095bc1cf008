/*
 * Arranges the visible child controls of a scrollable panel into columns, ordered by tab index.
 * Any change that can alter the arrangement calls UpdateItemLayout, which picks one of two layout
 * routines. Such changes include a panel resize, a child being added, removed, shown, hidden,
 * resized, moved or reordered, and new margins, style or column count. Both routines gather
 * controls through GetSortedVisibleControls and set each Location with mInternalLocationChange
 * raised, so their own moves start no further layout. Handlers attached to each child are detached
 * when it leaves or when the panel is disposed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolleNix 
{
    [ToolboxBitmap(typeof(MultiColumnPanel), "MultiColumnPanel.ico")]
    public class MultiColumnPanel : PanelWatermark
    {
        #region Members

        /// <summary>
        /// Singleton pattern DefaultMargins class instance.
        /// </summary>
        private static readonly Margins sDefaultMargins = new Margins();
        private const MultiColumnPanelLayoutStyle mDefaultLayoutStyle = MultiColumnPanelLayoutStyle.FillFirstColumn;
        private const int mDefaultColumnCount = 2;

        /// <summary>
        /// Margins around each control in the panel.
        /// </summary>
        private Margins mMargins = sDefaultMargins;

        /// <summary>
        /// Determines how the controls are laid out.
        /// </summary>
        private MultiColumnPanelLayoutStyle mLayoutStyle = MultiColumnPanelLayoutStyle.FillFirstColumn;
        /// <summary>
        /// The number of columns of the panel.
        /// </summary>
        private int mColumnCount = 2;
        /// <summary>
        /// Set while the panel itself moves a control, so that the move does not trigger a new layout.
        /// </summary>
        private bool mInternalLocationChange = false;
        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiColumnPanel"/> class.
        /// </summary>
        public MultiColumnPanel()
        {
            // AutoScroll is switched on here to match the DefaultValue(true) on the property, so
            // the designer treats true as the unchanged state.
            InitializeComponent();
            AutoScroll = true;
        }

        protected override void Dispose(bool explicitDisposeCall)
        {
            // The panel subscribed to events on every child, so those handlers are detached before
            // the base class disposes the panel.
            foreach (Control control in Controls)
            {
                RemoveHandlers(control);
            }
            base.Dispose(explicitDisposeCall);
        }
        #endregion
            
        #region Properties

        #region Appearance

        /// <summary>
        /// Gets or sets whether the MultiColumnPanel should allow the user to scroll
        /// to any controls placed outside of its visible boundaries.
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoScroll
        {
            get { return base.AutoScroll; }
            set { base.AutoScroll = value; }
        }

        /// <summary>
        /// Margins around each control in the panel.
        /// </summary>
        [Description("Margins around each control in the panel.")]
        [Category("Appearance")]
        public Margins ItemMargins
        {
            get { return mMargins; }
            set
            {
                mMargins = value;
                UpdateItemLayout();
                Invalidate();
            }
        }
        /// <summary>
        /// Windows Forms designer convention: this method and ResetItemMargins pair with
        /// ItemMargins by name, and the value is written to designer code only when it differs from
        /// the shared default instance.
        /// </summary>
        private bool ShouldSerializeItemMargins()
        {
            return !mMargins.Equals(sDefaultMargins);
        }
        private void ResetItemMargins()
        {
            mMargins = sDefaultMargins;
            UpdateItemLayout();
            Invalidate();
        }

        /// <summary>
        /// Determines how the controls are laid out.
        /// </summary>
        [Description("Controls how the controls are distributed within the column. NOTE: For <BalanceColumns> style, all items should have the same size.")]
        [DefaultValue(MultiColumnPanelLayoutStyle.FillFirstColumn)]
        [Category("Appearance")]
        public MultiColumnPanelLayoutStyle LayoutStyle
        {
            get { return mLayoutStyle; }
            set
            {
                mLayoutStyle = value;
                UpdateItemLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Number of columns over which the controls will be laid out.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(mDefaultColumnCount)]
        [Description("Number of columns over which the controls will be laid out.")]
        public int ColumnCount
        {
            get { return mColumnCount; }
            set
            {
                // Both layout routines divide by the column count, so values below one are
                // rejected before any state changes.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("ColumnCount", "At least one column is required.");
                }

                mColumnCount = value;
                UpdateItemLayout();
                Invalidate();
            }
        }
        #endregion

        #endregion
        
        #region Methods

        private void InitializeComponent()
        {
            Name = "MultiColumnPanel";
            SizeChanged += new EventHandler(MultiColumnPanel_SizeChanged);
        }

        void MultiColumnPanel_SizeChanged(object sender, EventArgs e)
        {
            UpdateItemLayout();
        }

        protected override void OnControlAdded(ControlEventArgs args)
        {
            // Each of these four changes can move controls, so each reruns the layout;
            // RemoveHandlers must detach exactly this set.
            args.Control.VisibleChanged += new EventHandler(Control_VisibleChanged);
            args.Control.SizeChanged += new EventHandler(Control_SizeChanged);
            args.Control.LocationChanged += new EventHandler(Control_LocationChanged);
            args.Control.TabIndexChanged += new EventHandler(Control_TabIndexChanged);

            UpdateItemLayout();
            base.OnControlAdded(args);
        }

        protected override void OnControlRemoved(ControlEventArgs args)
        {
            RemoveHandlers(args.Control);

            UpdateItemLayout();
            base.OnControlRemoved(args);
        }

        private void RemoveHandlers(Control control)
        {
            // A newly created delegate still removes the earlier subscription, because delegates
            // compare equal by target and method.
            control.VisibleChanged -= new EventHandler(Control_VisibleChanged);
            control.SizeChanged -= new EventHandler(Control_SizeChanged);
            control.LocationChanged -= new EventHandler(Control_LocationChanged);
            control.TabIndexChanged -= new EventHandler(Control_TabIndexChanged);
        }

        void Control_VisibleChanged(object sender, EventArgs args)
        {
            UpdateItemLayout();
        }

        void Control_SizeChanged(object sender, EventArgs args)
        {
            UpdateItemLayout();
        }

        void Control_LocationChanged(object sender, EventArgs args)
        {
            // The layout routines raise the flag while they move controls, so only outside moves
            // trigger a layout; without it every placement would recurse into another full layout.
            if (!mInternalLocationChange)
            {
                UpdateItemLayout();
            }
        }

        void Control_TabIndexChanged(object sender, EventArgs args)
        {
            UpdateItemLayout();
        }

        private void UpdateItemLayout()
        {
            switch (mLayoutStyle)
            {
                case MultiColumnPanelLayoutStyle.FillFirstColumn:
                    UpdateItemLayoutTypeFillFirstColumn();
                    break;
                case MultiColumnPanelLayoutStyle.BalanceColumns:
                    UpdateItemLayoutTypeBalanceColumns();
                    break;
                default:
                    // Only the two defined styles are handled; any other value cast from an
                    // integer ends here with an exception.
                    throw new ApplicationException("Unknown layout style");
            }
        }

        /// <summary>
        /// Places controls top to bottom and moves to the next column once the running height
        /// passes an equal share of the total. Example with top and bottom margins of 2, two
        /// columns and four controls 20 high: the total is 4×4 + 80 = 96, so each column aims at
        /// 48. After the second control currY is 50, and 50 plus the next half-height of 10 gives
        /// 60 ≥ 48. The third and fourth controls therefore start column 1 at y 2 and 26.
        /// </summary>
        private void UpdateItemLayoutTypeFillFirstColumn()
        {
            SuspendLayout();

            ArrayList items = GetSortedVisibleControls();

            // Each control counts its own height plus both vertical margins.
            int totalHeight = (mMargins.Top + mMargins.Bottom) * items.Count;
            int maxWidth = 0;
            foreach (Control control in items)
            {
                totalHeight += control.Height;
                maxWidth = Math.Max(maxWidth, control.Width);
            }
            // All columns share one pitch, the widest control plus the left and right margins, so
            // column n starts at n times this width.
            maxWidth += mMargins.Left + mMargins.Right;

            int currColumn = 0;
            // Integer division gives each column's target height; the switch test never moves past
            // the last column, so that column takes every remaining control.
            int columnMaxHeight = totalHeight/mColumnCount;
            int currY = mMargins.Top;
            for (int i = 0, j = 1; i < items.Count; i++, j++)
            {
                Point loc = new Point(currColumn*maxWidth + mMargins.Left, currY);
                // AutoScrollPosition is negative when the panel is scrolled, so adding it turns
                // the laid-out position into client coordinates at any scroll offset.
                loc.Offset(AutoScrollPosition.X, AutoScrollPosition.Y);
                
                mInternalLocationChange = true;
                ((Control)items[i]).Location = loc;
                mInternalLocationChange = false;

                currY += ((Control)items[i]).Height + mMargins.Bottom + mMargins.Top;
                
                // Switch to next column when bottom half of next control will be below column max height.
                // This ensures, as close as possible, that the total height is split equally between columns.
                if ((j < items.Count) && 
                    (currColumn < (mColumnCount - 1)) && 
                    (((Control)items[j]).Height/2 + currY) >= columnMaxHeight)
                {
                    currY = mMargins.Top;
                    currColumn++;
                }
            }

            ResumeLayout();
        }

        /// <summary>
        /// Fills the first column with ceil(count / columns) controls spread over the panel height,
        /// then places the rest column by column on the same row heights. Example with five
        /// controls 20 high, two columns, vertical margins of 2 and a panel 150 high: rowCount is 3
        /// and totalHeight 72. The 78 spare pixels give an interval of 26 and a start of 13. Column
        /// 0 gets y 13, 59 and 105, and the fourth and fifth controls sit in column 1 at y 13 and
        /// 59.
        /// </summary>
        private void UpdateItemLayoutTypeBalanceColumns()
        {
            SuspendLayout();

            ArrayList items = GetSortedVisibleControls();

            // Here the column pitch is the widest control plus the left and right margins.
            int maxWidth = 0;
            foreach (Control control in items)
            {
                maxWidth = Math.Max(maxWidth, control.Width);
            }
            maxWidth += mMargins.Left + mMargins.Right;

            if (mColumnCount > 0)
            {
                int rowCount = (int) Math.Ceiling((double) items.Count/mColumnCount);

                int totalHeight = 0;
                // Only the first column's controls set the height used for spacing, which is why
                // this style expects items of equal size.
                for (int i = 0; i < rowCount; i++)
                {
                    totalHeight += ((Control)items[i]).Height + mMargins.Top + mMargins.Bottom;
                }

                // With no visible controls rowCount and totalHeight are both zero, and nothing is
                // moved.
                if ((totalHeight > 0) && (rowCount > 0))
                {
                    int spaceToSplit = Math.Max(0, Height - totalHeight);
                    int intervalHeight = spaceToSplit/rowCount;
                    // Rows start half an interval down, and each later row sits a full interval
                    // below the previous control.
                    int initialHeight = intervalHeight/2;

                    ArrayList rowHeights = new ArrayList();

                    int currColumn = 0;
                    int currY = initialHeight;
                    for (int row = 0; row < rowCount; row++)
                    {
                        Point loc = new Point(currColumn*maxWidth + mMargins.Left, currY);
                        loc.Offset(AutoScrollPosition.X, AutoScrollPosition.Y);

                        mInternalLocationChange = true;
                        ((Control)items[row]).Location = loc;
                        // The first column's row positions, before the scroll offset, are kept so
                        // that the later columns can reuse them.
                        rowHeights.Add(currY);
                        mInternalLocationChange = false;

                        currY += ((Control)items[row]).Height + intervalHeight;
                    }

                    currColumn = 1;
                    for (int i = rowCount, row = 0; i < items.Count; i++, row++)
                    {
                        // Once a column holds rowCount controls, the next control starts row 0 of
                        // the following column.
                        if (row >= rowCount)
                        {
                            currColumn++;
                            row = 0;
                        }

                        Point loc = new Point(currColumn * maxWidth + mMargins.Left, (int) rowHeights[row]);
                        loc.Offset(AutoScrollPosition.X, AutoScrollPosition.Y);

                        mInternalLocationChange = true;
                        ((Control)items[i]).Location = loc;
                        mInternalLocationChange = false;
                    }
                }
            }

            ResumeLayout();
        }

        /// <summary>
        /// Sorts the controls by their tab index in increasing order.
        /// </summary>
        private ArrayList GetSortedVisibleControls()
        {
            // Hidden controls are left out, so they keep their current location and leave no gap.
            ArrayList items = new ArrayList();
            
            foreach (Control control in Controls)
            {
                if (control.Visible)
                {
                    items.Add(control);
                }
            }

            // The tab-index order decides both the column and the row of every control.
            items.Sort(new ControlTabIndexComparer());
            return items;
        }

        private void ValidateItemsSize()
        {
            ArrayList items = GetSortedVisibleControls();
            if (items.Count == 0)
            {
                return;
            }

            Size firstSize = ((Control)items[0]).Size;

            foreach (Control control in items)
            {
                if (!control.Size.Equals(firstSize))
                {
                    throw new InvalidOperationException("All items should have the same size");
                }
            }
        }
        #endregion
    }
}
