/*
 * Shows a custom modal message box and returns its extended result through one static class. Every
 * public overload fills in default values for the arguments it does not take and forwards to one
 * of two private helpers. Overloads with a ref bool doNotAskAgain go to ShowInternalDontAsk and
 * all others go to ShowInternal. Each helper builds a new FormMessageBoxEx, shows it modally,
 * reads DialogResultEx, disposes the form and returns the value. No state is shared between calls,
 * because every call builds and disposes its own form.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SolleNix
{
    /// <summary>
    /// Sealed, so no class can derive from it. Every member is static, so callers use the class
    /// name and never need an instance.
    /// </summary>
    public sealed class MessageBoxEx
    {
        /// <summary>
        /// Every overload without a doNotAskAgain argument ends here. It passes false as the last
        /// constructor argument, where ShowInternalDontAsk passes true. The value returned is the
        /// form's DialogResultEx property. The DialogResult that ShowDialog returns is discarded.
        /// </summary>
        private static DialogResultEx ShowInternal(IWin32Window owner,
                                             string text,
                                             string details,
                                             string caption,
                                             Rectangle bounds,
                                             MessageBoxExButtons buttons,
                                             MessageBoxIcon icon,
                                             MessageBoxExDefaultButton defaultButton,
                                             MessageBoxOptions options)
        {
            FormMessageBoxEx fmb = new FormMessageBoxEx(owner, text, details, caption, bounds, buttons, icon, defaultButton, options, false);
            // ShowDialog runs a modal loop on the calling thread and returns only after the form
            // has closed. The lines below therefore see the form's final state.
            fmb.ShowDialog();
            // The result is taken before Dispose on the next line, so it is read from the form
            // while the form still exists.
            DialogResultEx result = fmb.DialogResultEx;
            // A form shown with ShowDialog is hidden, not disposed, when it closes. Without this
            // call each message box would leave an undisposed form and its window handle behind.
            fmb.Dispose();
            return result;
        }

        /// <summary>
        /// Follows the same steps as ShowInternal, with true as the last constructor argument. It
        /// also copies doNotAskAgain into the form before the modal call and back out afterwards.
        /// </summary>
        private static DialogResultEx ShowInternalDontAsk(IWin32Window owner,
                                             string text,
                                             string details,
                                             string caption,
                                             Rectangle bounds,
                                             MessageBoxExButtons buttons,
                                             MessageBoxIcon icon,
                                             MessageBoxExDefaultButton defaultButton,
                                             MessageBoxOptions options,
                                             ref bool doNotAskAgain)
        {
            FormMessageBoxEx fmb = new FormMessageBoxEx(owner, text, details, caption, bounds, buttons, icon, defaultButton, options, true);
            // Seeded before ShowDialog so the form starts from the caller's current value. Setting
            // it after ShowDialog returns would be too late to affect the form while it is open.
            fmb.DoNotAskAgain = doNotAskAgain;
            fmb.ShowDialog();
            // Copied back after the form closes and before Dispose, so the caller's variable holds
            // the form's value at close. Example: the caller passes false and the property is true
            // when the form closes, so the caller's variable becomes true for its next call.
            doNotAskAgain = fmb.DoNotAskAgain;
            DialogResultEx result = fmb.DialogResultEx;
            fmb.Dispose();
            return result;
        }


        #region Non-Owned MessageBox Show Methods

        /// <summary>
        /// Non-owned overloads pass a null owner, an empty details string, the given caption or an
        /// empty one, a zero rectangle for bounds, OK, no icon, Button1 and options 0. Example:
        /// Show("Saved") calls ShowInternal(null, "Saved", "", "", new Rectangle(0, 0, 0, 0), OK,
        /// None, Button1, 0).
        /// </summary>
        public static DialogResultEx Show(string text)
        {
            // The cast is needed because MessageBoxOptions has no member with the value zero. Zero
            // sets none of its flags.
            return MessageBoxEx.ShowInternal(null, text, "", "", new Rectangle(0, 0, 0, 0), MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx Show(string text, string caption)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, new Rectangle(0, 0, 0, 0), MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        /// <summary>
        /// In this group each overload adds one argument, in the order caption, buttons, icon,
        /// defaultButton, options. Any argument an overload does not take keeps the default given
        /// to Show(string).
        /// </summary>
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        /// <summary>
        /// options is forwarded exactly as given. Nothing here checks or combines its flags.
        /// </summary>
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// This is the only non-owned plain overload that takes doNotAskAgain, so the caller must
        /// spell out every other argument. The ref argument must be an assignable variable, and it
        /// is overwritten with the form's value when the dialog closes.
        /// </summary>
        public static DialogResultEx Show(string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            return MessageBoxEx.ShowInternalDontAsk(null, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion

        #region Owned MessageBox Show Methods

        /// <summary>
        /// Owned overloads mirror the non-owned ones but forward the owner instead of null. The
        /// owner goes to the form's constructor, not to ShowDialog, which both helpers call without
        /// arguments.
        /// </summary>
        public static DialogResultEx ShowOwned(IWin32Window owner, string text)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", "", new Rectangle(0, 0, 0, 0), MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        /// <summary>
        /// Apart from the owner, the defaults match Show(string, string): empty details, zero
        /// bounds, OK, no icon, Button1 and options 0.
        /// </summary>
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, new Rectangle(0, 0, 0, 0), MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// This owned counterpart of the ref overload above forwards both the owner and the
        /// caller's doNotAskAgain variable to ShowInternalDontAsk.
        /// </summary>
        public static DialogResultEx ShowOwned(IWin32Window owner, string text, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            return MessageBoxEx.ShowInternalDontAsk(owner, text, "", caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion

        #region Non-Owned Details MessageBox Show Methods

        /// <summary>
        /// Details overloads take text, details and caption together, so none of them leaves out
        /// the caption. details becomes the third argument of ShowInternal, where the plain
        /// overloads pass an empty string.
        /// </summary>
        public static DialogResultEx ShowWithDetails(string text, string details, string caption)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, new Rectangle(0, 0, 0, 0), MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        /// <summary>
        /// The icon is forwarded while defaultButton stays Button1 and options stays 0. Example:
        /// ShowWithDetails("Failed", log, "Error", OK, Error) shows Error with Button1 as the
        /// default.
        /// </summary>
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// This is the details version of the ref overload. The caller's variable receives the
        /// form's DoNotAskAgain value once the dialog closes.
        /// </summary>
        public static DialogResultEx ShowWithDetails(string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            return MessageBoxEx.ShowInternalDontAsk(null, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion

        #region Owned Details MessageBox Show Methods

        /// <summary>
        /// Both owner and details are forwarded. Every other argument defaults as in the plain
        /// overloads.
        /// </summary>
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, new Rectangle(0, 0, 0, 0), MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// This ref overload sends the most caller-supplied values of any unbounded overload,
        /// passing everything except bounds, which stays the zero rectangle.
        /// </summary>
        public static DialogResultEx ShowOwnedWithDetails(IWin32Window owner, string text, string details, string caption, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            return MessageBoxEx.ShowInternalDontAsk(owner, text, details, caption, new Rectangle(0, 0, 0, 0), buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion

        // New Bounded MessageBoxEx

        #region Non-Owned MessageBox Bounded Show Methods

        public static DialogResultEx ShowInBounds(string text, Rectangle bounds)
        {
            // Bounded overloads pass a rectangle from the caller in place of the zero rectangle,
            // and the form's constructor receives it unchanged. Example: ShowInBounds("Done", new
            // Rectangle(100, 100, 400, 200)) forwards that rectangle with a null owner, an empty
            // caption, OK, no icon and Button1.
            return MessageBoxEx.ShowInternal(null, text, "", "", bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        /// <summary>
        /// bounds comes after caption and before buttons here. Every later argument is therefore
        /// one position further on than in the matching unbounded overload.
        /// </summary>
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, bounds, buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, bounds, buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, bounds, buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(null, text, "", caption, bounds, buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// This ref overload combines a caller-given bounds with the doNotAskAgain round trip.
        /// details stays an empty string.
        /// </summary>
        public static DialogResultEx ShowInBounds(string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            return MessageBoxEx.ShowInternalDontAsk(null, text, "", caption, bounds, buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion

        #region Owned MessageBox Bounded Show Methods

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, Rectangle bounds)
        {
            // This is the owned version of ShowInBounds(text, bounds): the owner is forwarded, and
            // caption and details are both empty strings.
            return MessageBoxEx.ShowInternal(owner, text, "", "", bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, bounds, buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, bounds, buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, bounds, buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(owner, text, "", caption, bounds, buttons, icon, defaultButton, options);
        }

        public static DialogResultEx ShowOwnedInBounds(IWin32Window owner, string text, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // This call forwards every argument the owned bounded overloads can take, including
            // the doNotAskAgain variable.
            return MessageBoxEx.ShowInternalDontAsk(owner, text, "", caption, bounds, buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion

        #region Non-Owned Details MessageBox BoundsShow Methods

        /// <summary>
        /// These overloads are not in order of argument count. The first one already requires
        /// buttons, and the overload without buttons comes later.
        /// </summary>
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, bounds, buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, bounds, buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, bounds, buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, bounds, buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// This is the smallest details-with-bounds overload. buttons, icon, defaultButton and
        /// options take the same defaults as the unbounded details overloads.
        /// </summary>
        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds)
        {
            return MessageBoxEx.ShowInternal(null, text, details, caption, bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowWithDetailsInBounds(string text, string details, string caption, Rectangle bounds, ref bool doNotAskAgain)
        {
            // Unlike the other ref overloads, this one takes no buttons, icon, default button or
            // options. It fixes OK, no icon, Button1 and options 0 and forwards only the caller's
            // doNotAskAgain variable.
            return MessageBoxEx.ShowInternalDontAsk(null, text, details, caption, bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0, ref doNotAskAgain);
        }

        #endregion

        #region Owned Details MessageBox Bounded Show Methods

        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds)
        {
            // owner, details, caption and bounds all come from the caller, and the remaining
            // arguments take the plain defaults.
            return MessageBoxEx.ShowInternal(owner, text, details, caption, bounds, MessageBoxExButtons.OK, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, bounds, buttons, MessageBoxIcon.None, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, bounds, buttons, icon, MessageBoxExDefaultButton.Button1, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, bounds, buttons, icon, defaultButton, (MessageBoxOptions)0);
        }

        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBoxEx.ShowInternal(owner, text, details, caption, bounds, buttons, icon, defaultButton, options);
        }

        public static DialogResultEx ShowOwnedWithDetailsInBounds(IWin32Window owner, string text, string details, string caption, Rectangle bounds, MessageBoxExButtons buttons, MessageBoxIcon icon, MessageBoxExDefaultButton defaultButton, MessageBoxOptions options, ref bool doNotAskAgain)
        {
            // This overload takes every value the helpers accept, so it alone lets an owned
            // details box with bounds also carry the doNotAskAgain round trip.
            return MessageBoxEx.ShowInternalDontAsk(owner, text, details, caption, bounds, buttons, icon, defaultButton, options, ref doNotAskAgain);
        }

        #endregion
    }
}
