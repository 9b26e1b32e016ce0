/*
 * Turns a received message node into flat fields and can answer it with a delivery receipt.
 * CreateFromNode takes the body from a media URL or a body child, splits the sender and the
 * optional author into user and server halves, and records whether a receipt was requested.
 * SendReceived later builds and writes the reply node from those stored fields.
 */
using System;

namespace Wassapp
{
    public class WAMessage : EventArgs, IComparable<WAMessage>
    {
        public String Id;
        public String From;
        public String Server;
        public String Name;
        public String Author;
        public String AuthorServer;
        public String Body;
        /// <summary>
        /// Raw value of the t attribute; CompareTo orders messages on it as a string.
        /// </summary>
        public String Timestamp;
        public String Time;
        public Boolean Read;
        /// <summary>
        /// Set when the message node has a request child; SendReceived does nothing without it.
        /// </summary>
        public Boolean WantsReceipt;
        
        public static WAMessage CreateFromNode(ProtocolTreeNode node) {
            // A missing node or one not tagged message yields null.
            if (!ProtocolTreeNode.TagEquals(node, "message")) {
                return null;
            }
            
            ProtocolTreeNode media = node.GetChild("media");
            ProtocolTreeNode notify = node.GetChild("notify");
            
            string body = string.Empty;

            // Body is either std conversation or media image
            if (media != null) {
                // For media messages the body holds the url attribute, which may be null.
                body = media.GetAttributeValue("url");    
            } else {
                ProtocolTreeNode bodyNode = node.GetChild("body");
                if (bodyNode == null) {
                    // A message with neither media nor a body child is skipped.
                    return null;
                }
                body = Wassapi.Encoding.GetString(bodyNode.Data);
            }

            WAMessage message = new WAMessage();

            // from attribute is either a contact or a group
            string[] fields = node.GetAttributeValue("from").Split('@');

            string author = node.GetAttributeValue("author");

            message.Id       = node.GetAttributeValue("id");
            // fields[0] is the user and fields[1] the server, so the from value must contain an
            // '@'.
            message.From     = fields[0];
            message.Server   = fields[1];
            // Name comes from an optional notify child.
            message.Name     = notify != null ? notify.GetAttributeValue("name") : null;
            message.Body     = body;
            message.Timestamp = node.GetAttributeValue("t");
            message.WantsReceipt = node.GetChild("request") != null;
       
            if (author != null) {
                // if author is specified, we are reading a group chat
                string[] afields = author.Split('@');
                message.Author       = afields[0];
                message.AuthorServer = afields[1];
            } else {
                // if there is no author, we are reading a contact chat
                message.Author       = message.From;
                message.AuthorServer = message.Server;
            }

            return message;
        }

        public int CompareTo(WAMessage other) {
            // String comparison follows numeric order only for digit strings of equal length.
            return this.Timestamp.CompareTo(other.Timestamp);
        }

        public Boolean IsGroupChat() {
            // Group conversations are recognized only by their server half.
            return Server.Equals("g.us");
        }

        public void SendReceived() {
            if (!WantsReceipt) {
                return;
            }

            ProtocolAttributes receivedAttributes = new ProtocolAttributes();
            // The node keeps this same dictionary, so attributes added after construction are
            // still sent.
            ProtocolTreeNode receivedNode = new ProtocolTreeNode("received", receivedAttributes);
            receivedAttributes.Add("xmlns", "urn:xmpp:receipts");

            ProtocolAttributes messageAttributes = new ProtocolAttributes();
            // The reply goes back to the sender with the original id and wraps a single received
            // child.
            ProtocolTreeNode messageNode = new ProtocolTreeNode("message", messageAttributes, new ProtocolTreeNode[] { receivedNode } );
            messageAttributes.Add("to", From + "@" + Server);
            messageAttributes.Add("type", "chat");
            messageAttributes.Add("id", this.Id);

            // A new writer over the shared socket stream frames and flushes the reply at once; no
            // stream start is sent.
            BinTreeNodeWriter writer = new BinTreeNodeWriter(SocketManager.GetInstance().GetStream());
            writer.Write(messageNode);
        }
    }
}
