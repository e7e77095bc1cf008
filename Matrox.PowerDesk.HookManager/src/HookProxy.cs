using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Hooks
{
	/// <summary>
	/// Entry points of the native hook library that installs the system-wide window hooks used by
	/// the window features.
	/// </summary>
	public class HookProxy
	{
		/// <summary>
		/// Name of the native hook library.
		/// </summary>
		private const string HooksLibrary = "Hooks.dll";

		/// <summary>
		/// Prepares the proxy; called once before LoadHooksLibrary.
		/// </summary>
		/// <returns>True if the proxy is ready.</returns>
		[DllImport (HooksLibrary)]
		public static extern bool Initialize();

		/// <summary>
		/// Releases the proxy; called once after UnloadHooksLibrary.
		/// </summary>
		[DllImport (HooksLibrary)]
		public static extern void Terminate();

		/// <summary>
		/// Loads the hooks library so that the hooks can be registered.
		/// </summary>
		/// <returns>True if the library is loaded.</returns>
		[DllImport (HooksLibrary)]
		public static extern bool LoadHooksLibrary();

		/// <summary>
		/// Unloads the hooks library; the hooks must be unregistered first.
		/// </summary>
		/// <returns>True if the library was unloaded.</returns>
		[DllImport (HooksLibrary)]
		public static extern bool UnloadHooksLibrary();

		/// <summary>
		/// Installs the window hooks.
		/// </summary>
		/// <returns>True if the hooks were installed, false if the library is not loaded or the
		/// hooks are already installed.</returns>
		[DllImport (HooksLibrary)]
		public static extern bool RegisterHooks();

		/// <summary>
		/// Removes the window hooks.
		/// </summary>
		/// <returns>True if the hooks were removed, false if none were installed.</returns>
		[DllImport (HooksLibrary)]
		public static extern bool UnregisterHooks();

		/// <summary>
		/// Gets the registered window message that tells hooked windows a feature's state changed.
		/// </summary>
		/// <returns>The message id, 0 if it could not be registered.</returns>
		[DllImport (HooksLibrary)]
		public static extern uint GetFeatureStateMessageID();
	}
}
