using System;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;

namespace Matrox.PowerDesk
{
	public sealed partial class Singleton
	{
		private static SingletonInternal sSingleton;

		internal Singleton ()
		{
		}

		/// <summary>
		/// Gets an instance of a singleton object.
		/// </summary>
		/// <param name="uniqueId">A string for which an instance will exist only once the system-wide.
		/// The string can hold a maximum of 260 characters.</param>
		/// <param name="creator">A delegate that will be executed only if an instance of the singleton does not already exist.
		/// This delegate is responsible for creating the singleton object.</param>
		/// <param name="args">A array of object to be passed to the singleton creator delegate.</param>
		/// <returns>An instance of the singleton object.</returns>
		public static object GetInstance ( string uniqueId , SingletonCreator creator , object[] args )
		{
			// An empty id is allowed here; only null is rejected.
			if ( uniqueId == null )
			{
				throw new ArgumentNullException ( "uniqueId" );
			}

			SingletonInternal singleton = GetSingleton ();

			// This first lookup runs without the mutex. It is the fast path when the instance
			// already exists.
			object instance = singleton.GetInstance ( uniqueId );

			// With no creator, a missing instance is returned as null and nothing is created.
			if ( instance == null && creator != null )
			{
				Mutex singletonMutex = null;
				try
				{
					// The named mutex is per id, so creators for different ids do not block each
					// other, across processes as well.
					singletonMutex = new Mutex ( false, uniqueId );
				}
				catch ( ArgumentException exc )
				{
					Log.WriteException ( exc );
					// sometimes .net throws an exception with the following message: 
					// "The at least one of the path components suplied was either empty or consisted only of white space":
					// prevent this by just using the first 260 characters
					if ( uniqueId.Length > 260 )
					{
						string cause = "Tried to create a mutex with a name longer than 260 characters =" + uniqueId;
						Log.WriteLine ( cause );
						// Ids that share their first 260 characters share this mutex, which only
						// serializes their creation.
						singletonMutex = new Mutex ( false, uniqueId.Substring ( 0 , 260 ) );
					}
				}

				// two threads can't be in here at the same time and thus concurrently create two instances of the singleton
				singletonMutex.WaitOne ();
				try
				{

				// only create the singleton if others didn't in the meantime
				instance = singleton.GetInstance ( uniqueId );

				// This second lookup, made inside the mutex, keeps a creator from running twice
				// when another thread or process stored the instance meanwhile.
				if ( instance == null )
				{
					// A null result is stored as null, so the next call runs the creator again.
					instance = SingletonThread.Invoke ( creator , args );
					singleton.SetInstance ( uniqueId , instance );
				}

				}
				finally
				{
					singletonMutex.ReleaseMutex ();
					singletonMutex.Close ();
				}
			}


			return instance;
		}

		/// <summary>
		/// Gets the singleton for this assembly.
		/// </summary>
		/// <returns>An accessor to the singleton singleton.</returns>
		private static SingletonInternal GetSingleton ()
		{
			// The proxy is cached per appdomain after the first successful call.
			if ( sSingleton != null )
			{
				return sSingleton;
			}

			// this is the only singleton that we can't use since you need it to create one 
			// so we create this one manually
			
			bool registerRemotingObject = true;
			
			// This named mutex serializes the check-then-register below across threads and
			// processes.
			Mutex registrationMutex = new Mutex ( false , "PowerDesk.Singleton.Mutex" );
			registrationMutex.WaitOne ();			

			// find our remoting type to see if it has already been registered
			WellKnownServiceTypeEntry[] remotingObjects = RemotingConfiguration.GetRegisteredWellKnownServiceTypes ();
			WellKnownServiceTypeEntry localObject = new WellKnownServiceTypeEntry ( typeof ( SingletonInternal ) , "PowerDesk.Singleton",
				WellKnownObjectMode.Singleton );

			// The type and URI are registered only once per appdomain; a matching mode, type and
			// URI means it is already present.
			foreach ( WellKnownServiceTypeEntry remotingObject in remotingObjects )
			{
				bool sameObjectMode = localObject.Mode == remotingObject.Mode;
				bool sameObjectType = localObject.ObjectType.Equals ( remotingObject.ObjectType );
				bool sameObjectUri = localObject.ObjectUri == remotingObject.ObjectUri;

				if ( sameObjectMode && sameObjectType && sameObjectUri )
				{
					registerRemotingObject = false;
					break;
				}
			}

			if ( registerRemotingObject )
			{
				RemotingConfiguration.RegisterWellKnownServiceType ( typeof ( SingletonInternal ) , "PowerDesk.Singleton" , WellKnownObjectMode.Singleton );
			}

			// The user name in the URL gives each user a separate pipe endpoint.
			String path = "ipc://Matrox.PowerDesk.IPCPipe." + Environment.UserName + "/PowerDesk.Singleton";
			 
			// Activator.GetObject only builds a proxy; the endpoint is first contacted on the
			// first method call.
			sSingleton = (SingletonInternal) Activator.GetObject ( typeof ( SingletonInternal ) , path );

			registrationMutex.ReleaseMutex ();
			registrationMutex.Close ();

			return sSingleton;
		}
	}
}
