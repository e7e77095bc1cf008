using System;

namespace Matrox.PowerDesk.Features
{ 
	/// <summary>
	/// Defines the Clone feature's destination attributes.
	/// </summary>
	public enum CloneDestinationAttribute
	{
		/// <summary>
		/// Defines the cloning method.
		/// <seealso cref="CloneMethod" />
		/// </summary>
		Method = 1,

		/// <summary>
		/// Defines if the destination uses a prescaled source image
		/// when used with other cloned destinations in the same scale.
		/// </summary>
		/// <remarks>
		/// This attribute is only valid when using Clone for multiple outputs.
		/// <seealso cref="ICloneMultipleDestinationsAttributes" />
		/// </remarks>
		AllowPrescale = 2,
	}

	/// <summary>
	/// Defines the method used by the Clone feature.
	/// </summary>
	public enum CloneMethod
	{
		/// <summary>
		/// Normal cloning done at higher speed but may sacrifice image quality.
		/// </summary>
		Performance = 1,

		/// <summary>
		/// Normal cloning done at the highest quality possible for the configuration chosen.
		/// </summary>
		Quality = 2,
	}

	/// <summary>
	/// Defines the command appliable for image repositionning.
	/// </summary>
	public enum CustomizationCommand
	{
		/// <summary>
		/// Does not apply a command.
		/// </summary>
		None = 0,
		/// <summary>
		/// 0 stays reserved for None; the actions take 1 to 6, so a zero value means no action.
		/// </summary>
		Save = 1,
		Delete = 2,
		Restore = 3,
		Reset = 4,
		SaveSnapshot = 5,
		RestoreSnapshot = 6,
	}

	/// <summary>
	/// Defines the DualHead DVDMax destination support attributes.
	/// </summary>
	public enum DVDMaxDestinationAttribute
	{
		/// <summary>
		/// Defines the video scale.
		/// <seealso cref="DVDMaxAspectRatio" />
		/// </summary>
		AspectRatio = 0x00000001,

		/// <summary>
		/// Defines whether the destination has video running.
		/// This attribute is read only.
		/// </summary>
		VideoRunning = 0x00000002,

		/// <summary>
		/// Sets the toggle stream state to synchronous.
		/// This attribute is write only.
		/// </summary>
		ToggleStream = 0x00000004,
	}

	/// <summary>
	/// Defines the DualHead DVDMax destination aspect ratio values.
	/// </summary>
	public enum DVDMaxAspectRatio
	{
		/// <summary>
		/// 4:3 video aspect ratio.
		/// </summary>
		Aspect4x3 = (4 << 16) / 3,

		/// <summary>
		/// 16:9 video aspect ratio.
		/// </summary>
		Aspect16x9 = (16 << 16) / 9,
	}

	/// <summary>
	/// Defines the DualHead DVDMax preserve aspect ratio method attribute.
	/// </summary>
	public enum DVDMaxPreserveAspectRatioMethod
	{
		/// <summary>
		/// Does not preserve the source aspect ratio.
		/// </summary>
		DontPreserve = 1,

		/// <summary>
		/// Uses clip rectangle to preserve the source aspect ratio.
		/// </summary>
		UseClipSize = 2,

		/// <summary>
		/// Uses destination window rectangle to preserve the source aspect ratio.
		/// </summary>
		UseWndSize = 3,

		/// <summary>
		/// Uses the source size to preserve the source aspect ratio.
		/// </summary>
		PreserveSourceSize = 4,
	}

	/// <summary>
	/// Defines the DualHead DVDMax source support attributes.
	/// </summary>
	public enum DVDMaxSourceAttribute
	{
		/// <summary>
		/// Defines whether the source preserves pan &amp; scan when video mode changes.
		/// </summary>
		PreserveCropping = 0x00000001,

		/// <summary>
		/// Defines the preserve aspect ratio method.
		/// <seealso cref="DVDMaxPreserveAspectRatioMethod" />
		/// </summary>
		PreserveAspectRatio = 0x00000002,

		/// <summary>
		/// Defines the sync method.
		/// <seealso cref="DVDMaxSyncMethod" />
		/// </summary>
		SyncMethod = 0x00000004,

		/// <summary>
		/// Defines whether the source support the change field attribute.
		/// </summary>
		ChangeFieldOrder = 0x00000008,
	}

	/// <summary>
	/// Defines the DualHead DVDMax source sync method attribute.
	/// </summary>
	public enum DVDMaxSyncMethod
	{
		/// <summary>
		/// Uses Page Flip as sync method.
		/// </summary>
		OnPageFlip = 1,

		/// <summary>
		/// Uses Lock/Unlock as sync method.
		/// </summary>
		OnLockUnlock = 2,
	}

	/// <summary>
	/// Defines the DualHead features changes handler type.
	/// </summary>
	/// <param name="sender">The object raisings the event.</param>
	/// <param name="changes">A FeaturesChanges enumeration describing the changes that triggered the event.</param>
	public delegate void FeatureChangeHandler(object sender, FeatureChanges changes);

	/// <summary>
	/// Defines the changes relative to a feature
	/// </summary>
	[Flags]
	public enum FeatureChanges
	{
		/// <summary>
		/// A [Flags] enum: one event can carry several bits, e.g. State | Attributes = 0x30, so
		/// test bits with a mask rather than comparing for equality.
		/// </summary>
		None							= 0x00000000,
		/// <summary>
		/// Unknown is a bit of its own, distinct from None, which has no bits set.
		/// </summary>
		Unknown							= 0x00000001,
		Support							= 0x00000002,
		Availability					= 0x00000004,
		Visibility						= 0x00000008,
		State							= 0x00000010,
		Attributes						= 0x00000020,
		/// <summary>
		/// When raised with these bits, cached Supported or Adjustable arrays may no longer match;
		/// query them again.
		/// </summary>
		SupportedAttributes				= 0x00000040,
		AdjustableAttributes			= 0x00000080,
	}

	/// <summary>
	/// Defines the FeaturesAdjust destination attributes.
	/// </summary>
	public enum FeaturesAdjustDestinationAttribute
	{
		FixedResolution = 1,
		/// <summary>
		/// Pairs with SupportedModes and SelectedMode on IFeaturesAdjustDestinationAttributes.
		/// </summary>
		DisplayMode = 2,
	}
	
	/// <summary>
	/// Defines whether the output is forced in the same display mode than the panel or the TV. 
	/// </summary>
	public enum FeaturesAdjustFixedResolution
	{
		/// <summary>
		/// Off is 1 and On is 2, the reverse of UseColors; there is no 0 member, so the default
		/// value names neither state.
		/// </summary>
		Off = 1,
		On = 2,
	}

	/// <summary>
	/// No member is 0, so an unset FeatureType value matches none of these.
	/// </summary>
	public enum FeatureType
	{
		Desktop = 1,
		/// <summary>
		/// Values after Desktop are implicit: Clone 2, DVDMax 3, up to AdjustFeatures 10. Inserting
		/// or reordering members renumbers the rest, so add new ones at the end.
		/// </summary>
		Clone,
		DVDMax,
		Zoom,
		PixelTouch,
		AdjustTv,
		AdjustMonitor,
		TheatreVue,
		WelviRia,
		AdjustFeatures,
	}
}
