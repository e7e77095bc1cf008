/*
 * Keeps a device view, its panel and a description label in step with one selected device. Setting
 * SelectedDevice makes the old device unselectable, makes the new one selectable and selects it,
 * shows its adapter description, and hides the panel when nothing is selected.
 */
using System.Windows.Forms;

using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard {
  internal class DeviceSelector {
    private DeviceViewManager mView;
    private Panel mDeviceViewPanel;
    private Label mLabelDeviceDescription;

    public DeviceSelector(DeviceViewManager view, Panel deviceViewPanel, Label deviceDescription) {
      mView = view;
      mDeviceViewPanel = deviceViewPanel;
      mLabelDeviceDescription = deviceDescription;
    }

    public object SelectedDevice {
      get {
        return mView.SelectedDevice;
      }
      // Only objects implementing IMatroxAdapter get a description; any other device, or null,
      // clears the label.
      set {
        //Deselect previously selected device
        if (mView.SelectedDevice != null) {
          mView.MakeDeviceSelectable(mView.SelectedDevice, false);
        }

        //Select new device
        if (value != null) {
          mView.MakeDeviceSelectable(value, true);
          mView.SelectDevice(value);

          //Update device informations
          IMatroxAdapter adapter = value as IMatroxAdapter;
          if (adapter != null) {
            mLabelDeviceDescription.Text = adapter.Description;
          }
          else {
            mLabelDeviceDescription.Text = "";
          }
        }
        else {
          mLabelDeviceDescription.Text = "";
        }

        mDeviceViewPanel.Visible = !(value == null);
      }
    }
  }
}
