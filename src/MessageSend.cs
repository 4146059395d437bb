/// <summary>
/// Builds request bytes with IoBuffer. Each set method writes only the body fields in order, and
/// setInfoBase wraps a body in a header of magic bytes, an int length and a short op code. Body
/// fields must keep the order the server reads: version, then actorFlag, then the code or task id
/// where present.
/// </summary>
public class MessageSend
{

    /// <summary>
    /// The length counts the body plus 8, matching a 2-byte magic value, a 4-byte length and a
    /// 2-byte op code as MessageReceive reads them; e.g. a 20-byte body is sent with length 28.
    /// </summary>
    public byte[] setInfoBase(short opCode, byte[] data)
    {
        IoBuffer mIobuf = new IoBuffer();
        mIobuf.putBytes(mIobuf.MAGIC_NUM);
        mIobuf.putInt(data.Length + 8);
        mIobuf.putShort(opCode);
        mIobuf.putBytes(data);

        return mIobuf.getBuffer();
    }

    public byte[] setSignInfo(string version, string actorFlag)
    {
        IoBuffer mIobuf = new IoBuffer();
        mIobuf.putString(version);
        mIobuf.putString(actorFlag);
        return mIobuf.getBuffer();
    }

    public byte[] setCodeInfo(string version, string actorFlag, string code)
    {
        IoBuffer mIobuf = new IoBuffer();
        mIobuf.putString(version);
        mIobuf.putString(actorFlag);
        mIobuf.putString(code);
        return mIobuf.getBuffer();
    }

    public byte[] setTaskInfo(string version, string actorFlag)
    {
        IoBuffer mIobuf = new IoBuffer();
        mIobuf.putString(version);
        mIobuf.putString(actorFlag);
        return mIobuf.getBuffer();
    }

    public byte[] setTaskTodayInfo(string version, string actorFlag, long taskId)
    {
        IoBuffer mIobuf = new IoBuffer();
        mIobuf.putString(version);
        mIobuf.putString(actorFlag);
        mIobuf.putLong(taskId);
        return mIobuf.getBuffer();
    }

    public byte[] setAnnouncementInfo(string version)
    {
        IoBuffer mIobuf = new IoBuffer();
        mIobuf.putString(version);
        return mIobuf.getBuffer();
    }
}
