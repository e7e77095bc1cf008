/*
 * Shows a per-control description in a Label and/or a PictureBox while the mouse is over a
 * registered control, and puts the default text and image back otherwise. AddControl stores a
 * Description for the control in mDescriptions and hooks MouseMove on every control of that
 * control's top-level window. Each mouse move finds the hovered control, which is a described
 * descendant or else the nearest described ancestor, and passes its text and image through
 * SelectItem to UpdateUI. A 100 ms timer watches the top-level windows and returns to the defaults
 * once the cursor has left all of them. Dispose unhooks the handlers, stops the timer and disposes
 * the stored images.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

#region namespace Matrox.PowerDesk.UI
namespace Matrox.PowerDesk.UI
{
    #region ControlDescriptionManager
    /// ------------------------------------------------------------------------
    /// <summary>
    /// This class allow to change an image and the text of a label when the mouse is over any
    /// control that belong to the one in the list given in the constructor.
    /// </summary>
    /// ------------------------------------------------------------------------
    public class ControlDescriptionManager : IDisposable
    {
        #region private members
        private PictureBox mBox = null;
        private Label mLabel = null;
        private string mDefaultText = null;
        private Image mDefaultImage = null;
        /// <summary>
        /// Maps each registered control to its boxed Description; only controls in this key set can
        /// become the selected one.
        /// </summary>
        private Hashtable mDescriptions = new Hashtable();
        /// <summary>
        /// Every control whose MouseMove is hooked: the full control tree of each top-level window
        /// reached by AddControl, not only the described controls.
        /// </summary>
        private ArrayList mControls = new ArrayList();
        /// <summary>
        /// Top-level ancestors of the described controls; the timer tests the cursor position
        /// against their bounds.
        /// </summary>
        private ArrayList mTopControls = new ArrayList();
        /// <summary>
        /// Image that UpdateUI last put in the PictureBox; the DefaultImage setter compares it with
        /// the old default to decide whether the box must be refreshed.
        /// </summary>
        private Image mCurrentImage = null;
        /// <summary>
        /// Control whose description is on screen, or null; UpdateControl refreshes the display
        /// only for this control.
        /// </summary>
        private Control mSelectedControl = null;
        /// <summary>
        /// Started by the first successful AddControl with a 100 ms interval and polled by
        /// TimerTickHandler.
        /// </summary>
        private System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Value type: code that edits an entry must unbox a copy, change it and store it back into
        /// mDescriptions.
        /// </summary>
        private struct Description
        {
            public string text;
            public Image image;
        }
        #endregion

        #region public methods
        /// --------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDescriptionManager"/> class.
        /// </summary>
        /// <param name="box">The PictureBox control to use for this Controldescription
        /// manager</param>
        /// --------------------------------------------------------------------
        public ControlDescriptionManager(PictureBox box)
        {
            // Only the image side is active with this constructor: AddControl drops any text
            // because no label is set.
            mBox = box;
            if (mBox != null)
            {
                mDefaultImage = mBox.Image;
                mCurrentImage = mDefaultImage;
            }
        }
        /// --------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDescriptionManager"/> class.
        /// </summary>
        /// <param name="label">The Label control to use for this Controldescription
        /// manager</param>
        /// --------------------------------------------------------------------
        public ControlDescriptionManager(Label label)
        {
            // The label's current text is captured as the default text.
            mLabel = label;
            if ( null != label )
            {
                mDefaultText = mLabel.Text;
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDescriptionManager"/> class.
        /// </summary>
        /// <param name="box">The PictureBox control to use for this Controldescription
        /// manager</param>
        /// <param name="label">The Label control to use for this Controldescription
        /// manager</param>
        /// --------------------------------------------------------------------
        public ControlDescriptionManager(PictureBox box, Label label)
        {
            mBox = box;
            mLabel = label;
            if ( null != label )
            {
                mDefaultText = mLabel.Text;
            }
            if ( null != box )
            {
                mDefaultImage = mBox.Image;
            }
            // Records the default as what the box shows, so a later DefaultImage assignment also
            // replaces it on screen.
            mCurrentImage = mDefaultImage;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Finalize the object to cleanup properly the instantiation
        /// </summary>
        /// --------------------------------------------------------------------
        ~ControlDescriptionManager()
        {
            Cleanup();
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Dispose the current object and the unmanaged data it contains
        /// </summary>
        /// --------------------------------------------------------------------
        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call finds mTimer null and both collections empty, so it does nothing more.
        /// </summary>
        private void Cleanup()
        {
            if ( mTimer != null )
            {
                if (mTimer.Enabled)
                {
                    mTimer.Tick -= new EventHandler(TimerTickHandler);
                    mTimer.Stop();
                }
                mTimer.Dispose();
                mTimer = null;
            }

            // Unhooks every control that AddControlAndChildren hooked, including those without a
            // description; a failure on one control is swallowed so the rest are still unhooked.
            foreach (Control control in mControls)
            {
                try
                {
                    control.MouseMove -= new MouseEventHandler(MouseMoveHandler);
                }
                catch { }
            }
            mControls.Clear();

            // Images handed to AddControl or UpdateControl are owned by the manager from then on
            // and are disposed here; the default image is not disposed.
            foreach (Description desc in mDescriptions.Values)
            {
                if (null != desc.image)
                {
                    desc.image.Dispose();
                }
            }
            mDescriptions.Clear();
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// The default image to show when the mouse don't stay over any control
        /// </summary>
        /// --------------------------------------------------------------------
        public Image DefaultImage
        {
            get
            {
                return mDefaultImage;
            }
            set
            {
                // Must be read before mDefaultImage changes: it tells whether the box shows the
                // old default, and only then is the new default put on screen; a hovered control's
                // image stays.
                bool IsCurrent = mCurrentImage == mDefaultImage;
                mDefaultImage = value;
                if ( mBox != null )
                {
                    if ( IsCurrent )
                    {
                        mBox.Image = mDefaultImage;
                        mCurrentImage = mDefaultImage;
                    }
                }
            }
        }
        /// --------------------------------------------------------------------
        /// <summary>
        /// The default text to show when the mouse don't stay over any control
        /// </summary>
        /// --------------------------------------------------------------------
        public string DefaultText
        {
            get
            {
                return mDefaultText;
            }
            set
            {
                // Writes straight to the label even while a hovered control's text is shown; the
                // next mouse move shows the hovered text again.
                mDefaultText = value;
                if ( null != mLabel )
                {
                    mLabel.Text = mDefaultText;
                }
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Add a new control to the list. To active this new description tool, you
        /// must call the <see cref="EnableManagement"/> method
        /// </summary>
        /// <param name="control">The associated control</param>
        /// <param name="text">Hint text</param>
        /// <returns>true if the control has been added</returns>
        /// --------------------------------------------------------------------
        public bool AddControl(Control control, string text)
        {
            return AddControl(control, text, null);
        }
        /// --------------------------------------------------------------------
        /// <summary>
        /// Add a new control to the list. To active this new description tool, you
        /// must call the <see cref="EnableManagement"/> method
        /// </summary>
        /// <param name="control">The associated control</param>
        /// <param name="image">The associated image</param>
        /// --------------------------------------------------------------------
        public bool AddControl(Control control, Image image)
        {
            return AddControl(control, null, image);
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Add a new control to the list. To active this new description tool, you
        /// must call the <see cref="EnableManagement"/> method
        /// </summary>
        /// <param name="control">The associated control</param>
        /// <param name="text">Hint text</param>
        /// <param name="image">The associated image</param>
        /// --------------------------------------------------------------------
        public bool AddControl(Control control, string text, Image image)
        {
            // Rejects a null control and a call with neither text nor image.
            if (control == null || (text == null && image == null ))
            {
                return false;
            }
            bool ret = false;
            Description d;

            // Text is kept only when there is a label to show it, and an image only when there is
            // a PictureBox. For example, an image-only call on a label-only manager leaves both
            // fields null and returns false.
            if ( ( text != null ) && ( mLabel != null ) )
            {
                d.text = text;
            }
            else
            {
                d.text = null;
            }

            if ( ( image != null ) && ( mBox != null ) )
            {
                d.image = image;
            }
            else
            {
                d.image = null;
            }
        
            if ((d.text != null) || (d.image != null))
            {
                try
                {
                    // Hashtable.Add throws for a control that is already registered, so a
                    // duplicate call is logged and returns false, and the existing description
                    // stays unchanged; UpdateControl is the way to change it.
                    mDescriptions.Add(control, d);
                    // Hooks the whole tree of the control's top-level window as it is at this
                    // moment, so the control should already be placed on its form; otherwise only
                    // the control itself is walked.
                    AddToControlList(control);
                    // The tick handler is attached only when the timer is not yet running, so it
                    // is attached once.
                    if (!mTimer.Enabled)
                    {
                        mTimer.Interval = 100;
                        mTimer.Tick += new EventHandler(TimerTickHandler);
                        mTimer.Start();
                    }
                    ret = true;
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }
            }

            return ret;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Remove a control from the list
        /// </summary>
        /// <param name="control">The associated control to remove</param>
        /// <returns>true if the specified control has been removed</returns>
        /// --------------------------------------------------------------------
        public bool DeleteControl(Control control)
        {
            if (control == null)
            {
                return false;
            }
            // Only the description is removed. The control stays hooked, so hovering it now
            // selects a described child under the cursor, its nearest described ancestor, or the
            // defaults.
            if (mDescriptions.Contains(control))
            {
                mDescriptions.Remove(control);
                // Always true after the Remove, so removing a registered control returns true.
                return !mDescriptions.Contains(control);
            }
            return false;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Update the information associated to a specified control
        /// </summary>
        /// <param name="control">The associated control</param>
        /// <param name="text">The new text to show for that control</param>
        /// --------------------------------------------------------------------
        public void UpdateControl(Control control, string text)
        {
            // Unregistered controls are ignored; AddControl must register them first.
            if (!mDescriptions.ContainsKey(control))
            {
                return;
            }
            // Description is a struct, so d is a copy; storing it back on the next lines is what
            // changes the table.
            Description d = (Description)mDescriptions[control];
            d.text = text;
            mDescriptions[control] = d;
            // Only the control under the cursor is redrawn; a null text shows the default text.
            if (control == mSelectedControl)
            {
                UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
            }
        }
        /// --------------------------------------------------------------------
        /// <summary>
        /// Update the information associated to a specified control
        /// </summary>
        /// <param name="control">The associated control</param>
        /// <param name="image">The new image to show for that control</param>
        /// --------------------------------------------------------------------
        public void UpdateControl(Control control, Image image)
        {
            if (!mDescriptions.ContainsKey(control))
            {
                return;
            }
            Description d = (Description)mDescriptions[control];
            d.image = image;
            mDescriptions[control] = d;
            // As in the text overload, a null image puts the default image back in the box if this
            // control is the one shown.
            if (control == mSelectedControl)
            {
                UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
            }
        }
        /// --------------------------------------------------------------------
        /// <summary>
        /// Update the information associated to a specified control
        /// </summary>
        /// <param name="control">The associated control</param>
        /// <param name="text">The new text to show for that control</param>
        /// <param name="image">The new image to show for that control</param>
        /// --------------------------------------------------------------------
        public void UpdateControl(Control control, string text, Image image)
        {
            if (!mDescriptions.Contains(control))
            {
                return;
            }
            Description d = (Description)mDescriptions[control];
            d.text = text;
            d.image = image;
            mDescriptions[control] = d;
            if (control == mSelectedControl)
            {
                UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// e.X and e.Y are relative to the sender; adding its Location gives the point in its
        /// parent's client coordinates, the space the sender's Bounds use. For a sender at (10,20)
        /// and a move at (5,5), the search starts with (15,25).
        /// </summary>
        private void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            Control cntl = sender as Control;
            if (cntl != null)
            {
                Control ret = 
                    FindControlInDescriptionList(
                        new Point(e.X + cntl.Location.X, e.Y + cntl.Location.Y), cntl);
                // No described control at or below the sender is under the cursor: fall back to
                // the closest described ancestor, or to null, which shows the defaults.
                if (ret == null)
                {
                    ret = FindFirstControlParentInDescriptionList(cntl);
                }
                SelectItem(ret);
            }
        }

        /// <summary>
        /// Depth-first search from baseControl for the deepest described, visible control that
        /// contains the point, given in baseControl's parent coordinates. A match among the
        /// children overrides baseControl itself, and the first child in the Controls collection
        /// that yields a match ends the loop.
        /// </summary>
        private Control FindControlInDescriptionList(Point mouse, Control baseControl)
        {
            if (baseControl == null)
            {
                return null;
            }
            Control ret = null;
            if (baseControl.Bounds.Contains(mouse) && mDescriptions.Contains(baseControl) && baseControl.Visible )
            {
                ret = baseControl;
            }
            foreach (Control control in baseControl.Controls)
            {
                // Converts to baseControl's client coordinates by subtracting its Location, so
                // with baseControl at (10,20) the point (15,25) becomes (5,5) for its children.
                // Children are searched even when baseControl itself does not contain the point.
                Point p = new Point(mouse.X - baseControl.Location.X, mouse.Y - baseControl.Location.Y);
                Control tmp = FindControlInDescriptionList(p, control);
                if (tmp != null)
                {
                    ret = tmp;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Starts at the parent, so the control itself is not considered; returns null when no
        /// ancestor is described.
        /// </summary>
        private Control FindFirstControlParentInDescriptionList(Control control)
        {
            if (control == null)
            {
                return null;
            }
            Control parent = control.Parent;
            while (parent != null && !mDescriptions.Contains(parent))
            {
                parent = parent.Parent;
            }
            return parent;
        }

        /// <summary>
        /// Cursor.Position is in screen coordinates, as are the Bounds of a top-level form, so this
        /// detects that the cursor has left every managed window. Mouse moves alone cannot detect
        /// this, because no MouseMove arrives once the cursor is outside.
        /// </summary>
        public void TimerTickHandler(object sender, EventArgs args)
        {
            bool bEmpty = true;
            foreach (Control control in mTopControls)
            {
                if (control.Bounds.Contains(Cursor.Position))
                {
                    bEmpty = false;
                }
            }
            if (bEmpty)
            {
                SelectItem(null);
            }
        }
        /// <summary>
        /// Stores the selection before updating, so UpdateControl can tell whether its control is
        /// the one on screen; null or an undescribed control shows the defaults.
        /// </summary>
        private void SelectItem(Control control)
        {
            mSelectedControl = control;
            if (control == null || !mDescriptions.Contains(control))
            {
                UpdateUI(null, null);
                return;
            }
            UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
        }

        /// <summary>
        /// A null argument means the default for that side, so a description with only text keeps
        /// the default image in the box; a missing label or box is skipped.
        /// </summary>
        private void UpdateUI(string text, Image image)
        {
            if (mLabel != null)
            {
                if (text == null)
                {
                    mLabel.Text = mDefaultText;
                }
                else
                {
                    mLabel.Text = text;
                }
            }

            if ( mBox != null )
            {
                if ( image == null )
                {
                    mBox.Image = mDefaultImage;
                }
                else
                {
                    mBox.Image = image;
                }
                // Read back from the box so that mCurrentImage always matches what is displayed.
                mCurrentImage = mBox.Image;
            }
        }

        /// <summary>
        /// Walks up to the top-level ancestor and hooks its whole tree, but only when the control
        /// is not already hooked. Controls added to a form after this call are hooked only when a
        /// later AddControl repeats the walk for one of them.
        /// </summary>
        private void AddToControlList(Control control)
        {
            if (control != null && !mControls.Contains(control))
            {
                Control top = control;
                while (top.Parent != null)
                {
                    top = top.Parent;
                }
                if (!mTopControls.Contains(top))
                {
                    mTopControls.Add(top);
                }
                AddControlAndChildren(top);
            }
        }

        private void AddControlAndChildren(Control control)
        {
            // The Contains check keeps a control from getting a second MouseMove subscription when
            // a tree is walked again; the recursion still descends, so newly added children get
            // hooked.
            if (!mControls.Contains(control))
            {
                mControls.Add(control);
                control.MouseMove += new MouseEventHandler(MouseMoveHandler);
            }
            foreach (Control tmpControl in control.Controls)
            {
                AddControlAndChildren(tmpControl);
            }
        }
        #endregion
    }
    #endregion
}
#endregion
