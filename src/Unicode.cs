using System;
using System.Linq;
using System.Text;

namespace Wassapp
{
    /// <summary>
    /// Unicode code point utilities
    /// </summary>
    public class Unicode
    {
        /// <summary>
        /// Stateless UTF-16 little-endian encoder without a byte order mark, shared by
        /// FromCodePoint and ToCodePoint.
        /// </summary>
        static UnicodeEncoding encoding = new UnicodeEncoding();

        /// <summary>
        /// Get a char from a unicode code point string
        /// </summary>
        /// <param name="s">Code point (format: XXXX)</param>
        /// <returns>Char</returns>
        static public string FromCodePoint(string s)
        {
            // Hex text with no prefix, e.g. "263A" gives 0x263A; non-hex input throws
            // FormatException.
            int value = int.Parse(s, System.Globalization.NumberStyles.HexNumber);
            // BitConverter yields little-endian bytes on x86 and x64, so the first two bytes are
            // the low 16 bits in UTF-16LE order.
            byte[] data = BitConverter.GetBytes(value);

            // Only two bytes are decoded, so code points above FFFF lose their high bits. Use
            // FromMultiByteCodePoint for those.
            return encoding.GetString(data, 0, 2);
        }

        /// <summary>
        /// Get a character from a multi-byte sequence
        /// </summary>
        /// <param name="s">Code point (format: XXXXXX)</param>
        /// <returns>Char</returns>
        static public string FromMultiByteCodePoint(string s)
        {
            // Expects a code point in the four-byte UTF-8 range, e.g. "1F604".
            int value = int.Parse(s, System.Globalization.NumberStyles.HexNumber);
            // Builds a four-byte UTF-8 sequence: 11110xxx, then three 10xxxxxx bytes carrying
            // 3+6+6+6 bits. For 0x1F604 this gives F0 9F 98 84.
            byte[] data = new byte[]{ 
                (byte)((value >> 18) & 0x07 | 0xF0), 
                (byte)((value >> 12) & 0x3F | 0x80), 
                (byte)((value >> 6) & 0x3F | 0x80),
                (byte)(value & 0x3F | 0x80)
            };

            return Wassapi.Encoding.GetString(data);
        }

        /// <summary>
        /// Gets the unicode code point (hex) of a character using Unicode.Encoding
        /// </summary>
        /// <param name="s">Character</param>
        /// <returns>Unicode code point</returns>
        static public string ToCodePoint(string s)
        {
            // UTF-16LE bytes are reversed so the high byte comes first, e.g. "☺" gives 3A 26,
            // reversed 26 3A, hex "263A".
            byte[] data = encoding.GetBytes(s);
            System.Array.Reverse(data);

            // For surrogate pairs the reversal also swaps the two code units, so the result is not
            // the scalar code point.
            return Utilities.HexString(data);
        }

        /// <summary>
        /// Gets the unicode code point (hex) of a character using Wassapi.Encoding
        /// </summary>
        /// <param name="s">Character</param>
        /// <returns>Unicode code point</returns>
        static public string ToMultiByteCodePoint(string s)
        {
            return ToMultiByteCodePoint(Wassapi.Encoding.GetBytes(s));
        }

        /// <summary>
        /// Decodes a multi-byte sequence and gets the code point
        /// </summary>
        /// <param name="b">Data</param>
        /// <param name="index">Offset</param>
        /// <returns>Code point</returns>
        static public string ToMultiByteCodePoint(byte[] b, int index = 0)
        {
            // Fewer than four bytes left after index cannot hold a four-byte sequence, so null is
            // returned.
            if (b.Length - index < 4)
                return null;

            int value = BitConverter.ToInt32(b, index);

            // Read as little-endian, this checks the F0 bits of the lead byte and the continuation
            // bit of the next three bytes.
            if ((value & 0x808080F0L) != 0x808080F0L)
                return null;

            // Reverses the packing in FromMultiByteCodePoint. Output is uppercase hex with no
            // leading zeros.
            value = ((b[index] & 0x07) << 18) | ((b[index + 1] & 0x3F) << 12) | ((b[index + 2] & 0x3F) << 6) | ((b[index + 3] & 0x3F));
            return value.ToString("X");
        }
    }

}
