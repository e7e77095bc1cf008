namespace Matrox.PowerDesk.Escapes
{
	public class RamDacInfo
	{
		unsafe private Escape mpoEscape;
		unsafe private	GetRamDacInfoIn		*mpoIn;
		unsafe private	GetRamDacInfoOut	*mpoOut;

		unsafe public int SpeedAnalog
		{
			get
			{
				// The analog speed is output word 0 and the digital speed is word 1.
				return *( int* ) mpoOut;
			}
		}
		unsafe public int SpeedDigital
		{
			get
			{
				return ( ( int* ) mpoOut )[1];
			}
		}
	}
}
