/*
 * Reads three driver names through one GETDRIVERNAMES escape in the constructor. The reply holds
 * the names as null-terminated strings at byte offsets 0, 32 and 64. The properties read them from
 * the stored buffer.
 */
namespace Matrox.PowerDesk.Escapes
{
	public class DriverNames
	{
		unsafe private Escape mpoEscape;
		unsafe private GetDriverNamesIn		*mpoIn;
		unsafe private GetDriverNamesOut	*mpoOut;

		unsafe public string DisplayDriver 
		{
			get
			{
				return ( new string ( ( sbyte* )mpoOut ) );
			}
		}

		unsafe public string DisplayKernel 
		{
			get
			{
				// The names sit in 32-byte slots, so each must end with a null within its slot.
				// Otherwise the string keeps reading into the next name.
				return ( new string ( ( sbyte* )mpoOut + 32 ) );
			}
		}

		unsafe public string DirectXDriver 
		{
			get
			{
				return ( new string ( ( sbyte* )mpoOut + 64 ) );
			}
		}

		unsafe public DriverNames(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetDriverNamesIn*)Escape.AllocBuffer(sizeof(GetDriverNamesIn));
			mpoOut = (GetDriverNamesOut*)Escape.AllocBuffer(sizeof(GetDriverNamesOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETDRIVERNAMES, sizeof(GetDriverNamesIn), sizeof(GetDriverNamesOut));
			mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
		}

		~DriverNames()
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
