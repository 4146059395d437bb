/*
 * Holds one request kind at a time: each init overload stores the values its kind sends, and run
 * picks the work by connectType. The socket opened by connect is the only connection request uses,
 * and request closes it after one reply, so each request needs its own CONNECT run before it. A
 * failure in connect or in a request ends in an event call: connectEvent with false and the
 * message, or the request's event with null.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Talks to the game's server on a worker thread. init(CONNECT) reads the address from the
/// ServerSetting resource ("host:port") on the calling thread; run() then connects and fires
/// connectEvent. A request sends its frame on that connection, reads one reply frame, closes the
/// connection and fires its event with the parsed reply, or with null when anything failed.
/// </summary>
public class SocketClass
{
    public delegate void ConnectEvent(bool isSuccessfull, string text);
    public delegate void SignEvent(SignInfo si);
    public delegate void CodeEvent(CodeInfo ci);
    public delegate void TaskEvent(TaskInfo ti);
    public delegate void TaskTodayEvent(TaskTodayInfo tti);
    public delegate void AnnouncementEvent(AnnouncementInfo ai);

    public ConnectEvent connectEvent;
    public SignEvent signEvent;
    public CodeEvent codeEvent;
    public TaskEvent taskEvent;
    public TaskTodayEvent taskTodayEvent;
    public AnnouncementEvent announcementEvent;

    // Each request's opCode is one below its reply's (MessageReceive).
    private const short opCode_Sign = 104;
    private const short opCode_Code = 106;
    private const short opCode_Task = 112;
    private const short opCode_TaskToday = 114;
    private const short opCode_Announcement = 118;

    private ConnectType connectType;
    private string version;
    private string actorFlag;
    private string code;
    private long taskId;
    /// <summary>
    /// Only init(CONNECT) sets this, to the trimmed text of the resource.
    /// </summary>
    private string adress;
    /// <summary>
    /// Shared by connect, request and close; null while no connection is open.
    /// </summary>
    private Socket socket;

    private MessageSend messageSend = new MessageSend();
    private MessageReceive messageReceive = new MessageReceive();

    public void init(ConnectType connectType_)
    {
        connectType = connectType_;
        if (connectType == ConnectType.CONNECT)
        {
            TextAsset setting = Resources.Load("ServerSetting") as TextAsset;
            adress = setting.text.Trim();
        }
    }

    public void init(string version_, ConnectType connectType_)
    {
        version = version_;
        connectType = connectType_;
    }

    public void init(string version_, string actorFlag_, ConnectType connectType_)
    {
        version = version_;
        actorFlag = actorFlag_;
        connectType = connectType_;
    }

    public void init(string version_, string actorFlag_, string code_, ConnectType connectType_)
    {
        version = version_;
        actorFlag = actorFlag_;
        code = code_;
        connectType = connectType_;
    }

    public void init(string version_, string actorFlag_, long taskId_, ConnectType connectType_)
    {
        version = version_;
        actorFlag = actorFlag_;
        taskId = taskId_;
        connectType = connectType_;
    }

    public void run()
    {
        // Each event is called without a null check, so the event of the chosen kind must be
        // assigned before run.
        switch (connectType)
        {
            case ConnectType.CONNECT:
                connect();
                break;
            case ConnectType.SIGN:
                // The request runs inside the lambda so that a send, receive or parse error alike
                // is caught by ask and reported as a null reply.
                signEvent(ask("sign", () => messageReceive.getSignInfo(request(opCode_Sign, messageSend.setSignInfo(version, actorFlag)))));
                break;
            case ConnectType.CODE:
                codeEvent(ask("code", () => messageReceive.getCodeInfo(request(opCode_Code, messageSend.setCodeInfo(version, actorFlag, code)))));
                break;
            case ConnectType.TASK:
                taskEvent(ask("task", () => messageReceive.getTaskInfo(request(opCode_Task, messageSend.setTaskInfo(version, actorFlag)))));
                break;
            case ConnectType.TASKTODAY:
                taskTodayEvent(ask("task today", () => messageReceive.getTaskTodayInfo(request(opCode_TaskToday, messageSend.setTaskTodayInfo(version, actorFlag, taskId)))));
                break;
            case ConnectType.ANNOUNCEMENT:
                announcementEvent(ask("announcement", () => messageReceive.getAnnouncementInfo(request(opCode_Announcement, messageSend.setAnnouncementInfo(version)))));
                break;
        }
    }

    /// <summary>
    /// The parsed reply of one request, or null when anything failed (logged as what failed).
    /// </summary>
    T ask<T>(string what, Func<T> requestAndParse) where T : class
    {
        try
        {
            return requestAndParse();
        }
        catch (Exception e)
        {
            Debug.Log(what + " failed : " + e.Message);
            return null;
        }
    }

    void connect()
    {
        // Any earlier socket is closed first, so a repeated connect does not leave one open.
        close();
        try
        {
            // The host must be an IPv4 address literal, since it goes through IPAddress.Parse for
            // an InterNetwork socket; a missing ":port" throws at parts[1] and is reported through
            // connectEvent as false.
            string[] parts = adress.Split(':');
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // A Receive that waits more than 5000 ms throws, which ask turns into a null reply.
            socket.ReceiveTimeout = 5000;
            socket.Connect(IPAddress.Parse(parts[0]), int.Parse(parts[1]));
        }
        catch (Exception e)
        {
            close();
            connectEvent(false, e.Message);
            return;
        }
        connectEvent(true, "connected to " + adress);
    }

    /// <summary>
    /// Sends one frame on the open connection and returns the whole reply frame; the connection is
    /// closed afterwards, whatever happened.
    /// </summary>
    public byte[] request(short opCode, byte[] body)
    {
        try
        {
            socket.Send(messageSend.setInfoBase(opCode, body));
            // The first six bytes of the reply hold two skipped bytes and then the frame's whole
            // length, these six bytes included.
            byte[] head = receive(6);
            IoBuffer mIobuf = new IoBuffer(head);
            mIobuf.getBytes(2);
            int length = mIobuf.getInt();
            byte[] reply = new byte[length];
            Buffer.BlockCopy(head, 0, reply, 0, head.Length);
            // Example: a length of 20 gives a 20-byte reply, the 6 head bytes copied in and 14
            // more read; a length of 6 reads nothing more, and a length under 6 throws.
            byte[] rest = receive(length - head.Length);
            Buffer.BlockCopy(rest, 0, reply, head.Length, rest.Length);
            return reply;
        }
        finally
        {
            close();
        }
    }

    byte[] receive(int count)
    {
        byte[] data = new byte[count];
        int read = 0;
        // Receive may return fewer bytes than asked, so reading repeats until count bytes have
        // arrived.
        while (read < count)
        {
            int n = socket.Receive(data, read, count - read, SocketFlags.None);
            // A return of 0 means the server closed the connection; throwing here stops the loop
            // from spinning forever.
            if (n == 0)
            {
                throw new InvalidOperationException("the server closed the connection");
            }
            read += n;
        }
        return data;
    }

    void close()
    {
        if (socket != null)
        {
            socket.Close();
            // Clearing the field makes a second close do nothing.
            socket = null;
        }
    }
}
