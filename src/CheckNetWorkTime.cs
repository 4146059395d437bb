using UnityEngine;
using System.Collections;
using System.Threading;
using System;

/// <summary>
/// Asks the game's server for its clock on a worker thread and answers on the main thread:
/// succeed with DateTime ticks, or fail with the reason. A call while one is running is ignored;
/// the running one answers.
/// </summary>
public class CheckNetWorkTime : MonoBehaviour
{
    public delegate void SucceedEvent(long ticks);
    public delegate void FailEvent(string error);

    public SucceedEvent succeed;
    public FailEvent fail;

    // The reply carries the server's time in Java milliseconds.
    private const short opCode_Time = 120;
    private const short opCode_TimeBack = 121;

    private SocketClass sc = new SocketClass();
    private bool isAsking = false;
    private volatile bool isOver;
    private long ticks;
    private string error;

    public void getNetWorkTime()
    {
        if (isAsking) return;
        sc.init(ConnectType.CONNECT);
        sc.connectEvent = new SocketClass.ConnectEvent(askTime);
        isAsking = true;
        isOver = false;
        error = null;
        Thread timeThread = new Thread(sc.run);
        timeThread.IsBackground = true;
        timeThread.Start();
        StartCoroutine(waitTheTime());
    }

    /// <summary>
    /// Runs on the worker thread once the connection is tried.
    /// </summary>
    void askTime(bool isSuccessfull, string text)
    {
        if (!isSuccessfull)
        {
            error = text;
        }
        else
        {
            try
            {
                IoBuffer mIobuf = new IoBuffer(sc.request(opCode_Time, new byte[0]));
                mIobuf.getBytes(2);
                mIobuf.getInt();
                if (mIobuf.getShort() == opCode_TimeBack)
                {
                    ticks = AboutTimeParameter.getTicksJavaToCsharp(mIobuf.getLong());
                }
                else
                {
                    error = "wrong reply to the time request";
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        isOver = true;
    }

    IEnumerator waitTheTime()
    {
        while (!isOver)
        {
            yield return null;
        }
        isAsking = false;
        if (error == null)
        {
            Debug.Log("network time : " + new DateTime(ticks));
            if (succeed != null) succeed(ticks);
        }
        else
        {
            Debug.Log("network time failed : " + error);
            if (fail != null) fail(error);
        }
    }
}
