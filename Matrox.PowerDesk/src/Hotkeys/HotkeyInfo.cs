using System;
using System.Windows.Forms;
using System.Text;
using SolleNix;
using System.Runtime.Serialization;


namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// HotkeyInfo manages the hotkey values by replacing previous architecture that was not 
	/// serializable for an .Net class (supported up to PDv5)
	/// 
	/// For now, identification of a key is made from its modifiers and virtual key, this
	/// is good enough to differentiate key combinations that are sensible.
	/// </summary>
	[Serializable]
	public class HotkeyInfo : ISerializable
	{
#region Static declarations
	
		/// <summary>
		/// Reads an older serialized blob by scanning for field names instead of using a formatter.
		/// It returns null when either name is missing, when the key combination is invalid, or on
		/// any exception, for example an index past the end.
		/// </summary>
		public static HotkeyInfo CreateHotkeyInfoFromBytes( byte[] bytes )
		{
			try
			{
				HotkeyInfo hotKey = null;

				//Extract the hotkeyInfo. Will work as long as the two variable remain the first in the 
				//properties serialized in a stream.(which is normally not required for .Net serializable objects)
				string sModifiers = @"modifiers";
				// Only the presence of "modifiers" is checked; both values are read at offsets
				// from the "virtualKey" name.
				int modPos = FindStringIndex( bytes , sModifiers );
				string sKeyCode = @"virtualKey"; // normally @"KeyCode" but our usage need to set the key code on PowerDesk V3.0
				int keyCodePos = FindStringIndex( bytes , sKeyCode );

				if ( modPos != -1 && keyCodePos != -1 )
				{
					hotKey = new HotkeyInfo ();

					byte[] profileModifiers = new byte[ 4 ];
					// Example: with "virtualKey" (10 characters) found at index 100, the modifiers
					// come from bytes 118 to 121 and the key code from bytes 122 to 125.
					profileModifiers[ 0 ] = bytes[ keyCodePos + sKeyCode.Length + 8 ];
					profileModifiers[ 1 ] = bytes[ keyCodePos + sKeyCode.Length + 9 ];
					profileModifiers[ 2 ] = bytes[ keyCodePos + sKeyCode.Length + 10 ];
					profileModifiers[ 3 ] = bytes[ keyCodePos + sKeyCode.Length + 11 ];

					hotKey.modifiers = ( uint ) Matrox.PowerDesk.Conversions.BytesToInt32 ( profileModifiers );
				
					byte[] profileKeyCode = new byte[ 4 ];
					profileKeyCode[ 0 ] = bytes[ keyCodePos + sKeyCode.Length + 12 ];
					profileKeyCode[ 1 ] = bytes[ keyCodePos + sKeyCode.Length + 13 ];
					profileKeyCode[ 2 ] = bytes[ keyCodePos + sKeyCode.Length + 14 ];
					profileKeyCode[ 3 ] = bytes[ keyCodePos + sKeyCode.Length + 15 ];

					hotKey.virtualKey = ( uint ) Matrox.PowerDesk.Conversions.BytesToInt32 ( profileKeyCode );
				}
				else
				{
					return null;
				}
			
				// Check validity of the keyboard combination
				HotKeyControl combiCheckControl = new HotKeyControl();
				// Keys holds modifier flags in its high bits and the key code in its low bits, so
				// the two values are added into one Keys value for validation.
				combiCheckControl.Hotkey = new KeyEventArgs( ( Keys ) ( hotKey.modifiers+hotKey.virtualKey ) );

				if ( combiCheckControl.ValidKey == true )
				{
					return hotKey;
				}
				
				return null;
			}
			catch ( Exception exc )
			{
				Matrox.PowerDesk.Log.WriteException ( exc );
			}

			return null;
		}

		/// <summary>
		/// Compares each window, decoded with Encoding.Default, against the name. It returns the
		/// first matching index or -1.
		/// </summary>
		static int FindStringIndex( byte[] bytes , string stringToFind )
		{
			for ( int i = 0; i < bytes.Length - stringToFind.Length; ++i )
			{
				string readString = System.Text.Encoding.Default.GetString ( bytes , i , stringToFind.Length  );

				if ( readString == stringToFind )
				{
					return i;
				}
			}

			return -1;
		}

	#endregion

	#region HotkeyInfo interface
		
		// We can't use the hotkey control object because it hold extended window information
		// and the associated form event handler. This is not serializable.

		public HotkeyInfo()
		{
			modifiers = 0;
			virtualKey = 0;
		}

	#endregion
		
	#region ISerializable Members
		// The following properties need to be public and have the same names as old HotKeyControl object.
		public UInt32 modifiers;
		/// <summary>
		/// These field names are also the serialization keys; renaming them breaks stored data.
		/// </summary>
		public UInt32 virtualKey;

		//Used on serialization starting from PowerDesk v4.0
		protected HotkeyInfo( SerializationInfo info, StreamingContext context )
		{
			// The keys must match those written in GetObjectData.
			modifiers = info.GetUInt32( "modifiers" );
			virtualKey = info.GetUInt32( "virtualKey" );
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue( "modifiers" , modifiers );
			info.AddValue( "virtualKey" , virtualKey );
		}
	#endregion
	}
}
