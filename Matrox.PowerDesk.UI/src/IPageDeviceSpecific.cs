using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Interface that must be implemented by any page in the PowerDesk Panel that is associated
	/// with a device (ie: that support the display device View Manager).
	/// </summary>
	public interface IPageDeviceSpecific : IPowerDeskPage
	{
		/// <summary>
		/// This is the device the page opens on.
		/// </summary>
		Matrox.PowerDesk.Devices.IDevice InitialDevice {get;set;}
		/// <summary>
		/// Returns whether the page content is valid, and details carries the explanation.
		/// </summary>
		bool Validate(out string details);
		
		void Refresh();
	}

	/// <summary>
	/// Interface that must be implemented by any page in the PowerDesk Panel that is associated
	/// with a device (ie: that support the display device View Manager) and support the display
	/// device View Manager.
	/// </summary>
	public interface IPageDeviceViewManager : IPageDeviceSpecific
	{
		/// <summary>
		/// The three out arrays describe which devices are shown, which can be picked and which
		/// start selected.
		/// </summary>
		bool			ConfigureDeviceView(	out IDevice[]	visibleDeviceItems,
												out IDevice[]	selectableDeviceItems, 
												out IDevice[]	selectedDeviceItems);

		bool		ShowDeviceView	{get;}
		
		/// <summary>
		/// Write-only, so the view manager pushes the selection into the page.
		/// </summary>
		IDevice		SelectedDevice	{set;}
	}
}
