/*
 * Parses framed binary trees from an input stream. Each frame starts with a three-byte header: the
 * top four bits are flags and the lower twenty bits are the length. FillBuffer reads exactly that
 * many bytes into a fresh in-memory buffer, and DecodeBuffer may run the input key over it. The
 * recursive NextTreeInternal, ReadList, ReadAttributes and ReadString calls then consume that
 * buffer byte by byte. StreamStart consumes the opening frame and discards its attributes, and
 * NextTree then reads one frame per call. All parsing state is the buffer's position, so the
 * private readers must run in the exact order the wire format lays out.
 */
using System;
using System.IO;

namespace Wassapp
{
    public class BinTreeNodeReader
    {
        /// <summary>
        /// Source of raw frames; only headers and frame bodies are read from it directly.
        /// </summary>
        Stream stream;
        /// <summary>
        /// Holds the current frame; FillBuffer replaces it for each frame, and every parse step
        /// advances its position.
        /// </summary>
        MemoryStream buffer;

        public BinTreeNodeReader(Stream stream)
        {
            this.buffer = new MemoryStream();
            this.stream = stream;
        }

        public void StreamStart()
        {
            Int32 flags = 0;
            // Reads the opening frame; its leading list token and size decide how many attribute
            // pairs follow the tag byte skipped below.
            int size = ReadHeader(ref flags);
            FillBuffer(size);

            int b = buffer.ReadByte();
            int listSize = ReadListSize(b);
            // Skips the tag token without resolving it.
            buffer.ReadByte();

            // The attributes are parsed only to move past them, and the result is dropped.
            // Example: list size 5 gives (5 - 2 + 1) / 2 = 2 pairs.
            ReadAttributes((listSize - 2 + (listSize % 2)) / 2);
        }

        public ProtocolTreeNode NextTree()
        {
            Int32 flags = 0;
            int size = ReadHeader(ref flags);
            FillBuffer(size);

            // Decoding runs after the whole frame is buffered and before any parsing, since it can
            // move the buffer position.
            DecodeBuffer(flags, size);

            return NextTreeInternal();
        }

        private void DecodeBuffer(int flags, int size)
        {
            // Flag value 8 in the header's top nibble selects decoding; other frames are parsed
            // from position 0 as read.
            if ((flags & 8) != 0) {
                Wassapi wa = Wassapi.GetInstance();
                // GetBuffer exposes the backing array without copying, so decoding changes the
                // bytes the parser reads next.
                wa.InputKey.DecodeMessage(buffer.GetBuffer(), 0, 4, size - 4);
                // The node starts after the MAC.
                buffer.Position = 4;
            }
        }

        private string GetToken(int token)
        {
            return Dictionary.GetString(token);
        }

        private bool IsDataTag(int value)
        {
            // 252 precedes a one-byte length and 253 a three-byte length; see ReadData.
            return value == 252 || value == 253;
        }

        private bool IsListTag(int value)
        {
            // 0 is an empty list, 248 a list with a one-byte count, 249 one with a two-byte count.
            return value == 0 || value == 248 || value == 249;
        }

        private int ReadInt16(Stream s)
        {
            // Big-endian: bytes 0x01 0x2C give 300.
            return (s.ReadByte() << 8) + s.ReadByte();
        }

        private int ReadInt24(Stream s)
        {
            return (s.ReadByte() << 16) + (s.ReadByte() << 8) + s.ReadByte();
        }

        private int ReadHeader(ref int flags)
        {
            int value = ReadInt24(this.stream);
            // Example: bytes 0x80 0x01 0x2C form 0x80012C, giving flags 8 and size 0x12C = 300.
            flags = (value & 0xF00000) >> 20;
            return (value & 0xFFFFF);
        }

        private int ReadListSize(int token)
        {
            switch (token) {
                case 0:
                    return 0;
                case 248:
                    return buffer.ReadByte();
                case 249:
                    return ReadInt16(buffer);
            }

            // Tokens that are not list markers mean no list follows, so callers treat the size as
            // zero.
            return 0;
        }

