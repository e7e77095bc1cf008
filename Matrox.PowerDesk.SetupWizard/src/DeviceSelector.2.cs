/*
 * Connects one device view to the panel that hosts it and to a description label, so that one
 * assignment updates all three. Setting a device makes it selectable and selected and shows its
 * description. The previous selection is made unselectable again, and the panel is shown or
 * hidden.
 */
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;


namespace Matrox.PowerDesk.SetupWizard
{
    /*
        This class abstracts the selection of devices in the Device View to which the wizard is bound
     */
    class DeviceSelector
    {
        public DeviceSelector(DeviceViewManager view, Panel deviceViewPanel, Label deviceDescription)
        {
            mView = view;
            mDeviceViewPanel = deviceViewPanel;
            mLabelDeviceDescription = deviceDescription;
        }

        /// <summary>
        /// Getting reads the view's current selection. Setting first makes the old selection
        /// unselectable, then handles the new value. Non-adapter devices and null clear the label.
        /// </summary>
        public IDevice SelectedDevice
        {
            get
            {
                return mView.SelectedDevice;
            }
            set
            {

                if (mView.SelectedDevice != null)
                {
                    mView.MakeDeviceSelectable(mView.SelectedDevice, false);
                }

                IDevice device = value;
                if (device != null)
                {
                    mView.MakeDeviceSelectable(device, true);
                    mView.SelectDevice(value);

                    IMatroxAdapter adapter = device as IMatroxAdapter;
                    if (adapter != null)
                    {
                        mLabelDeviceDescription.Text = adapter.Description;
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

                // A null device hides the whole device view panel. The global StepSelectDevice
                // steps pass null.
                mDeviceViewPanel.Visible = device != null;

            }
       }

        DeviceViewManager mView;

        Panel mDeviceViewPanel;
        Label mLabelDeviceDescription;
    }
}
