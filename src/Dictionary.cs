using System;

namespace Wassapp
{
    /// <summary>
    /// The token table the client and the server share: a string found here goes over the wire as
    /// its index. 0 to 4 are kept free (1 opens the stream, 2 closes it); 5 to 244 are written as
    /// one byte, 245 to 500 as 0xFE plus (index - 245).
    /// </summary>
    public class Dictionary
    {
        private static string[] Tokens = new string[] {
            null, null, null, null, null,
            "all", "audio", "auth", "author", "available", "body", "challenge", "chat",
            "composing", "conflict", "error", "failure", "file", "from", "g.us", "get",
            "http://jabber.org/protocol/chatstates", "id", "image", "iq", "jabber:iq:last",
            "mechanism", "media", "message", "name", "notify", "paused", "presence", "query",
            "receipt_acks", "received", "request", "resource", "response", "result",
            "s.whatsapp.net", "seconds", "size", "status", "stream:error", "stream:features",
            "success", "t", "to", "type", "url", "urn:ietf:params:xml:ns:xmpp-sasl",
            "urn:xmpp:receipts", "urn:xmpp:whatsapp:mms", "user", "video", "w:profile:picture",
            "WAUTH-1", "xmlns"
        };

        public static string GetString(int index)
        {
            return index >= 0 && index < Tokens.Length ? Tokens[index] : null;
        }

        /// <summary>
        /// -1 when the string is not a token.
        /// </summary>
        public static int GetIndex(string str)
        {
            return Array.IndexOf(Tokens, str);
        }
    }
}
