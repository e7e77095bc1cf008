using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the MonitorAdjust feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	public interface IMonitorAdjust : IApplicable
	{
		/// <summary>
		/// Works on an IOutput, not an IAttachedOutput as IPixelTouch does.
		/// </summary>
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IOutput Output { get; }

		/// <summary>
		/// Each MonitorAdjustAttribute member matches the property of the same name; Refresh
		/// corresponds to RefreshRate.
		/// </summary>
		MonitorAdjustAttribute[] Supported { get; }

		/// <summary>
		/// An attribute can be supported but not adjustable; OutsideWindowsPruning has only a
		/// getter, so it can only be read.
		/// </summary>
		MonitorAdjustAttribute[] Adjustable { get; }

		bool IsSupported(MonitorAdjustAttribute attrib);

		bool IsAdjustable(MonitorAdjustAttribute attrib);

		bool OnTop { get; set; }

		/// <summary>
		/// Gets or Sets whether this adapter uses user desktop customizations.
		/// </summary>
		bool CustomizationsInUse { get; set; }

		/// <summary>
		/// Gets or Sets the selected refresh rate.
		/// </summary>
		int RefreshRate { get; set; }

		/// <summary>
		/// Gets or Sets whether the selected video mode is modified from the normal desktop one.
		/// </summary>
		bool CurrentModeCustomized { get; set; }

		/// <summary>
		/// Gets whether outside Windows desktop area is pruned.
		/// </summary>
		bool OutsideWindowsPruning { get; }

		/// <summary>
		/// Applies a customization action. 
		/// </summary>
		CustomizationCommand CustomizationCommand { set; }

		/// <summary>
		/// Applies an image action.
		/// </summary>
		ImageCommand ImageCommand { set; }

		// Events

		event FeatureChangeHandler MonitorAdjustChanged;
	}
}
