using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace SolleNix
{
    /// <summary>
    /// A panel capable of arranging its controls in a
    /// vertical multicolumn layout.
    /// </summary>
    [ToolboxBitmap( typeof(MultiColumnPanel), "MultiColumnPanel.ico" )]
    public class MultiColumnPanel : PanelWatermark
    {
        #region Constructors / Destructors
        public MultiColumnPanel()
		{
            InitializeComponent();
            // AutoScroll is on by default here, which matches the DefaultValue(true) on the
            // override below.
            AutoScroll = true;
		}
        #endregion

        #region Properties (Public)
        [DefaultValue(true)]
        public override bool AutoScroll
        {
            get { return base.AutoScroll; }
            set { base.AutoScroll = value; }
        }

        /// <summary>
        /// Margins around each item.
        /// </summary>
        [Category("Appearance")]
        [Description("Margins around each control in the panel.")]
        public Margins ItemMargins
        {
            get { return mMargins; }
            set
            {
                // The new margins are applied at once by a relayout, not just on the next repaint.
                mMargins = value;

                // Some control layouts depend on the margin properties.
                UpdateItemLayout();

                Invalidate();
            }
        }

        private bool ShouldSerializeItemMargins()
        {
            // Margins are compared by value against a shared default instance, so only non-default
            // margins are written out by the designer.
            return !mMargins.Equals( sDefaultMargins );
        }

        private void ResetItemMargins()
        {
            mMargins = sDefaultMargins;
            UpdateItemLayout();
            Invalidate();
        }

        /// <summary>
        /// Item layout style.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(MultiColumnPanelLayoutStyle.FillFirstColumn)]
        [Description("Controls how the controls are distributed within the column. NOTE: For <BalanceColumns> style, all items should have the same size.")]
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
        /// Number of columns.
        /// This value is used by all layout styles.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultColumnCount)]
        [Description("Number of columns over which the controls will be laid out.")]
        public int ColumnCount
        {
            get { return mColumnCount; }
            set
            {
                // Zero columns would make the division in both layout methods fail, so the value
                // is rejected before it is stored.
                if ( value < 1 )
                {
                    throw new ArgumentOutOfRangeException( "ColumnCount", "At least one column is required." );
                }

                mColumnCount = value;
                UpdateItemLayout();
                Invalidate();
            }
        }
        #endregion

        #region Helpers
        private void MultiColumnPanel_SizeChanged(object sender, EventArgs e)
        {
            // The number of controls that can be laid out on a given column depends on the column size.
            UpdateItemLayout();
        }

        protected override void OnControlAdded( ControlEventArgs args )
        {
            // Every handler added here must also be removed in RemoveHandlers, or removed and
            // disposed children keep calling back into this panel.
            args.Control.VisibleChanged += new EventHandler( Control_VisibleChanged );

            // The layout depends on the item size.
            args.Control.SizeChanged += new EventHandler( Control_SizeChanged );

            // User can move items around.
            args.Control.LocationChanged += new EventHandler( Control_LocationChanged );

            // Layout depends on item order.
            args.Control.TabIndexChanged += new EventHandler( Control_TabIndexChanged );

            UpdateItemLayout();

            // The layout is updated before the base class raises ControlAdded, so listeners
            // already see the new positions.
            base.OnControlAdded( args );
        }

        protected override void OnControlRemoved( ControlEventArgs args )
        {
            RemoveHandlers( args.Control );
            UpdateItemLayout();
            base.OnControlRemoved( args );
        }

        private void RemoveHandlers( Control control )
        {
            control.VisibleChanged -= new EventHandler( Control_VisibleChanged );
            control.SizeChanged -= new EventHandler( Control_SizeChanged );
            control.LocationChanged -= new EventHandler( Control_LocationChanged );
            control.TabIndexChanged -= new EventHandler( Control_TabIndexChanged );
        }

        private void Control_VisibleChanged(object sender, EventArgs args)
        {
            UpdateItemLayout();
        }

        private void Control_SizeChanged(object sender, EventArgs args)
        {
            UpdateItemLayout();
        }

        private void Control_LocationChanged(object sender, EventArgs args)
        {
            // This skips moves made by the layout itself. Without the flag, each assigned Location
            // would start another full layout pass.
            if ( !mInternalLocationChange )
            {
                UpdateItemLayout();
            }
        }

        private void Control_TabIndexChanged(object sender, EventArgs args)
        {
            UpdateItemLayout();
        }

        // Call this function any time the layout must be updated in the client area.
        private void UpdateItemLayout()
        {
            switch ( mLayoutStyle )
            {
                case MultiColumnPanelLayoutStyle.FillFirstColumn :
                    UpdateItemLayoutTypeFillFirstColumn();
                    break;

                case MultiColumnPanelLayoutStyle.BalanceColumns :
                    UpdateItemLayoutTypeBalanceColumns();
                    break;

                default :
                    // Any enum value that has no case above throws here, and the throw reaches
                    // every property setter and event that triggers a layout.
                    throw new ApplicationException( "Unknown layout style" );
            }
        }

        // Lay out the items in each column.
        private void UpdateItemLayoutTypeFillFirstColumn()
        {
            SuspendLayout();

            ArrayList visibleControls = GetSortedVisibleControls();

            // Get the total height and max width from the collection of visible controls.
            int totalHeight = ( mMargins.Top + mMargins.Bottom )*visibleControls.Count;
            int maxWidth = 0;
            foreach ( Control control in visibleControls )
            {
                totalHeight += control.Height;
                maxWidth = Math.Max( maxWidth, control.Width );
            }
            // Every column is as wide as the widest item plus its side margins, so a single wide
            // item widens all columns.
            maxWidth += mMargins.Left + mMargins.Right;

            int columnIndex = 0;

            // The height of a column.
            int estimatedColumnHeight = totalHeight/mColumnCount;

            int rowIndex = mMargins.Top;
            // Initialize the counter to one because we start with row number 1.
            int rowNumber = 1;
            for ( int controlIndex = 0; controlIndex < visibleControls.Count; controlIndex++, rowNumber++ )
            {
                // Calculate the location of the item.
                Point location = new Point( columnIndex*maxWidth + mMargins.Left, rowIndex );

                // In case the client has been scrolled, add the scroll value to
                // the item location.
                location.Offset( AutoScrollPosition.X, AutoScrollPosition.Y );

                // Layout the item.
                mInternalLocationChange = true;
                ((Control) visibleControls[controlIndex]).Location = location;
                mInternalLocationChange = false;

                // Adjust row offset for the current control.
                rowIndex += ((Control) visibleControls[controlIndex]).Height + mMargins.Bottom + mMargins.Top;

                // Start a new column when possible if the control completes a column.
                // NOTE: rowNumber < visibleControls.Count means that there are items that follow.
                if ( rowNumber < visibleControls.Count
                    && columnIndex < mColumnCount - 1
                    && ((Control) visibleControls[rowNumber]).Height/2 + rowIndex >= estimatedColumnHeight )
                {
                    rowIndex = mMargins.Top;
                    columnIndex++;
                }
            }
            ResumeLayout();
        }
        
        // Lay out the items with similar heights in each column.
        private void UpdateItemLayoutTypeBalanceColumns()
        {
            SuspendLayout();
            
            ArrayList visibleControls = GetSortedVisibleControls();

            // Get maximum width for all controls.
            int maxWidth = mMargins.Left + mMargins.Right;
            foreach ( Control control in visibleControls )
            {
                maxWidth = Math.Max( maxWidth, control.Width + mMargins.Left + mMargins.Right );
            }

            if ( mColumnCount <= 0 )
            {
                // Impossible... but just to make sure...
                ResumeLayout();
                return;
            }

            // Calculate how many rows will be there in each column.
            int rowPerColumnCount = (int)Math.Ceiling( (double)visibleControls.Count/(double)mColumnCount );

            int totalControlHeight = 0;

            // Calculater the total height of all controls for a single column.
            // NOTE: Assume all controls have the same size in the <BalanceColumns> layout style.
            for ( int controlIndex = 0; controlIndex < rowPerColumnCount; controlIndex++ )
            {
                totalControlHeight += ((Control)visibleControls[controlIndex]).Height + mMargins.Top + mMargins.Bottom;
            }
            // With no visible items, rowPerColumnCount is 0, so the loop adds nothing and the
            // layout stops here.
            if ( totalControlHeight <= 0 || rowPerColumnCount <= 0 )
            {
                // Nothing to lay out.
                ResumeLayout();
                return;
            }

            // Calculate the available height for the fisrt column.
            int availableColumnHeight = Height - totalControlHeight;

            // Calculate the median vertical spacing for each control that will be put in a column.
            int verticalSpacing = availableColumnHeight/rowPerColumnCount;
            // When the items are taller than the panel, the spacing is clipped to zero, so the
            // items stack tightly and the panel scrolls.
            if ( verticalSpacing < 0 )
            {
                // Clip the vertical spacing so there will not be any overlapping controls.
                verticalSpacing = 0;
            }

            // Calculate the first vertical margin of the column.
            int verticalMargin = verticalSpacing/2;

            // Store the vertical position of the first row.
            ArrayList rowVerticalMarginList = new ArrayList();

            int columnNumber = 0;

            // Lay out the controls of the first column and store the vertical
            // position of the first row.
            for ( int controlIndex = 0; controlIndex < rowPerColumnCount; controlIndex++ )
            {
                Point location = new Point( columnNumber*maxWidth + mMargins.Left, verticalMargin );
                // Add the current client scrolling offset for the x and y axis.
                location.Offset( AutoScrollPosition.X, AutoScrollPosition.Y );

                // Set the control position.
                mInternalLocationChange = true;
                ((Control)visibleControls[controlIndex]).Location = location;
                // The stored position excludes the scroll offset. It is then used for the
                // later columns, which add the offset themselves.
                rowVerticalMarginList.Add( verticalMargin );
                mInternalLocationChange = false;

                verticalMargin += ((Control)visibleControls[controlIndex]).Height + verticalSpacing;
            }

            ++columnNumber;

            // Lay out the controls of the remaining columns
            // using the first column vertical positions.
            for ( int index = rowPerColumnCount, rowNumber = 0; index < visibleControls.Count; index++, rowNumber++ )
            {
                Point location = new Point( columnNumber*maxWidth + mMargins.Left, (int)rowVerticalMarginList[rowNumber] );
                // Add the current client scrolling offset for the x and y axis.
                location.Offset( AutoScrollPosition.X, AutoScrollPosition.Y );

                // Set the control position.
                mInternalLocationChange = true;
                ((Control)visibleControls[index]).Location = location;
                mInternalLocationChange = false;

                // Check if we have reach the last control of this column.
                // The row count begins at 0 and rowPerColumnCount counts from 1.
                if ( rowNumber >= rowPerColumnCount - 1 )
                {
                    // Go to first vertical position for the next column.
                    ++columnNumber;
                    // This is set to -1 because the loop increment brings it back to row 0 for the
                    // next column.
                    rowNumber = -1;
                }
            }

            ResumeLayout();
        }

        /// <summary>
        /// Sorting by tab index, not by order in Controls, sets the reading order, so changing a
        /// child's TabIndex moves it in the layout.
        /// </summary>
        private ArrayList GetSortedVisibleControls()
        {
            ArrayList controls = new ArrayList();
            foreach ( Control control in Controls )
            {
                if ( control.Visible )
                {
                    controls.Add( control );
                }
            }

            // Sort the items by tab order index.
            controls.Sort( new ControlTabIndexComparer() );

            return controls;
        }

        /// <summary>
        /// This enforces the equal-size rule of BalanceColumns and throws on the first item whose
        /// size differs from the first one.
        /// </summary>
        private void ValidateItemsSize()
        {
            ArrayList controls = GetSortedVisibleControls();
            if ( controls.Count == 0 )
            {
                // No controls hence no need to check any size.
                return;
            }

            // Use the first item as a reference.
            Size controlSize = ((Control)controls[0]).Size;

            foreach ( Control control in controls )
            {
                // Make sure all regions have the same sizes.
                if ( !control.Size.Equals( controlSize ) )
                {
                    throw new InvalidOperationException( "All items should have the same size" );
                }
            }
        }
        #endregion

        /// <summary>
        /// The handlers are detached before the base dispose tears the children down, so no
        /// relayout runs during disposal.
        /// </summary>
        protected override void Dispose( bool explicitDisposeCall )
		{
			foreach( Control ctrl in Controls )
			{
				RemoveHandlers( ctrl );
			}

			base.Dispose( explicitDisposeCall );
		}

        #region Windows Form Designer generated code
        // Required method for Designer support; do not
        // modify the contents of this method with the code editor.
        private void InitializeComponent()
        {
			SuspendLayout();
			Font = new System.Drawing.Font("Tahoma", 8.25f);
			Name = "MultiColumnPanel";
			SizeChanged += new EventHandler(MultiColumnPanel_SizeChanged);
            ResumeLayout(false);
        }
        #endregion

        #region Variables (Private)
        /// <summary>
        /// The field starts as the shared default instance, and the Equals check in
        /// ShouldSerializeItemMargins depends on that instance.
        /// </summary>
        private Margins                           mMargins = sDefaultMargins;
        private const               MultiColumnPanelLayoutStyle mDefaultLayoutStyle = MultiColumnPanelLayoutStyle.FillFirstColumn;
        private static readonly     Margins              sDefaultMargins = new Margins();
        private int                               mColumnCount = DefaultColumnCount;
        private const               int              DefaultColumnCount = 2;
        private MultiColumnPanelLayoutStyle       mLayoutStyle;

        // Used to avoid recursive calls to UpdateItemLayout by the
        // control change locations.
        private bool mInternalLocationChange;
        #endregion
    }
}
