/*
 * Covers one display's whole area with a topmost borderless window, draws markers identifying each
 * attached output, then asks the user whether to reorder the outputs. Load sizes and places the
 * form, brings each output's desktop to the top and registers a one-shot Idle handler. That
 * handler picks the prompt by output count and acts on Yes, No or Ignore. With exactly two
 * outputs, Yes swaps the first layout's output sequence, saves the result only if it tests valid,
 * and applies the settings. With any other count it opens a non-modal layout form, and closing
 * that form closes this one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

using Matrox.PowerDesk.Win32Wrapper;


namespace Matrox.PowerDesk.UI
{
	public class FormIdentifyDisplayAreas : System.Windows.Forms.Form
	{
		private IPowerDeskCompatibleDisplay               mPDDisplay = null;

		/// <summary>
		/// Built from the same display; it draws the output markers and supplies the index
		/// translator handed to the layout form.
		/// </summary>
		private DisplayOutputsIdentifier				  mDisplayOutputsIdentifier = null;

        /// <summary>
        /// Copied to the layout form only when that form is created, so a value set after the
        /// prompt has run has no effect.
        /// </summary>
        private bool                                      mDisplayMoreDetails = false;

        private FormMergeOutputsLayout                    mFormMergeLayout = null;

        /// <summary>
        /// The full-screen rendering, built once on the first paint, reused by every later paint
        /// and released in Dispose.
        /// </summary>
        private Bitmap                                    mBackupBitmap = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public FormIdentifyDisplayAreas(IPowerDeskCompatibleDisplay pdDisplay)
		{
            mPDDisplay = pdDisplay;

            mDisplayOutputsIdentifier = new DisplayOutputsIdentifier(mPDDisplay);

			InitializeComponent();

            // Double-buffered user painting, together with the empty OnPaintBackground, lets each
            // paint copy the cached bitmap without a background erase first.
            this.SetStyle( ControlStyles.AllPaintingInWmPaint |
                           ControlStyles.UserPaint |
                           ControlStyles.DoubleBuffer,
                           true );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                // Covers disposal before the first idle pass ran; removing a delegate that is not
                // subscribed does nothing.
                Application.Idle -= new EventHandler(this.IdleHandler);

                if (components != null) 
			    {
				    components.Dispose();
			    }

                // Release the backup bitmap if necessary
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
            ResourceManager resources = new System.Resources.ResourceManager(typeof(FormIdentifyDisplayAreas));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIdentifyDisplayAreas";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Re-order Displays";
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.AutoScale = false;
            this.Load += new System.EventHandler(this.FormIdentifyDisplayAreas_Load);

        }
		#endregion


        private void FormIdentifyDisplayAreas_Load(object sender, System.EventArgs e)
		{
            //
            // Set up the size and location of the form, then show the desktop of each output.
            //

            this.Size = mPDDisplay.Area.Size;
            // The form takes the display's whole area, the same size CreateImage uses for the
            // bitmap.
            this.Location = mPDDisplay.Area.Location;

            ShowDesktop();
            this.TopMost = true;
            Matrox.PowerDesk.Win32Wrapper.Win32Windows.SetForegroundWindow(this.Handle); 

            // The prompt is deferred to the first Idle event so the form is shown and painted with
            // its markers before the modal box blocks.
            Application.Idle += new EventHandler(this.IdleHandler);

        }


        private void IdleHandler(object sender, EventArgs args)
        {
            // Unsubscribes first so the prompt appears only once; a new delegate for the same
            // method removes the earlier subscription.
            Application.Idle -= new EventHandler(this.IdleHandler);
            try
            {
            string dialoghost_title = StaticManagers.StringManager.GetString("FormIdentifyDisplayArea.Prompt.Title");
            string dialoghost_message;

            int outputcount = mPDDisplay.AttachedOutputs.Length;
            // Two outputs get wording for a simple swap; every other count, including one, gets
            // the general text.
            if (outputcount == 2)
            {
                dialoghost_message = StaticManagers.StringManager.GetString("FormIdentifyDisplayArea.Prompt.TextFor2Displays");
            }
            else
            {
                dialoghost_message = StaticManagers.StringManager.GetString("FormIdentifyDisplayArea.Prompt.Text");
            }

            // Read once; the branches below save, change or apply this same object.
            IPowerDeskCompatibleAdapterSettings data = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDDisplay.PowerDeskCompatibleAdapter);

            DialogResultEx response_to_open_modal_dialogbox = SolleNix.MessageBoxEx.ShowOwned
                (this, dialoghost_message, dialoghost_title,
                MessageBoxExButtons.YesNoIgnore, MessageBoxIcon.Question,
                MessageBoxExDefaultButton.Button2);

            // No closes the overlay without saving anything.
            if (response_to_open_modal_dialogbox == SolleNix.DialogResultEx.No)
            {
                this.Close();
                return;
            }
            // Ignore keeps the current order but still saves the present setup through the layout
            // form's save routine before closing.
            if (response_to_open_modal_dialogbox == SolleNix.DialogResultEx.Ignore)
            {
                FormMergeOutputsLayout.SaveDesktopMode(data, data.DisplaySetup);
                this.Close();
                return;
            }

            if (outputcount == 2)
            {
                // adjustment for the scenario of 2 outputs, in which case the reordered position is obvious: we simply switch to the other index

                DisplaySetup setup = data.DisplaySetup;
                // swap the output indexes since we only support 2 monitors in this scenario
                byte bidx = setup.oLayouts[0].aiOutputSequence[0];
                // Example: a sequence starting 1, 0 becomes 0, 1; only the first layout's first
                // two entries are touched.
                setup.oLayouts[0].aiOutputSequence[0] = setup.oLayouts[0].aiOutputSequence[1];
                setup.oLayouts[0].aiOutputSequence[1] = bidx;
                // Assigned back so the test, save and apply below all see the swapped order.
                data.DisplaySetup = setup;
                // The swapped order is saved only when this test passes, while Apply below runs in
                // either case.
                bool valid = Applier.Test(data, false);
                if (valid == true)
                {
                    FormMergeOutputsLayout.SaveDesktopMode(data, setup);
                }

                Applier.Apply(this, data);

                this.Close();
                return;
            }

            // else, the common case is to open the layout dialogbox

            mFormMergeLayout = new FormMergeOutputsLayout(mPDDisplay, mDisplayOutputsIdentifier.IndexTranslator);
            mFormMergeLayout.DisplayMoreDetails = mDisplayMoreDetails;
            mFormMergeLayout.Closed += new EventHandler(this.FormMergeLayout_Closed);
            // Owned by this topmost form so it stays above the overlay; Show does not block, so
            // the handler returns and this form stays open until FormMergeLayout_Closed runs.
            mFormMergeLayout.Owner = this;
            mFormMergeLayout.Show();
            }
			catch (DriverStateInvalidException dsiex)
			{
                // A driver-state failure is only logged, with no message box.
                Log.WriteException(dsiex);
				return;
			}
            catch (Exception ex)
            {
				// Any other failure is shown with its exception message as details and then
				// logged.
				SolleNix.MessageBoxEx.ShowOwnedWithDetails (this,
                    StaticManagers.StringManager.GetString ("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString ("Message.Caption.Error"),
                    MessageBoxExButtons.OK, MessageBoxIcon.Error);

                Log.WriteException(ex);
				return;
			}
        }

        private void FormMergeLayout_Closed(object sender, System.EventArgs args)
        {
            // Detaches before closing so the layout form no longer holds this form's handler.
            mFormMergeLayout.Closed -= new EventHandler(this.FormMergeLayout_Closed);
            this.Close();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        { 
            // ignore the entire on paint background event
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Built on the first paint because the bitmap takes its resolution from the paint
            // Graphics; later paints only copy it.
            if(mBackupBitmap == null)
            {
                mBackupBitmap = CreateImage(e.Graphics);
            }

            // Drawn at the client origin; Load sized the form to the display area, so the bitmap
            // fills the window.
            e.Graphics.DrawImage(mBackupBitmap, 0, 0);
        }

        #region Public Properties
        /// <summary>
        /// Write-only; it must be set before the idle handler opens the layout form to take effect.
        /// </summary>
        public bool DisplayMoreDetails
        {
            set
            {
                mDisplayMoreDetails = value;
            }
        }
        #endregion

        #region Private Helpers

        private Bitmap CreateImage(Graphics graphics)
        {
            // create a full-screen image for the current Adapter
            Size size = mPDDisplay.Area.Size;
            Bitmap backupBitmap = new Bitmap(size.Width, size.Height, graphics);
            Graphics backupGraphics = Graphics.FromImage(backupBitmap);

            // Fill in the base backgroud colour.
            Brush brush = new SolidBrush(Color.DarkBlue);
            // Uses the client rectangle while the bitmap uses the display area size; they match
            // because the borderless form was sized to that area.
            backupGraphics.FillRectangle(brush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
            brush.Dispose();

            //
            // Render indicators on little fake monitors that show which display is which.
            //
            mDisplayOutputsIdentifier.IdentifyOutputs(backupGraphics, IdentificationPosition.UpperLeft);

            // Only the drawing surface is released here; the caller owns the returned bitmap.
            backupGraphics.Dispose();

            return backupBitmap;
        }

        private void ShowDesktop()
        {
            // Brings every attached output's desktop to the top, setting OnTop only where it is
            // not already set, before Load makes the form topmost.
            foreach(IAttachedOutput output in mPDDisplay.AttachedOutputs)
            {
                IDesktop desktop = DesktopSingleton.GetInstance(mPDDisplay.PowerDeskCompatibleAdapter, output);
                if(!desktop.OnTop )
                {
                    desktop.OnTop = true;
                }
            }
        }

        #endregion
    }
}
