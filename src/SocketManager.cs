using System.IO;
using System.Net.Sockets;

namespace Wassapp
{
    /// <summary>
    /// Holds the one connection to the chat server; every reader and writer shares its stream.
    /// </summary>
    public class SocketManager
    {
        private static SocketManager Instance;

        private TcpClient Client;

        public static SocketManager GetInstance()
        {
            if (Instance == null)
                Instance = new SocketManager();

            return Instance;
        }

        /// <summary>
        /// A connection that is still open is closed first, so a new login starts afresh.
        /// </summary>
        public void Connect(string host, int port)
        {
            Close();
            Client = new TcpClient(host, port);
        }

        public Stream GetStream()
        {
            return Client.GetStream();
        }

        public void Close()
        {
            if (Client != null)
                Client.Close();

            Client = null;
        }
    }
}
