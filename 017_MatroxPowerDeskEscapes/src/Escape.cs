namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// Wraps one display through its name; the module handle field is shared by all instances.
	/// </summary>
	public class Escape
	{
		private static unsafe HINSTANCE__* m_hmodExtHandler;

		private string mpsDisplay;

		public string DisplayName => mpsDisplay;
	}
}
