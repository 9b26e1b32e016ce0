using System;
using System.Linq;

namespace Wassapp
{
	/// <summary>
	/// Derives the account password from a device identifier. The result is lowercase hex.
	/// </summary>
	public class WAPassword
	{
		/// <summary>
		/// Generates the password for IMEI
		/// </summary>
        public static string FromIMEI(string imei)
		{
			byte[] bytes = Wassapi.Encoding.GetBytes(imei);
			// The IMEI bytes are reversed before hashing, so "123" is hashed as "321".
			Array.Reverse(bytes);
			return MD5.GetString(bytes).ToLower();
		}
		
		/// <summary>
		/// Generates the password for MAC's
        /// </summary>
        public static string FromMAC(string mac)
		{
            // Upper-casing first makes the hash independent of the case the MAC was typed in.
            mac = mac.ToUpper();

            // The MAC is hashed twice concatenated, e.g. "AA:BB" becomes "AA:BBAA:BB".
            byte[] bytes = Wassapi.Encoding.GetBytes(mac + mac);
			return MD5.GetString(bytes).ToLower();
		}

        /// <summary>
        /// Generates the password for a UDID
        /// </summary>
        public static string FromUDID(string uid) { return uid; }

        /// <summary>
        /// Generates the password based, automatically detecting the ID ( MD5'ed )
        /// </summary>
        public static string Generate(string str)
        {
            // Any colon is taken to mean a MAC address. Everything else, including a UDID, goes
            // through the IMEI rule.
            if ( str.Contains( ':' ) ) {
                return FromMAC(str);
            }

            return FromIMEI(str);
        }
        
        /// <summary>
        /// Same as Generate(), but converts it into ASCII
        /// </summary>
        public static byte[] GenerateBytes(string str)
        {
            // The hex digest is ASCII-only, so the byte count equals the string length.
            return Wassapi.Encoding.GetBytes( Generate(str) );
        }
	}
}
