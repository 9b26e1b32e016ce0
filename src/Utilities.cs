using System;

namespace Wassapp
{
	public class Utilities
	{
		public static string HexString(byte[] data)
		{
			// Uppercase hex with the dashes removed, e.g. {0x0A,0xFF} gives "0AFF".
			return BitConverter.ToString(data).Replace("-","");
		}
		
		public static string ConvertNumber(string number, string prefix)
		{
			string nDest;
			
			// "+34 600" becomes "34600" and "0034 600" becomes "34600". Anything else gets prefix
			// prepended.
			if (number.StartsWith("+"))
				nDest = number.Substring(1);
			else if (number.StartsWith("00"))
				nDest = number.Substring(2);
			else
				nDest = prefix + number;
			
			// Only spaces are stripped. Dashes or brackets are kept.
			return nDest.Replace(" ", "");
		}
		
		/// <summary>
		/// Convert a Unix timestamp to a datetime object
		/// </summary>
		public static DateTime ConvertTimestamp(double timestamp)
		{
			// Kind is Unspecified, which ToLocalTime treats as UTC, so the result is local time.
			var dateTime = new DateTime(1970, 1, 1, 0, 0, 0); 
			return dateTime.AddSeconds(timestamp).ToLocalTime();
		}
		
		/// <summary>
		/// Gets the country code out of a phone number (Country code + number)
		/// </summary>
		public static string GetCountryCode(string number)
		{
			// Always two characters. One- or three-digit codes are cut wrongly, and input shorter
			// than two characters throws.
			return number.Substring(0,2);
		}
		
		/// <summary>
		/// Gets the current timestamp
		/// </summary>
		public static double GetTimestamp()
		{
			// Seconds since the Unix epoch in UTC, with a fractional part.
			TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
            return span.TotalSeconds;
		}
	}
}
