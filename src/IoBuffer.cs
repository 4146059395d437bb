/*
 * Every number goes through putNumber and getNumber, which handle the most significant byte first,
 * and every read goes through readBytes, so a frame that ends early throws EndOfStreamException
 * rather than giving zeros. A buffer built from bytes cannot be written: its MemoryStream is made
 * read-only, so a put on it throws NotSupportedException.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Big-endian byte buffer for the server's frames: IoBuffer() writes, IoBuffer(byte[]) reads.
/// Strings are a short byte count followed by their UTF-8 bytes.
/// </summary>
public class IoBuffer
{
    public byte[] MAGIC_NUM = new byte[] { 0x55, 0xAA };

    private MemoryStream stream;

    public IoBuffer()
    {
        stream = new MemoryStream();
    }

    public IoBuffer(byte[] data)
    {
        stream = new MemoryStream(data, false);
    }

    public void putBytes(byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }

    public void putInt(int value)
    {
        putNumber(value, 4);
    }

    public void putShort(short value)
    {
        putNumber(value, 2);
    }

    public void putLong(long value)
    {
        putNumber(value, 8);
    }

    public void putString(string value)
    {
        byte[] data = Encoding.UTF8.GetBytes(value);
        putShort((short)data.Length);
        putBytes(data);
    }

    /// <summary>
    /// Only the bytes written so far.
    /// </summary>
    public byte[] getBuffer()
    {
        return stream.ToArray();
    }

    public sbyte[] getBytes(int count)
    {
        byte[] data = readBytes(count);
        sbyte[] values = new sbyte[count];
        // BlockCopy keeps each bit pattern, so byte 0xFF becomes sbyte -1.
        Buffer.BlockCopy(data, 0, values, 0, count);
        return values;
    }

    public sbyte get()
    {
        return (sbyte)readBytes(1)[0];
    }

    public int getInt()
    {
        // getNumber gives FF FF FF FF as 4294967295; the cast to int turns it back into -1.
        return (int)getNumber(4);
    }

    public short getShort()
    {
        return (short)getNumber(2);
    }

    public long getLong()
    {
        return getNumber(8);
    }

    public string getString()
    {
        // The ushort cast reads bytes 80 00 as 32768 rather than -32768.
        int count = (ushort)getShort();
        return Encoding.UTF8.GetString(readBytes(count));
    }

    void putNumber(long value, int size)
    {
        for (int i = size - 1; i >= 0; i--)
        {
            // putShort(0x1234) writes 0x12 when i is 1, then 0x34 when i is 0.
            stream.WriteByte((byte)(value >> (8 * i)));
        }
    }

    long getNumber(int size)
    {
        byte[] data = readBytes(size);
        long value = 0;
        for (int i = 0; i < size; i++)
        {
            // Reading 00 00 01 02 gives (1 << 8) | 2 = 258.
            value = (value << 8) | data[i];
        }
        return value;
    }

    byte[] readBytes(int count)
    {
        byte[] data = new byte[count];
        if (stream.Read(data, 0, count) != count)
        {
            throw new EndOfStreamException("the message ends before " + count + " more bytes");
        }
        return data;
    }
}
