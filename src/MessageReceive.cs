/*
 * Parses server replies into info objects. Every reply starts with a 2-byte magic value, an int
 * length and a short op code. These are read to move past them, and only the op code is used. Each
 * parser checks its own op code and otherwise returns an empty object with default fields. Fields
 * follow in a fixed order that must match the server. Sign, code and task replies carry the rest
 * only when VersionResult is 1. Task and announcement list counts are checked against the message
 * size, and a count outside it gives null.
 */
using UnityEngine;

public class MessageReceive
{
    public SignInfo getSignInfo(byte[] backInfo)
    {
        IoBuffer mIobuf = new IoBuffer(backInfo);
        sbyte[] magic = mIobuf.getBytes(2);
        int length = mIobuf.getInt();
        short opCode = mIobuf.getShort();
        SignInfo si = new SignInfo();
        // Op code 105 is the sign reply. A VersionResult other than 1 leaves the remaining fields
        // at their defaults.
        if (opCode == 105)
        {
            si.VersionResult = mIobuf.get();
            if (si.VersionResult == 1)
            {
                si.UserId = mIobuf.getLong();
                si.SignResult = mIobuf.get();
                si.LastSignTimes = mIobuf.getLong();
                si.ContinuouSignTimes = mIobuf.getInt();
                si.TotalSignTimes = mIobuf.getInt();
                si.TotalTimes30 = mIobuf.getInt();
            }
        }
        return si;
    }

    public CodeInfo getCodeInfo(byte[] backInfo)
    {
        IoBuffer mIobuf = new IoBuffer(backInfo);
        sbyte[] magic = mIobuf.getBytes(2);
        int length = mIobuf.getInt();
        short opCode = mIobuf.getShort();
        CodeInfo ci = new CodeInfo();
        if (opCode == 107)
        {
            ci.VersionResult = mIobuf.get();
            if (ci.VersionResult == 1)
            {
                ci.UserId = mIobuf.getLong();
                ci.CodeResult = mIobuf.get();
                ci.ItemId = mIobuf.getLong();
                ci.ItemCount = mIobuf.getInt();
            }
        }
        return ci;
    }

    public TaskInfo getTaskInfo(byte[] backInfo)
    {
        IoBuffer mIobuf = new IoBuffer(backInfo);
        sbyte[] magic = mIobuf.getBytes(2);
        int length = mIobuf.getInt();
        short opCode = mIobuf.getShort();
        TaskInfo ti = new TaskInfo();

        if (opCode == 113)
        {
            ti.VersionResult = mIobuf.get();
            if (ti.VersionResult == 1)
            {
                ti.UserId = mIobuf.getLong();
                ti.DayIndex = mIobuf.getInt();
                ti.TaskSize = mIobuf.getInt();
                Debug.Log("size : " + ti.TaskSize);
                // A negative count or one above the message's byte count returns null instead of a
                // partly built object.
                if (!isCountInRange(ti.TaskSize, backInfo))
                {
                    return null;
                }
                if (ti.TaskSize != 0)
                {
                    ti.Task = new TaskInfo.TaskAll[ti.TaskSize];
                    for (int i = 0; i < ti.TaskSize; i++)
                    {
                        // C# evaluates arguments left to right, so this call reads an int, a long,
                        // a byte and a long in wire order.
                        ti.Task[i] = new TaskInfo.TaskAll(mIobuf.getInt(), mIobuf.getLong(), mIobuf.get(), mIobuf.getLong());
                    }
                }
            }
        }
        return ti;
    }

    public TaskTodayInfo getTaskTodayInfo(byte[] backInfo)
    {
        IoBuffer mIobuf = new IoBuffer(backInfo);
        sbyte[] magic = mIobuf.getBytes(2);
        int length = mIobuf.getInt();
        short opCode = mIobuf.getShort();
        TaskTodayInfo tti = new TaskTodayInfo();
        if (opCode == 115)
        {
            tti.VersionResult = mIobuf.get();
            if (tti.VersionResult == 1)
            {
                tti.UserId = mIobuf.getLong();
                tti.TaskId = mIobuf.getLong();
                tti.DayIndex = mIobuf.getInt();
                tti.Result = mIobuf.get();
                tti.Failreason = mIobuf.getInt();
            }
        }
        return tti;
    }

    public AnnouncementInfo getAnnouncementInfo(byte[] ano)
    {
        IoBuffer mIobuf = new IoBuffer(ano);
        sbyte[] magic = mIobuf.getBytes(2);
        int length = mIobuf.getInt();
        short opCode = mIobuf.getShort();

        AnnouncementInfo ai = new AnnouncementInfo();

        if (opCode == 119)
        {
            // Announcement replies have no version byte, so the count comes straight after the op
            // code.
            ai.size = mIobuf.getInt();
            Debug.Log("size : " + ai.size);
            if (!isCountInRange(ai.size, ano))
            {
                return null;
            }
            if (ai.size != 0)
            {
                ai.annInfos = new AnnInfo[ai.size];
                for (int i = 0; i < ai.size; i++)
                {
                    ai.annInfos[i] = new AnnInfo();
                    ai.annInfos[i].context = mIobuf.getString();
                    ai.annInfos[i].timeCreat = mIobuf.getLong();
                }
            }

            // The switch bytes follow the list, and the preset length of the switchs array fixes
            // how many are read.
            for (int i = 0; i < ai.switchs.Length; i++)
            {
                ai.switchs[i] = mIobuf.get();
            }
            // A vaild of 0 means an address string follows. Any other value ends the reply and
            // leaves ip unset.
            ai.vaild = mIobuf.get();
            if (ai.vaild == 0)
            {
                ai.ip = mIobuf.getString();
            }
        }
        return ai;
    }

    // every entry takes at least one byte of the message
    private static bool isCountInRange(int count, byte[] message)
    {
        // Zero passes, so an empty list is allowed; e.g. a 40-byte message accepts counts 0 to 40.
        return count >= 0 && message != null && count <= message.Length;
    }
}
