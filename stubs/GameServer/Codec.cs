// Stands in for the game's server: its own big-endian codec for the frames the game's
// MessageSend/MessageReceive speak (2 magic bytes, int length = body + 8, short opCode, body;
// strings are a short byte count and UTF-8 bytes).
using System;
using System.IO;
using System.Text;

namespace GameServer
{
    public static class Codec
    {
        public static readonly byte[] Magic = { 0x55, 0xAA };
        public const int HeadSize = 8;

        /// <summary>Reads one frame from the stream: its opCode and a reader over its body; false at the end of the stream.</summary>
        public static bool ReadFrame(Stream stream, out short opCode, out FrameReader body)
        {
            opCode = 0;
            body = null;
            byte[] head = new byte[HeadSize];
            int read = ReadFully(stream, head);
            if (read == 0)
            {
                return false;
            }
            if (read < HeadSize || head[0] != Magic[0] || head[1] != Magic[1])
            {
                throw new InvalidDataException("not a frame of the game");
            }
            FrameReader headReader = new FrameReader(head, 2);
            int length = headReader.ReadInt();
            opCode = headReader.ReadShort();
            byte[] data = new byte[length - HeadSize];
            if (ReadFully(stream, data) < data.Length)
            {
                throw new InvalidDataException("the frame ends early");
            }
            body = new FrameReader(data, 0);
            return true;
        }

        public static byte[] MakeFrame(short opCode, byte[] body)
        {
            FrameWriter frame = new FrameWriter();
            frame.WriteBytes(Magic);
            frame.WriteInt(body.Length + HeadSize);
            frame.WriteShort(opCode);
            frame.WriteBytes(body);
            return frame.ToArray();
        }

        static int ReadFully(Stream stream, byte[] data)
        {
            int read = 0;
            while (read < data.Length)
            {
                int n = stream.Read(data, read, data.Length - read);
                if (n == 0)
                {
                    break;
                }
                read += n;
            }
            return read;
        }
    }

    public class FrameReader
    {
        private readonly byte[] data;
        private int position;

        public FrameReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public short ReadShort()
        {
            return (short)ReadNumber(2);
        }

        public int ReadInt()
        {
            return (int)ReadNumber(4);
        }

        public long ReadLong()
        {
            return ReadNumber(8);
        }

        public string ReadString()
        {
            int count = (ushort)ReadShort();
            return Encoding.UTF8.GetString(Take(count));
        }

        long ReadNumber(int size)
        {
            byte[] bytes = Take(size);
            long value = 0;
            foreach (byte b in bytes)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        byte[] Take(int count)
        {
            if (position + count > data.Length)
            {
                throw new InvalidDataException("the body ends early");
            }
            byte[] bytes = new byte[count];
            Array.Copy(data, position, bytes, 0, count);
            position += count;
            return bytes;
        }
    }

    public class FrameWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public FrameWriter WriteBytes(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            return this;
        }

        public FrameWriter WriteByte(sbyte value)
        {
            return WriteNumber(value, 1);
        }

        public FrameWriter WriteShort(short value)
        {
            return WriteNumber(value, 2);
        }

        public FrameWriter WriteInt(int value)
        {
            return WriteNumber(value, 4);
        }

        public FrameWriter WriteLong(long value)
        {
            return WriteNumber(value, 8);
        }

        public FrameWriter WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteShort((short)bytes.Length);
            return WriteBytes(bytes);
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }

        FrameWriter WriteNumber(long value, int size)
        {
            for (int i = size - 1; i >= 0; i--)
            {
                stream.WriteByte((byte)(value >> (8 * i)));
            }
            return this;
        }
    }
}
