/*
 * Keeps a device view, its panel and a description label in step for the setup wizard.
 */
using System.ComponentModel;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Helper class to help selecting an adapter based on some GUI view
	/// </summary>
	class DeviceSelector
	{
		public DeviceSelector (DeviceViewManager view, Panel deviceViewPanel, Label deviceDescription)
		{
			mView = view;
			mDeviceViewPanel = deviceViewPanel;
			mLabelDeviceDescription = deviceDescription;
		}

		/// <summary>
		/// Reads the selection straight from the view.
		/// </summary>
		public IDevice SelectedDevice
		{
			get
			{
				return mView.SelectedDevice;
			}
			set
			{
				// The previous device is made unselectable before the new one is enabled, so only
				// the current choice stays selectable.
				if (mView.SelectedDevice != null)
				{
					mView.MakeDeviceSelectable(mView.SelectedDevice, false);
				}

                IDevice selectedDevice = value;
				if (selectedDevice != null)
				{
					mView.MakeDeviceSelectable(selectedDevice, true);
					mView.SelectDevice(value);
					// Only IMatroxAdapter devices supply a description. Other devices and null
					// clear the label.
					IMatroxAdapter selectedAdapter = selectedDevice as IMatroxAdapter;
					if (selectedAdapter != null)
					{
						mLabelDeviceDescription.Text = selectedAdapter.Description;
					}
					else
					{
						mLabelDeviceDescription.Text = "";
					}
				}
				else
				{
					mLabelDeviceDescription.Text = "";
				}


                // A null value hides the whole device view panel.
                mDeviceViewPanel.Visible = (selectedDevice != null);
			}
		}

		private DeviceViewManager mView;
		private Panel mDeviceViewPanel;
		private Label mLabelDeviceDescription;
	}
}
