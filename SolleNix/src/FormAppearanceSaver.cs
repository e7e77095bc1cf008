/*
 * Saves a Windows Forms form's window state and normal-size desktop bounds under an
 * HKEY_CURRENT_USER registry subkey, and restores them the next time the form loads. The component
 * is an extender provider that gives forms a RegistryPath property. Setting a non-empty path at
 * run time attaches the component to that form and subscribes to its Load, Closing,
 * LocationChanged and SizeChanged events. Load reads the saved values, the move and resize
 * handlers keep mState and mFormBounds current while the window is Normal, and Closing writes both
 * back. The path and the attached form each live in a single field, so one instance serves one
 * form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace SolleNix
{

    /// <summary>
    /// The RegistryPath extender property is backed by the GetRegistryPath/SetRegistryPath pair
    /// below, and CanExtend offers it only to Form instances.
    /// </summary>
    [ProvideProperty("RegistryPath",typeof(System.ComponentModel.Component))]
    public class FormAppearanceSaver : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider
    {
        /// <summary>
        /// Adding itself to the container ties this component's disposal to the container's.
        /// </summary>
        public FormAppearanceSaver(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            InitializeComponent();
        }

        public FormAppearanceSaver()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion


        #region IExtenderProvider Members
        bool System.ComponentModel.IExtenderProvider.CanExtend(object extendee)
        {
            return (extendee is Form);
        }
        #endregion


        #region members
        /// <summary>
        /// One value is shared by every extended form; GetRegistryPath returns it whatever form is
        /// passed in.
        /// </summary>
        private string mRegistryPath = string.Empty;

        private const string StateRegName = "FormState";
        private const string BoundsRegName = "Bounds";

        private System.ComponentModel.Container components = null;
        private Form mForm = null;
        /// <summary>
        /// Holds the last bounds seen while the form was Normal, so the saved rectangle is the
        /// normal-size one even if the form closes maximized or minimized.
        /// </summary>
        private Rectangle mFormBounds;
        private FormWindowState mState;
        #endregion


        #region helper functions

        /// <summary>
        /// Runs once, from SetRegistryPath, when the first form is attached; the handlers are never
        /// unsubscribed here.
        /// </summary>
        private void RegisterEventsOnForm()
        {
            mForm.Load += new EventHandler(LoadHandler);
            mForm.Closing += new System.ComponentModel.CancelEventHandler(ClosingHandler);
            mForm.LocationChanged += new EventHandler(LocationChangedHandler);
            mForm.SizeChanged += new EventHandler(SizeChangedHandler);
        }


        private void LoadHandler(object sender, System.EventArgs args)
        {
            bool success = false;

            FormWindowState state = FormWindowState.Normal;
            Rectangle bounds = new Rectangle(0, 0, 0, 0);

            // OpenSubKey gives null when the subkey does not exist yet, as on first run, and the
            // form then keeps its designed placement.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(mRegistryPath);
            if (key != null)
            {
                try
                {
                    string[] names;
                    names = key.GetValueNames();
                    // Both named values must exist; if either is missing, success stays false.
                    if (Array.IndexOf(names, StateRegName) != -1 && Array.IndexOf(names, BoundsRegName) != -1)
                    {
                        // The state was written as a 32-bit integer, so the boxed value unboxes to
                        // the enum; if it throws, the finally block still closes the key.
                        state = (FormWindowState)key.GetValue(StateRegName);
                        byte[] boundsArray = key.GetValue(BoundsRegName) as byte[];

                        // Exactly 16 bytes are required: four 32-bit integers in X, Y, Width,
                        // Height order, as ClosingHandler writes them. Bounds (10, 20, 300, 200)
                        // make 16 bytes; any other length is ignored and the current placement is
                        // used.
                        if (null != boundsArray && boundsArray.Length == 4 * sizeof(int))
                        {
                            MemoryStream memStm = new MemoryStream(boundsArray);
                            BinaryReader reader = new BinaryReader(memStm);

                            bounds = new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
                            success = true;
                        }
                    }
                }
                finally
                {
                    key.Close();
                }
            }

            if (success)
            {
                // Bounds go on before the state, so a form saved as Maximized first gets its
                // normal-size rectangle and then maximizes.
                mForm.DesktopBounds = mFormBounds = bounds;
                mForm.WindowState = mState = state;
            }
            else
            {
                // With no usable saved data, tracking starts from the current placement, so
                // closing without moving or resizing still writes valid values.
                mState = mForm.WindowState;
                mFormBounds = mForm.DesktopBounds;
            }
        }

        private void LocationChangedHandler(object sender, EventArgs args)
        {
            mState = mForm.WindowState;
            // Only a Normal window's bounds are recorded, so maximizing or minimizing never
            // overwrites the last normal-size rectangle.
            if (mState == FormWindowState.Normal)
            {
                mFormBounds = mForm.DesktopBounds;
            }
        }

        private void SizeChangedHandler(object sender, EventArgs args)
        {
            mState = mForm.WindowState;
            if (mState == FormWindowState.Normal)
            {
                mFormBounds = mForm.DesktopBounds;
            }
        }

        private void ClosingHandler(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // Takes the final state and, if it is Normal, the final bounds before writing them.
            mState = mForm.WindowState;
            if (mForm.WindowState == FormWindowState.Normal)
            {
                mFormBounds = mForm.DesktopBounds;
            }

            // CreateSubKey opens the subkey or creates it, so the first close creates the values
            // that LoadHandler reads on the next run.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(mRegistryPath);
            if (key != null)
            {
                try
                {
                    // Stored as an integer so LoadHandler can cast it back to FormWindowState.
                    key.SetValue(StateRegName, (int)mState);
                    MemoryStream memStm = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(memStm);

                    // The write order must match the four ReadInt32 calls in LoadHandler.
                    writer.Write(mFormBounds.X);
                    writer.Write(mFormBounds.Y);
                    writer.Write(mFormBounds.Width);
                    writer.Write(mFormBounds.Height);
                    // Flush pushes any buffered bytes into the stream before ToArray copies them.
                    writer.Flush();

                    key.SetValue(BoundsRegName, memStm.ToArray());
                }
                finally
                {
                    key.Close();
                }
            }
        }
        #endregion

        #region properties

        [Category("Appearance"), Description("The location in the Windows registry under HKEY_CURRENT_USER where the form appearance information will be stored.")]
        public string GetRegistryPath(System.ComponentModel.Component form)
        {
            return mRegistryPath;
        }

        public void SetRegistryPath(System.ComponentModel.Component form, string value)
        {
            // A null value is stored as an empty path.
            if (null == value)
            {
                value = string.Empty;
            }

            mRegistryPath = value;

            // A form is attached only at run time, only when none is attached yet, and only for a
            // non-empty path. Later calls change just the path used for the form already attached.
            if (false == DesignMode
                && null == mForm
                && null != form
                && 0 < mRegistryPath.Length)
            {
                mForm = (Form)form;
                RegisterEventsOnForm();
            }
        }
        
        public void ResetRegistryPath()
        {
            mRegistryPath = string.Empty;
        }
        public bool ShouldSerializeRegistryPath()
        {
            return string.Empty == mRegistryPath;
        }
        #endregion
    }
}
