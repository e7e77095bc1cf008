using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// A class to help create only one global instance of an object across processes and appdomains.
    /// </summary>
    public sealed partial class Singleton
    {
        /// <summary>
        /// Inner class to ensure a singleton remoting object.
        /// </summary>
        internal sealed class SingletonInternal : MarshalByRefObject
        {
            /// <summary>
            /// A null lease never expires, so the remoted table is not collected while clients
            /// still hold proxies.
            /// </summary>
            public override object InitializeLifetimeService ( )
            {
                return null;
            }

            /// <summary>
            /// Gets a previously set instance of the singleton
            /// </summary>
            /// <param name="uniqueId">The unique id</param>
            /// <returns></returns>
            public object GetInstance ( string uniqueId )
            {
                // The Hashtable indexer gives null for an unknown id; callers take null to mean
                // "not created yet".
                return mInstances[ uniqueId ];
            }

            /// <summary>
            /// Sets an instance of the singleton
            /// </summary>
            /// <param name="uniqueId">The unique id</param>
            /// <param name="instance">The remoting object to make available</param>
            public void SetInstance ( string uniqueId , object instance )
            {
                mInstances[ uniqueId ] = instance;
            }

            /// <summary>
            /// There is one entry per unique id, shared by every process that reaches this remoting
            /// object.
            /// </summary>
            private Hashtable mInstances = new Hashtable ();

            public SingletonInternal ()
                : base () 
            { }
        }
    }
}
