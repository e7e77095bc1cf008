namespace Matrox.PowerDesk.Settings  
{
	/// <summary>
	/// Contain a change in the definition of the keystring.  That way PowerDeskSetup.exe doesn't have to be redefined
	/// </summary>
	public class MatroxKeys
	{
		/// <summary>
		/// Setup reads FlushRequestCount under this key; both settings classes compare against it.
		/// </summary>
		public const string CurrentVersion=@"Software\Matrox\"+ "PowerDesk" +@"\Version8";
		public const string Setup = @"Software\Matrox\" +"PowerDesk"+@"\Version8\Setup";
		/// <summary>
		/// Must stay equal to the path built in UserSettingsImpl, which repeats this string instead
		/// of using the constant.
		/// </summary>
		public const string CurrentSettings = @"Software\Matrox\" +"PowerDesk"+@"\Version8\CurrentSettings";
		public const string SetupTasks = @"Software\Matrox\" +"PowerDesk"+@"\Version8\SetupTasks";
		public const string Paths		= @"Software\Matrox\" +"PowerDesk"+@"\Version8\CurrentSettings\Paths";
		public const string UIStyles	= @"Software\Matrox\" +"PowerDesk"+@"\Version8\CurrentSettings\UIStyles";
		public const string WizardLink = @"Software\Matrox\" +"PowerDesk"+@"\Version8\CurrentSettings\WizardLink";
		public const string DesktopDividerLink = @"Software\Matrox\" +"PowerDesk"+@"\Version8\CurrentSettings\DesktopDividerLink";

		public const string ParheliaService = @"SYSTEM\CurrentControlSet\Services\MTXPARH" ;

		public const string Coloreal					= @"Software\WayTech\Coloreal Matrox";
		public const string MultiDesk				= @"MultiDesk";

		/// <summary>
		/// Enables or disables admin to allow limited users to access the UI. 
		/// </summary>
		public const string UIAvailableForAdminOnly = @"Matrox.UIAvailableForAdminOnly";
		
	}
}
