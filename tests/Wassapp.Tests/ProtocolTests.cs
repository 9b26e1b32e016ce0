/*
 * Checks the binary node writer and reader, the keyed framing, message parsing and password
 * generation without a server. A sample message node is written with BinTreeNodeWriter and read
 * back with BinTreeNodeReader. Both sides take their keys from the Wassapi singleton, so Write and
 * Read set them before each call. ServerFrame builds frames in the server's layout by hand, which
 * lets the reader's decoding and MAC check be tested on their own.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

namespace Wassapp.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// The key is the bytes 1 to 20; both ends build a KeyStream from it so that what one side
        /// enciphers, the other deciphers.
        /// </summary>
        static byte[] Key = Enumerable.Range(1, 20).Select(i => (byte)i).ToArray();
        /// <summary>
        /// The body mixes a character outside the Basic Multilingual Plane with 300 filler
        /// characters, so it is longer than 255 characters and not plain ASCII.
        /// </summary>
        static string Body = "Hola \U0001F604 " + new string('x', 300);

        static ProtocolTreeNode Message()
        {
            var attributes = new ProtocolAttributes();
            attributes.Add("from", "34600111222@s.whatsapp.net");
            attributes.Add("id", "1400000000-7");
            attributes.Add("type", "chat");
            attributes.Add("t", "1400000000");
            var notify = new ProtocolAttributes();
            notify.Add("name", "Ann");
            var request = new ProtocolAttributes();
            request.Add("xmlns", "urn:xmpp:receipts");
            // The children give WAMessage a sender name, a body and a receipt request, all of
            // which AssertIsTheMessage checks.
            return new ProtocolTreeNode("message", attributes, new ProtocolTreeNode[] {
                new ProtocolTreeNode("notify", notify),
                new ProtocolTreeNode("body", null, null, Body),
                new ProtocolTreeNode("request", request)
            });
        }

        static byte[] Write(ProtocolTreeNode node, KeyStream outputKey = null)
        {
            // The writer reads the output key from the singleton, and it is cleared afterwards so
            // a later Write without a key produces a plain frame.
            Wassapi.GetInstance().OutputKey = outputKey;
            var stream = new MemoryStream();
            new BinTreeNodeWriter(stream).Write(node);
            Wassapi.GetInstance().OutputKey = null;
            return stream.ToArray();
        }

        static ProtocolTreeNode Read(byte[] frame, KeyStream inputKey = null)
        {
            // The input key stays set after the read; the MAC test clears it itself at its end.
            Wassapi.GetInstance().InputKey = inputKey;
            return new BinTreeNodeReader(new MemoryStream(frame)).NextTree();
        }

        /// <summary>
        /// A frame as the server sends it: flag 8, the MAC, then the enciphered node.
        /// </summary>
        static byte[] ServerFrame(byte[] plainFrame)
        {
            // The frame is a three-byte header followed by the node. The copy drops the header and
            // leaves four bytes in front for the MAC, so data is one byte longer than the frame.
            // For a 100-byte frame, the 97 node bytes go to data[4..100] of a 101-byte array.
            byte[] data = new byte[plainFrame.Length + 1];
            Array.Copy(plainFrame, 3, data, 4, plainFrame.Length - 3);
            // The arguments follow the same order as DecodeMessage below: where the MAC goes, then
            // the offset and length of the bytes to encipher.
            new KeyStream(Key).EncodeMessage(data, 0, 4, data.Length - 4);
            // The header is three bytes: flag 8 in the high bits together with the length bits
            // above the low 16, then the middle and low length bytes. A 101-byte body gives 0x80,
            // 0x00, 0x65.
            return new byte[] { (byte)(0x80 | data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray();
        }

        static void AssertIsTheMessage(ProtocolTreeNode node)
        {
            // Every field must survive the round trip; for a non-group message the author is
            // expected to equal the sender.
            WAMessage message = WAMessage.CreateFromNode(node);
            Assert.Equal("34600111222", message.From);
            Assert.Equal("s.whatsapp.net", message.Server);
            Assert.Equal("34600111222", message.Author);
            Assert.Equal("Ann", message.Name);
            Assert.Equal(Body, message.Body);
            Assert.Equal("1400000000", message.Timestamp);
            Assert.Equal("1400000000-7", message.Id);
            Assert.True(message.WantsReceipt);
            Assert.False(message.IsGroupChat());
        }

        [Fact]
        public void AWrittenTreeReadsBackAsTheSameMessage()
        {
            AssertIsTheMessage(Read(Write(Message())));
        }

        [Fact]
        public void KeyedFramesDecodeOnTheOtherSideAndAChangedByteFailsTheMac()
        {
            byte[] plain = Write(Message());

            // To the server: the crypt flag 1, the enciphered node, then its MAC.
            byte[] sent = Write(Message(), new KeyStream(Key));
            // Frames written with a key carry flag 1 in the high nibble of the first byte, where
            // server frames carry 8.
            Assert.Equal(0x10, sent[0] & 0xF0);
            // Outgoing frames keep the MAC in their last four bytes, after the node. Decoding
            // therefore starts at offset 3 and covers the length minus 7: three header bytes and
            // four MAC bytes.
            new KeyStream(Key).DecodeMessage(sent, sent.Length - 4, 3, sent.Length - 7);
            // After decoding, the node bytes must match the plain frame without its header, which
            // shows that only the node is enciphered.
            Assert.Equal(plain.Skip(3), sent.Skip(3).Take(sent.Length - 7));

            // From the server.
            AssertIsTheMessage(Read(ServerFrame(plain), new KeyStream(Key)));

            byte[] changed = ServerFrame(plain);
            // Byte 20 lies in the enciphered node, past the header and MAC; flipping one bit there
            // must make the reader's MAC check throw rather than return a node.
            changed[20] ^= 1;
            Assert.Throws<CryptographicException>(() => Read(changed, new KeyStream(Key)));
            // The singleton keeps the input key after Read, so it is cleared here for the tests
            // that follow.
            Wassapi.GetInstance().InputKey = null;
        }

        [Fact]
        public void TheStreamEndIsAFrameOfItsOwn()
        {
            var stream = new MemoryStream();
            new BinTreeNodeWriter(stream).StreamEnd();
            // A stream end is written as its own frame: a three-byte header giving length 3, then
            // three node bytes.
            Assert.Equal(new byte[] { 0, 0, 3, 0xF8, 1, 2 }, stream.ToArray());
        }

        [Fact]
        public void AFrameCutShortEndsTheReadInsteadOfWaiting()
        {
            byte[] frame = Write(Message());
            // Dropping the last five bytes leaves a header that claims more than the stream holds,
            // and the reader must throw EndOfStreamException rather than wait for the rest.
            Assert.Throws<EndOfStreamException>(() => Read(frame.Take(frame.Length - 5).ToArray()));
        }

        [Fact]
        public void CreateFromNodeReadsGroupAndMediaMessagesAndSkipsReceipts()
        {
            var attributes = new ProtocolAttributes();
            // A from address on the g.us server marks a group chat, and the author attribute then
            // names the sender.
            attributes.Add("from", "34600111222-1400000000@g.us");
            attributes.Add("author", "34600333444@s.whatsapp.net");
            var media = new ProtocolAttributes();
            media.Add("url", "http://127.0.0.1/media/a/b.jpg");
            WAMessage message = WAMessage.CreateFromNode(Read(Write(new ProtocolTreeNode("message", attributes,
                new ProtocolTreeNode[] { new ProtocolTreeNode("media", media) }))));

            Assert.True(message.IsGroupChat());
            Assert.Equal("34600333444", message.Author);
            // For a media child the URL becomes the body, and with no request child no receipt is
            // wanted.
            Assert.Equal("http://127.0.0.1/media/a/b.jpg", message.Body);
            Assert.False(message.WantsReceipt);

            // A message whose only child is received counts as a receipt and yields null, as does
            // any node not named message.
            Assert.Null(WAMessage.CreateFromNode(new ProtocolTreeNode("message", attributes,
                new ProtocolTreeNode[] { new ProtocolTreeNode("received") })));
            Assert.Null(WAMessage.CreateFromNode(new ProtocolTreeNode("iq", attributes)));
        }

        [Fact]
        public void PasswordsComeFromTheImeiReversedOrTheMacTwiceInUpperCase()
        {
            // The expected values follow the rules in the test name and are given as 32 lower-case
            // hex characters; the second only matches if the lower-case address is upper-cased
            // first.
            Assert.Equal("4fded476494da9b0d2cedcd734ee87a5", WAPassword.Generate("356938035643809"));
            Assert.Equal("f8b2bf88bc611cbee4507f9e80591a0e", WAPassword.Generate("aa:bb:cc:dd:ee:0f"));
            // GenerateBytes returns that same hex text as bytes in Wassapi.Encoding, not the raw
            // hash.
            Assert.Equal(Wassapi.Encoding.GetBytes("4fded476494da9b0d2cedcd734ee87a5"), WAPassword.GenerateBytes("356938035643809"));
        }
    }
}
