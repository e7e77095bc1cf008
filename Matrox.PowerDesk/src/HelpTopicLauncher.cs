/*
 * Resolves help topics to documents through registry values and opens them. At construction, the
 * adapter's device and subsystem ids select a card type. That card type gives up to three registry
 * keys, searched from most to least specific: the full UI culture name, then its two-letter
 * language, then the card type alone. URL topics use the first matching value as it is. File
 * topics collect every match as a path under the application's startup folder and use the first
 * one that exists. The public methods all work from the key list built once in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using Matrox.PowerDesk.Win32Wrapper;
using Microsoft.Win32;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// One instance serves one adapter. The key list is not rebuilt if the card type or UI culture
	/// changes later.
	/// </summary>
	public class HelpTopicLauncher
	{

		// Constructor...
        public HelpTopicLauncher(Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter pdAdapter)
		{
			mAdapter = pdAdapter;
			// Get the path of the help files since several components can call upon the help files..
			mRegistryPaths = GetLocalizedRegistryPaths();
		}

		#region public bool IsValid(object topic) ...
		/// <summary>
		/// A URL topic is valid when its one looked-up value is an http or https address, or an
		/// existing file of a registered type. A file topic is valid when any of its localized
		/// paths passes the same test. Any other object gives false.
		/// </summary>
		public bool IsValid(object topic)
		{
			bool isValid = false;
			
			// Check for type of topic and call appropriate Is valid for it's type.
			if( topic is URLHelpTopic)
			{
				string path = GetHelpPath((URLHelpTopic)topic);
				isValid = IsValidPath(path);
			}
			else if( topic is FileHelpTopic)
			{
				string[] paths = GetLocalizedHelpPaths((FileHelpTopic)topic);
				if(paths != null)
				{
					foreach (string localizedPath in paths)
						if(IsValidPath(localizedPath))
						{
							isValid = true; // Help file found break out of loop.
							break;
						}
				}
			}
			return isValid;
		}
		#endregion
		#region public void Open(object topic) ...
		/// <summary>
		/// Objects of other types are ignored, and the result of opening is discarded.
		/// </summary>
		public void Open(object topic)
		{
			// Check for type of topic and open it according to its type.
			if(topic is URLHelpTopic)
				OpenDocument((URLHelpTopic)topic);
			else if(topic is FileHelpTopic)
				OpenLocalizedDocument((FileHelpTopic)topic);
		}
		/// <summary>
		/// Shows a topic inside the guide help file through Win32Help, using the first localized
		/// guide path that exists. Unlike IsValid, it does not check that the file type is
		/// registered. If no path exists, nothing is shown.
		/// </summary>
		public void ShowPowerDeskGuideTopic(IWin32Window window, string topic)
		{
			string[] helpPaths = GetLocalizedHelpPaths(FileHelpTopic.PowerDeskGuide);
			if(helpPaths != null && helpPaths.Length > 0)
			{
				foreach(string localizedPath in helpPaths)
					if(localizedPath != null && localizedPath != "")
					{
						FileInfo fileInfo = new FileInfo(localizedPath);
						if(fileInfo.Exists)
						{
							Win32Help.ShowTopic(window, localizedPath, topic);
							break;
						}
					}
			}
		}
		#endregion

		#region Private Functions ...
		/// <summary>
		/// Returns the value named after the topic from the first key that has it. It returns an
		/// empty string when no card type, key or value is found.
		/// </summary>
		private string GetHelpPath(URLHelpTopic topic)
		{
			RegistryKey helpTopicKey;
			string topicPath = null;
			if(mRegistryPaths != null && mRegistryPaths.Length > 0)
			{
				foreach(string helpRegKey in mRegistryPaths)
					if(helpRegKey != null && helpRegKey != "")
					{
						helpTopicKey = Registry.LocalMachine.OpenSubKey(helpRegKey );
						if(helpTopicKey != null)
						{
							// GetValue with a null default gives null for a missing value, which
							// moves the search on to the next, less specific key.
							topicPath = (string)helpTopicKey.GetValue(topic.ToString(), null);
							helpTopicKey.Close();
							if(topicPath != null)
								break;
						}
					}
			}
			return topicPath != null ? topicPath : "";
		}

		/// <summary>
		/// Matches are packed from index 0 in key order and prefixed with the startup folder. For
		/// example, if only the two-letter language key and the card type key hold the value, the
		/// result is [startup\langpath, startup\cardpath, null]. The array always has three slots,
		/// so callers skip null entries and take the first existing file, which favours the most
		/// specific culture.
		/// </summary>
		private string[] GetLocalizedHelpPaths(FileHelpTopic topic)
		{
			string[] topicPaths = new string[3];
			int LocalizedLevel=0;
			if(mRegistryPaths != null && mRegistryPaths.Length > 0)
			{
				foreach(string helpRegKey in mRegistryPaths)
					if(helpRegKey != null && helpRegKey != "")
					{
						RegistryKey helpTopicKey = Registry.LocalMachine.OpenSubKey(helpRegKey );
						if(helpTopicKey != null)
						{
							string LocalizedTopicPath = (string)helpTopicKey.GetValue(topic.ToString(), null);
							if(LocalizedTopicPath != null)
							{
								topicPaths[LocalizedLevel]=Application.StartupPath+("\\" + LocalizedTopicPath);
								++LocalizedLevel;
							}
							helpTopicKey.Close();
						}
					}
			}
			return topicPaths;
		}

		/// <summary>
		/// Opens the looked-up value without checking it first; IsValid is the separate check.
		/// </summary>
		private bool OpenDocument(URLHelpTopic topic)
		{
			string path = GetHelpPath(topic);
			if(path != null)
                return DocumentType.Open(path);
			return false;
		}
		/// <summary>
		/// Opens the first localized path that exists and returns that result, or false when none
		/// exists.
		/// </summary>
		private bool OpenLocalizedDocument(FileHelpTopic topic)
		{
			string[] paths = GetLocalizedHelpPaths(topic);

			if(paths != null && paths.Length > 0)
			{
				foreach(string localizedPath in paths)
				{
					if(localizedPath == null || localizedPath == "")
						continue;
					FileInfo fileInfo = new FileInfo(localizedPath);
					if(fileInfo.Exists)
                        return DocumentType.Open(localizedPath);
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the three keys in lookup order. The card type is read from a value named after
		/// the adapter's device id and complete subsystem id. If that is missing, it falls back to
		/// a value named after the device id alone.
		/// </summary>
		private string[] GetLocalizedRegistryPaths()
		{
			string[] helpRegKeyPaths = null;
			helpRegKeyPaths = new string[3];
			string cardType = "";

			RegistryKey localBase = Registry.LocalMachine.OpenSubKey("Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\Paths");
			if (localBase != null)
			{
				string myPath = string.Format("VEN_102B&DEV_{0}&SUBSYS_{1}", mAdapter.DeviceId, mAdapter.CompleteSubSysId);
				cardType = (string) localBase.GetValue (myPath,"");
				if (cardType == "")
				{
					myPath = string.Format("VEN_102B&DEV_{0}", mAdapter.DeviceId);
					cardType = (string)localBase.GetValue(myPath, "");
				}
				localBase.Close();
			}

			// With no card type, the array keeps three nulls, so every later lookup is skipped and
			// finds nothing.
			if(cardType == "")
				return helpRegKeyPaths;

			// For a UI culture of fr-CA, these three keys end in fr-CA, fr and the card type's own
			// key.
			helpRegKeyPaths[0] = "Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\Paths\\"+cardType+@"\"+System.Globalization.CultureInfo.CurrentUICulture.Name+"\\";
			helpRegKeyPaths[1] = "Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\Paths\\"+cardType+@"\"+System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName+"\\";
			helpRegKeyPaths[2] = "Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\Paths\\"+cardType+"\\";

			return helpRegKeyPaths;
		}
		#endregion
        private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter mAdapter;
		/// <summary>
		/// Three key paths under HKEY_LOCAL_MACHINE, set once in the constructor and read by every
		/// lookup.
		/// </summary>
		private string[] mRegistryPaths;

		/// <summary>
		/// Checks the help file path for validity.
		/// </summary>
		/// <param name="path">Path to the help file.</param>
		/// <returns>True if the path is a url, or an existing file of a registered document type.</returns>
		private bool IsValidPath(string path)
		{
			if (path == null || path.Length <= 0)
				return false;

			bool isValid = false; // Assume it's not a valid path.
			// http and https addresses are accepted without being checked, and the prefix test
			// ignores case.
			if (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				isValid = true;  // Assume url is valid for now.
			else
			{
				// Any exception while checking the file, such as one from an invalid path, leaves
				// the result false.
				try
				{
					FileInfo fileInfo = new FileInfo(path);
					if (fileInfo.Exists && DocumentType.IsTypeRegistered(path))
							isValid = true;
				}
				catch
				{
				}
			}
			return isValid;
		}
	
	}
}
