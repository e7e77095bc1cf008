/*
 * Hotkey plug-in with three items that set the pivot orientation of the display under the mouse
 * cursor. Each item is a HotkeyRotation that holds its orientation, its name and description from
 * resources, and a fixed descriptor used in its settings name. An item counts as supported if any
 * compatible display can be set to its orientation. When activated, it checks the display under
 * the cursor the same way and applies the orientation through Applier.PromptAndApply, or shows a
 * message box when a check fails.
 */
using System;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Hotkeys
{
	///<summary>
	/// Implements a pivot hotkey dynamic plug-in, which provide the ability to pivot (rotate the monitor)
	/// to PowerDesk Pivot Hotkey subclass
	///</summary>
	public class PivotHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
	{
		private IHotkeysManager mManager;
		/// <summary>
		/// Index order fixes which item is which: no rotation, 90 degrees clockwise, 90 degrees
		/// counter-clockwise.
		/// </summary>
		private IHotkeysItem[] mHotkeysItems = new IHotkeysItem[3];
		public PivotHotkeysPlugin()
		{
			// The last argument is the item descriptor, which is part of the settings name of the
			// stored hotkey and so must not change.
			mHotkeysItems[0] = new HotkeyRotation (PivotOrientation.Pivot_0,StaticManagers.StringManager.GetString("HotkeysItem.PivotNoRotation.Name"),StaticManagers.StringManager.GetString("HotkeysItem.PivotNoRotation.Description"),"NoRotation");
			mHotkeysItems[1] = new HotkeyRotation (PivotOrientation.Pivot_90,StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CWRotation.Name"),StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CWRotation.Description"),"90CWRotation");
			// The counter-clockwise 90-degree rotation is requested as Pivot_270.
			mHotkeysItems[2] = new HotkeyRotation (PivotOrientation.Pivot_270,StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CCWRotation.Name"),StaticManagers.StringManager.GetString("HotkeysItem.Pivot90CCWRotation.Description"),"90CCWRotation");
		}

		#region IHotkeysPlugIn Members

		bool IHotkeysPlugIn.Start(IHotkeysManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			mManager = manager;

			return true;
		}
		bool IHotkeysPlugIn.Stop()
		{
			mManager = null;

			return true;
		}

		IHotkeysItem[] IHotkeysPlugIn.Items
		{
			get
			{
				// The items are shared across copies, so Hotkeys sees the same objects on every
				// read.
				return (IHotkeysItem[])mHotkeysItems.Clone();
			}
		}
		string IHotkeysPlugIn.Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysPlugin.Pivot.Caption");
			}
		}
		string IHotkeysPlugIn.PluginDescriptor
		{
			get
			{
				return "Pivot";
			}
		}

		#endregion

		internal class HotkeyRotation : MarshalByRefObject, IHotkeysItem
		{
			/// <summary>
			/// Set while this item's message box is open, so a repeated press returns at once; each
			/// item has its own flag.
			/// </summary>
			bool mUserPrompted = false;
			
			private PivotOrientation mOrientation;
			private string mHotkeyName;
			private string mHotkeyDesc;
			private string mHotkeyItemDescriptor;
		
			public HotkeyRotation(PivotOrientation orientation, string hotkeyName, string hotkeyDesc, string hotkeyItemDescriptor)
			{
				mHotkeyName = hotkeyName;
				mHotkeyDesc = hotkeyDesc;
				mHotkeyItemDescriptor = hotkeyItemDescriptor;
				mOrientation = orientation;
			}

			#region IHotkeysItem Members
			string IHotkeysItem.Name
			{
				get
				{
					return mHotkeyName;
				}
			}
			string IHotkeysItem.Description
			{
				get
				{
					return mHotkeyDesc;
				}
			}
			string IHotkeysItem.ItemDescriptor
			{
				get
				{
					return mHotkeyItemDescriptor;
				}
			}

			IHotkeysItem[] IHotkeysItem.SubItems
			{
				get
				{
					return new IHotkeysItem[] {};
				}
			}
			/// <summary>
			/// False when there is no compatible display at all.
			/// </summary>
			bool IHotkeysItem.Supported
			{
				get
				{
					foreach(IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
					{
						if (this.IsPivotOrientationSupported(display))
						{
							// return true if at least one display does support the pivot orientation.
							return true;
						}
					}

					return false;
				}
			}
			/// <summary>
			/// Checks that the display under the cursor is compatible and that it supports this
			/// orientation. Then it sets the orientation on that display's settings and passes them
			/// to Applier.PromptAndApply, with null as the first argument.
			/// </summary>
			void IHotkeysItem.Activate()
			{
				try
				{
					if (mUserPrompted)
					{
						// do not try to reenter if the user is already prompted.
						return;
					}

					IAttachedDisplay display = AttachedDisplay.FromPoint(Cursor.Position);

					if (!PowerDeskCompatibleDisplay.IsCompatible(display))
					{
						mUserPrompted = true;
						string msg = StaticManagers.StringManager.GetString("Message.Text.Pivot.SourceInvalid");
						string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
						MessageBoxEx.ShowInBounds(msg,caption,display.WorkArea,MessageBoxExButtons.OK,MessageBoxIcon.Exclamation);
						mUserPrompted = false;
						return;
					}

					IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
					if (!this.IsPivotOrientationSupported(pdDisplay))
					{
						mUserPrompted = true;
						string msg = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
						string caption = StaticManagers.StringManager.GetString("HotkeysPlugin.Pivot.Caption");
						MessageBoxEx.ShowInBounds(msg,caption,display.WorkArea,MessageBoxExButtons.OK,MessageBoxIcon.Exclamation);
						mUserPrompted = false;
						return;
					}


					// Only the orientation is changed on the settings before they are applied.
					IPowerDeskCompatibleDisplaySettings pdDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);
					pdDisplaySettings.PivotOrientation = mOrientation;
					Applier.PromptAndApply(null, pdDisplaySettings);
				}
				catch(DriverStateInvalidException de)
				{
					// Driver state errors are only logged; any other error is logged and shown
					// with its message as the detail text.
					Log.WriteException(de);
				}
				catch(Exception ce)
				{
					Log.WriteException(ce);
					mUserPrompted = true;
					string msg = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
					string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowWithDetails(msg,ce.Message,caption,MessageBoxExButtons.OK,MessageBoxIcon.Error);
					mUserPrompted = false;
				}
			}

			/// <summary>
			/// Requires pivot orientation to be adjustable on the display and mOrientation to be
			/// among its supported orientations. For example, a display that lists only Pivot_0 and
			/// Pivot_90 rejects the counter-clockwise item, which uses Pivot_270.
			/// </summary>
			private bool IsPivotOrientationSupported(IPowerDeskCompatibleDisplay pdDisplay)
			{
				IPowerDeskCompatibleDisplaySettings pdDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(pdDisplay);
				if(pdDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotOrientation))
				{
					foreach(PivotOrientation supportedOrientation in pdDisplaySettings.SupportedPivotOrientations)
					{
						if (supportedOrientation == mOrientation)
						{
							return true;
						}
					}
				}

				return false;
			}

			#endregion
		}
	}
}
