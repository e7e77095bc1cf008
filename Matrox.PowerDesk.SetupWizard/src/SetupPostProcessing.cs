/*
 * Applies installer-supplied display commands once per new install request and then decides
 * whether the configuration wizard should appear. Run compares the request count stored in the
 * local machine setup key with the count already processed in the user settings. It reads only the
 * numbered device descriptors that are newer than that processed count. The text is first run as
 * [Command] and [Command.…] sections against the matching adapters. The same text is then searched
 * for ShowWizard settings and command sections to choose which adapters still need the wizard. The
 * wizard count is written when the wizard closes, or at once when no wizard is needed.
 */
namespace Matrox.PowerDesk.SetupWizard
{
	using System;
	using System.Text;
	using System.Diagnostics;
	using Microsoft.Win32;
	using System.Collections;
	using System.Windows.Forms;
	using System.Text.RegularExpressions;

	using SolleNix;
	using Matrox.PowerDesk.Settings;
	using Matrox.PowerDesk.Devices;

	public class SetupPostProcessing : IStartupPlugIn
	{
		private const string SetupRegKeyPath = @"Software\Matrox\PowerDesk\Version8\Setup";
		private const string ProcessedCountName = "SetupIniProcessedCount";
		private const string WizardProcessedCountName = "WizardProcessedCount";

		public static void LogMessage(string message)
		{
			Log.WriteLine("Setup.ini [Command] section processing: " + message);
		}

