/*
 * A borderless, top-most form that covers one display's whole area and paints markers that
 * identify its outputs. It then asks the user, once, whether the outputs are in the right order.
 * After Load has sized the form, brought each output's desktop to the top and hooked
 * Application.Idle, IdleHandler unhooks itself and shows the prompt. The answer either closes the
 * form, saves the current layout, swaps the two outputs and applies the change, or opens
 * FormMergeOutputsLayout so the user can reorder the outputs. The painted image is built once on
 * first paint and kept in mBackupBitmap until the form is disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.UI
{
    public class FormIdentifyDisplayAreas : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;

        private IPowerDeskCompatibleDisplay mPDDisplay;

        private DisplayOutputsIdentifier mDisplayOutputsIdentifier;

        private bool mDisplayMoreDetails;

        /// <summary>
        /// Kept so FormMergeLayout_Closed can unhook its Closed event.
        /// </summary>
        private FormMergeOutputsLayout mFormMergeLayout;

        /// <summary>
        /// Cached image of the output markers, created on first paint and reused for every later
        /// paint.
        /// </summary>
        private Bitmap mBackupBitmap;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Unhooks the idle handler in case the form is disposed before the first idle
                // event arrives.
                System.Windows.Forms.Application.Idle -= new EventHandler(IdleHandler);

                if (components != null) 
                {
                    components.Dispose();
                }

                if (mBackupBitmap != null)
                {
                    mBackupBitmap.Dispose();
                    mBackupBitmap = null;
                }
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIdentifyDisplayAreas));
            this.SuspendLayout();
            // 
            // FormIdentifyDisplayAreas
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIdentifyDisplayAreas";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Re-order Displays";
            this.Load += new System.EventHandler(this.FormIdentifyDisplayAreas_Load);

            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The identifier is created before InitializeComponent because painting and the merge
        /// layout form both depend on it.
        /// </summary>
        public FormIdentifyDisplayAreas(IPowerDeskCompatibleDisplay pdDisplay)
        {
            mPDDisplay = pdDisplay;
            mDisplayOutputsIdentifier = new DisplayOutputsIdentifier(mPDDisplay);

            InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// The form takes the display's rectangle in desktop coordinates, so it covers exactly that
        /// display.
        /// </summary>
        private void FormIdentifyDisplayAreas_Load(object sender, EventArgs e)
        {
            Size = mPDDisplay.Area.Size;
            Location = mPDDisplay.Area.Location;

            ShowDesktop();
            TopMost = true;

            Win32Windows.SetForegroundWindow(Handle);

            System.Windows.Forms.Application.Idle += new EventHandler(IdleHandler);
        }

        /// <summary>
        /// Removing the handler first makes the prompt appear only once, on the first idle after
        /// Load, once the form has been shown and painted.
        /// </summary>
        private void IdleHandler(object sender, EventArgs args)
        {
            System.Windows.Forms.Application.Idle -= new EventHandler(IdleHandler);

            try
            {
                string title = StaticManagers.StringManager.GetString(@"FormIdentifyDisplayArea.Prompt.Title");
                string textDialogIdentifyDisplayArea;

                int cAttachedOutputs = mPDDisplay.AttachedOutputs.Length;
                // With exactly two outputs, the wrong order can only be the swapped one, so a
                // separate prompt text is used. Any other count falls to the merge layout form
                // below.
                if (cAttachedOutputs == 2)
                {
                    textDialogIdentifyDisplayArea = StaticManagers.StringManager.GetString(@"FormIdentifyDisplayArea.Prompt.TextFor2Displays");
                }
                else
                {
                    textDialogIdentifyDisplayArea = StaticManagers.StringManager.GetString(@"FormIdentifyDisplayArea.Prompt.Text");
                }

                IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDDisplay.PowerDeskCompatibleAdapter);
                DialogResultEx result = MessageBoxEx.ShowOwned(this, textDialogIdentifyDisplayArea, title, MessageBoxExButtons.ButtonsYesNo, MessageBoxIcon.Question, MessageBoxExDefaultButton.Button2);
                // Yes closes the form with nothing changed. The default button is the second one,
                // so pressing Enter takes the other path.
                if (result == DialogResultEx.Yes)
                {
                    Close();
                }
                else if (result == DialogResultEx.Continue)
                {
                    // Stores the adapter's current desktop mode and display setup as the merge
                    // output layout.
                    IdentifyDisplayAreasLauncher.SaveMergeOutputLayout(mPDDisplay.PowerDeskCompatibleAdapter,
                        settings.DesktopMode,
                        settings.DisplaySetup);
                    Close();
                }
                else if (cAttachedOutputs == 2)
                {
                    // Swaps the first two entries of the first layout's output sequence. For
                    // example, {0, 1} becomes {1, 0}.
                    Escapes.DisplaySetup displaySetup = settings.DisplaySetup;
                    byte aux = displaySetup.oLayouts[0].aiOutputSequence[0];
                    displaySetup.oLayouts[0].aiOutputSequence[0] = displaySetup.oLayouts[0].aiOutputSequence[1];
                    displaySetup.oLayouts[0].aiOutputSequence[1] = aux;
                    settings.DisplaySetup = displaySetup;

                    // The swapped setup is saved only when Applier.Test accepts it, but Apply
                    // below runs either way.
                    if (Applier.Test(settings, false))
                    {
                        IdentifyDisplayAreasLauncher.SaveMergeOutputLayout(mPDDisplay.PowerDeskCompatibleAdapter,
                                                                           settings.DesktopMode,
                                                                           displaySetup);
                    }
                    Applier.Apply(this, settings);

                    Close();
                }
                else
                {
                    // For layouts that cannot be fixed by a swap, the user reorders outputs in a
                    // child form. This form stays open until that form closes.
                    mFormMergeLayout = new FormMergeOutputsLayout(mPDDisplay, mDisplayOutputsIdentifier.IndexTranslator);
                    mFormMergeLayout.DisplayMoreDetails = mDisplayMoreDetails;
                    mFormMergeLayout.Closed += new EventHandler(FormMergeLayout_Closed);
                    mFormMergeLayout.Owner = this;
                    mFormMergeLayout.Show();
                }
            }
            catch (DriverStateInvalidException ex)
            {
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowOwnedWithDetails(this, 
                    StaticManagers.StringManager.GetString(@"Message.Text.Error"), 
                    ex.Message, 
                    StaticManagers.StringManager.GetString(@"Message.Caption.Error"), 
                    MessageBoxExButtons.ButtonsOk, MessageBoxIcon.Error);
                Log.WriteException(ex);
            }

        }

        /// <summary>
        /// Closing the merge layout form also closes this one. The event is unhooked first so the
        /// child form no longer refers to this handler.
        /// </summary>
        private void FormMergeLayout_Closed(object sender, EventArgs args)
        {
            mFormMergeLayout.Closed -= new EventHandler(FormMergeLayout_Closed);

            Close();
        }

        /// <summary>
        /// Skipping the background erase means OnPaint's full-size image is the only drawing, so
        /// the display does not flash before the markers appear.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            //nop; (To prevent background erasing)
        }

        /// <summary>
        /// Creating the image needs a Graphics object that is compatible with the screen, so it is
        /// done lazily on the first paint and not in the constructor.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (mBackupBitmap == null)
            {
                mBackupBitmap = CreateImage(e.Graphics);
            }
            e.Graphics.DrawImage(mBackupBitmap, 0, 0);
        }

        /// <summary>
        /// Write-only flag that is passed to FormMergeOutputsLayout. It has to be set before the
        /// idle handler runs for it to take effect.
        /// </summary>
        public bool DisplayMoreDetails
        {
            set
            {
                mDisplayMoreDetails = value;
            }
        }

        #region Private methods

        /// <summary>
        /// The bitmap matches the display area's size, which Load also gives the form, so the
        /// client-rectangle fill covers it.
        /// </summary>
        private Bitmap CreateImage(Graphics graphics)
        {
            Rectangle rect = mPDDisplay.Area;
            System.Drawing.Size size = rect.Size;
            Bitmap bitmap = new System.Drawing.Bitmap(size.Width, size.Height, graphics);

            Graphics g = Graphics.FromImage(bitmap);
            
            Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkBlue);
            g.FillRectangle(brush, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
            brush.Dispose();

            // Draws each output's identifying marker in its upper-left corner on top of the dark
            // blue fill.
            mDisplayOutputsIdentifier.IdentifyOutputs(g, IdentificationPosition.UpperLeft);

            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Sets OnTop for the desktop of every attached output, leaving any desktop that is already
        /// on top untouched.
        /// </summary>
        private void ShowDesktop()
        {
            foreach (IAttachedOutput attachedOutput in mPDDisplay.AttachedOutputs)
            { 
                IDesktop desktop = DesktopSingleton.GetInstance(mPDDisplay.PowerDeskCompatibleAdapter,attachedOutput);
                if (desktop.OnTop != true) 
                {
                    desktop.OnTop = true;
                }

            }
        }


        #endregion
	}
}
