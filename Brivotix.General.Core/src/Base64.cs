/*
 * Encodes bytes as Base64 text with the standard alphabet and '=' padding, and decodes that text
 * back to bytes. encode turns each run of three bytes into four characters through encodeBlock and
 * getChar. decode counts trailing '=' to size its output, then turns each group of four characters
 * into three bytes through getValue. The class holds no state.
 */
using System;

namespace Brivotix.General.Core
{   
public class Base64
{
	public string encode( byte[] raw ) {
		string encoded = "";
   
		for ( int i = 0; i < raw.Length; i += 3 ) {
			encoded += new String(encodeBlock( raw, i ));
		}
		return encoded;
	}//encode
   
	/// <summary>
	/// Packs up to three bytes big-endian into 24 bits; slack is the count of bytes left after
	/// offset. Worked case: with 4 bytes at offset 3, slack is 0, one byte is shifted up 16 bits,
	/// and characters 2 and 3 become '='.
	/// </summary>
	protected char[] encodeBlock( byte[] raw, int offset ) {
		int block = 0;
		int slack = raw.Length - offset - 1;
		int end = (slack >= 2) ? 2 : slack;
       
        for (int i = 0; i <= end; i++)
        {
            byte b = raw[offset + i];
			// byte is unsigned, so shifting it never carries a sign into block.
			block += b << (8 * (2 - i));
		}//for
		
		char[] base64 = new char[4];
       
		for ( int i = 0; i < 4; i++ ) {
			// Each character takes the next six bits from the top of the 24-bit block.
			int sixbit = ( block >> (6 * (3 - i )) ) & 0x3f;
			base64[i] = getChar( sixbit );
		}//for
	   
		if ( slack < 1 ) base64[2] = '=';
		if ( slack < 2 ) base64[3] = '=';
	   
		return base64;
	}//encodeBlock
  
	// Value to char
	protected char getChar( int sixBit ) {
		if ( sixBit >= 0 && sixBit <= 25 ) return (char)('A' + sixBit);
		if ( sixBit >= 26 && sixBit <= 51 ) return (char)('a' + (sixBit - 26));
		if ( sixBit >= 52 && sixBit <= 61 ) return (char)('0' + (sixBit - 52));
		if ( sixBit == 62 ) return '+';
		if ( sixBit == 63 ) return '/';
	   
		// encodeBlock masks values to six bits, so this fallback is not reached from this class.
		return '?';
	}//getChar

	public byte[] decode( string base64 ) {
		// Empty input returns null, not an empty array.
		if ( base64.Equals( "" ) ) return null;
	   
		int pad = 0;
		for ( int i = base64.Length - 1; base64.Substring( i, 1 ) == "="; i-- ) pad++;//for
   
		// Worked case: "TWE=" has 4 characters and 1 pad, giving 4*6/8 - 1 = 2 bytes.
		int length = base64.Length*6/8 - pad;
		byte[] raw = new byte[length];
		int rawIndex = 0;
	   
		for ( int i = 0; i < base64.Length; i += 4 ) {
			// The input length must be a multiple of four, since each pass reads four characters.
			int block = ( getValue( base64.Substring( i, 1 )	 ) << 18 )	+
			( getValue( base64.Substring( i + 1, 1 ) ) << 12 ) + 
			( getValue( base64.Substring( i + 2, 1 ) ) << 6 )	+
			( getValue( base64.Substring( i + 3, 1 ) ) );
			
			// The bound drops the bytes that only padding filled, so the last group may write
			// fewer than three.
			for ( int j = 0; j < 3 && rawIndex + j < raw.Length; j++ )
				raw[rawIndex + j] = (byte)((block >> (8 * (2 - j ))) & 0xff);

			rawIndex += 3;
		}//for
	
    	return raw;
	}//decode
  
	// char to value
	protected int getValue( string cc ) {
		char c = cc.ToCharArray()[0];
	   
		if ( c >= 'A' && c <= 'Z' ) return c - 'A' ;
		if ( c >= 'a' && c <= 'z' ) return c - 'a' + 26;
		if ( c >= '0' && c <= '9' ) return c - '0' + 52;
		if ( c == '+' ) return 62;
		if ( c == '/' ) return 63;
		// '=' counts as zero so a padded group still assembles a block.
		if ( c == '=' ) return 0;
	   
		return -1;
	}//getValue

}//Base64 class
}//namespace
