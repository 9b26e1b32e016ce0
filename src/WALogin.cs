/*
 * Performs the login handshake over the shared socket stream and, on success, hands the session
 * keys to the Wassapi singleton. Login starts the stream and sends the feature list, then SendAuth
 * waits for a challenge nonce. SendChallenge derives a key from password and nonce, builds both
 * KeyStreams and sends the encoded response. The input key is installed before reading the
 * server's reply, and the output key only once that reply is not a failure. Login returns null
 * when no challenge arrives or the reply fails.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Security.Cryptography;

namespace Wassapp
{
    public class WALogin
    {
        /// <summary>
        /// Joined with Wassapi.PORT by dashes into the stream start, giving "S40-2.3.53-" followed
        /// by the port.
        /// </summary>
        static string PLATFORM = "S40";
        static string VERSION = "2.3.53";
        static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private Wassapi wa;
        private KeyStream InputKey;
        private KeyStream OutputKey;

        private BinTreeNodeReader reader;
        private BinTreeNodeWriter writer;

        public WALogin()
        {
            SocketManager manager = SocketManager.GetInstance();
            Stream stream = manager.GetStream();

            reader = new BinTreeNodeReader(stream);
            writer = new BinTreeNodeWriter(stream);

            wa = Wassapi.GetInstance();
        }

        void SendFeatures()
        {
            ProtocolAttributes picture = new ProtocolAttributes();
            picture.Add("type", "all");
            writer.Write(
                new ProtocolTreeNode("stream:features", null,
                    new ProtocolTreeNode[] {
                        new ProtocolTreeNode("receipt_acks"),
                        new ProtocolTreeNode("w:profile:picture", attributes: picture),
                        new ProtocolTreeNode("status")
                    })
            );
        }

        byte[] SendAuth(string number)
        {
            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("xmlns", "urn:ietf:params:xml:ns:xmpp-sasl");
            attributes.Add("mechanism", "WAUTH-1");
            attributes.Add("user", number);
            writer.Write(new ProtocolTreeNode("auth", attributes));

            // Skips any stream:features nodes; the first other node ends the loop, and only a
            // challenge yields its data as the nonce, while anything else or end of stream gives
            // null.
            reader.StreamStart();
            ProtocolTreeNode node = reader.NextTree();
            while (node != null)
            {
                if (ProtocolTreeNode.TagEquals(node, "stream:features"))
                {
                    node = reader.NextTree();
                }
                else
                {
                    if (ProtocolTreeNode.TagEquals(node, "challenge"))
                        return node.Data;
                    break;
                }
            }

            return null;
        }

        void SendChallenge(string number, byte[] password, byte[] nonce)
        {
            // Whole seconds since the Unix epoch in UTC, later sent as decimal text.
            long timestamp = (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;

            // PBKDF2 with the nonce as salt and 16 iterations yields a 20-byte key that seeds
            // separate KeyStream objects for each direction.
            Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, nonce, 16);
            byte[] key = derive.GetBytes(20);

            InputKey = new KeyStream(key);
            OutputKey = new KeyStream(key);

            List<byte> response = new List<byte>(1024);
            response.AddRange(new byte[4]);
            response.AddRange(Wassapi.Encoding.GetBytes(number));
            response.AddRange(nonce);
            response.AddRange(Wassapi.Encoding.GetBytes(timestamp.ToString()));

            byte[] data = response.ToArray();
            // EncodeMessage gets the buffer with 0, 4 and the body length, so number, nonce and
            // timestamp after the four leading zero bytes are covered.
            OutputKey.EncodeMessage(data, 0, 4, data.Length - 4);

            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("xmlns", "urn:ietf:params:xml:ns:xmpp-sasl");

            writer.Write(new ProtocolTreeNode("response", attributes, data: data));
        }

        public Account Login(string prefix, string number, byte[] password)
        {
            Account account = new Account()
            {
                Prefix = prefix,
                Number = number
            };

            // Comunication
            wa.InputKey = null;
            wa.OutputKey = null;

            // The keys were just cleared, so none from an earlier session stays in Wassapi during
            // the handshake.
            writer.StreamStart("s.whatsapp.net", string.Format("{0}-{1}-{2}", PLATFORM, VERSION, Wassapi.PORT));

            SendFeatures();
            byte[] nonce = SendAuth(account.GetFullNumber());
            if (nonce == null)
                return null;

            SendChallenge(account.GetFullNumber(), password, nonce);
            wa.InputKey = InputKey;

            ProtocolTreeNode node = reader.NextTree();

            // Any node other than null or failure counts as success; on failure OutputKey is never
            // handed to Wassapi.
            if (node == null || node.TagEquals("failure"))
                return null;

            wa.OutputKey = OutputKey;
            // Sent only after OutputKey is installed on Wassapi.
            wa.SendAvailableForChat();

            return account;
        }
    }
}
