/*
 * Shows extended modal message boxes through many static overloads, each filling defaults for what
 * it omits and forwarding to one of two private helpers. The overloads are grouped by their
 * signatures: with or without an owner window, details text and a bounds rectangle. Values a
 * caller leaves out become empty strings, a 0,0,0,0 rectangle, an OK button, no icon, Button1 as
 * default and no options. ShowInternal builds a FormMessageBoxEx, blocks in ShowDialog and returns
 * its DialogResultEx. ShowInternalDontAsk does the same and also carries a caller's
 * do-not-ask-again flag into the form and back out through a ref parameter; nothing is kept
 * between calls.
 */
namespace SolleNix
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/*" />
    public sealed class MessageBoxEx
    {
        /* Not owned, default caption */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_Text/*" />
        public static DialogResultEx Show(string text)
        {
            // The simplest form takes only the message text: caption and details are empty
            // strings, and the box has an OK button, no icon, Button1 as default and a null owner.
            return ShowInternal(null, text, "", "",
                                new Rectangle(0, 0, 0, 0),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_TextCaption/*" />
        public static DialogResultEx Show(string text, string caption)
        {
            // Adds a caption; like the text-only form it shows a single OK button with no icon and
            // passes 0, the empty MessageBoxOptions flag set.
            return ShowInternal(null, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_TextCaptButtn/*" />
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons)
        {
            // Lets the caller pick the button set; Button1 stays the default whatever set is
            // chosen, and the dialog has no icon.
            return ShowInternal(null, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_TextCaptButtnIcn/*" />
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Adds an icon to the caption and button choice; the default button is still Button1
            // and no options flags are set.
            return ShowInternal(null, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_TxtCptBtnIcnDef/*" />
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // The caller now also names the default button; details stay empty and the rectangle
            // stays 0,0,0,0 instead of a bounds area.
            return ShowInternal(null, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_TxtCptBtnIcnDefOpt/*" />
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // The fullest unowned form without details: every display setting comes from the
            // caller, and the MessageBoxOptions flags are passed through unchanged.
            return ShowInternal(null, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/Show_TxtCptBtnIcnDefOpt/*" />
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // Same settings as the overload above, but routed through ShowInternalDontAsk, so the
            // caller's flag is handed to the form before it opens and read back after it closes.
            return ShowInternalDontAsk(null, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options,
                                ref doNotAskAgain);
        }

        /* Owned, default caption */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TxtOwner/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text)
        {
            // Owner-first variant of the text-only call: the owner is forwarded to the form, and
            // everything else takes the same defaults as Show(text).
            return ShowInternal(owner, text, "", "",
                                new Rectangle(0, 0, 0, 0),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TxtOwnerCpt/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption)
        {
            // Owned box with a caption and a lone OK button; the owner reaches FormMessageBoxEx
            // through its constructor, not through ShowDialog.
            return ShowInternal(owner, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TOwnCtBtn/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons)
        {
            // Owned box with caller-chosen buttons; the icon, default button and options keep
            // their neutral values.
            return ShowInternal(owner, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TOwnCtBtnIcn/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Owned box with buttons and an icon chosen by the caller; Button1 remains the
            // default.
            return ShowInternal(owner, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TOwnCtBtnIcnDf/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Owned box where the caller also names the default button; only the options flags are
            // left at 0.
            return ShowInternal(owner, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TOwnCtBtnIcnDfOpt/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // The options value is forwarded as given, together with the caller's buttons, icon
            // and default button.
            return ShowInternal(owner, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwned_TOwnCtBtnIcnDfOptRef/*" />
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // Carries the doNotAskAgain flag through ShowInternalDontAsk, so the variable the
            // caller passes is overwritten with the form's value once the dialog closes.
            return ShowInternalDontAsk(owner, text, "", caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options,
                                ref doNotAskAgain);
        }

        /* Not owned, details caption */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetails_TxtDetlCpt/*" />
        public static DialogResultEx ShowWithDetails(string text, string details, string caption)
        {
            // First of the details overloads: the details string is forwarded as its own argument
            // next to the main text, with an OK button and no icon.
            return ShowInternal(null, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetails_TxtDtlCptBtn/*" />
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons)
        {
            // Details plus a chosen button set; Button1 is the default and no icon is shown.
            return ShowInternal(null, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetails_TxtDtlCptBtnIcn/*" />
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Details with chosen buttons and icon; the default button and options stay neutral.
            return ShowInternal(null, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetails_TxtDtlCptBtnIcnDf/*" />
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Details with chosen buttons, icon and default button; no options flags are set.
            return ShowInternal(null, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetails_TxtDtlCptBtnIcnDfOpt/*" />
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // The fullest unowned details call without the do-not-ask flag: all values passed to
            // ShowInternal come from the caller except the null owner and the empty rectangle.
            return ShowInternal(null, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetails_TxtDtlCptBtnIcnDfOpt/*" />
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // Details variant that also round-trips doNotAskAgain; because the parameter is ref,
            // the caller's variable must be definitely assigned before the call.
            return ShowInternalDontAsk(null, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options,
                                ref doNotAskAgain);
        }

        /* Owned, details caption */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwnedWDetails_TOwnTxtDtlCpt/*" />
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption)
        {
            // Owned box with details, a caption and OK only; the owner, text, details and caption
            // are the only values the caller supplies.
            return ShowInternal(owner, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwnedWDetails_TOwTxtDtlCpBtn/*" />
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons)
        {
            // Owned details box with a chosen button set; the icon is none.
            return ShowInternal(owner, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwnedWDetails_TOwTxtDtlCpBtIc/*" />
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Owned details box with buttons and icon chosen; Button1 is the default.
            return ShowInternal(owner, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwnedWDetails_TOwTxtDtlCpBtIcDf/*" />
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Owned details box with buttons, icon and default button chosen; options are 0.
            return ShowInternal(owner, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwnedWDetails_TOwTxtDtlCpBtIcDfOp/*" />
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // Owned details box where every display value, options included, comes from the
            // caller; the rectangle is still 0,0,0,0.
            return ShowInternal(owner, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwnedWDetails_TOwTxtDtlCpBtIcDfOp/*" />
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // Owned details box that also hands doNotAskAgain to the form and copies the form's
            // value back on return.
            return ShowInternalDontAsk(owner, text, details, caption,
                                new Rectangle(0, 0, 0, 0),
                                buttons,
                                icon,
                                defaultButton,
                                options,
                                ref doNotAskAgain);
        }

        /* Not owned, default caption, in bounds rectangle */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TxtRctBnds/*" />
        public static DialogResultEx ShowInBounds(string text, Rectangle bounds)
        {
            // First bounds overload: the caller's rectangle replaces the 0,0,0,0 one passed by
            // every overload above, while caption and details are empty strings.
            return ShowInternal(null, text, "", "",
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TxtDtlCpRctBnds/*" />
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds)
        {
            // Bounds with a caption; the rectangle comes after the caption in this signature but
            // is moved to fifth place when forwarded.
            return ShowInternal(null, text, "", caption,
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TxtDtlCptBtnRctBnds/*" />
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            // In the bounds family the rectangle comes before the button set in the parameter
            // list; here the caller chooses the buttons and the icon is none.
            return ShowInternal(null, text, "", caption,
                                bounds,
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TxtDtCptBtnIcnBnds/*" />
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Bounds, buttons and icon come from the caller; Button1 stays the default.
            return ShowInternal(null, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TxtDtCpBtIcDfBnds/*" />
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Bounds with buttons, icon and default button chosen; options are 0.
            return ShowInternal(null, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TextDtlBtnIcnDefOpt/*" />
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // Unowned bounds call with every display value from the caller; the details are still
            // an empty string.
            return ShowInternal(null, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowInBounds_TextDtlBtnIcnDefOpt/*" />
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // Bounds variant with the do-not-ask flag: the ref value is read before ShowDialog and
            // replaced after it returns.
            return ShowInternalDontAsk(null, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options,
                                ref doNotAskAgain);
        }

        /* Owned, default caption, in bounds rectangle */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TownTxtRctBnds/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, Rectangle bounds)
        {
            // Owned bounds box with just text: caption and details are empty strings and an OK
            // button is shown.
            return ShowInternal(owner, text, "", "",
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TOwnTxDtlCpRctBnds/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds)
        {
            // Owned bounds box with a caption and an OK button only.
            return ShowInternal(owner, text, "", caption,
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TOwnTxDtlCpRctBt/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            // Owned bounds box with a chosen button set and no icon.
            return ShowInternal(owner, text, "", caption,
                                bounds,
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TOwTxDtCpRctBnBtIc/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Owned bounds box with buttons and icon chosen by the caller.
            return ShowInternal(owner, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TOwnTxDtCpRctBnBtIcDf/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Owned bounds box where the caller also picks the default button; options remain 0.
            return ShowInternal(owner, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TOTxDtCpRBIDfOp/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // The bounds rectangle and options are forwarded unchanged, along with the caller's
            // buttons, icon and default button.
            return ShowInternal(owner, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwInBnds_TOTxDtCpRBIDfOp/*" />
        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // Bounds plus the do-not-ask flag; the flag's final value comes from the form's
            // DoNotAskAgain property after the dialog closes.
            return ShowInternalDontAsk(owner, text, "", caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options,
                                ref doNotAskAgain);
        }

        /* Not owned, details caption, in bounds rectangle */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWithDetailsInBounds_TxtDtlCptRctBnd/*" />
		public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            // Details inside a bounds rectangle with a chosen button set; the icon is none and
            // Button1 is the default.
            return ShowInternal(null, text, details, caption,
                                bounds,
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetailsInBounds_TxtDtlCptBtIcRctBnd/*" />
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Details in bounds with buttons and icon from the caller.
            return ShowInternal(null, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetailsInBounds_TxtDtlCptBtIcDfRctBnd/*" />
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Details in bounds with buttons, icon and default button from the caller; no options.
            return ShowInternal(null, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetailsInBounds_TDlCpBtIcDfOpBnds/*" />
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // Details in bounds with every display value from the caller; the owner is fixed to
            // null.
            return ShowInternal(null, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetailsInBounds_TxDlClBt/*" />
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds)
        {
            // Minimal details-in-bounds call: OK button, no icon, Button1 as default and no
            // options.
            return ShowInternal(null, text, details, caption,
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowWDetailsInBounds_TxtDtlCptBtIcDfOpBnds/*" />
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, ref bool doNotAskAgain)
        {
            // The only do-not-ask overload without button, icon or default-button parameters: it
            // always shows OK, no icon and Button1, with options 0.
            return ShowInternalDontAsk(null, text, details, caption,
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0, ref doNotAskAgain);
        }

        /* Owned, details caption, in bounds rectangle */
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwWithDetailsInBounds_TOwTxDlRctBnds/*" />
        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds)
        {
            // Owned details box in bounds with OK only; the owner, text, details, caption and
            // bounds come from the caller.
            return ShowInternal(owner, text, details, caption,
                                bounds,
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwWDetInBnds_TOwTxDtCpRctBnBt/*" />
        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            // Owned details-in-bounds box with a chosen button set.
            return ShowInternal(owner, text, details, caption,
                                bounds,
                                buttons,
                                MessageBoxIcon.None,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwWDetInBnds_TOwDlCpRbBnIc/*" />
        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            // Owned details-in-bounds box with buttons and icon chosen by the caller.
            return ShowInternal(owner, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                MessageBoxExDefaultButton.Button1,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwWDetInBnds_TOwDlCpBnIcDf/*" />
        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            // Owned details-in-bounds box with buttons, icon and default button chosen by the
            // caller.
            return ShowInternal(owner, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                0);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwWDetInBnds_TOwDlCpBnIcDfOp/*" />
        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // The most complete ShowInternal call: every parameter, owner included, comes from the
            // caller.
            return ShowInternal(owner, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MessageBoxEx']/ShowOwWDetInBnds_TOwDlCpBnIcDfOp/*" />
        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // The most complete call overall: every value comes from the caller, and doNotAskAgain
            // is passed in and updated on return.
            return ShowInternalDontAsk(owner, text, details, caption,
                                bounds,
                                buttons,
                                icon,
                                defaultButton,
                                options, ref doNotAskAgain);
        }

        /// <summary>
        /// Common path for all overloads without the do-not-ask flag; it returns the form's
        /// DialogResultEx, not the Windows Forms DialogResult that ShowDialog yields.
        /// </summary>
        private static DialogResultEx ShowInternal(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            // The final constructor argument is false here and true in ShowInternalDontAsk; that
            // is the only difference in how the two helpers build the form.
            using (FormMessageBoxEx m = new FormMessageBoxEx(owner, text, details, caption, bounds, buttons, icon, defaultButton, options, false))
            {
                // ShowDialog blocks until the form closes, so the result read below is final; the
                // owner was already given to the constructor, so none is passed here.
                m.ShowDialog();
                return m.DialogResultEx;
            }
        }

        /// <summary>
        /// Works like ShowInternal, but also exchanges the do-not-ask flag with the form through a
        /// ref parameter.
        /// </summary>
        private static DialogResultEx ShowInternalDontAsk(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            using (FormMessageBoxEx m = new FormMessageBoxEx(owner, text, details, caption, bounds, buttons, icon, defaultButton, options, true))
            {
                // The caller's value must be set before ShowDialog so the form opens with it; because
                // ShowDialog blocks, anything set after it would only reach a closed dialog.
                m.DoNotAskAgain = doNotAskAgain;
                m.ShowDialog();
                // The flag is copied back after the modal loop ends and whatever the dialog result
                // was, so the caller always receives the form's final value.
                doNotAskAgain = m.DoNotAskAgain;
                return m.DialogResultEx;
            }
        }
    }
}
