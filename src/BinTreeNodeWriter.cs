/*
 * Serializes trees into framed binary output in the format the reader parses. Every public call
 * reserves a three-byte header with WriteDummyHeader and encodes into an in-memory buffer through
 * WriteInternal, WriteListStart, WriteString and WriteBytes. FlushBuffer then patches the header
 * with length and flags, may run the output key over the frame, and writes it to the stream in one
 * call. DataBegin carries the header position from WriteDummyHeader to ProcessBuffer, so a header
 * must be reserved before anything is encoded. StreamStart also writes a four-byte prefix straight
 * to the stream ahead of its frame.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace Wassapp
{
    public class BinTreeNodeWriter
    {
        /// <summary>
        /// Destination for finished frames and, in StreamStart, for the raw prefix bytes.
        /// </summary>
        Stream stream;
        /// <summary>
        /// Accumulates one frame at a time and is replaced after each flush.
        /// </summary>
        MemoryStream buffer;
        /// <summary>
        /// Offset of the reserved header in buffer; set by WriteDummyHeader, read by ProcessBuffer
        /// and FlushBuffer.
        /// </summary>
        int DataBegin;

        public BinTreeNodeWriter(Stream stream)
        {
            this.buffer = new MemoryStream();
            this.stream = stream;
        }

        public void StreamStart(string domain, string resource)
        {
            ProtocolAttributes attributes = new ProtocolAttributes();

            // Drops any partial frame so the new header starts at position 0.
            ResetBuffer();

            // These four bytes bypass the buffer, so they are neither counted in the frame length
            // nor encoded.
            stream.WriteByte((byte) 'W');
            stream.WriteByte((byte) 'A');
            stream.WriteByte(ProtocolTreeNode.PROTOCOL_MAJOR);
            stream.WriteByte(ProtocolTreeNode.PROTOCOL_MINOR);

            attributes.Add("to", domain);
            attributes.Add("resource", resource);

            WriteDummyHeader();
            // One entry for the tag plus two per attribute: 1 + 2 * 2 = 5, an odd size, which the
            // reader takes as having no content.
            WriteListStart(attributes.Count * 2 + 1);
            // Writes token 1 in the tag slot directly rather than through WriteString.
            buffer.WriteByte(1);
            WriteAttributes(attributes);

            FlushBuffer();
        }

        public void StreamEnd()
        {
            WriteDummyHeader();
            // A one-entry list whose tag token 2 makes the reader's NextTreeInternal return null.
            WriteListStart(1);
            buffer.WriteByte(2);

            FlushBuffer();
        }

        public void Write(ProtocolTreeNode node)
        {
            WriteDummyHeader();

            if (node == null) {
                // A null node becomes a lone 0 byte, the empty-list marker.
                buffer.WriteByte(0);
            } else {
                WriteInternal(node);
            }

            FlushBuffer();
        }

        private void ProcessBuffer()
        {
            Wassapi wa = Wassapi.GetInstance();
            bool hasKey = wa.OutputKey != null;
            int flags = 0;
            long size;

            if (hasKey) {
                // Four zero bytes are appended before sizing, so the header length includes them.
                size = buffer.Length + 4;
                buffer.SetLength(size);
                buffer.Position = size;
                flags |= 1; // crypt flag
            }

            byte[] data = this.buffer.GetBuffer();
            // Length after the three header bytes. Example: a 20-byte buffer with DataBegin 0
            // gives 17.
            int sizeOfData = (int) buffer.Length - (DataBegin + 3);

            if (hasKey) {
                // Runs over the frame inside the buffer's own array, after the four extra bytes
                // are in place and before the header is patched.
                wa.OutputKey.EncodeMessage(data, DataBegin + sizeOfData - 1, DataBegin + 3, sizeOfData - 4);
            }

            // The high length byte shares its byte with the flags in the upper nibble, so lengths
            // must fit in 20 bits. Example: length 300 with flag 1 writes 0x10 0x01 0x2C.
            data[DataBegin] = (byte) ((sizeOfData & 0xFF0000) >> 16 | flags << 4);
            data[DataBegin + 1] = (byte) ((sizeOfData & 0xFF00) >> 8);
            data[DataBegin + 2] = (byte) (sizeOfData & 0xFF);
        }

        private void ResetBuffer()
        {
            this.buffer = new MemoryStream();
        }

        private void FlushBuffer()
        {
            FlushBuffer(DataBegin);
        }

        private void FlushBuffer(int offset)
        {
            // The header must be patched before the write, since it goes out together with the
            // body.
            ProcessBuffer();

            int size = (int)(buffer.Length - offset);
            // GetBuffer gives the backing array without copying; size bounds the write to the real
            // length.
            this.stream.Write(this.buffer.GetBuffer(), offset, size);
            ResetBuffer();
        }

        private void WriteDummyHeader()
        {
            // Remembers where the header goes, so ProcessBuffer can fill it in once the length is
            // known.
            DataBegin = (int) buffer.Position;
            int offset = DataBegin + 3;

            // Extends the buffer with three zero bytes as placeholders and moves past them.
            buffer.SetLength(offset);
            buffer.Position = offset;
        }

        private void WriteInternal(ProtocolTreeNode node)
        {
            // One entry for the tag, two per attribute, one each for children and data. Example: 2
            // attributes plus children give 1 + 4 + 1 = 6, an even size, so the reader expects a
            // content token.
            int childrenSize = node.Attributes != null ? node.Attributes.Count * 2 : 0;
            int size = 1 + childrenSize +
                       (node.Children == null ? 0 : 1) +
                       (node.Data == null ? 0 : 1);

            WriteListStart(size);
            WriteString(node.Tag);

            if (node.Attributes != null) {
                WriteAttributes(node.Attributes);
            }

            if (node.Data != null) {
                WriteBytes(node.Data);
            }

            if (node.Children != null) {
                // Children form a nested list with its own count, which the reader consumes
                // through ReadList.
                WriteListStart(node.Children.Length);

                foreach (ProtocolTreeNode child in node.Children) {
                    WriteInternal(child);
                }
            }
        }

        private void WriteAttributes(ProtocolAttributes attributes)
        {
            // Pairs go out in the dictionary's enumeration order; the reader only needs each key
            // followed by its value.
            foreach (KeyValuePair<string, string> pair in attributes) {
                WriteString(pair.Key);
                WriteString(pair.Value);
            }
        }

        private void WriteListStart(int length)
        {
            // Counts under 256 use 0xF8 and one byte; larger ones use 0xF9 and two bytes.
            if (length < 256) {
                buffer.WriteByte(0xF8);
                buffer.WriteByte((byte) length);
            } else {
                buffer.WriteByte(0xF9);
                WriteInt16(length, buffer);
            }
        }

        private void WriteBytes(byte[] bytes)
        {
            int len = bytes.Length;
            
            // Payloads under 256 bytes use 0xFC with a one-byte length, longer ones 0xFD with a
            // three-byte length, as ReadData expects.
            if (len >= 256) {
                buffer.WriteByte(0xFD);
                WriteInt24(len, buffer);
            } else {
                buffer.WriteByte(0xFC);
                buffer.WriteByte((byte) len);
            }

            buffer.Write(bytes, 0, len);
        }

        private void WriteInt16(int value, Stream stream)
        {
            // Network order makes GetBytes produce big-endian bytes on any host; bytes 2 and 3 are
            // the low 16 bits. Example: 300 writes 0x01 0x2C.
            int h = IPAddress.HostToNetworkOrder(value);
            stream.Write(BitConverter.GetBytes(h), 2, 2);
        }

        private void WriteInt24(int value, Stream stream)
        {
            // Bytes 1 to 3 of the big-endian form are the low 24 bits.
            int h = IPAddress.HostToNetworkOrder(value);
            buffer.Write(BitConverter.GetBytes(h), 1, 3);
        }

        private void WriteString(string tag)
        {
            // Dictionary strings become tokens; everything else is spelled out.
            int i = Dictionary.GetIndex(tag);

            if (i >= 0) {
                WriteToken(i);
                return;
            }

            int j = tag.IndexOf('@');

            // With no '@', or with one only at the start, the string goes out as raw bytes.
            if (j < 1) {
                WriteBytes(Wassapi.Encoding.GetBytes(tag));
                return;
            }
            
            // Marker 0xFA is followed by both halves, each of which may itself become a token;
            // text after a second '@' is dropped.
            string[] parts = tag.Split('@');
            buffer.WriteByte(0xfa);
            WriteString(parts[0]);
            WriteString(parts[1]);
        }

        private void WriteToken(int value)
        {
            // Indices 245 to 500 are escaped with 0xFE and shifted down by 245, so index 300
            // becomes 0xFE 55, and the reader adds 245 back.
            if (value >= 0xf5 && value <= 0x1f4) {
                buffer.WriteByte(0xfe);
                value -= 0xf5;
            }

            buffer.WriteByte((byte) value);
        }
    }
}
