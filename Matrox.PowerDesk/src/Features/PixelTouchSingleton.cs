using System;
using System.Collections;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	#region PixelTouchSingleton
	/// <summary>
	/// A singleton for an IPixelTouch for a certain adapter.
	/// </summary>
	public sealed class PixelTouchSingleton
	{
	#region Constructors
		private PixelTouchSingleton()
		{
		}
	#endregion Constructors
	#region Singleton
		/// <summary>
		/// Gets the single instance of the specified adapter's <see cref="IPixelTouch"/> device.
		/// </summary>
		/// <param name="output"> A <see cref="IAttachedOutput"/> which is on the adapter whose IPixelTouch device is sought.</param>
		/// <returns>An <see cref="IPixelTouch"/> for the specified adapter.</returns>
		public static IPixelTouch GetInstance(IAttachedOutput output)
		{
			// Checked first because the key is built from output.ToString().
			if (output == null)
				throw new ArgumentNullException("output");
			
			// Keyed by interface type name plus output.ToString(), so outputs giving the same
			// string share one instance. The args are wrapped twice, so CreatePixelTouch gets the
			// output at args[0].
			return (IPixelTouch)Singleton.GetInstance(typeof(IPixelTouch).ToString() + output.ToString(), new SingletonCreator(CreatePixelTouch), new object[]{new object[]{output}});
		}
		
		/// <summary>
		/// Gets all active, that is, those IPixelTouch which are supported on their adapters and are enabled.
		/// </summary>
		public static IPixelTouch[] GetAllActiveInstances()
		{
			ArrayList returnValue = new ArrayList();
			foreach(IPixelTouch ptobject in PixelTouch.GetAllActiveInstances())
			{
				// Each active object is swapped for the singleton for its output, so callers
				// always get the shared instances.
				returnValue.Add(GetInstance(ptobject.Output));
			}
			return (IPixelTouch[])returnValue.ToArray(typeof(IPixelTouch));
		}

		/// <summary>
		/// Gets all active, that is, those IPixelTouch which are supported on their adapters and are enabled, that are on a specific adapter.
		/// </summary>
		/// <param name="adapter">An <see cref="IPowerDeskCompatibleAdapter"/> on which the enabled PixelTouch instances we are looking for are.</param>
		public static IPixelTouch[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList returnValue = new ArrayList();
			foreach(IPixelTouch ptobject in PixelTouch.GetAllActiveInstances(adapter))
			{
				returnValue.Add(GetInstance(ptobject.Output));
			}
			return (IPixelTouch[])returnValue.ToArray(typeof(IPixelTouch));
		}

		/// <summary>
		/// Singleton factory; args[0] must be an IAttachedOutput.
		/// </summary>
		public static MarshalByRefObject CreatePixelTouch(object[] args)
		{			
			return (MarshalByRefObject)PixelTouch.FromOutput((IAttachedOutput)args[0]);
		}
	#endregion Singleton
	}
	
	#endregion PixelTouchSingleton
}
