/*
 * Polls the driver for pending notification IDs. The constructor only allocates the buffers and
 * fills the header. Each read of Notifications runs the escape and copies the 32-word reply into a
 * new array, so callers own the result and later calls do not alter earlier arrays.
 */
using System;
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// The driver returns a fixed list of 32 notification IDs. Unused entries are presumably NOOP
	/// (zero).
	/// </summary>
	public class GetNotificationList
	{
		/// <summary>
		/// Values to compare against entries of the Notifications array. They are plain IDs, not
		/// bit flags.
		/// </summary>
		public const int NOTIFICATIONID_NOOP                            =0;
		public const int NOTIFICATIONID_COMPLETION_TASKS_PENDING        =1;
		public const int NOTIFICATIONID_PANNING                         =2;
		public const int NOTIFICATIONID_FEATURESCHANGED                 =3;
		public const int NOTIFICATIONID_HARDWARECAPABILITIESCHANGED     =4;

		unsafe private Escape mpoEscape;
		unsafe private GetNotificationListIn *mpoIn;
		unsafe private GetNotificationListOut *mpoOut;
		
        #region Public properties
        
        public unsafe int[] Notifications
        {
            get
            {
                int i;

                // The 32 here and in the loop bound must stay equal to each other and no larger
                // than the number of ints in the output structure.
                int[] iNotifications = new int[32];

                // Each property read calls the driver again and copies all 32 words, whatever
                // their content.
                mpoEscape.Call ( ( BasicEscapeIn* )mpoIn, ( BasicEscapeOut* ) mpoOut );
                for ( i = 0; i < 32; i++ )
                {
                    iNotifications[i] = ( ( int* ) mpoOut )[i];
                }
                return iNotifications;
            }
        }

		#endregion

		unsafe public GetNotificationList(string psAttachedDisplayName)
		{
			mpoEscape = new Escape(psAttachedDisplayName);
			mpoIn = (GetNotificationListIn*)Escape.AllocBuffer(sizeof(GetNotificationListIn));
			mpoOut = (GetNotificationListOut*)Escape.AllocBuffer(sizeof(GetNotificationListOut));
			Escape.InitHeader(mpoIn, EscapeFunction.GETNOTIFICATIONLIST, sizeof(GetNotificationListIn), sizeof(GetNotificationListOut));
		}

		~GetNotificationList()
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
