namespace Wassapp
{
    /// <summary>
    /// MD5 digest as uppercase hex; callers lower-case it where they need to.
    /// </summary>
    public class MD5
    {
        public static string GetString(string str)
        {
            return GetString(Wassapi.Encoding.GetBytes(str));
        }

        public static string GetString(byte[] data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return Utilities.HexString(md5.ComputeHash(data));
        }
    }
}
