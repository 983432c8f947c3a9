// Replacement for the GNET network library: GNET.Common.Marshal and OctetsStream, the byte buffer that
// protocols and beans write themselves into and read themselves back from. Integers and floats are
// big-endian (a float as its IEEE bits); a string is an int byte count followed by its bytes in the
// named encoding. Reading past the end throws EndOfStreamException.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace GNET.Common
{
    /// <summary>Anything that writes itself to and reads itself from an OctetsStream (protocols, beans).</summary>
    public interface Marshal
    {
        OctetsStream marshal(OctetsStream os);
        OctetsStream unmarshal(OctetsStream os);
    }

    public class OctetsStream
    {
        private byte[] buffer;
        private int count;     // bytes written
        private int position;  // next byte to read

        public OctetsStream()
        {
            buffer = new byte[64];
        }

        /// <summary>A stream holding a copy of data, read from its start; writes append after it.</summary>
        public OctetsStream(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            buffer = (byte[])data.Clone();
            count = data.Length;
        }

        public OctetsStream marshal(int x)
        {
            BinaryPrimitives.WriteInt32BigEndian(Grow(4), x);
            return this;
        }

        public OctetsStream marshal(short x)
        {
            BinaryPrimitives.WriteInt16BigEndian(Grow(2), x);
            return this;
        }

        public OctetsStream marshal(float x)
        {
            return marshal(BitConverter.SingleToInt32Bits(x));
        }

        /// <summary>Writes the byte count, then the bytes. A null string is written as the empty string.</summary>
        public OctetsStream marshal(string s, string encoding)
        {
            byte[] bytes = Encoding.GetEncoding(encoding).GetBytes(s ?? "");
            marshal(bytes.Length);
            bytes.CopyTo(Grow(bytes.Length));
            return this;
        }

        public OctetsStream marshal(Marshal m)
        {
            if (m == null) throw new ArgumentNullException(nameof(m), "OctetsStream: cannot marshal a null bean");
            return m.marshal(this);
        }

        public int unmarshal_int()
        {
            return BinaryPrimitives.ReadInt32BigEndian(Take(4));
        }

        public short unmarshal_short()
        {
            return BinaryPrimitives.ReadInt16BigEndian(Take(2));
        }

        public float unmarshal_float()
        {
            return BitConverter.Int32BitsToSingle(unmarshal_int());
        }

        public string unmarshal_String(string encoding)
        {
            int length = unmarshal_int();
            if (length < 0)
                throw new InvalidDataException("OctetsStream: negative string length " + length + " at position " + (position - 4));
            return Encoding.GetEncoding(encoding).GetString(Take(length));
        }

        /// <summary>The bytes written so far (including those given to the constructor).</summary>
        public byte[] ToArray()
        {
            return new ReadOnlySpan<byte>(buffer, 0, count).ToArray();
        }

        private Span<byte> Grow(int n)
        {
            if (count + n > buffer.Length)
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, count + n));
            Span<byte> span = new Span<byte>(buffer, count, n);
            count += n;
            return span;
        }

        private ReadOnlySpan<byte> Take(int n)
        {
            if (n > count - position)
                throw new EndOfStreamException("OctetsStream: need " + n + " byte(s) at position " + position + ", only " + (count - position) + " left");
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(buffer, position, n);
            position += n;
            return span;
        }
    }
}
