/*
 * Queries the RAMDAC speeds for one output index. The constructor sends the index in a single
 * driver call, and the two properties read the reply words.
 */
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

		unsafe public RamDacInfo(string psAttachedDisplayName, int iOutput)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetRamDacInfoIn*)Escape.AllocBuffer(sizeof(GetRamDacInfoIn));
			mpoOut = (GetRamDacInfoOut*)Escape.AllocBuffer(sizeof(GetRamDacInfoOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETRAMDACINFO, sizeof(GetRamDacInfoIn), sizeof(GetRamDacInfoOut));
			// The output index is the only request field set here, and it selects which output's
			// speeds the reply describes.
			mpoIn->lOutputIndex = iOutput;
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~RamDacInfo()
		{
			Release();
		}

		unsafe private void Release()
		{
			Escape.FreeBuffer(mpoIn);
			Escape.FreeBuffer(mpoOut);
			mpoIn = null;
			mpoOut = null;
		}
	}
}
