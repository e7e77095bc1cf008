/*
 * Shows a hover description for registered controls in a shared label and/or picture box, and
 * falls back to default text and image when nothing registered is under the mouse. AddControl
 * stores a text/image pair per control in mDescriptions, then hooks MouseMove on every control in
 * that control's top-level tree. On each move the handler hit-tests down from the sender to the
 * deepest visible registered control, or else climbs to the nearest registered ancestor, and
 * pushes that description through SelectItem and UpdateUI. A 100 ms timer resets to the defaults
 * once the cursor is outside every top-level control in mTopControls. Dispose unhooks the handlers
 * and stops the timer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	//----------------------------------------------------------------------
	public class ControlDescriptionManager : IDisposable
	{
		// internal struct
        private struct Description
        {
            /// <summary>
            /// Null means "show the default" for that part when this entry is displayed.
            /// </summary>
            public string text;
            public Image image;
        }

		// member
        private PictureBox      mBox                = null;
        /// <summary>
        /// Either target may be null; AddControl then drops the matching part of every description,
        /// so a control only gets registered if it has something that can be shown.
        /// </summary>
        private Label           mLabel              = null;
        private string          mDefaultText        = null;
        private Image           mDefaultImage       = null;
        /// <summary>
        /// The image last placed in the box, compared with mDefaultImage to tell whether the box is
        /// currently showing the default.
        /// </summary>
        private Image           mCurrentImage       = null;
        /// <summary>
        /// The control whose description is on screen, or null when the defaults are shown; the
        /// UpdateControl overloads use it to refresh the display in place.
        /// </summary>
        private Control         mSelectedControl    = null;
        /// <summary>
        /// Keyed by control; values are boxed Description structs, so reading one gives a copy that
        /// must be stored back after changes.
        /// </summary>
        private Hashtable       mDescriptions       = new Hashtable();
        /// <summary>
        /// Every control whose MouseMove is hooked, kept so Cleanup can unhook them and so no
        /// control is hooked twice.
        /// </summary>
        private ArrayList       mControls           = new ArrayList();
        /// <summary>
        /// Root controls of each hooked tree; the timer compares their Bounds with the cursor to
        /// decide when to deselect.
        /// </summary>
        private ArrayList       mTopControls        = new ArrayList();
        private Timer           mTimer              = new Timer();

		//----------------------------------------------------------------------
        public ControlDescriptionManager(PictureBox box)
        {
            mBox = box;
            if (mBox != null)
            {
                // The box's starting image becomes the fallback shown whenever no registered
                // control is hovered.
                mDefaultImage = mBox.Image;
            }
            mCurrentImage = mDefaultImage;
        }

		//----------------------------------------------------------------------
        public ControlDescriptionManager(Label label)
        {
            mLabel = label;
            if (label != null)
            {
                // The label's starting text becomes the fallback shown whenever no registered
                // control is hovered.
                mDefaultText = label.Text;
            }
        }

		//----------------------------------------------------------------------
        public ControlDescriptionManager(PictureBox box, Label label)
        {
            mBox = box;
            mLabel = label;

            if (label != null)
            {
                mDefaultText = label.Text;
            }
            if (box != null)
            {
                mDefaultImage = box.Image;
            }

            mCurrentImage = mDefaultImage;
        }

		//----------------------------------------------------------------------
        ~ControlDescriptionManager()
        {
	        Cleanup();
        }

		//----------------------------------------------------------------------
	    public void	Dispose()
	    {
		    Cleanup();
		    GC.SuppressFinalize(this);
	    }

		//----------------------------------------------------------------------
	    void Cleanup()
	    {
		    // mTimer is nulled after disposal, so a second call from the finalizer after Dispose
		    // skips this block.
		    if(mTimer != null)
		    {
			    if(mTimer.Enabled)
			    {
				    mTimer.Tick -= new System.EventHandler(this.TimerTickHandler);
				    mTimer.Stop();
			    }
			    mTimer.Dispose();
			    mTimer = null;
		    }

		    foreach (Control control in mControls)
		    {
		        // Each handler removal is wrapped on its own, so a failure on one control still
		        // lets the rest be unhooked.
		        try
		        {
                    control.MouseMove -= new MouseEventHandler(this.MouseMoveHandler);
                }
                catch{}
		    }
		    mControls.Clear();

			mDescriptions.Clear();
	    }

		//----------------------------------------------------------------------
        public Image DefaultImage
        {
            set
            {
                // Captured before the field changes: only a box that was showing the old default
                // gets the new one, so a hover image on screen is left in place.
                bool reset = (mCurrentImage == mDefaultImage);

                mDefaultImage = value;
                if (mBox != null)
                {
                    if (reset)
                    {
                        SetImage(mDefaultImage);
                        mCurrentImage = mDefaultImage;
                    }
                }
            }
            get
            {
                return mDefaultImage;
            }
        }

		//----------------------------------------------------------------------
        public string DefaultText
        {
            set
            {
                mDefaultText = value;
                if (mLabel != null)
                {
                    // The label is written at once, even if a control's description is currently
                    // displayed; the next hover update replaces it again.
                    mLabel.Text = mDefaultText;
                }
            }
            get
            {
                return mDefaultText;
            }
        }

		//----------------------------------------------------------------------
        public bool AddControl(Control control, string text)
        {
            return AddControl(control, text, null);
        }

		//----------------------------------------------------------------------
        public bool AddControl(Control control, Image image)
        {
            return AddControl(control, null, image);
        }

		//----------------------------------------------------------------------
        public bool AddControl(Control control, string text, Image image)
        {
            // A control with neither text nor image has nothing to show, so it is rejected with
            // false before any state changes.
            if ((control == null) || ((text == null) && (image == null)))
            {
                return false;
            }

            bool ret = false;

            Description description;
            // Text is kept only if there is a label to show it, and likewise the image only with a
            // box; e.g. text plus image with a label-only manager stores just the text.
            if ((text != null) && (mLabel != null))
            {
                description.text = text;
            }
            else
            {
                description.text = null;
            }

            if ((image != null) && (mBox != null))
            {
                description.image = image;
            }
            else
            {
                description.image = null;
            }

            // If filtering left nothing displayable, the call returns false without registering
            // the control.
            if ((description.text != null) || (description.image != null))
            {

                try
                {
                    if (!mDescriptions.ContainsKey(control))
                    {
                        mDescriptions.Add(control, description);

                        AddToControlList(control);

                        // The Tick handler is attached only while the timer is stopped, so after
                        // the first registration later ones neither restart nor re-subscribe it.
                        if (mTimer.Enabled == false)
                        {
                            // The cursor is polled every 100 milliseconds to catch it leaving the
                            // form, since MouseMove stops firing once the pointer is outside the
                            // hooked controls.
                            mTimer.Interval = 100;
                            mTimer.Tick += new EventHandler(this.TimerTickHandler);
                            mTimer.Start();
                        }
						ret = true;
                    }
                    else
                    {
                        // An already registered control is updated with the raw text and image
                        // arguments, not the filtered ones, and the method still returns false.
                        UpdateControl(control, text, image);
                    }
                }
                catch(Exception e)
                {
                    Log.WriteException(e);
                }
			}

			return ret;
		}

		//----------------------------------------------------------------------
        public bool DeleteControl(Control control)
        {
            if (control == null)
            {
                return false;
            }

            if (mDescriptions.Contains(control))
            {
                // Only the description is removed; the control stays hooked in mControls and
                // mTopControls, and hit-tests simply skip it from now on.
                mDescriptions.Remove(control);
                return !mDescriptions.Contains(control);
            }
            return false;
        }

		//----------------------------------------------------------------------
        void AddToControlList(Control control)
        {
            // A control already in mControls was hooked together with its whole tree, so the root
            // walk is skipped.
            if ((control != null) && !mControls.Contains(control))
            {
                Control parentControl = control;
                while (parentControl.Parent != null)
                {
                    parentControl = parentControl.Parent;
                }
                if (!mTopControls.Contains(parentControl))
                {
                    mTopControls.Add(parentControl);
                }
                // Hooking from the root rather than the control itself means moves over any
                // sibling or the form background also reach MouseMoveHandler, which can then
                // resolve or clear the selection.
                AddControlAndChildren(parentControl);
            }
        }

		//----------------------------------------------------------------------
        void AddControlAndChildren(Control control)
        {
            // The Contains check keeps a shared subtree from getting a second MouseMove
            // subscription, while the recursion still continues into its children.
            if (!mControls.Contains(control))
            {
                mControls.Add(control);
                control.MouseMove += new MouseEventHandler(this.MouseMoveHandler);
            }

            foreach (Control childControl in control.Controls)
            {
                AddControlAndChildren(childControl);
            }
        }

		//----------------------------------------------------------------------
        public void UpdateControl(Control control, string text)
        {
            if (!mDescriptions.ContainsKey(control))
            {
                return;
            }
            else
            {
                // Description is a struct, so this is an unboxed copy; without the write-back
                // below the change would be lost.
                Description description = (Description)mDescriptions[control];
                description.text = text;
                mDescriptions[control] = description;

                // update the UI if the mouse is on this control
                if (control == mSelectedControl)
                {
					UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
                }
            }
        }

		//----------------------------------------------------------------------
        public void UpdateControl(Control control, Image image)
        {
            if (!mDescriptions.ContainsKey(control))
            {
                return;
            }
            else
            {
                Description description = (Description)mDescriptions[control];
                description.image = image;
                mDescriptions[control] = description;

                // update the UI if the mouse is on this control
                if (control == mSelectedControl)
                {
					UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
                }
            }
        }

		//----------------------------------------------------------------------
        public void UpdateControl(Control control, string text, Image image)
        {
            // Unregistered controls are ignored here, so AddControl remains the only way to
            // register one.
            if (!mDescriptions.Contains(control))
            {
                return;
            }
            else
            {
                Description description = (Description)mDescriptions[control];
                description.text = text;
                description.image = image;
                mDescriptions[control] = description;

                // update the UI if the mouse is on this control
                if (control == mSelectedControl)
                {
					UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
                }
            }
        }

		//----------------------------------------------------------------------
        private void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            Control ctrl = sender as Control;
            Control itemCtrl = null;

            if(ctrl != null)
            {
		        // MouseEventArgs are relative to the sender's client area; adding the sender's
		        // Location puts the point in its parent's coordinates, the space of ctrl.Bounds.
		        // Example: sender at (10,20), mouse at (5,5) gives (15,25).
		        Point mouse = new Point(e.X + ctrl.Location.X, e.Y + ctrl.Location.Y);
                itemCtrl = FindControlInDescriptionList(mouse, ctrl);
		        if(itemCtrl == null)
		        {
			        // search up the tree for a parent control where the mouse pointer is in it's "dead zone"
			        itemCtrl = FindFirstControlParentInDescriptionList(ctrl);
		        }

                SelectItem(itemCtrl);
            }
        }

		//----------------------------------------------------------------------
        private Control FindControlInDescriptionList(Point mouse, Control baseControl)
        {
            if(baseControl == null)
            {
                return null;
            }

            Control ret = null;

            // mouse must be in baseControl's parent coordinates; outside the bounds, the whole
            // subtree is skipped.
            if (baseControl.Bounds.Contains(mouse))
            {
                // Do the control itself
                if (mDescriptions.Contains(baseControl) && baseControl.Visible)
                {
                    ret = baseControl;
                }

                foreach (Control childControl in baseControl.Controls)
                {
                    // Subtracting the base Location converts back into the base's own coordinates,
                    // the space of its children's Bounds; (15,25) with base at (10,20) becomes
                    // (5,5).
                    Point relativeMouse = new Point(mouse.X-baseControl.Location.X, mouse.Y-baseControl.Location.Y);
                    Control childRet = FindControlInDescriptionList(relativeMouse, childControl);
                    if (childRet != null)
                    {
                        // A registered descendant under the point wins over the base, and the
                        // first child in the Controls collection that matches stops the search.
                        ret = childRet;
                        break;
                    }
                }
            }

            return ret;
        }

		//----------------------------------------------------------------------
        private Control FindFirstControlParentInDescriptionList(Control control)
        {
            if (control == null)
            {
                return null;
            }

            Control parentControl = control.Parent;
            // Climbs until it finds a registered ancestor or runs out of parents, returning null
            // in that case so the defaults are shown.
            while ((parentControl != null) && !mDescriptions.Contains(parentControl) )
            {
                // Get the parent control
                parentControl = parentControl.Parent;
            }

            return parentControl;
        }

		//----------------------------------------------------------------------
        public void TimerTickHandler(object sender, System.EventArgs args)
        {
            bool deselect = true;

            // Any one top-level control containing the cursor keeps the current selection; the
            // selection is cleared only when the cursor is outside all of them.
            foreach (Control ctrl in mTopControls)
            {
		        // Cursor.Position is in screen coordinates, and Bounds is in the parent's
		        // coordinates, which for a parentless root are screen coordinates too.
		        if (ctrl.Bounds.Contains(Cursor.Position))
		        {
                    deselect = false;
		        }
            }

            if (deselect)
            {
                SelectItem(null);
            }
        }

		//----------------------------------------------------------------------
        private void SelectItem(Control control)
        {
            mSelectedControl = control;

            // Both null and a control whose description was deleted fall back to the defaults.
            if ((control == null) || !mDescriptions.Contains(control))
            {
                UpdateUI(null, null);
            }
            else
            {
                UpdateUI(((Description)mDescriptions[control]).text, ((Description)mDescriptions[control]).image);
            }
        }

		//----------------------------------------------------------------------
        private void UpdateUI(string text, Image image)
        {
            if (mLabel != null)
            {
                // A null part means the default is shown, so an image-only description still
                // resets the label to mDefaultText.
                if (text == null)
                {
                    SetDescription(mDefaultText);
                }
                else
                {
                    SetDescription(text);
                }
            }

            if (mBox != null)
            {
                if (image == null)
                {
                    SetImage(mDefaultImage);
                }
                else
                {
                    SetImage(image);
                }
                // Reads the box back instead of the argument, so mCurrentImage matches what is
                // actually displayed.
                mCurrentImage = mBox.Image;
            }
        }

		//----------------------------------------------------------------------
        private void SetDescription(string text)
        {
            // Assigns only on change, so repeated mouse moves over the same control do not rewrite
            // the property.
            if (mLabel.Text != text)
            {
                mLabel.Text = text;
            }
        }

		//----------------------------------------------------------------------
        private void SetImage(Image image)
        {
            if (mBox.Image != image)
            {
                mBox.Image = image;
            }
        }
    }
}
