using System.IO;
using System.Text;

namespace Wassapp
{
    /// <summary>
    /// The session with the chat server: the shared connection, the stream keys of both
    /// directions and the stanzas the program sends. Each Send call writes one node.
    /// </summary>
    public class Wassapi
    {
        /// <summary>
        /// Text on the wire and in files: UTF-8 without a byte order mark.
        /// </summary>
        public static Encoding Encoding = new UTF8Encoding(false);
        public static int PORT
        {
            get { return Properties.Settings.Default.ChatPort; }
        }

        private static Wassapi Instance;

        public KeyStream InputKey;
        public KeyStream OutputKey;

        private int MessageCount;

        public static Wassapi GetInstance()
        {
            if (Instance == null)
                Instance = new Wassapi();

            return Instance;
        }

        public void Connect()
        {
            SocketManager.GetInstance().Connect(Properties.Settings.Default.ChatHost, PORT);
        }

        /// <summary>
        /// Writes one node on the shared stream. The lock keeps the output key's state in the same
        /// order as the frames on the wire when several threads send. On a connection the server
        /// has ended the node is dropped: ListenThread reports the end of the session.
        /// </summary>
        public void Send(ProtocolTreeNode node)
        {
            try
            {
                lock (this)
                    new BinTreeNodeWriter(SocketManager.GetInstance().GetStream()).Write(node);
            }
            catch (IOException)
            {
            }
        }

        public void SendAvailableForChat()
        {
            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("type", "available");
            Send(new ProtocolTreeNode("presence", attributes));
        }

        public void SendMessage(string number, string server, string text)
        {
            SendMessageNode(number, server, new ProtocolTreeNode("body", null, null, text));
        }

        public void SendMediaMessage(string number, string server, string type, string url, string name, long size)
        {
            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("xmlns", "urn:xmpp:whatsapp:mms");
            attributes.Add("type", type);
            attributes.Add("url", url);
            attributes.Add("file", name);
            attributes.Add("size", size.ToString());
            SendMessageNode(number, server, new ProtocolTreeNode("media", attributes));
        }

        /// <summary>
        /// A message with its content and a receipt request, under a new id.
        /// </summary>
        private void SendMessageNode(string number, string server, ProtocolTreeNode content)
        {
            ProtocolAttributes request = new ProtocolAttributes();
            request.Add("xmlns", "urn:xmpp:receipts");

            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("to", number + "@" + server);
            attributes.Add("type", "chat");
            attributes.Add("id", string.Format("{0}-{1}", (long)Utilities.GetTimestamp(), ++MessageCount));

            Send(new ProtocolTreeNode("message", attributes, new ProtocolTreeNode[] {
                content,
                new ProtocolTreeNode("request", request)
            }));
        }

        public void SendTyping(string number, bool typing)
        {
            ProtocolAttributes state = new ProtocolAttributes();
            state.Add("xmlns", "http://jabber.org/protocol/chatstates");

            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("to", number + "@s.whatsapp.net");
            attributes.Add("type", "chat");

            Send(new ProtocolTreeNode("message", attributes, new ProtocolTreeNode[] {
                new ProtocolTreeNode(typing ? "composing" : "paused", state)
            }));
        }

        /// <summary>
        /// Asks when the contact was last online; the answer arrives through ListenThread's
        /// SeenReceived.
        /// </summary>
        public void SendIq(string number, string server)
        {
            ProtocolAttributes query = new ProtocolAttributes();
            query.Add("xmlns", "jabber:iq:last");

            ProtocolAttributes attributes = new ProtocolAttributes();
            attributes.Add("id", "last-" + number);
            attributes.Add("type", "get");
            attributes.Add("to", number + "@" + server);

            Send(new ProtocolTreeNode("iq", attributes, new ProtocolTreeNode[] {
                new ProtocolTreeNode("query", query)
            }));
        }
    }
}
