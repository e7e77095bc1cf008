using System.Threading;

namespace Matrox.PowerDesk {
	/// <summary>
	/// Provides a mechanism to call methods under STA apartment.
	/// </summary>
	public class STA {
		/// <summary>
		/// Calls the specified callback under an STA thread.
		/// </summary>
		/// <param name="callback">The code to execute under STA.</param>
		public static void Invoke(ThreadStart callback) {
			// Locking on the type lets only one STA call run at a time across the process, and
			// callers wait until the callback has finished.
			lock (typeof(STA)) {
				Thread	th;
				
				th			= new Thread(callback);
				th.Name		= "STA - Invoke";
				// The apartment state must be set before Start; it cannot be changed once the
				// thread is running.
				th.SetApartmentState(ApartmentState.STA);
				th.Start();
				// Join makes the call synchronous, so the caller can rely on the callback having
				// finished on return.
				th.Join();
			}
		}
	}
}
