using System.Security.Cryptography;

namespace Wassapp
{
    /// <summary>
    /// Cipher of the program's own files (account.xml, contacts.xml). The key is the same on every
    /// run, so a file written once can be read at the next start.
    /// </summary>
    public class Crypto
    {
        private static Rijndael CreateAlgorithm()
        {
            var derive = new Rfc2898DeriveBytes("Wassapp", Wassapi.Encoding.GetBytes("Wassapp files"), 1000);
            Rijndael algorithm = Rijndael.Create();
            algorithm.Key = derive.GetBytes(32);
            algorithm.IV = derive.GetBytes(16);
            return algorithm;
        }

        public static ICryptoTransform GetEncryptor()
        {
            return CreateAlgorithm().CreateEncryptor();
        }

        public static ICryptoTransform GetDecryptor()
        {
            return CreateAlgorithm().CreateDecryptor();
        }
    }
}