		public void Run()
		{
			try
			{				
				FixPrimaryDisplay();
				
				string setupIni = "";
				int requestCount;
				string[] deviceDescriptors;

				ISettingsEditor editor = UserSharedSettings.SettingsEditor;
				// The processed count lives in per-user settings, while the request count and
				// Setup.ini text live in the local machine key. Each user therefore processes a
				// new request once.
				int processedCount = (int) editor.GetSetting(ProcessedCountName, 0);

				bool parseOk = GetSetupIniProcessingData(out setupIni, processedCount, out requestCount, out deviceDescriptors);
				if (parseOk && requestCount > processedCount)
				{
					// The count is saved before processing. If processing throws, the same request
					// is still treated as done at the next startup and is not retried.
					editor.SetSetting(ProcessedCountName, requestCount);
					ProcessSetupIniContent(setupIni, deviceDescriptors);
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowWithDetails(StaticManagers.StringManager.GetString("Message.Text.Error"),
											 ex.Message,
											 StaticManagers.StringManager.GetString("Message.Caption.Error"),
											 MessageBoxExButtons.OK,
											 MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns true only when the Setup.ini value is non-empty. Example: with processedCount 2
		/// and ProcessRequestCount 4, it reads values "3" and "4". Any that are absent or not
		/// strings are skipped.
		/// </summary>
		private bool GetSetupIniProcessingData(out string setupIni, int processedCount,
												out int requestCount, out string[] deviceDescriptors)
		{
			setupIni = "";
			requestCount = 0;
			deviceDescriptors = new string[0];

			using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(SetupRegKeyPath))
			{
				if (regKey != null)
				{
					setupIni = (string) regKey.GetValue("Setup.ini", "");
					requestCount = (int) regKey.GetValue("ProcessRequestCount", 0);

					ArrayList descriptors = new ArrayList();
					for (int nIndex = processedCount + 1; nIndex <= requestCount; nIndex ++)
					{
						string descriptor = regKey.GetValue(nIndex.ToString()) as string;
						if (descriptor != null)
						{
							descriptors.Add(descriptor);
						}
					}

					deviceDescriptors = (string[]) descriptors.ToArray(typeof(string));
				}
			}

			// A missing key leaves setupIni empty, so the result is false and Run does nothing
			// further.
			return (setupIni.Length != 0);
		}

		private void ProcessSetupIniContent(string setupIni, string[] deviceDescriptors)
		{
			if (setupIni.Length == 0) {return;}

			ProcessCommandSections(setupIni, deviceDescriptors);
			ProcessSetupWizard(setupIni, deviceDescriptors);
		}

		/// <summary>
		/// Reapplies the primary display's current mode, only for the G550 adapter family. Failures
		/// are only logged, so the rest of Run still proceeds.
		/// </summary>
		private void FixPrimaryDisplay()
		{
			try
			{
				IAttachedDisplay primaryDisplay = AttachedDisplay.PrimaryDisplay;
				if (primaryDisplay != null && primaryDisplay.AttachedAdapter.AdapterFamily == AdapterFamily.G550)
				{
					ModeChange mode = new ModeChange(primaryDisplay.Mode);
					if (mode != null)
					{
						primaryDisplay.ChangeMode(mode);
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
			}
		}

		/// <summary>
		/// Starts by treating every new descriptor as a wizard candidate, then removes candidates
		/// in two stages. Adapters left at the end that are configurable and not yet configured get
		/// the wizard.
		/// </summary>
		private void ProcessSetupWizard(string setupIni, string[] deviceDescriptors)
		{
			ArrayList firstStateDeviceDescriptors = new ArrayList(deviceDescriptors);

			// If the Setup.ini contains a [SetupWizard] section, use it
			Section sectionSetupWizard = Section.FromString("[SetupWizard]", setupIni);
			if (sectionSetupWizard.SectionLines.Count != 0)
			{
				foreach (string deviceDescriptor in deviceDescriptors)
				{
					// Once no candidates are left, further lookups cannot change anything.
					if (firstStateDeviceDescriptors.Count == 0) {break;}

					// Look for the per-device setting
					string deviceKeyName = deviceDescriptor + ".ShowWizard";
					// Precedence is the per-device key, then the per-device-type key, then the
					// general ShowWizard key. The first non-empty value decides, and the continue
					// skips the weaker keys. Only "false" removes the device; a value bool.Parse
					// rejects is logged and leaves the device a candidate.
					string value = GetSectionValue(sectionSetupWizard, deviceKeyName);
					if (value.Length != 0)
					{
						try
						{
							if (!bool.Parse(value))
							{
								firstStateDeviceDescriptors.Remove(deviceDescriptor);
							}
						}
						catch (Exception ex)
						{
							Log.WriteException(ex);
						}
						continue;
					}

					// Look for the per-device-type setting
					string deviceTypeKeyName = deviceDescriptor.Split('.')[0] + ".ShowWizard";
					value = GetSectionValue(sectionSetupWizard, deviceTypeKeyName);
					if (value.Length != 0)
					{
						try
						{
							if (!bool.Parse(value))
							{
								firstStateDeviceDescriptors.Remove(deviceDescriptor);
							}
						}
						catch (Exception ex)
						{
							Log.WriteException(ex);
						}
						continue;
					}

					// Look for the general setting
					string keyName = "ShowWizard";
					value = GetSectionValue(sectionSetupWizard, keyName);
					if (value.Length != 0)
					{
						try
						{
							if (!bool.Parse(value))
							{
								firstStateDeviceDescriptors.Remove(deviceDescriptor);
							}
						}
						catch (Exception ex)
						{
							Log.WriteException(ex);
						}
						continue;
					}
				}
			}

			// Now, the same for [Command] and 
			// [Command.XXXX.YYYYYYYY] sections
			if (firstStateDeviceDescriptors.Count > 0)
			{				
				Section cmdSection = Section.FromString("[Command]", setupIni);
				// Any non-empty general [Command] section suppresses the wizard for every adapter.
				if (cmdSection.SectionLines.Count > 0)
				{
					firstStateDeviceDescriptors.Clear();
				}
				else
				{
					// Set-up the wizard for this adapters
					Matrox.PowerDesk.Devices.IMatroxAdapter[] adapters = GetAdaptersMatchingDescriptors(deviceDescriptors);
					
					DeviceCommandSectionTitle[] commandSections = GetDeviceTypeSpecificCommandSectionNames(setupIni);
					foreach(DeviceCommandSectionTitle currentTitle in commandSections)
					{
						if (firstStateDeviceDescriptors.Count <= 0) {break;}

						Matrox.PowerDesk.Devices.IMatroxAdapter[] specificAdapters = GetSpecificAdapters(adapters, currentTitle);
						if (specificAdapters.Length > 0)
						{
							Section section = Section.FromString(currentTitle.Title, setupIni);
							if (section.SectionLines.Count != 0)
							{
								foreach (IMatroxAdapter specificAdapter in specificAdapters)
								{
									// Rebuilds the descriptor as DeviceId.CompleteSubSysId, so an
									// adapter covered by a non-empty device-specific command
									// section is removed from the candidates.
									firstStateDeviceDescriptors.Remove(specificAdapter.DeviceId.ToString() + "." + specificAdapter.CompleteSubSysId.ToString());
								}
							}
						}
					}
				}
			}

			// First state determined,
			// Move on to the second state

			if (firstStateDeviceDescriptors.Count > 0) 
			{
				string[] remainingDescriptors = (string[])firstStateDeviceDescriptors.ToArray(typeof(string));
				Matrox.PowerDesk.Devices.IMatroxAdapter[] adapters = GetAdaptersMatchingDescriptors(remainingDescriptors);
				Matrox.PowerDesk.Devices.IMatroxAdapter[] remainingAdapters = FormSetupWizard.FindConfigurableAdaptersNotConfigured(adapters);
				if (remainingAdapters.Length > 0)
				{
					try
					{
						FormSetupWizard formOfFirstState = new FormSetupWizard(remainingAdapters);
						formOfFirstState.Closed += new EventHandler(this.SetupWizard_Closed);
						// Shown without blocking, so Run returns while the wizard is open.
						// Completion is recorded by SetupWizard_Closed.
						formOfFirstState.Show();
					}
					catch(System.ObjectDisposedException ex)
					{
						Log.WriteLine("ObjectDisposedException trapped. Maybe related to the bug 11281");
						Log.WriteException(ex);
					}
				}
				else
				{
					// No wizard is needed, so disable further execution of the setup wizard
					WriteWizardProcessedCount();
				}
			}
			else
			{
				// Mark all blindly as configured
				Matrox.PowerDesk.Devices.IMatroxAdapter[] adapters = GetAdaptersMatchingDescriptors(deviceDescriptors);
				// Reached when every candidate was removed, so all new adapters are marked
				// configured and the wizard is not shown.
				FormSetupWizard.MarkAdaptersAsConfigured(adapters);

				// Disable further execution of the setup wizard
				WriteWizardProcessedCount();
			}
		}

		private void SetupWizard_Closed(object sender, EventArgs args)
		{
			FormSetupWizard formSetupWizard = sender as FormSetupWizard;
			if (formSetupWizard != null)
			{
				// Unsubscribing with a new delegate works because delegates compare equal by
				// target and method.
				formSetupWizard.Closed -= new EventHandler(this.SetupWizard_Closed);
			}
			
			WriteWizardProcessedCount();
		}

		/// <summary>
		/// Copies the user's processed request count into the local machine setup key as the wizard
		/// processed count. The write is skipped unless the current user is an administrator.
		/// </summary>
		private void WriteWizardProcessedCount()
		{
			if (EnvironmentEx.CurrentUser.IsAdministrator)
			{
				ISettingsEditor editor = UserSharedSettings.SettingsEditor;
				int processedCount = (int)editor.GetSetting(ProcessedCountName, 0);

				RegistrySettingsEditor regSettingsEditor = new RegistrySettingsEditor(Registry.LocalMachine, SetupRegKeyPath);
				regSettingsEditor.SetSetting(WizardProcessedCountName, processedCount);
			}
		}

		/// <summary>
		/// All sections share the same command instances. [Command] applies to every matching
		/// adapter. Device-specific sections then apply only to their adapter subsets.
		/// </summary>
		private void ProcessCommandSections(string setupIni, string[] deviceDescriptors)
		{
			Matrox.PowerDesk.Devices.IMatroxAdapter[] adapters = GetAdaptersMatchingDescriptors(deviceDescriptors);
			if (adapters.Length == 0) {return;}

			ISetupCommand[] commands = new ISetupCommand[]
											{
												new ApplyModeCommand(),
												new AttachDisplayCommand(),
												new ApplyDisplaySetupCommand(),
												new ApplyTvStandardCommand(),
												new ApplyPivotCommand()
											};

			//
			// Process the [Command] section
			//
			
			Section cmdSection = Section.FromString("[Command]", setupIni);
			ProcessCommandSection(cmdSection, commands, adapters);

			//
			// Process the [Command.??.????????] sections
			//

			DeviceCommandSectionTitle[] commandTitles = GetDeviceTypeSpecificCommandSectionNames(setupIni);
			// Sorting groups sections by device id. A device-only section, whose subsystem id is
			// 0, runs before that device's sections with a positive subsystem id.
			Array.Sort(commandTitles);
			foreach(DeviceCommandSectionTitle currentTitle in commandTitles)
			{
				Matrox.PowerDesk.Devices.IMatroxAdapter[] specificAdapters = GetSpecificAdapters(adapters, currentTitle);
				if (specificAdapters.Length > 0)
				{
					Section section = Section.FromString(currentTitle.Title, setupIni);
					if (section.SectionLines.Count != 0)
					{
						ProcessCommandSection(section, commands, specificAdapters);
					}
				}
			}
		}

		#region Utility
		/// <summary>
		/// Returns the text after "=" on the first section line whose key matches, ignoring case
		/// and surrounding spaces. Example: "  ShowWizard = false" gives "false". It returns an
		/// empty string when no line matches, and callers treat that as not set.
		/// </summary>
		private string GetSectionValue(Section section, string valueName)
		{
			string expressionFmt = @"^\s*{0}\s*=\s*(?<content>.*)$";
			string expression = string.Format(expressionFmt, valueName);

			Regex regEx = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
			
			string lineValue = "";
			string line;

			foreach (SectionLine sectionLine in section.SectionLines)
			{
				line = sectionLine.Entry;
				Match m = regEx.Match(line);
				if (m.Success)
				{
					lineValue = m.Result("${content}");
					break;
				}
			}

			return lineValue;
		}

		/// <summary>
		/// Descriptors are compared by exact string: DeviceId, a dot, then SubSysId and VendorId
		/// joined together. Descriptors with no installed adapter are ignored.
		/// </summary>
		private IMatroxAdapter[] GetAdaptersMatchingDescriptors(string[] deviceDescriptors)
		{
			ArrayList adapters = new ArrayList();

			foreach (IMatroxAdapter adapter in MatroxAdapter.All)
			{
				string adapterDescriptor = string.Format("{0}.{1}{2}", adapter.DeviceId, adapter.SubSysId, adapter.VendorId);
				if (Array.IndexOf(deviceDescriptors, adapterDescriptor) != -1)
				{
					adapters.Add(adapter);
				}
			}

			return (IMatroxAdapter[])adapters.ToArray(typeof(IMatroxAdapter));
		}

		/// <summary>
		/// Line breaks are stripped and the line trimmed, and blank lines are skipped. Each line
		/// goes to the first command whose IsMatch accepts it, so the order of the commands array
		/// decides which command wins. Lines no command accepts are only logged.
		/// </summary>
		private void ProcessCommandSection(Matrox.PowerDesk.SetupWizard.Section section, ISetupCommand[] commands, IMatroxAdapter[] adapters)
		{
			foreach(SectionLine line in section.SectionLines)
			{
				string commandString = line.Entry;
				commandString = commandString.Replace("\r\n", "").Trim();
				if (commandString.Length != 0)
				{
					bool matched = false;
					foreach(ISetupCommand candidateCommand in commands)
					{
						if (candidateCommand.IsMatch(commandString))
						{
							matched = true;
							candidateCommand.Execute(commandString, adapters);
							break;
						}
					}

					if (!matched)
					{
						LogMessage("[" + section.Name + "] section: unknown command syntax: " + commandString);
					}
				}
			}
		}

		/// <summary>
		/// Multiline lets ^ and $ match each header line of the whole Setup.ini text. The trailing
		/// \s* tolerates spaces or a carriage return.
		/// </summary>
		private static Regex sRegExCommandWithDeviceId = new Regex(@"^\[Command\.(?<DeviceId>\d{4})]\s*$",
																	RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
		private static Regex sRegExCommandWithDeviceIdSubsysId = new Regex(@"^\[Command\.(?<DeviceId>\d{4})\.(?<SubsysId>[0-9A-F]{8})]\s*$",
																			RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

		/// <summary>
		/// Device-only titles come first, then device-plus-subsystem titles. The matched header
		/// text is kept so the section can later be found by title. The digit groups are read as
		/// hexadecimal. Example: "[Command.1234]" gives DeviceId 0x1234 (4660) and SubsystemId 0.
		/// </summary>
		private DeviceCommandSectionTitle[] GetDeviceTypeSpecificCommandSectionNames(string setupIni)
		{
			MatchCollection deviceIdMatches = sRegExCommandWithDeviceId.Matches(setupIni);
			MatchCollection deviceIdSubsysIdMatches = sRegExCommandWithDeviceIdSubsysId.Matches(setupIni);

			int nTotalSections = deviceIdMatches.Count + deviceIdSubsysIdMatches.Count;
			DeviceCommandSectionTitle[] titles = new DeviceCommandSectionTitle[nTotalSections];
			
			int index = 0;

			foreach(Match match in deviceIdMatches)
			{
				titles[index] = new DeviceCommandSectionTitle(match.Value,
																Convert.ToInt32(match.Result("${DeviceId}"), 16));
				index ++;
			}

			foreach(Match match in deviceIdSubsysIdMatches)
			{
				string deviceId = match.Result("${DeviceId}");
				string subsysId = match.Result("${SubsysId}");

				titles[index] = new DeviceCommandSectionTitle(match.Value,
															Convert.ToInt32(deviceId, 16),
															Convert.ToInt32(subsysId, 16));
				index ++;
			}

			return titles;
		}

		/// <summary>
		/// An adapter matches when its hex DeviceId equals the title's id. A SubsystemId of 0 in
		/// the title accepts any subsystem. Otherwise the adapter's CompleteSubSysId must also be
		/// equal.
		/// </summary>
		private IMatroxAdapter[] GetSpecificAdapters(IMatroxAdapter[] adapters, DeviceCommandSectionTitle specificSectionTitle)
		{
			ArrayList list = new ArrayList();

			foreach(IMatroxAdapter adapter in adapters)
			{
				int deviceId = Convert.ToInt32(adapter.DeviceId, 16);
				int subsysId = Convert.ToInt32(adapter.CompleteSubSysId, 16);
			
				if (deviceId == specificSectionTitle.DeviceId)
				{
					if (specificSectionTitle.SubsystemId == 0 || subsysId == specificSectionTitle.SubsystemId)
					{
						list.Add(adapter);
					}
				}
			}

			return (IMatroxAdapter[])list.ToArray(typeof(IMatroxAdapter));
		}

		/// <summary>
		/// Pairs a section header with its parsed ids, so the header can be matched to adapters and
		/// sorted.
		/// </summary>
		private class DeviceCommandSectionTitle : IComparable
		{
			public readonly string Title;
			public readonly int DeviceId;
			public readonly int SubsystemId;

			public DeviceCommandSectionTitle(string title, int deviceId, int subsystemId)
			{
				Title = title;
				DeviceId = deviceId;
				SubsystemId = subsystemId;
			}

			public DeviceCommandSectionTitle(string title, int deviceId)
				: this(title, deviceId, 0)
			{
			}
			#region IComparable Members

			public int CompareTo(object obj)
			{
				if (obj == null)
				{
					throw new ArgumentNullException("obj");
				}

				DeviceCommandSectionTitle other = obj as DeviceCommandSectionTitle;
				if (other == null)
				{
					throw new ArgumentException("object is not a DeviceCommandSectionTitle");
				}

				// Orders by DeviceId first, then by SubsystemId.
				int compare = DeviceId - other.DeviceId;
				return (compare != 0) ? 
					compare : SubsystemId - other.SubsystemId;
			}

			#endregion
		}
		#endregion
		
		#region RegEx Helpers
		/// <summary>
		/// Collects every successive match by following NextMatch until a match fails.
		/// </summary>
		private Match[] GetAllMatches(Regex regex, string input)
		{
			ArrayList list = new ArrayList();
			Match m = regex.Match(input);

			while (m.Success)
			{
				list.Add(m);
				m = m.NextMatch();
			}

			return (Match[])list.ToArray(typeof(Match));
		}
		#endregion
	}
}
