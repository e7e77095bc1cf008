/*
 * Runs at startup to finish work that setup requested. It first re-applies the current mode on the
 * primary display when that display is on an AdapterFamily.Millennium adapter. It then reads the
 * Setup.ini text and the pending device descriptors from the machine setup key, and uses the
 * descriptors to pick which adapters to act on. The generic [Command] section and the
 * device-specific [Command.xxxx] sections are run against those adapters through an ordered list
 * of setup commands. Finally, [SetupWizard] values, the command sections present and per-adapter
 * continue flags decide whether the setup wizard opens.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;

using System.Text.RegularExpressions;
using System.Collections;

using Microsoft.Win32;

using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Implements the startup plug-in contract, with Run as its plug-in entry point.
	/// </summary>
	public class SetupPostProcessing : IStartupPlugIn
	{
		/// <summary>
		/// Matches a line such as "[Command.0525]" or "[Command.051A]"; the four hexadecimal digits
		/// are later read as hexadecimal, so "0525" becomes 0x525 = 1317, not 525.
		/// </summary>
		private static Regex sRegExCommandWithDeviceId = 
			new Regex( @"^\[Command\.(?<DeviceId>[0123456789ABCDEF]{4})]\s*$", RegexOptions.Compiled | RegexOptions.Multiline
			           | RegexOptions.IgnoreCase );

		/// <summary>
		/// Works like the expression above, but for headers that carry a device id and an
		/// eight-digit subsystem id, such as "[Command.0525.00001234]". Both parts are read as
		/// hexadecimal.
		/// </summary>
		private static Regex sRegExCommandWithDeviceIdSubsysId = 
			new Regex( @"^\[Command\.(?<DeviceId>[0123456789ABCDEF]{4})\.(?<SubsysId>[0123456789ABCDEF]{8})]\s*$", 
			           RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.IgnoreCase );

		/// <summary>
		/// Holds the parsed header of a device-specific command section. Instances sort by
		/// DeviceId, then SubsystemId, and that sort sets the order in which those sections run.
		/// </summary>
		private class DeviceCommandSectionTitle : IComparable
		{
			public readonly string Title;
			public readonly int DeviceId;
			/// <summary>
			/// Zero when the header names no subsystem; GetSpecificAdapters then lets the section
			/// match every subsystem of the device.
			/// </summary>
			public readonly int SubsystemId;

			public DeviceCommandSectionTitle( string title, int deviceId, int subsystemId )
			{
				Title = title;
				DeviceId = deviceId;
				SubsystemId = subsystemId;
			}
			
			public DeviceCommandSectionTitle( string title, int deviceId ) : this( title, deviceId, 0 )
			{
			}

			#region IComparable Members
			
			/// <summary>
			/// Orders by the difference of the device ids and, when those are equal, by the
			/// difference of the subsystem ids. For example, (0x525, 0) sorts before (0x525,
			/// 0x1234), so a device-wide section comes before a subsystem one.
			/// </summary>
			public int CompareTo(object obj)
			{
				if ( obj == null )
				{
					throw new ArgumentNullException("obj");
				}

				DeviceCommandSectionTitle deviceCommandSectionTitle = obj as DeviceCommandSectionTitle;

				if ( deviceCommandSectionTitle == null )
				{
					throw new ArgumentException("object is not a DeviceCommandSectionTitle" );
				}

				int returnValue = DeviceId - deviceCommandSectionTitle.DeviceId;

				if ( returnValue != 0 )
				{
					return returnValue;
				}

				return SubsystemId - deviceCommandSectionTitle.SubsystemId;
			}
			
			#endregion
		}
		
		/// <summary>
		/// Machine-wide key that holds the Setup.ini text, ProcessRequestCount and one numbered
		/// value per request.
		/// </summary>
		private const string SetupRegKeyPath = @"Software\Matrox\PowerDesk\Version8\Setup";
		/// <summary>
		/// Number of requests already handled. It is kept in the user shared settings, not under
		/// the setup key.
		/// </summary>
		private const string ProcessedCountName = "SetupIniProcessedCount";
		private const string WizardProcessedCountName = "WizardProcessedCount";
		
		public static void LogMessage( string message )
		{
			Log.WriteLine( "Setup.ini [Command] section processing: " + message );
		}

		#region IStartupPlugIn Members

		/// <summary>
		/// FixPrimaryDisplay logs its own errors, so request processing still runs after it. Errors
		/// from request processing are logged and shown in an error box rather than leaving Run.
		/// </summary>
		public void Run()
		{
			try
			{
				FixPrimaryDisplay();

				ProcessTasksAfterReboot();
			}
			catch ( Exception exception )
			{
				Log.WriteException( exception );
				
				MessageBoxEx.ShowWithDetails( StaticManagers.StringManager.GetString( "Message.Text.Error" ),
				                              exception.Message,
				                              StaticManagers.StringManager.GetString( "Message.Caption.Error" ),
				                              MessageBoxExButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		#endregion

		/// <summary>
		/// Reads the user's processed count and gathers only the requests made after it. The new
		/// count is saved before the commands and wizard run, so a failure further on does not make
		/// the same requests run again at the next start.
		/// </summary>
		private void ProcessTasksAfterReboot()
		{
			string setupIni = "";

			ISettingsEditor settingsEditor = UserSharedSettings.SettingsEditor;
			int processedCount = (int)settingsEditor.GetSetting( ProcessedCountName, 0 );
			
			int requestCount;
			string[] deviceDescriptors;

			if ( GetSetupIniProcessingData( out setupIni, processedCount, out requestCount, out deviceDescriptors )
			     && requestCount > processedCount )
			{
				settingsEditor.SetSetting( ProcessedCountName, requestCount );
			}

			// Runs even when no Setup.ini text was found, with whatever descriptors were gathered.
			ProcessCommandAndWizard( setupIni, deviceDescriptors );
		}
		
		/// <summary>
		/// Returns true only when the Setup.ini value is non-empty. Collects the numbered values
		/// after processedCount up to requestCount; for example, processedCount 2 and requestCount
		/// 4 read values "3" and "4". Missing or non-string values are skipped.
		/// </summary>
		private bool GetSetupIniProcessingData( out string setupIni, int processedCount, out int requestCount, out string[] deviceDescriptors )
		{
			setupIni = "";
			requestCount = 0;
			deviceDescriptors = new string[0];

			// If the key is absent, every output keeps its empty default.
			using ( RegistryKey registryKey = Registry.LocalMachine.OpenSubKey( SetupRegKeyPath ) )
			{
				if ( registryKey != null )
				{
					setupIni = (string)registryKey.GetValue( "Setup.ini", "" );
					requestCount = (int)registryKey.GetValue( "ProcessRequestCount", 0 );
					
					ArrayList arrayList = new ArrayList();

					for ( int index = processedCount + 1; index <= requestCount; index++ )
					{
						string deviceDescriptorString = registryKey.GetValue( index.ToString() ) as string;
						
						if ( deviceDescriptorString != null )
						{
							arrayList.Add( deviceDescriptorString );
						}
					}

					deviceDescriptors = (string[])arrayList.ToArray( typeof( string ) );
				}
			}
			
			return setupIni.Length > 0;
		}
		
		/// <summary>
		/// Reads only the Setup.ini text. It is used by the static wizard check, which has no
		/// processed count.
		/// </summary>
		private static bool GetSetupIniContent( out string setupIni )
		{
			setupIni = "";

			using ( RegistryKey registryKey = Registry.LocalMachine.OpenSubKey( SetupRegKeyPath ) )
			{
				if ( registryKey != null )
				{
					setupIni = (string)registryKey.GetValue( "Setup.ini", "" );
				}
			}
			
			return setupIni.Length > 0;
		}

		/// <summary>
		/// Commands run first. Then every adapter whose Wizard.ContinueWizard setting for its
		/// UniqueId is true is gathered, so the wizard can resume for that adapter.
		/// </summary>
		private void ProcessCommandAndWizard( string setupIni, string[] deviceDescriptors )
		{
			ProcessCommandSections( setupIni, deviceDescriptors );
			
			ArrayList adaptersList = new ArrayList();

			foreach( IMatroxAdapter adapter in MatroxAdapter.All )
			{
				if( (bool)UserSharedSettings.SettingsEditor.GetSetting("Wizard.ContinueWizard"+((IAdapter)adapter).UniqueId,false) == true )
				{
					adaptersList.Add( adapter );
				}
			}
			
			ProcessSetupWizard( setupIni, deviceDescriptors, (IMatroxAdapter[])adaptersList.ToArray( typeof(IMatroxAdapter)) );
		}
		
		/// <summary>
		/// Re-applies the primary display's current mode when that display is on an
		/// AdapterFamily.Millennium adapter. Any exception is logged and swallowed.
		/// </summary>
		private void FixPrimaryDisplay()
		{
			try
			{
				IAttachedDisplay attachedDisplay = AttachedDisplay.PrimaryDisplay;

				if ( attachedDisplay != null && attachedDisplay.AttachedAdapter.AdapterFamily == AdapterFamily.Millennium )
				{
					ModeChange modeChange = new ModeChange( attachedDisplay.Mode );
					
					if ( modeChange != null )
					{
						attachedDisplay.ChangeMode( modeChange );
					}
				}
			}
			catch ( Exception e )
			{
				Log.WriteException( e );
			}
		}

		/// <summary>
		/// Filters adapters by the [SetupWizard] section, and for each adapter the most specific
		/// value found wins. The lookup order is "{DeviceId}.{SubSysId}{VendorId}.ShowWizard", then
		/// "{DeviceId}.ShowWizard", then "ShowWizard". A value of false removes the adapter, while
		/// a value bool.Parse rejects is logged and the adapter stays. With no Setup.ini text
		/// nothing is allowed; with an empty section every adapter is kept.
		/// </summary>
		public static IMatroxAdapter[] GetAdapterForWhichWizardIsAllowed( IMatroxAdapter[] adapters )
		{
			ArrayList adapterList = new ArrayList( adapters );
			
			string setupIni;
			
			if ( !GetSetupIniContent( out setupIni ) )
			{
				adapterList.Clear();
			}
			
			Section section = Section.FromString( "[SetupWizard]", setupIni );
			
			if ( section.SectionLines.Count != 0 )
			{
				foreach ( IMatroxAdapter adapter in adapters )
				{
					// For example, DeviceId "0525", SubSysId "1234" and VendorId "ABCD" give
					// "0525.1234ABCD". Splitting on '.' further down yields "0525".
					string fullId = string.Format( "{0}.{1}{2}", adapter.DeviceId, adapter.SubSysId, adapter.VendorId );

					// Once the list is empty, because there is no Setup.ini or every adapter was
					// removed, nothing is left to remove.
					if ( adapterList.Count == 0 )
					{
						break;
					}
					
					string valueName = fullId + ".ShowWizard";
					
					string result = GetSectionValue( section, valueName );
					
					if ( result.Length != 0 )
					{
						try
						{
							if ( !bool.Parse( result ) )
							{
								adapterList.Remove( adapter );
							}
						}

						catch ( FormatException exception )
						{
							Log.WriteException( exception );
						}
						
						// A specific value, even one that fails to parse, stops the fallback to
						// the less specific names.
						continue;
					}
					
					valueName = fullId.Split('.')[0] + ".ShowWizard";
					
					result = GetSectionValue( section, valueName );

					if ( result.Length != 0 )
					{
						try
						{
							if ( !bool.Parse( result ) )
							{
								adapterList.Remove( adapter );
							}
						}

						catch ( FormatException exception )
						{
							Log.WriteException( exception );
						}

						continue;
					}
					
					valueName = "ShowWizard";
					
					result = GetSectionValue( section, valueName );

					if ( result.Length != 0 )
					{
						try
						{
							if ( !bool.Parse( result ) )
							{
								adapterList.Remove( adapter );
							}
						}
						
						catch ( FormatException exception )
						{
							Log.WriteException( exception );
						}
					}
				}
			}
			return (IMatroxAdapter[])adapterList.ToArray( typeof( IMatroxAdapter ) );
		}
		
		/// <summary>
		/// Starts from the adapters that match the descriptors and pass the [SetupWizard] check,
		/// then drops those already covered by command sections. If no adapter remains and none is
		/// flagged to continue, the matching adapters are marked configured. Otherwise it opens the
		/// wizard for the adapters still unconfigured plus the continuing ones. Each path that
		/// finishes records the wizard processed count.
		/// </summary>
		private void ProcessSetupWizard( string setupIni, string[] deviceDescriptors, IMatroxAdapter[] adaptersForWhichWizardShouldContinue)
		{
			IMatroxAdapter[] arraySetupAdapters = GetAdaptersMatchingDescriptors( deviceDescriptors );
			IMatroxAdapter[] adaptersForWhichWizardIsAllowed =  GetAdapterForWhichWizardIsAllowed( arraySetupAdapters );
			
			ArrayList adapterList = new ArrayList( adaptersForWhichWizardIsAllowed );

			if ( adapterList.Count > 0 )
			{
				Section section = Section.FromString( "[Command]", setupIni );
				
				// A generic [Command] section with lines keeps every adapter out of the wizard
				// here; only adapters flagged to continue can still open it.
				if ( section.SectionLines.Count > 0 )
				{
					adapterList.Clear();
				}
				else
				{
					IMatroxAdapter[] adapters = GetAdaptersMatchingDescriptors( deviceDescriptors );

					// Any adapter that a non-empty device-specific command section applies to is
					// removed from the wizard list.
					DeviceCommandSectionTitle[] deviceCommandSectionTitles = GetDeviceTypeSpecificCommandSectionNames( setupIni );

					foreach ( DeviceCommandSectionTitle deviceCommandSectionTitle in deviceCommandSectionTitles )
					{
						if ( adapterList.Count <= 0 )
						{
							break;
						}

						IMatroxAdapter[] specificAdapters = GetSpecificAdapters( adapters, deviceCommandSectionTitle );

						if ( specificAdapters.Length > 0 )
						{
							Section subsection = Section.FromString( deviceCommandSectionTitle.Title, setupIni );
							
							if ( subsection.SectionLines.Count != 0 )
							{
								foreach( IMatroxAdapter adapter in specificAdapters )
								{
									adapterList.Remove( adapter );
								}
							}
						}
					}
				}
			}

			adaptersForWhichWizardIsAllowed = (IMatroxAdapter[])adapterList.ToArray( typeof( IMatroxAdapter ) );
			
			if ( adaptersForWhichWizardIsAllowed.Length <= 0 && adaptersForWhichWizardShouldContinue.Length <= 0 )
			{
				IMatroxAdapter[] adapters = GetAdaptersMatchingDescriptors( deviceDescriptors );
				FormSetupWizard.MarkAdaptersAsConfigured( adapters );
				WriteWizardProcessedCount();
			}
			else
			{
				IMatroxAdapter[] unconfiguredAdapters = FormSetupWizard.FindConfigurableAdaptersNotConfigured( adaptersForWhichWizardIsAllowed );

				// Every allowed adapter is already configured and none is continuing, so only the
				// count is recorded.
				if ( unconfiguredAdapters.Length <= 0 && adaptersForWhichWizardShouldContinue.Length == 0 )
				{
					WriteWizardProcessedCount();
					return;
				}
				
				// All steps run when some allowed adapter is still unconfigured. Otherwise only
				// continuing adapters remain and just the End step is shown.
				WizardSteps steps = WizardSteps.All;

				if ( unconfiguredAdapters.Length <= 0)
				{
					steps = WizardSteps.End;
				}
				
				ArrayList configurableAdapters = new ArrayList( unconfiguredAdapters );
				
				// Adds the continuing adapters without duplicating any that are already
				// unconfigured.
				foreach( IMatroxAdapter adapter in adaptersForWhichWizardShouldContinue )
				{
					if( !configurableAdapters.Contains( adapter ) )
					{
						configurableAdapters.Add( adapter );
					}
				}
				
				try
				{
					FormSetupWizard setupWizard = new FormSetupWizard( (IMatroxAdapter[])configurableAdapters.ToArray(typeof(IMatroxAdapter)), steps );
					
					// The form is shown non-modally, so the processed count is written by the
					// Closed handler rather than here.
					setupWizard.Closed += new EventHandler( SetupWizard_Closed );
					
					setupWizard.Show();	
				}
				catch ( ObjectDisposedException e )
				{
					Log.WriteLine("ObjectDisposedException trapped. Maybe related to the bug 11281");
					Log.WriteException(e);
				}
			}
		}

		/// <summary>
		/// Unhooks itself from the form, then records the processed count.
		/// </summary>
		private void SetupWizard_Closed( object sender, EventArgs args)
		{
			FormSetupWizard setupWizard = sender as FormSetupWizard;

			if ( setupWizard != null )
			{
				setupWizard.Closed -= new EventHandler( SetupWizard_Closed );
			}
			
			WriteWizardProcessedCount();
		}
		
		/// <summary>
		/// Acts only for administrators. It copies the user's processed count into
		/// WizardProcessedCount under the machine setup key.
		/// </summary>
		private void WriteWizardProcessedCount()
		{
			if ( EnvironmentEx.CurrentUser.IsAdministrator )
			{
				ISettingsEditor settingsEditor = UserSharedSettings.SettingsEditor;
				int processedCount = (int)settingsEditor.GetSetting( ProcessedCountName, 0 );
				
				RegistrySettingsEditor setupIniKeySettingsEditor = new RegistrySettingsEditor( Registry.LocalMachine, SetupRegKeyPath );
				
				setupIniKeySettingsEditor.SetSetting( WizardProcessedCountName, processedCount );
			}
		}
		
		/// <summary>
		/// Does nothing when no adapter matches the descriptors. The generic [Command] section
		/// applies to all matching adapters. After it, each non-empty device-specific section
		/// applies only to the adapters its header selects.
		/// </summary>
		private void ProcessCommandSections( string setupIni, string[] deviceDescriptors )
		{
			IMatroxAdapter[] arraySetupAdapters = GetAdaptersMatchingDescriptors( deviceDescriptors );

			if ( arraySetupAdapters.Length == 0 )
			{
				return;
			}

			// IsMatch is tried in this order, so the first command that accepts a line handles it.
			ISetupCommand[] arraySetupCommands = new ISetupCommand[]
			{
				new ApplyModeCommand(),
				new AttachDisplayCommand(),
				new ApplyDisplaySetupCommand(),
				new ApplyTvStandardCommand(),
				new ApplyPivotCommand()
			};
			
			Section section = Section.FromString( "[Command]", setupIni );

			ProcessCommandSection( section, arraySetupCommands, arraySetupAdapters );
			
			DeviceCommandSectionTitle[] arraySpecificSectionTitles = GetDeviceTypeSpecificCommandSectionNames( setupIni );

			// Sorting runs the device-specific sections in device id, then subsystem id order. For
			// one device, the device-wide section therefore runs before the subsystem-specific
			// ones.
			Array.Sort( arraySpecificSectionTitles );

			foreach ( DeviceCommandSectionTitle specificSectionTitle in arraySpecificSectionTitles )
			{
				IMatroxAdapter[] arraySpecificAdapters = GetSpecificAdapters( arraySetupAdapters, specificSectionTitle );

				if ( arraySpecificAdapters.Length > 0 )
				{
					Section specificSection = Section.FromString( specificSectionTitle.Title, setupIni );
					
					if ( specificSection.SectionLines.Count != 0 )
					{
						ProcessCommandSection( specificSection, arraySetupCommands, arraySpecificAdapters );
					}
				}
			}
		}
		
		/// <summary>
		/// Builds a case-insensitive pattern "name = value" from valueName and returns the text
		/// after '=' on the first matching line of the section. Returns "" when no line matches.
		/// </summary>
		private static string GetSectionValue( Section section, string valueName )
		{
			string pattern = "^\\s*{0}\\s*=\\s*(?<content>.*)$";
			string patternValueName = string.Format( pattern, valueName );

			Regex regex = new Regex( patternValueName, RegexOptions.Compiled | RegexOptions.Multiline
			                                           | RegexOptions.IgnoreCase );
			
			string result = "";
			
			foreach ( SectionLine currentLine in section.SectionLines )
			{
				string currentLineRead = currentLine.Entry;
				
				Match match = regex.Match( currentLineRead );

				if( match.Success )
				{
					result = match.Result( "${content}" );
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Compares each adapter's "{DeviceId}.{SubSysId}{VendorId}" string exactly against the
		/// descriptors. The result keeps the order of MatroxAdapter.All.
		/// </summary>
		private IMatroxAdapter[] GetAdaptersMatchingDescriptors( string[] deviceDescriptors )
		{
			ArrayList foundAdapterList = new ArrayList();
			
			foreach ( IMatroxAdapter adapter in MatroxAdapter.All )
			{
				string fullId = string.Format( "{0}.{1}{2}", adapter.DeviceId, adapter.SubSysId, adapter.VendorId );

				if ( Array.IndexOf( deviceDescriptors, fullId ) != -1 )
				{
					foundAdapterList.Add( adapter );
				}
			}
			
			return (IMatroxAdapter[])foundAdapterList.ToArray( typeof( IMatroxAdapter ) );
		}
		
		/// <summary>
		/// Removes CRLF and surrounding blanks from each line and skips lines left empty. Only the
		/// first command whose IsMatch accepts a line executes it, against all given adapters. A
		/// line no command accepts is logged with the section name.
		/// </summary>
		private void ProcessCommandSection( Section section, ISetupCommand[] commands, IMatroxAdapter[] adapters )
		{
			foreach ( SectionLine currentLine in section.SectionLines )
			{
				string currentCommandLine = currentLine.Entry;
				
				currentCommandLine = currentCommandLine.Replace( "\r\n", "" ).Trim();
				
				if ( currentCommandLine.Length == 0 )
				{
					continue;
				}

				bool commandWasProcessed = false;

				foreach ( ISetupCommand command in commands )
				{
					if ( command.IsMatch( currentCommandLine ) )
					{
						commandWasProcessed = true;
						
						command.Execute( currentCommandLine, adapters );
						
						break;
					}
				}
				
				if ( !commandWasProcessed )
				{
					LogMessage( "[" + section.Name + "] section: unknown command syntax: " + currentCommandLine );
				}
			}
		}
		
		/// <summary>
		/// Collects the device-only headers first, then the device-and-subsystem headers, each in
		/// text order, so the result is unsorted. Title is the whole matched header text, which is
		/// later passed to Section.FromString.
		/// </summary>
		private DeviceCommandSectionTitle[] GetDeviceTypeSpecificCommandSectionNames( string setupIni )
		{
			MatchCollection matchCollection1 = sRegExCommandWithDeviceId.Matches( setupIni );
			MatchCollection matchCollection2 = sRegExCommandWithDeviceIdSubsysId.Matches( setupIni );
			
			int count = matchCollection1.Count + matchCollection2.Count;
			
			DeviceCommandSectionTitle[] deviceCommandSectionTitles = new DeviceCommandSectionTitle[ count ];
			int matchesCount = 0;
			
			foreach( Match match1 in matchCollection1 )
			{
				deviceCommandSectionTitles[matchesCount] = new DeviceCommandSectionTitle( match1.Value, Convert.ToInt32( match1.Result("${DeviceId}"), 16 ) );
				matchesCount++;
			}

			foreach( Match match2 in matchCollection2 )
			{
				string stringDeviceId = match2.Result("${DeviceId}");
				string stringSubsysId = match2.Result("${SubsysId}");

				deviceCommandSectionTitles[matchesCount] = new DeviceCommandSectionTitle( match2.Value, Convert.ToInt32( stringDeviceId, 16 ), Convert.ToInt32( stringSubsysId, 16 ) );
				
				matchesCount++;
			}
			
			return deviceCommandSectionTitles;
		}
		
		/// <summary>
		/// Parses the adapter ids as hexadecimal to compare them with the header numbers. For
		/// example, [Command.0525] (subsystem 0) takes every adapter with DeviceId "0525", while
		/// [Command.0525.00001234] takes only those whose CompleteSubSysId is also 0x1234.
		/// </summary>
		private IMatroxAdapter[] GetSpecificAdapters( IMatroxAdapter[] adapters, DeviceCommandSectionTitle specificSectionTitle )
		{
			ArrayList foundAdapterList = new ArrayList();

			foreach( IMatroxAdapter adapter in adapters )
			{
				int deviceId = Convert.ToInt32( adapter.DeviceId, 16 );
				int subsysId = Convert.ToInt32( adapter.CompleteSubSysId, 16 );

				if ( deviceId == specificSectionTitle.DeviceId )
				{
					if ( specificSectionTitle.SubsystemId != 0 )
					{
						if ( subsysId == specificSectionTitle.SubsystemId )
						{
							foundAdapterList.Add( adapter );
						}
					}
					else
					{
						foundAdapterList.Add( adapter );
					}
				}
			}
			
			return (IMatroxAdapter[])foundAdapterList.ToArray( typeof( IMatroxAdapter ) );
		}

		/// <summary>
		/// Follows NextMatch from the first match until a match fails, and returns every successful
		/// match in order.
		/// </summary>
		private Match[] GetAllMatches( Regex regex, string input )
		{
			ArrayList foundMatchesList = new ArrayList();
			
			for ( Match currentMatch = regex.Match( input ); currentMatch.Success; currentMatch = currentMatch.NextMatch() )
			{
				foundMatchesList.Add( currentMatch );
			}

			return (Match[])foundMatchesList.ToArray( typeof( Match ) );
		}
	}
}
