using System;
using System.Threading;

namespace Wassapp
{
    /// <summary>
    /// Reads the nodes the chat server sends after login, on a thread of its own, and raises an
    /// event for each message, typing notice and last-seen answer. The events are raised on this
    /// thread.
    /// </summary>
    public class ListenThread
    {
        public event EventHandler MessageReceived;
        public event EventHandler TypingReceived;
        public event EventHandler SeenReceived;
        /// <summary>
        /// The server ended the session (a stream error, the end of the stream or a broken
        /// connection); not raised after Stop.
        /// </summary>
        public event EventHandler ErrorReceived;

        private Thread Thread;
        private volatile bool Stopped;

        /// <summary>
        /// Listens on the connection that is open now.
        /// </summary>
        public void Start()
        {
            BinTreeNodeReader reader = new BinTreeNodeReader(SocketManager.GetInstance().GetStream());
            Thread = new Thread(() => Run(reader));
            Thread.IsBackground = true;
            Thread.Start();
        }

        /// <summary>
        /// Closes the connection, which ends the blocked read; it does not wait for the thread.
        /// </summary>
        public void Stop()
        {
            Stopped = true;
            SocketManager.GetInstance().Close();
        }

        private void Run(BinTreeNodeReader reader)
        {
            while (!Stopped)
            {
                ProtocolTreeNode node;
                try
                {
                    node = reader.NextTree();
                }
                catch (Exception)
                {
                    node = null;
                }

                if (node == null || node.TagEquals("stream:error"))
                    break;

                if (node.TagEquals("message"))
                    OnMessage(node);
                else if (node.TagEquals("iq"))
                    OnIq(node);
            }

            if (!Stopped && ErrorReceived != null)
                ErrorReceived(this, EventArgs.Empty);
        }

        private void OnMessage(ProtocolTreeNode node)
        {
            string from = node.GetAttributeValue("from").Split('@')[0];
            bool composing = node.GetChild("composing") != null;

            if (composing || node.GetChild("paused") != null)
            {
                if (TypingReceived != null)
                    TypingReceived(this, new TypingStatus(from, composing));
                return;
            }

            WAMessage message = WAMessage.CreateFromNode(node);
            if (message == null)
                return;

            lock (Wassapi.GetInstance())
                message.SendReceived();

            if (MessageReceived != null)
                MessageReceived(this, message);
        }

        private void OnIq(ProtocolTreeNode node)
        {
            ProtocolTreeNode query = node.GetChild("query");
            if (query == null || query.GetAttributeValue("seconds") == null || SeenReceived == null)
                return;

            string from = node.GetAttributeValue("from").Split('@')[0];
            SeenReceived(this, new LastSeen(from, int.Parse(query.GetAttributeValue("seconds"))));
        }
    }

    public class TypingStatus : EventArgs
    {
        public string From;
        public bool Typing;

        public TypingStatus(string from, bool typing)
        {
            From = from;
            Typing = typing;
        }
    }

    public class LastSeen : EventArgs
    {
        public string From;
        /// <summary>
        /// Seconds since the contact was online; negative when it never was.
        /// </summary>
        public int Seconds;

        public LastSeen(string from, int seconds)
        {
            From = from;
            Seconds = seconds;
        }
    }
}
