/*
 * Combo box entries that pick a display and an output, and the text shown for each. The base item
 * holds a display index, an output index, a stretch flag and two cell ids. Its ToString picks a
 * localized format from the StaticManagers string table. Two subclasses add a MaxView or
 * CenterDialog policy: they include that policy in Equals and GetHashCode, and they fall back to
 * the base text only for the InOutput policy.
 */
using System;
using System.Text;
using static Matrox.PowerDesk.Hooks.MaxView;
using static Matrox.PowerDesk.Hooks.CenterDialog;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// Equals and GetHashCode use only DisplayIndex, OutputIndex and StretchDefault. CellWidthId
    /// and CellHeightId affect only the text from ToString, so two items that differ only in cell
    /// ids count as equal.
    /// </summary>
    class ComboBoxItem
    {
        private bool mStretchDefault;
        private int mOutputIndex;
        /// <summary>
        /// Starts at 1, not 0, so a newly built item reads as the first display unless DisplayIndex
        /// is set.
        /// </summary>
        private int mDisplayIndex = 1;
        private int mCellWidthId;
        private int mCellHeightId;
             
        /// <summary>
        /// Leaves both cell ids at 0, so ToString takes the single-display branch unless
        /// StretchDefault is set or the ids are assigned later.
        /// </summary>
        public ComboBoxItem(){}
        public ComboBoxItem(int CellWidthId, int CellHeightId)
        {
            mCellWidthId = CellWidthId;
            mCellHeightId = CellHeightId;
        }
        
        public int DisplayIndex
        {
            get
            {
                return mDisplayIndex;
            }
            set
            {
                mDisplayIndex = value;
            }
        }

        public int OutputIndex
        {
            get
            {
                return mOutputIndex;
            }
            set
            {
                mOutputIndex = value;
            }
        }

        public int CellWidthId
        {
            get
            {
                return mCellWidthId;
            }
            set
            {
                mCellWidthId = value;
            }
        }
        
        public int CellHeightId
        {
            get
            {
                return mCellHeightId;
            }
            set
            {
                mCellHeightId = value;
            }
        }
        
        public bool StretchDefault
        {
            get
            {
                return mStretchDefault;
            }
            set
            {
                mStretchDefault = value;
            }
        }

        public override bool Equals(object o)
        {
            // The as-cast yields null for null or for objects of another type, and the null check
            // below then returns false.
            ComboBoxItem item = o as ComboBoxItem;

            return ((item != null) &&
                    (this.DisplayIndex == item.DisplayIndex) &&
                    (this.OutputIndex == item.OutputIndex) &&
                    (this.StretchDefault == item.StretchDefault));
        }

        /// <summary>
        /// The hash comes from the same fields that Equals compares, so equal items hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked makes the multiplication wrap instead of throwing in a checked build.
            // Example: DisplayIndex 2, OutputIndex 1, stretched gives 794 ^ 1 ^ 1 = 794.
            return unchecked((this.DisplayIndex * 397) ^ this.OutputIndex ^ (this.StretchDefault ? 1 : 0));
        }

        public override string ToString()
        {
            string sReturn = "";

            // Non-stretched items show the cell ids when both are positive. Stretched items ignore
            // the cell ids and show the output index through Conversions.IntIndexToChar.
            if (this.StretchDefault == false)
            {
                // Both ids must be above 0; a zero or negative id in either one switches to the
                // plain "Display N" text.
                if (this.CellWidthId > 0 && this.CellHeightId > 0)
                {
                    //  Ex:  "Display 1:  A2 CRT"
                    sReturn = string.Format(StaticManagers.StringManager.GetString("ComboBoxItem.DisplayOutput"),
                        this.DisplayIndex,
                        this.CellWidthId,this.CellHeightId);
                }
                else
                {
                    // In a case when we have 2 adapters in a pc, with only 1 succesfully loaded... no group will be detected...
                    // Ex: "Display 1".
                    sReturn = string.Format(StaticManagers.StringManager.GetString("PanelDesktopManagement.DisplaySingle"), this.DisplayIndex);
                }
            }
            else
            {
                // Ex:  "Display 1:  B"
                sReturn = string.Format(StaticManagers.StringManager.GetString("PanelDesktopManagement.DisplayMerge"), 
                            this.DisplayIndex, Conversions.IntIndexToChar(this.OutputIndex));
            }

            return sReturn;
        }
    }


    /// <summary>
    /// Adds a MaxViewPolicy to the base item, so a list can offer the same display under several
    /// policies as distinct entries.
    /// </summary>
    class MaxViewComboBoxItem : ComboBoxItem
    {
        private MaxViewPolicy mMaxViewPolicy;


        public MaxViewComboBoxItem(){}
        public MaxViewComboBoxItem(int CellWidthId, int CellHeightId) :
            base(CellWidthId, CellHeightId)
        {
        }
        
        public MaxViewPolicy MaxViewPolicy
        {
            get
            {
                return mMaxViewPolicy;
            }
            set
            {
                mMaxViewPolicy = value;
            }
        }

        public override bool Equals(object o)
        {
            MaxViewComboBoxItem item = o as MaxViewComboBoxItem;

            // If o is not a MaxViewComboBoxItem, item is null and base.Equals returns false first.
            // The && then stops before item.MaxViewPolicy is read.
            return (base.Equals(item) && (this.MaxViewPolicy == item.MaxViewPolicy));
        }

        public override int GetHashCode()
        {
            // XORs the policy hash into the base hash, matching the extra field that Equals
            // compares.
            return base.GetHashCode() ^ this.MaxViewPolicy.GetHashCode();
        }

        public override string ToString()
        {
            // Builds a new ResourceManager on each call, reading the resources attached to the
            // PanelDesktopManagement type rather than StaticManagers.StringManager.
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(Matrox.PowerDesk.UI.PanelDesktopManagement));

            string sReturn = "";
            // InDisplay and any policy without a case yield an empty string, so those items all show
            // the same blank text and hash.
            switch (mMaxViewPolicy)
            {
                case MaxViewPolicy.InParentOutput:
                    // Center on desktop
                    sReturn = string.Format(resManager.GetString("ComboBoxMaxView.Items"));
                    break;
                case MaxViewPolicy.InOutput:
                    // Main display ...(+ outputs)
                    sReturn = base.ToString();
                    break;
                case MaxViewPolicy.InDisplay:
                    break;
            }

            return sReturn;
        }
    }

    class CenterPopupComboBoxItem : ComboBoxItem
    {
        private CenterDialog_Policy mCenterDialogPolicy;


        public CenterPopupComboBoxItem() { }
        public CenterPopupComboBoxItem(int CellWidthId, int CellHeightId) :
            base(CellWidthId, CellHeightId)
        {
        }

        public CenterDialog_Policy CenterDialogPolicy
        {
            get
            {
                return mCenterDialogPolicy;
            }
            set
            {
                mCenterDialogPolicy = value;
            }
        }

        public override bool Equals(object o)
        {
            // A null or foreign object gives a null item, and base.Equals(null) returns false
            // before the policy is read.
            CenterPopupComboBoxItem item = o as CenterPopupComboBoxItem;

            return (base.Equals(item) && (this.CenterDialogPolicy == item.CenterDialogPolicy));
        }

        public override int GetHashCode()
        {
            // Combines the policy the same way as the MaxView subclass, so equal items still hash
            // alike.
            return base.GetHashCode() ^ this.CenterDialogPolicy.GetHashCode();
        }

        public override string ToString()
        {
            // Uses the same resource source as MaxViewComboBoxItem, built again on each call.
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(Matrox.PowerDesk.UI.PanelDesktopManagement));

            string sReturn = "";
            // Only InOutput shows the display and output text; the other listed policies use fixed
            // resource strings, and an unlisted policy shows an empty string.
            switch (mCenterDialogPolicy)
            {
                // These three policies each map to their own fixed resource string, whatever the
                // display or output index.
                case CenterDialog_Policy.InWindow:
                    sReturn = string.Format(resManager.GetString("ComboBoxCenterPopup.Items"));
                    break;
                case CenterDialog_Policy.InMouseOutput:
                    sReturn = string.Format(resManager.GetString("ComboBoxCenterPopup.Items1"));
                    break;
                case CenterDialog_Policy.InParentOutput:
                    sReturn = string.Format(resManager.GetString("ComboBoxCenterPopup.Items2"));
                    break;
                case CenterDialog_Policy.InOutput:
                    sReturn = base.ToString();
                    break;
            }

            return sReturn;
        }
    }
}
