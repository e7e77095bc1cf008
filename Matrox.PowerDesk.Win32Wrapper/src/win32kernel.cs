using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Wrapper for the Win32 kernel, process and token calls we need access to.
	/// </summary>
	public class Win32Kernel
	{
		/// <summary>
		/// Access rights, share modes and creation modes of CreateFile
		/// </summary>
		private const int GENERIC_READ          = unchecked((int)0x80000000);
		private const int GENERIC_WRITE         = 0x40000000;
		private const int FILE_SHARE_READ       = 0x00000001;
		private const int FILE_SHARE_WRITE      = 0x00000002;
		private const int CREATE_NEW            = 1;
		private const int FILE_ATTRIBUTE_NORMAL = 0x00000080;

		/// <summary>
		/// Returned by CreateFile when the file could not be opened
		/// </summary>
		private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		/// <summary>
		/// Creates or opens a file
		/// </summary>
		/// <param name="lpFileName">Path of the file</param>
		/// <param name="dwDesiredAccess">GENERIC_READ, GENERIC_WRITE</param>
		/// <param name="dwShareMode">FILE_SHARE_ flags</param>
		/// <param name="lpSecurityAttributes">Security of the new file</param>
		/// <param name="dwCreationDisposition">CREATE_NEW...</param>
		/// <param name="dwFlagsAndAttributes">FILE_ATTRIBUTE_NORMAL</param>
		/// <param name="hTemplateFile">Zero</param>
		/// <returns>Handle of the file, INVALID_HANDLE_VALUE on failure</returns>
		[DllImport("Kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern IntPtr CreateFile(
			string                                 lpFileName,
			int                                    dwDesiredAccess,
			int                                    dwShareMode,
			ref Win32Security.SECURITY_ATTRIBUTES  lpSecurityAttributes,
			int                                    dwCreationDisposition,
			int                                    dwFlagsAndAttributes,
			IntPtr                                 hTemplateFile
			);

		/// <summary>
		/// Closes a file, process or thread handle
		/// </summary>
		[DllImport("Kernel32.dll", SetLastError=true)]
		public static extern bool CloseHandle( IntPtr hObject );

		/// <summary>
		/// Creates a file that every user may read and write (null DACL), so that a file
		/// created by one user, such as the log file, stays usable by the others.
		/// </summary>
		/// <param name="fileName">Path of the file to create</param>
		/// <returns>true if the file was created</returns>
		public static bool CreateAccessibleFile(string fileName)
		{
			Win32Security.SECURITY_DESCRIPTOR descriptor = new Win32Security.SECURITY_DESCRIPTOR();
			if (!Win32Security.InitializeSecurityDescriptor(ref descriptor, Win32Security.SECURITY_DESCRIPTOR_REVISION.REVISION))
				return false;
			// A present but null DACL grants all access to everyone.
			if (!Win32Security.SetSecurityDescriptorDacl(ref descriptor, true, IntPtr.Zero, false))
				return false;

			IntPtr pDescriptor = Marshal.AllocHGlobal(Marshal.SizeOf(descriptor));
			try
			{
				Marshal.StructureToPtr(descriptor, pDescriptor, false);

				Win32Security.SECURITY_ATTRIBUTES attributes = new Win32Security.SECURITY_ATTRIBUTES();
				attributes.nLength = Marshal.SizeOf(attributes);
				attributes.lpSecurityDescriptor = pDescriptor;
				attributes.bInheritHandle = false;

				IntPtr handle = CreateFile(fileName, GENERIC_READ | GENERIC_WRITE, 
					FILE_SHARE_READ | FILE_SHARE_WRITE, ref attributes, CREATE_NEW, 
					FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
				if (handle == INVALID_HANDLE_VALUE)
					return false;
				CloseHandle(handle);
				return true;
			}
			finally
			{
				Marshal.FreeHGlobal(pDescriptor);
			}
		}

		/// <summary>
		/// Startup information of CreateProcess; cb must hold Marshal.SizeOf(STARTUPINFO).
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct STARTUPINFO
		{
			public int    cb;
			public string lpReserved;
			public string lpDesktop;
			public string lpTitle;
			public int    dwX;
			public int    dwY;
			public int    dwXSize;
			public int    dwYSize;
			public int    dwXCountChars;
			public int    dwYCountChars;
			public int    dwFillAttribute;
			public int    dwFlags;
			public short  wShowWindow;
			public short  cbReserved2;
			public IntPtr lpReserved2;
			public IntPtr hStdInput;
			public IntPtr hStdOutput;
			public IntPtr hStdError;
		}

		/// <summary>
		/// Filled by CreateProcess; both handles must be closed with CloseHandle.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct PROCESS_INFORMATION
		{
			public IntPtr hProcess;
			public IntPtr hThread;
			public int    dwProcessId;
			public int    dwThreadId;
		}

		/// <summary>
		/// Starts a program
		/// </summary>
		/// <param name="lpApplicationName">null: the program is the first word of lpCommandLine</param>
		/// <param name="lpCommandLine">Command line, the program quoted if it holds spaces</param>
		/// <returns>true if the process was started</returns>
		[DllImport("Kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern bool CreateProcess(
			string                  lpApplicationName,
			string                  lpCommandLine,
			IntPtr                  lpProcessAttributes,
			IntPtr                  lpThreadAttributes,
			bool                    bInheritHandles,
			int                     dwCreationFlags,
			IntPtr                  lpEnvironment,
			string                  lpCurrentDirectory,
			ref STARTUPINFO         lpStartupInfo,
			ref PROCESS_INFORMATION lpProcessInformation
			);

		/// <summary>
		/// Handle of a module loaded in this process; an empty name or null gives the program.
		/// </summary>
		[DllImport("Kernel32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr GetModuleHandle( string lpModuleName );

		/// <summary>
		/// Access rights of OpenProcessToken
		/// </summary>
		public const int TOKEN_ADJUST_PRIVILEGES = 0x0020;
		public const int TOKEN_QUERY             = 0x0008;

		/// <summary>
		/// Attribute of a privilege that AdjustTokenPrivileges turns on
		/// </summary>
		public const int SE_PRIVILEGE_ENABLED    = 0x00000002;

		/// <summary>
		/// Locally unique id of a privilege, as LookupPrivilegeValue gives it
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct LUID
		{
			public int LowPart;
			public int HighPart;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct LUID_AND_ATTRIBUTES
		{
			public LUID Luid;
			public int  Attributes;
		}

		/// <summary>
		/// One privilege; PrivilegeCount must be 1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct TOKEN_PRIVILEGES
		{
			public int                 PrivilegeCount;
			public LUID_AND_ATTRIBUTES Privilege;
		}

		/// <summary>
		/// Opens the access token of a process
		/// </summary>
		[DllImport("Advapi32.dll", SetLastError=true)]
		public static extern bool OpenProcessToken(
			IntPtr     ProcessHandle,
			int        DesiredAccess,
			ref IntPtr TokenHandle
			);

		/// <summary>
		/// Finds the id of a privilege by name, e.g. "SeShutdownPrivilege"
		/// </summary>
		/// <param name="lpSystemName">Empty or null for the local system</param>
		[DllImport("Advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern bool LookupPrivilegeValue(
			string   lpSystemName,
			string   lpName,
			ref LUID lpLuid
			);

		/// <summary>
		/// Turns privileges of a token on or off
		/// </summary>
		/// <param name="DisableAllPrivileges">0 to change only the privileges listed in NewState</param>
		[DllImport("Advapi32.dll", SetLastError=true)]
		public static extern bool AdjustTokenPrivileges(
			IntPtr               TokenHandle,
			int                  DisableAllPrivileges,
			ref TOKEN_PRIVILEGES NewState,
			int                  BufferLength,
			IntPtr               PreviousState,
			IntPtr               ReturnLength
			);

		[DllImport("Kernel32.dll")]
		private static extern IntPtr GetCurrentProcess();

		[DllImport("Kernel32.dll")]
		private static extern bool IsWow64Process( IntPtr hProcess, out bool Wow64Process );

		[DllImport("Kernel32.dll")]
		private static extern bool Wow64EnableWow64FsRedirection( bool Wow64FsEnableRedirection );

		/// <summary>
		/// A 32-bit program on 64-bit Windows sees the 32-bit system folder in place of the real
		/// one. Turning the redirection off lets it start the system's own tools; turn it back on
		/// right after.
		/// </summary>
		/// <param name="enable">false to reach the real system folder, true to restore</param>
		public static void EnableWow64RedirectionIfNeeded(bool enable)
		{
			bool wow64 = false;
			if (IsWow64Process(GetCurrentProcess(), out wow64) && wow64)
				Wow64EnableWow64FsRedirection(enable);
		}
	}
}
