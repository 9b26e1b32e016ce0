using System;
using System.Security.Cryptography;

namespace Wassapp
{
    /// <summary>
    /// One direction of an encrypted session: RC4 over the frame data, with the first four bytes
    /// of an HMAC-SHA1 of the enciphered data as MAC. The cipher state carries on from frame to
    /// frame, so both ends must handle the same frames in the same order.
    /// </summary>
    public class KeyStream
    {
        private byte[] S = new byte[256];
        private int I;
        private int J;
        private HMACSHA1 Mac;

        public KeyStream(byte[] key)
        {
            for (int i = 0; i < 256; i++)
                S[i] = (byte)i;

            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + S[i] + key[i % key.Length]) & 0xFF;
                Swap(i, j);
            }

            // The first bytes of RC4 output are weak; they are skipped.
            Cipher(new byte[256], 0, 256);
            Mac = new HMACSHA1(key);
        }

        /// <summary>
        /// Enciphers buffer[offset, offset + length) in place and writes the MAC at macOffset.
        /// </summary>
        public void EncodeMessage(byte[] buffer, int macOffset, int offset, int length)
        {
            Cipher(buffer, offset, length);
            Array.Copy(Mac.ComputeHash(buffer, offset, length), 0, buffer, macOffset, 4);
        }

        /// <summary>
        /// Checks the MAC at macOffset against buffer[offset, offset + length), then deciphers that
        /// range in place.
        /// </summary>
        public void DecodeMessage(byte[] buffer, int macOffset, int offset, int length)
        {
            byte[] mac = Mac.ComputeHash(buffer, offset, length);
            for (int i = 0; i < 4; i++)
            {
                if (buffer[macOffset + i] != mac[i])
                    throw new CryptographicException("MAC mismatch");
            }

            Cipher(buffer, offset, length);
        }

        private void Cipher(byte[] buffer, int offset, int length)
        {
            for (int n = offset; n < offset + length; n++)
            {
                I = (I + 1) & 0xFF;
                J = (J + S[I]) & 0xFF;
                Swap(I, J);
                buffer[n] ^= S[(S[I] + S[J]) & 0xFF];
            }
        }

        private void Swap(int i, int j)
        {
            byte t = S[i];
            S[i] = S[j];
            S[j] = t;
        }
    }
}
