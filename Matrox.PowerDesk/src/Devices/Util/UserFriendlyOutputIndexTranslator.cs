using System;
using System.Collections;

namespace Matrox.PowerDesk.Devices.Util
{
	/// Util class used to translate user friendly output index to real output index and vice-versa.
	public class UserFriendlyOutputIndexTranslator
	{
		Hashtable mIndexTranslator;
		IPowerDeskCompatibleDisplay mPDeskDisplay;

		public UserFriendlyOutputIndexTranslator(IPowerDeskCompatibleDisplay pDeskDisplay)
		{
			mPDeskDisplay = pDeskDisplay;
			CreateIndexTranslator();
		}

		/// Create index translator that help us to go the other way around, get real output index
		/// from display a user friendly index.
		private void CreateIndexTranslator()
		{
			// Initialize the index translator
			mIndexTranslator = new Hashtable();
			int userFriendlyIdx = 0;
			foreach (IAttachedOutput output in mPDeskDisplay.AttachedOutputs)
			{
				// Friendly indexes follow the order of AttachedOutputs, starting at 0; a repeated
				// output index would map to several friendly indexes.
				mIndexTranslator.Add(userFriendlyIdx,output.Index);
				userFriendlyIdx++;
			}
		}

		/// Get the user friendly index for a specified output index.
		///	Real output index.
		///	Out parameter to get user friendly index.
		/// Returns true if successful, false otherwise.
		public bool GetUserFriendlyIndex(int outputIndex, ref int friendlyIndex)
		{
			// Always -1 when the real index is not found.
			friendlyIndex=-1;
			bool bResult = false;
			IDictionaryEnumerator etor = mIndexTranslator.GetEnumerator();
			while(etor.MoveNext())
			{
				// Reverse lookup by scanning values; if indexes repeat, the Hashtable's order
				// decides which key is found.
				if ((int)etor.Value == outputIndex)
				{
					friendlyIndex = (int)etor.Key;
					bResult = true;
					break;
				}
			}
			return bResult;
		}

		/// Get the real index for a specified a user friendly index.
		///	User friendly index.
		///	Out parameter to get real output index.
		/// Returns true if successful, false otherwise.
		public bool GetRealIndex(int friendlyIndex, ref int outputIndex)
		{
			// Always -1 when the friendly index is unknown.
			outputIndex=-1;
			if (mIndexTranslator.Contains(friendlyIndex))
			{
				outputIndex = (int)mIndexTranslator[friendlyIndex];
				return true;
			}
			return false;
		}
	}
}
