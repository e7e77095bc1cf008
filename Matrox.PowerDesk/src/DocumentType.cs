using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Matrox.PowerDesk
{
	public class DocumentType
	{
		//Return true if a document type exists for the passed document (HTM or a file for example)
		public static bool IsTypeRegistered(string document)
		{
			if (document == null)
				return false;

			bool open = false;
			try
			{
				string subkey;

				//URLs are not file names so cannot use FileInfo for these
				if (document.ToLower().StartsWith("http://") || document.ToLower().StartsWith("https://"))
				{
					subkey = ".htm";
				}
				else
				{
					System.IO.FileInfo finfo = new System.IO.FileInfo(document);
					subkey = finfo.Extension;
				}
				RegistryKey fileclass = Registry.ClassesRoot.OpenSubKey(subkey);				
				string cmd = (string)fileclass.GetValue(null);				
				fileclass.Close();
				RegistryKey opencmd = Registry.ClassesRoot.OpenSubKey(cmd + @"\shell\open\command");
				open = (opencmd != null);
				if (opencmd != null)
					opencmd.Close();
			}
			catch(Exception e) {Log.WriteException(e);}
			return open;
		}

		/// <summary>
		/// Returns true whenever the type is registered, whichever start path runs.
		/// </summary>
		public static bool Open(String document)
		{
			bool started = false;

			if (IsTypeRegistered(document))
			{				
				//First try to start the program
				try
				{
					Process.Start(document);
				}
				catch
				{
					// The fallback wraps the document in quotes, so a document that already
					// contains a quote is skipped. The empty "" is the window title, which start
					// takes from its first quoted argument.
					if (document.IndexOf('"') == -1)
					{
						ProcessStartInfo psi = new ProcessStartInfo("cmd.exe", "/c start \"\" \"" + document + "\"");
						psi.WindowStyle = ProcessWindowStyle.Hidden;
						Process.Start(psi);
					}
				}
				
				started = true;				
			}
			return started;
		}
	}
}
