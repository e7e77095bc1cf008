/*
 * Declares the Advapi32 calls and structures needed to build a security descriptor and wrap it in
 * SECURITY_ATTRIBUTES. A caller initialises a SECURITY_DESCRIPTOR with
 * InitializeSecurityDescriptor and REVISION, sets or clears its DACL with
 * SetSecurityDescriptorDacl, and then stores a pointer to it in lpSecurityDescriptor.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper
{
	/// <summary>
	/// Wrapper for the Win32Security calls we need access to.
	/// </summary>
	public class Win32Security
	{

		public class SECURITY_DESCRIPTOR_REVISION
		{
			public const int REVISION = 1;
			public const int REVISION1 = 1; 
		}

		[StructLayout(LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public struct SECURITY_DESCRIPTOR
		{
			public byte revision;
			public byte Sbz1;
			public Int16 Control;
			public IntPtr Owner;
			public IntPtr Group;
			public IntPtr Sacl;
			public IntPtr Dacl; 
		}

		[DllImport("Advapi32.dll")]
			public static extern bool InitializeSecurityDescriptor(
			ref SECURITY_DESCRIPTOR pSecurityDescriptor, 
			int dwRevision
			);

		[DllImport("Advapi32.dll")]
			public static extern bool SetSecurityDescriptorDacl(
			ref SECURITY_DESCRIPTOR pSecurityDescriptor, 
			bool bDaclPresent, 
			IntPtr lpDacl, 
			bool bDaclDefaulted
			);

		[StructLayout(LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public struct SECURITY_ATTRIBUTES
		{
			/// <summary>
			/// Win32 expects this to hold the structure's size in bytes, for example Marshal.SizeOf
			/// of this struct, before the attributes are passed on.
			/// </summary>
			public Int32 nLength;
			public IntPtr lpSecurityDescriptor;
			public bool bInheritHandle;
		}



	}
}
