/*
 * Registers three hotkey items for WelviRia in a plugin that stores its manager between Start and
 * Stop and hands out copies of its item array. Each shown item finds the display and output under
 * the mouse cursor, checks compatibility, support and the source combination, and shows a message
 * box within the relevant work area when a check fails. The full-screen item uses the whole output
 * as the source rectangle, while the area item lets the user draw one with the destination mode's
 * aspect ratio. Both then set the feature active, apply it through Applier.PromptAndApply and,
 * only on success, store an active setting keyed by the adapter's unique id. A per-item flag makes
 * Activate return at once while that item's message box is open.
 */
using System;

using SolleNix;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Essential hotkeys for WelviRia
	/// </summary>
	public class WelviRiaHotkeysPlugin : MarshalByRefObject, IHotkeysPlugIn
	{
		/// <summary>
		/// Filled once by the constructor and never replaced; Items hands out copies of this array.
		/// </summary>
		private IHotkeysItem[] mHotkeysItems;
		/// <summary>
		/// Set by Start and reset to null by Stop.
		/// </summary>
		private IHotkeysManager mManager;
		/// <summary>
		/// Constructor for the internal framework plug in for hotkeys management.
		/// </summary>
		public WelviRiaHotkeysPlugin()
		{
			// Fixed order: index 0 enables full screen, index 1 selects an area.
			this.mHotkeysItems = new IHotkeysItem[3];
			this.mHotkeysItems[0] = new HotkeyWelviRiaEnableFullScreen();
			this.mHotkeysItems[1] = new HotkeyWelviRiaSelectArea();
			this.mHotkeysItems[2] = new HotkeyWelviRiaDisable();
		} // WelviRiaHotkeysPlugin()


		#region IHotkeysPlugIn interface

		bool IHotkeysPlugIn.Start(IHotkeysManager manager)
		{
			// A null manager is rejected before anything is stored, so mManager is non-null
			// between a successful Start and Stop.
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			this.mManager = manager;
			return true;
		} // IHotkeysPlugIn.Start()

		bool IHotkeysPlugIn.Stop()
		{
			this.mManager = null;
			return true;
		} // IHotkeysPlugIn.Stop()

		IHotkeysItem[] IHotkeysPlugIn.Items
		{
			get
			{
				// Clone copies only the array, so callers cannot change this plugin's slots, but
				// the item objects themselves are shared.
				return (IHotkeysItem[])this.mHotkeysItems.Clone();
			} // get
		} // IHotkeysPlugIn.Items

		string IHotkeysPlugIn.Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysPlugin.WelviRia.Caption");
			} // get
		} // IHotkeysPlugIn.Caption

		string IHotkeysPlugIn.Descriptor
		{
			get
			{
				return @"HotkeyItem.Matrox.PowerDesk.WelviRia.WelviRia.";
			} // get
		} // IHotkeysPlugIn.Descriptor

		#endregion

	}

	/// <summary>
	/// This item allows to enable WelviRia thanks an hotkeys.
	/// </summary>
	internal class HotkeyWelviRiaEnableFullScreen : MarshalByRefObject, IHotkeysItem
	{
		#region IHotkeysItem interface

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.EnableFullScreen.Name");
			} // get
		} // IHotkeysItem.Name

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.EnableFullScreen.Description");
			} // get
		} // IHotkeysItem.Description

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "EnableFullScreen";
			} // get
		} // IHotkeysItem.ItemDescriptor

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				return new IHotkeysItem[0];
			} // get
		} // IHotkeysItem.SubItems

		bool IHotkeysItem.Supported
		{
			get
			{
				// True as soon as one adapter supports WelviRia; an empty adapter list gives
				// false.
				bool supported = false;
				Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter[] adapters;
				adapters = PowerDeskCompatibleAdapter.All;
				foreach(Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter adapter in adapters)
				{
					if (WelviRia.IsSupported(adapter))
					{
						supported = true;
						break;
					}
				}
				return supported;
			} // get
		} // IHotkeysItem.Supported

		/// <summary>
		/// True only while one of this item's message boxes is open; Activate then returns at once,
		/// so a repeated hotkey press does not stack another box.
		/// </summary>
		private bool mUserPrompted = false;
		void IHotkeysItem.Activate()
		{
			try
			{
				if (this.mUserPrompted)
				{
					return;
				}

				// The cursor position picks the display; a display that fails the compatibility
				// check stops here before any output lookup.
				IAttachedDisplay activeDisplay = AttachedDisplay.FromPoint(System.Windows.Forms.Cursor.Position);
				if (!PowerDeskCompatibleDisplay.IsCompatible(activeDisplay))
				{
					this.mUserPrompted = true;
					string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid");
					string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowInBounds(
						message,
						messageBoxCaption,
						activeDisplay.WorkArea,
						MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					this.mUserPrompted = false;
					return;
				}

				IAttachedOutput output = AttachedOutput.FromPoint(System.Windows.Forms.Cursor.Position);
				// Support is checked without an adapter argument here, unlike the Supported
				// property, which checks each adapter.
				if (!WelviRia.IsSupported())
				{
					this.mUserPrompted = true;

					string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
					string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("HotkeysPlugin.WelviRia.Caption");
					MessageBoxEx.ShowInBounds(
						message,
						messageBoxCaption,
						output.WorkArea,
						MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.mUserPrompted = false;
					return;
				}

				IPowerDeskCompatibleAdapter adapter	= output.PowerDeskCompatibleAdapter;
				IAttachedOutput[] outputs	= new IAttachedOutput[]{output};
				// The source combination is validated for this single output on its own adapter.
				if (WelviRia.IsSourceCombinationValid(adapter, outputs))
				{
					IWelviRiaDualHead feature;
					// When no feature instance is returned, Activate does nothing further and
					// shows no message.
					feature = WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
					if (feature != null)
					{
						// The source rectangle must be adjustable, since the rest of this branch
						// assigns it.
						if (!feature.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect))
						{
							this.mUserPrompted = true;

							string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
							string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("HotkeysPlugin.WelviRia.Caption");
							MessageBoxEx.ShowInBounds(
								message,
								messageBoxCaption,
								output.WorkArea,
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Exclamation);
							this.mUserPrompted = false;
							return;
						}

						// The area of the attached output has to be converted into the referential
						// of the display it belongs to.
						System.Drawing.Rectangle activeDisplayAttachedDesktop = output.PowerDeskCompatibleDisplay.Area;
						System.Drawing.Rectangle desktopToAdjust = output.Area;
						// Moves the output area into its display's coordinates; for example, a
						// display at (1280, 0) and an output area of (1280, 0, 1280, 1024) give a
						// source rectangle of (0, 0, 1280, 1024).
						desktopToAdjust.Offset(-activeDisplayAttachedDesktop.Left, -activeDisplayAttachedDesktop.Top);
						feature.SourceAttributes.SourceRect = desktopToAdjust;
						WelviRiaHelper.InitDestinationAttributesBasedOnPreferences(feature);
						// Active is only assigned when it is currently false.
						if (!feature.Active)
						{
							feature.Active = true;
						}
						// The active setting is stored only when PromptAndApply returns true; the
						// key is "Feature.WelviRia.Active." followed by the adapter's UniqueId.
						if (Applier.PromptAndApply(feature))
						{
							UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active." + feature.Adapter.UniqueId, feature.Adapter, (object) true);
						}
					}	// If Feature != null
				} // Valid source combination for WelviRia
				else
				{
					this.mUserPrompted = true;
					string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid");
					string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowInBounds(
						message,
						messageBoxCaption,
						output.WorkArea,
						MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.mUserPrompted = false;
				}
			} // Try
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException e)
			{
				// A DriverStateInvalidException is only logged, with no message box shown.
				Log.WriteException(e);
			} // Catch
			catch (Exception exc)
			{
				// Any other exception is logged and shown with its message as details, with the
				// flag set for the duration of the box.
				Log.WriteException(exc);
				this.mUserPrompted = true;
				string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
				string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error");
				MessageBoxEx.ShowWithDetails(
					message,
					exc.Message,
					messageBoxCaption,
					MessageBoxExButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				this.mUserPrompted = false;
			} // Catch
		} // IHotkeysItem.Activate()

		#endregion
	}

	/// <summary>
	/// This item allows to select an area on screen for the WelviRia.
	/// </summary>
	internal class HotkeyWelviRiaSelectArea : MarshalByRefObject, IHotkeysItem
	{
		/// <summary>
		/// Non-null only while the selection dialog is open; Activate skips the feature work in
		/// that state, so a second dialog is not opened.
		/// </summary>
		private FormDesktopAreaSelection mSelectArea = null;

		#region IHotkeysItem interface


		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.SelectArea.Name");
			} // get
		} // IHotkeysItem.Name

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.SelectArea.Description");
			} // get
		} // IHotkeysItem.Description

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "SelectArea";
			} // get
		} // IHotkeysItem.ItemDescriptor

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				return new IHotkeysItem[0];
			} // get
		} // IHotkeysItem.SubItems

		bool IHotkeysItem.Supported
		{
			get
			{
				bool supported = false;
				Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter[] adapters;
				adapters = PowerDeskCompatibleAdapter.All;
				foreach(Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter adapter in adapters)
				{
					if (WelviRia.IsSupported(adapter))
					{
						supported = true;
						break;
					}
				}
				return supported;
			} // get
		} // IHotkeysItem.Supported


		private bool mUserPrompted = false;
		void IHotkeysItem.Activate()
		{
			try
			{
				if (this.mUserPrompted)
				{
					return;
				}

				IAttachedDisplay activeDisplay = AttachedDisplay.FromPoint(System.Windows.Forms.Cursor.Position);
				if (!PowerDeskCompatibleDisplay.IsCompatible(activeDisplay))
				{
					this.mUserPrompted = true;
					string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid");
					string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowInBounds(
						message,
						messageBoxCaption,
						activeDisplay.WorkArea,
						MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.mUserPrompted = false;
					return;
				}

				IAttachedOutput output = AttachedOutput.FromPoint(System.Windows.Forms.Cursor.Position);
				if (!WelviRia.IsSupported())
				{
					this.mUserPrompted = true;

					string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
					string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("HotkeysPlugin.WelviRia.Caption");
					MessageBoxEx.ShowInBounds(
						message,
						messageBoxCaption,
						output.WorkArea,
						MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.mUserPrompted = false;
					return;
				}
			 
				IPowerDeskCompatibleAdapter adapter	= output.PowerDeskCompatibleAdapter;
				IAttachedOutput[] outputs	= new IAttachedOutput[]{output};
				if (WelviRia.IsSourceCombinationValid(adapter, outputs))
				{
					IWelviRiaDualHead feature = null;
					feature = WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
					// Both conditions must hold; a null feature or an open dialog leaves Activate
					// with no message.
					if (feature != null && this.mSelectArea == null)
					{
						if (!feature.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect))
						{
							this.mUserPrompted = true;

							string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
							string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("HotkeysPlugin.WelviRia.Caption");
							MessageBoxEx.ShowInBounds(
								message,
								messageBoxCaption,
								output.WorkArea,
								MessageBoxExButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Exclamation);
							this.mUserPrompted = false;
							return;
						}

						Mode selectedMode = feature.DestinationAttributes.SelectedMode;
						// Width is cast to float before dividing so the ratio keeps its fraction;
						// a 1920 by 1080 mode gives about 1.778, where integer division would give
						// 1.
						float aspectRatio = (float)selectedMode.Size.Width	/ (float)selectedMode.Size.Height;
						this.mSelectArea = new FormDesktopAreaSelection(output.Area, aspectRatio, false);
						// ShowDialog blocks until the user closes the form; SelectedArea is read
						// before the form is disposed.
						mSelectArea.ShowDialog();
						System.Drawing.Rectangle selection = this.mSelectArea.SelectedArea;
						this.mSelectArea.Dispose();
						// Cleared so the next activation can open a new dialog.
						this.mSelectArea = null;

						// An empty rectangle leaves the feature untouched and nothing is applied.
						if (!selection.IsEmpty)
						{
							feature.SourceAttributes.SourceRect = selection;
							WelviRiaHelper.InitDestinationAttributesBasedOnPreferences(feature);
							if (!feature.Active)
							{
								feature.Active = true;
							}
							if (Applier.PromptAndApply(feature))
							{
								UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active." + feature.Adapter.UniqueId, feature.Adapter, (object) true);

								// The information box is skipped once the user has asked not to
								// see it again.
								if (!this.DontBotherMeAgain)
								{
									// Only a selection exactly equal to the whole output area
									// triggers the information box.
									if (selection.Equals(output.Area))
									{
										// Passed by reference so the box can return the user's
										// choice, which is then stored through DontBotherMeAgain.
										bool dontBotherMeAgain = false;
										MessageBoxEx.ShowInBounds(
											StaticManagers.StringManager.GetString("WelviRia.Information.RegionSameAsSource"),
											StaticManagers.StringManager.GetString("Message.Caption.Information"),
											output.WorkArea,
											MessageBoxExButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information,
											MessageBoxExDefaultButton.Button1,
											0,
											ref dontBotherMeAgain);
										this.DontBotherMeAgain = dontBotherMeAgain;
									}
								}
							}
						}
					}	// If Feature != null && mSelectArea == null
				} // Valid source combination for WelviRia
				else
				{
					this.mUserPrompted = true;
					string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid");
					string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowInBounds(
						message,
						messageBoxCaption,
						output.WorkArea,
						MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.mUserPrompted = false;
				}
			} // Try
			catch (Matrox.PowerDesk.Escapes.DriverStateInvalidException e)
			{
				Log.WriteException(e);
			} // Catch
			catch (Exception exc)
			{
				Log.WriteException(exc);
				this.mUserPrompted = true;
				string message = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
				string messageBoxCaption = Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error");
				MessageBoxEx.ShowWithDetails(
					message,
					exc.Message,
					messageBoxCaption,
					MessageBoxExButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				this.mUserPrompted = false;
			} // Catch
		} // IHotkeysItem.Activate()

		#endregion

		/// <summary>
		/// Whenever we need to select a area for the WelviRia and it is the same than 
		/// the attached output.
		/// </summary>
		private bool DontBotherMeAgain
		{
			get
			{
				// Reads from UserSettings with false as the default, so the information box is
				// shown until the user opts out.
				return (bool)((ISettingsReader)UserSettings.SettingsEditor).GetSetting("Feature.WelviRia.WarningRegionEqualsSource", false);
			} // get
			set
			{
				// Written to UserSettings, whereas the active flag above goes to
				// UserSharedSettings.
				UserSettings.SettingsEditor.SetSetting("Feature.WelviRia.WarningRegionEqualsSource", value);
			} // set
		} // DontBotherMeAgain
	}
}