        private ProtocolTreeNode[] ReadList(int token)
        {
            int size = ReadListSize(token);
            // A size of zero yields an empty array, not null.
            ProtocolTreeNode[] list = new ProtocolTreeNode[size];

            for (int i=0; i < size; i++) {
                // Each element is a full nested node, so parsing recurses until every child is
                // consumed.
                list[i] = NextTreeInternal();
            }

            return list;
        }

        private byte[] ReadData(int token)
        {
            // Token 252 uses a one-byte length of up to 255; any other token, here 253, uses a
            // 24-bit length.
            int size = token == 252 ? buffer.ReadByte() : ReadInt24(buffer);
            byte[] data = new byte[size];
            // A single Read is enough because the buffer already holds the whole frame in memory.
            buffer.Read(data, 0, size);

            return data;
        }

        private string ReadString(int token)
        {
            // Standard token
            if (token > 4 && token < 0xF5) {
                // Tokens 5 to 244 index the shared dictionary directly; values 245 and up are
                // reached through the 254 escape below.
                return GetToken(token);
            }

            // 250 joins two nested strings as user@server; if the server half is null, none of the
            // later checks match 250, and the result is null.
            if (token == 0xFA) {
                string user = ReadString(buffer.ReadByte());
                string server = ReadString(buffer.ReadByte());
                if (server != null) {
                    // A null user half yields the server string alone.
                    return user != null ? user + "@" + server : server;
                }
            }

            if (IsDataTag(token)) {
                return Wassapi.Encoding.GetString(ReadData(token));
            }

            if (token == 254) {
                // The next byte is an offset past 244, so byte 55 gives dictionary entry 300.
                return GetToken(buffer.ReadByte() + 0xF5);
            }

            // Unknown tokens, including 0, give null, which callers take as no node or an absent
            // value.
            return null;
        }

        private ProtocolAttributes ReadAttributes(int count)
        {
            ProtocolAttributes attributes = new ProtocolAttributes();
            
            for (int i=0; i < count; i++) {
                string key = ReadString(buffer.ReadByte());
                string val = ReadString(buffer.ReadByte());
                // Add throws on a duplicate or null key, so such a frame stops parsing with an
                // exception.
                attributes.Add(key, val);
            }

            return attributes;
        }

        private ProtocolTreeNode NextTreeInternal()
        {
            // The first byte is a list marker whose size counts the tag, two entries per
            // attribute, and one more if content follows.
            int tag = buffer.ReadByte();
            int size = ReadListSize(tag);
            tag = buffer.ReadByte();

            // Tag token 2 is the stream-end marker that the writer's StreamEnd sends.
            if (tag == 2) {
                return null;
            }

            string sTag = ReadString(tag);

            // An empty list or an unresolvable tag yields no node.
            if (size == 0 || sTag == null) {
                return null;
            }

            // Sizes 5 and 6 both give 2 pairs; the even size leaves one slot for content.
            ProtocolAttributes attributes = ReadAttributes((size - 2 + (size % 2)) / 2);
            // An odd size means tag plus attributes only, with no content token after them.
            if (size % 2 == 1) {
                return new ProtocolTreeNode(sTag, attributes);
            }

            tag = buffer.ReadByte();
            // Content is a child list, raw data, or else a string token that the string
            // constructor re-encodes to bytes.
            if (IsListTag(tag)) {
                return new ProtocolTreeNode(sTag, attributes, ReadList(tag));
            }

            if (IsDataTag(tag)) {
                return new ProtocolTreeNode(sTag, attributes, null, ReadData(tag));
            }

            return new ProtocolTreeNode(sTag, attributes, null, ReadString(tag));
        }

        private void FillBuffer(int size)
        {
            // A size of 0 allocates nothing, skips the loop and leaves an empty buffer.
            byte[] bytes = new byte[size];
            int offset = 0;

            // Stream.Read may return fewer bytes than asked, so it loops until the frame is
            // complete.
            while (offset < size) {
                int read = this.stream.Read(bytes, offset, size - offset);
                // The connection ended: no more bytes will come.
                if (read == 0) {
                    throw new EndOfStreamException();
                }
                offset += read;
            }

            // A fresh buffer at position 0 stops leftovers of the previous frame from being
            // parsed.
            buffer = new MemoryStream();
            buffer.Write(bytes, 0, size);
            buffer.Position = 0;
        }
    }
}
