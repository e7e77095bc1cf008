using System; 
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;  

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.DVDMax
{
	/// <summary>
	/// Hotkeys item that toggles DVDMax stream.
	/// </summary>
	[Serializable()]
	internal class DVDMaxToggleStream : MarshalByRefObject, IHotkeysItem
	{
		bool				mUserPrompted = false;

		#region IHotkeysItem Members

		/// <summary>
		/// Item name that will appear in the hotkeys list. 
		/// This item should be translatable.
		/// </summary>
		/// <value>Returns <see cref="System.string"/>.</value>
		public string Name
		{
			get
			{
				return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleStream.Name"));
			}
		}

		/// <summary>
		/// Item description.
		/// This description is also used when displaying item as a hotkeys list menu item.
		/// </summary>
		/// <value>Returns <see cref="System.string"/>.</value>
		public string Description
		{
			get
			{
				return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleStream.Description"));
			}
		}

		/// <summary>
		/// Item unique descriptor. 
		/// Cannot contain dots (use only characters [a-Z], [0-9], underscore and dashes)
		/// </summary>
		/// <value>Returns <see cref="System.string"/>.</value>
		public string ItemDescriptor
		{
			get
			{
				return "ToggleStream";
			}
		}

		/// <summary>
		/// Sub items collection allowing to have nested hotkeys items (useful when using the menu).  
		/// </summary>
		/// <value>Returns <see cref="System.array"/> of <see cref="Matrox.PowerDesk.Hotkeys.IHotkeysItem"/>.</value>
		public IHotkeysItem[] SubItems
		{
			get
			{
				return (new IHotkeysItem[0]);
			}
		}
		/// <summary>
		/// The item counts as supported when at least one adapter reports DVDMax support, even if
		/// Activate later finds no usable output.
		/// </summary>
		bool IHotkeysItem.Supported
		{
			get
			{
				bool result = false;
				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if (Features.DVDMax.IsSupported(adapter))
					{
						result = true;
						break;
					}
				}

				return (result);
			}
		}

		/// <summary>
		/// Called when user activates the hotkeys item.
		/// </summary>
		public void Activate()
		{
			IDVDMaxDualHead dualHead = null;
			IAttachedOutput output = null;

			#region Perform things inside Try block, to prevent crashing
			try
			{
				#region Verify that user was already prompted. If so, abandon operation
				// This is set while a message box is open, so pressing the hotkey again during
				// that time does nothing and no second dialog opens.
				if (mUserPrompted == true)
				{
					return;
				}
				#endregion

				#region Verify that DVDMax is supported adapter was detected
				if (Features.DVDMax.IsSupported() == false)
				{
					mUserPrompted = true;

					string sMessage = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
					string sTitle = StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");

					MessageBoxEx.Show(sMessage, sTitle, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);

					// The flag is cleared once the modal box closes. Each message path in this
					// method follows the same true/show/false pattern.
					mUserPrompted = false;

					return;
				}
				#endregion

				#region Verify that the display is compatible
				IAttachedDisplay display = AttachedDisplay.FromPoint(Cursor.Position);
				if (PowerDeskCompatibleDisplay.IsCompatible(display) == false)
				{
					mUserPrompted = true;

					string sMessage = StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid");
					string sTitle = StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");

					// The warning is shown within the work area of the display the cursor is on.
					MessageBoxEx.ShowInBounds(sMessage, sTitle, display.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);

					mUserPrompted = false;

					return;
				}
				#endregion

				#region Retrieve active output (where the mouse is pointed at) and determine the adapter on which we can do the operation
				// The output under the cursor is tried first. The output and display are taken
				// from two separate cursor reads.
				output = AttachedOutput.FromPoint(Cursor.Position);
				IPowerDeskCompatibleAdapter adapter = output.PowerDeskCompatibleAdapter;

				// First, make sure that the active output is valid
				if (Features.DVDMax.IsSourceCombinationValid(adapter, new IAttachedOutput[] { output }))
				{
					// Get the DVDMax dual head object for this card
					dualHead = DVDMaxDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
				}

				// If the active output is not valid, check the whole system, find the only card with DVDMax support
				if (dualHead == null)
				{
					// This is null when no adapter or more than one adapter supports DVDMax. The
					// fallback is used only with exactly one.
					IPowerDeskCompatibleAdapter adapterFound = null;
					// Locate the single adapter supporting DVDMax
					foreach (IPowerDeskCompatibleAdapter adpt in PowerDeskCompatibleAdapter.All)
					{
						if (Features.DVDMax.IsSupported(adpt) == true)
						{
							if (adapterFound == null)
							{
								adapterFound = adpt;
							}
							else
							{
								// A second supported adapter makes the choice ambiguous, so the
								// search ends with no result.
								adapterFound = null;
								break;
							}
						}
					}

					if (adapterFound != null)
					{
						dualHead = DVDMaxDualHeadSingleton.GetInstance(adapterFound);
					}
				}
				#endregion
			}
			// Catch general exceptions.	
			catch (Exception e)
			{
				// The exception is logged without a prompt. dualHead stays null, so the "source
				// invalid" message below is shown instead.
				Log.WriteException(e);
			}
			#endregion

			#region Display an error if DVDMax dual head is unavailable
			// This covers both a failed lookup and an exception swallowed above.
			if (dualHead == null)
			{
				mUserPrompted = true;

				string sMessage = StaticManagers.StringManager.GetString("Message.Text.DVDMaxSourceInvalid");
				string sTitle = StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");

				MessageBoxEx.Show(sMessage, sTitle, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);

				mUserPrompted = false;

				return;
			}
			#endregion

			#region Toggle the DVDMax stream
			// Here the ToggleStream flag is set to true on every press, rather than being
			// inverted, and then applied.
			try
			{
				// Invert the DVDMax stream
				dualHead.DestinationAttributes.ToggleStream = true;

				// Apply the operation and warn the user if it could not be applied
				if (Applier.Apply((IApplicable)dualHead) == false)
				{
					// A false result from Apply counts as failure and uses the feature-support
					// message, not the error dialog used for exceptions.
					mUserPrompted = true;

					string sMessage = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
					string sTitle = StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");

					MessageBoxEx.Show(sMessage, sTitle, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);

					mUserPrompted = false;

					return;
				}
			}
				#region Catch specific and general exceptions
				// Don't prompt if DVDMax is disabled because the driver is invalid
			catch (DriverStateInvalidException ex)
			{
				// This is logged without a dialog, so an invalid driver state never prompts the
				// user.
				Log.WriteException(ex);
			}
			// Catch general exceptions.
			catch (Exception e)
			{
				Log.WriteException(e);
				// Any other exception is logged and also shown with its message as details.
				mUserPrompted = true;

				string sMessage = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
				string sTitle = StaticManagers.StringManager.GetString("Message.Caption.Error");

				MessageBoxEx.ShowWithDetails(sMessage, sTitle, e.Message, MessageBoxExButtons.OK, MessageBoxIcon.Error);

				mUserPrompted = false;
			}
			#endregion
			#endregion
		}
		#endregion // IHotkeysItem
	}
}
