#region

using System.Reflection;
#endregion

#if !CompactFramework
[assembly: AssemblyVersion("8.0.0.0")]
#endif
