/*
 * Keeps one instance per plug-in type, created on first request with Activator.CreateInstance and
 * cached in the hashtable of a single PluginInstances holder obtained through
 * Singleton.GetInstance. InitializeLifetimeService returns null, so the holder's remoting lease
 * never expires.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.Plugins
{
	public sealed class PluginInstances : MarshalByRefObject
	{
		private PluginInstances()
		{
		}

		#region Public static interface.

		public static object GetPlugin(Type type)
		{
			string singletonName = typeof(PluginInstances).ToString();
			SingletonCreator singletonCreator = new SingletonCreator(CreatePlugins);
			PluginInstances instance = (PluginInstances)Singleton.GetInstance(singletonName, singletonCreator, new object[1]);
			return instance.GetPluginInternal(type);
		}
		#endregion
		
		#region PluginInstances creator.
		public static MarshalByRefObject CreatePlugins(object[] args)
		{
			return new PluginInstances();
		}
		#endregion
		
		#region PlugIn forging methods.

		//
		// Forge multiple.
		//
		public static object[] GetPlugins(Type[] types)
		{
			if (types == null)
			{
				throw new ArgumentNullException("types");
			}

			ArrayList items = new ArrayList();
			// Duplicate types are removed first, and a type whose creation throws is logged and
			// skipped, so the result can be shorter than types.
			types = (Type[])ListAlgos.Unique(types).ToArray(typeof(Type));
			foreach (Type type in types)
			{
				try
				{
					items.Add(GetPlugin(type));
				}
				catch (Exception e)
				{
					Log.WriteException(e);
				}
			}
			return items.ToArray();
		}
		#endregion
		
		#region Our infinite lifetime.

		public override object InitializeLifetimeService()
		{
			return null;
		}
		#endregion

		#region Public Member Methods.
		public object GetPluginInternal(Type type)
		{
			object plugin = mInstances[type];
			if (plugin == null)
			{
				plugin = Activator.CreateInstance(type);
				mInstances[type] = plugin;
			}
			return plugin;
		}
		#endregion

		#region Private.

		private Hashtable mInstances = new Hashtable();

		#endregion
	}
}
