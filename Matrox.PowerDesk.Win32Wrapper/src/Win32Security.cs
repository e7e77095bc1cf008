/*
 * Declares managed layouts of the Win32 SECURITY_ATTRIBUTES and SECURITY_DESCRIPTOR structures,
 * plus P/Invoke signatures for two Advapi32 functions. The descriptor is first prepared with
 * InitializeSecurityDescriptor and then given a DACL with SetSecurityDescriptorDacl, both passed
 * by ref.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper
{
    public class Win32Security
    {
        //typedef struct _SECURITY_ATTRIBUTES {
        //    DWORD nLength;
        //    LPVOID lpSecurityDescriptor;
        //    BOOL bInheritHandle;
        //} SECURITY_ATTRIBUTES, *PSECURITY_ATTRIBUTES;
        public struct SECURITY_ATTRIBUTES
        {
            /// <summary>
            /// Win32 expects this to hold the structure's marshaled size, as given by
            /// Marshal.SizeOf.
            /// </summary>
            public Int32 nLength;
            public IntPtr lpSecurityDescriptor;
            /// <summary>
            /// By default a bool field marshals as a 4-byte Win32 BOOL, which matches the C layout.
            /// </summary>
            public bool bInheritHandle;
        }
        public class SECURITY_DESCRIPTOR_REVISION
        {
            /// <summary>
            /// This value goes to the dwRevision parameter of InitializeSecurityDescriptor.
            /// </summary>
            public const int REVISION = 1;
            public const int REVISION1 = 1;
        }
        //InitializeSecurityDescriptor
        [DllImport("Advapi32.dll", EntryPoint = "InitializeSecurityDescriptor")]
        public static extern bool InitializeSecurityDescriptor(ref SECURITY_DESCRIPTOR pSecurityDescriptor, int dwRevision);
        //SetSecurityDescriptorDacl
        [DllImport("Advapi32.dll", EntryPoint = "SetSecurityDescriptorDacl")]
        public static extern bool SetSecurityDescriptorDacl(
          ref SECURITY_DESCRIPTOR pSecurityDescriptor,
          bool bDaclPresent,
          System.IntPtr lpDacl,
          bool bDaclDefaulted);
        //typedef struct _SECURITY_DESCRIPTOR {
        //    UCHAR Revision;
        //    UCHAR Sbz1;
        //    SECURITY_DESCRIPTOR_CONTROL Control;
        //    PSID Owner;
        //    PSID Group;
        //    PACL Sacl;
        //    PACL Dacl;
        //} SECURITY_DESCRIPTOR;
        public struct SECURITY_DESCRIPTOR
        {
            /// <summary>
            /// Field order and widths follow the C layout in the comment above, so reordering them
            /// would misalign the fields that Advapi32 reads and writes.
            /// </summary>
            public byte revision;
            public byte Sbz1;
            public short Control;
            public IntPtr Owner;
            public IntPtr Group;
            public IntPtr Sacl;
            public IntPtr Dacl;
        }
    }
}
