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
	/// Hotkeys item that toggles DVDMax state ON/OFF.
	/// </summary>
	[Serializable()]
	internal class DVDMaxToggleState : MarshalByRefObject, IHotkeysItem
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
				return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleState.Name"));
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
				return (StaticManagers.StringManager.GetString("HotkeysItem.DVDMax.ToggleState.Description"));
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
				return "ToggleState";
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
		/// The item counts as supported when at least one adapter reports DVDMax support. The loop
		/// stops at the first match.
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

					// The flag is cleared after the modal box closes so the next press is handled.
					// Each message path repeats this true/show/false sequence.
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

					// The message box is kept inside the work area of the display under the
					// cursor.
					MessageBoxEx.ShowInBounds(sMessage, sTitle, display.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);

					mUserPrompted = false;

					return;
				}
				#endregion

				#region Retrieve active output (where the mouse is pointed at) and determine the adapter on which we can do the operation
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
					// This stays null when no adapter supports DVDMax or when more than one does.
					// The fallback works only with exactly one candidate.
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
								// Finding a second supported adapter makes the choice ambiguous,
								// so the search gives up rather than picking one.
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
				// Any failure while looking up the adapter is only logged. Because dualHead is
				// still null, the user gets the "source invalid" message below.
				Log.WriteException(e);
			}
			#endregion

			#region Display an error if DVDMax dual head is unavailable
			// This is reached both when no adapter could be resolved and after an exception was
			// logged above.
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

			#region Change the DVDMax state ON/OFF
			// Flipping Active first and then applying means that if the apply fails, the dual-head
			// object may keep the inverted value.
			try
			{
				#region Code
				// Invert the DVDMax active state
				dualHead.Active = !dualHead.Active;

				// Apply the operation
				Applier.PromptAndApply((IApplicable)dualHead);
				#endregion
			}
			#region Catch specific and general exceptions
			// Don't prompt if DVDMax is disabled because the driver is invalid
			catch (DriverStateInvalidException ex)
			{
				// Only logged, with no dialog, so an invalid driver state does not prompt the
				// user.
				Log.WriteException(ex);
			}
			// Catch general exceptions.
			catch (Exception e)
			{
				Log.WriteException(e);
				// Any other failure is logged and then shown with the exception message as
				// details.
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
