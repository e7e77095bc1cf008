using System;

namespace Matrox.PowerDesk
{
	public class Conversions
	{
		public static short HiWord( int src )
		{
			// The mask keeps the cast from carrying sign bits. For example, 0x12345678 gives
			// 0x1234.
			return (short)( ( src >> 16 ) & 0xffff );
		}


		public static short LoWord( int src )
		{
			// The cast keeps only the low 16 bits. For example, 0x12345678 gives 0x5678, and
			// 0x0000FFFF gives -1.
			return (short)src;
		}


		// make a long from the two 16-bit values - low at left, high at right
		public static int MakeLong( short low, short high )
		{
			// Masking stops a negative low word from filling the high half. For example, low -1
			// and high 1 give 0x0001FFFF.
			return (int)( ( low & 0xffff) | ( ( high & 0xffff ) << 16 ) );
		}


		public static unsafe string BytesToString( byte[] bytes )
		{
			if( bytes == null )
				throw new ArgumentNullException( "bytes" );

			// The bytes are read as UTF-16 characters up to the first zero character.
			fixed( byte* src = bytes )
			{
				string text = new string( (char*)src, 0, bytes.Length / 2 );
				int end = text.IndexOf( '\0' );
				return end < 0 ? text : text.Substring( 0, end );
			}
		}


		public static unsafe int BytesToInt32( byte[] bytes )
		{
			if( bytes == null )
				throw new ArgumentNullException( "bytes" );

			if( bytes.Length != 4 )
				throw new ArgumentException( "Array does not contain 4 bytes", "bytes" );

			// Bytes are read in machine byte order. On little-endian Windows, {1,0,0,0} gives 1.
			fixed( byte* src = bytes )
				return *( (int*)src );
		}


		public static char IntIndexToChar( int index )
		{
			// handle negative indexes by returning an invalid character
			if( index < 0 )
				return '?';

			// translate an integer index into a character representation of the same index
			// start lower case alphabet because we don't want to interfere with the special characters used for conversion
			char current = 'a';

			// No upper bound is applied. For example, 0 gives 'a' and 25 gives 'z'.
			return (char)(index + current);
		}


		public static int CharIndexToInt( char character )
		{
			// translate a character that represents an index into an integer representation of the same index
			char loCurrent = 'a';
			// 'a'..'z' maps to 0..25.
			char loEnd = 'z';

			// assume lower case 
			if( ( character >= loCurrent )&&( character <= loEnd ) )
				return character - loCurrent;

			// try upper case but watch out for overlap with special characters
			char hiCurrent = 'A';
			char hiEnd = 'Z';

			// 'A'..'Z' also maps to 0..25, so 'C' and 'c' both give 2. Any other character gives
			// 0, the same result as 'a'.
			if( ( character >= hiCurrent )&&( character <= hiEnd ) )
				return character - hiCurrent;

			// error - return first entry
			return 0;
		}
	}
}
