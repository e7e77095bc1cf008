/*
 * Sends monitor ranges to a display's driver: the constructor allocates zeroed In and Out buffers
 * and writes the header, and assigning MonitorRangeInfo copies each range into the In buffer and
 * calls the driver at once. The buffers are freed only by the finalizer.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	public class SetMonitorRange
	{
		private Escape mpoEscape;

		private unsafe SetMonitorRangeIn* mpoIn;

		private unsafe SetMonitorRangeOut* mpoOut;

		public unsafe Array MonitorRangeInfo
		{
			set
			{
				int index = 0;
				int length = value.Length;
				if (0 < length)
				{
					// Each range takes 24 bytes, six ints from byte 12 after the 12-byte header;
					// for index 1 the width lands at 24 + 28 = 52.
					int offset = 0;
					do
					{
						// An element that is not a MonitorRange throws InvalidCastException before
						// the escape is sent.
						MonitorRange monitorRange = (MonitorRange)value.GetValue(index);
						*(int*)(offset + (nint)mpoIn + 28) = monitorRange.iWidth;
						*(int*)(offset + (nint)mpoIn + 32) = monitorRange.iHeight;
						*(int*)(offset + (nint)mpoIn + 16) = monitorRange.iMaxHoriFreq;
						*(int*)(offset + (nint)mpoIn + 12) = monitorRange.iMinHoriFreq;
						*(int*)(offset + (nint)mpoIn + 24) = monitorRange.iMaxVertiFreq;
						*(int*)(offset + (nint)mpoIn + 20) = monitorRange.iMinVertiFreq;
						index++;
						offset += 24;
					}
					while (index < length);
				}
				// Runs even for an empty array; Call throws DriverStateInvalidException if the
				// driver returns zero or less.
				mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
			}
		}

		unsafe public SetMonitorRange(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (SetMonitorRangeIn*)Escape.AllocBuffer(sizeof(SetMonitorRangeIn));
			mpoOut = (SetMonitorRangeOut*)Escape.AllocBuffer(sizeof(SetMonitorRangeOut));
			// The header must be written here because Call takes both buffer sizes from it.
			Escape.InitHeader(mpoIn, EscapeFunction.SETMONITORRANGE, sizeof(SetMonitorRangeIn), sizeof(SetMonitorRangeOut));
		}

		~SetMonitorRange()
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
