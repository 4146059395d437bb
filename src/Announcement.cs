/*
 * Shows the server announcement panel once per run and can stop the app on Android. Start waits
 * 0.1 s, then hides the panel and, when online and nothing has been handled yet, asks
 * ConnectServer for the announcement. ConnectServer later hands the parsed reply back to
 * showAnnouncement. The outcome is kept as an int under a GlobeData_UI key: 1 when the app may
 * open and 0 after quit. Offline starts quit when the stored value is not 1, and a missing key
 * reads as 1. The static hasShow flag stops later instances in the same run from asking again.
 */
using UnityEngine;

public class Announcement : MonoBehaviour
{
    public ConnectServer cs;

    public GameObject AnnG;
    public UILabel contextLabel;

    /// <summary>
    /// Static, so it outlives this instance. It is set after a reply with no announcements or after
    /// the panel is shown; a null reply or a blocking trailing space leaves it false.
    /// </summary>
    private static bool hasShow = false;
    private string key_isCanOpen = "isCanOpenApplication";

    // Use this for initialization
    void Start()
    {
        // Invoke finds delayExecution by its name, so renaming that method silently breaks this
        // call.
        Invoke("delayExecution", 0.1f);
    }

    void delayExecution()
    {
        // The panel is hidden first in every case, so it stays hidden offline and on a repeat
        // visit.
        close();
        if (hasShow)
        {
            return;
        }
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The reply comes back later through ConnectServer's coroutine, which calls
            // showAnnouncement on this instance. If a request is already running,
            // connectAnnouncement returns without asking.
            cs.connectAnnouncement(this);
        }
        else if (GlobeData_UI.GetInstance.getInt(key_isCanOpen, 1) != 1)
        {
            // Offline, a 0 stored by an earlier quit blocks the app again, while a missing key
            // reads as 1 and lets it run.
            quit();
        }
    }

    /// <summary>
    /// Receives the reply that ConnectServer stored, which is null when the connection or the parse
    /// failed. It joins all announcement texts into one string, then either quits or fills and
    /// shows the panel.
    /// </summary>
    public void showAnnouncement(AnnouncementInfo ainfo)
    {
        if (ainfo == null)
        {
            return;
        }
        // The first switch byte opens the code button; a refused version (vaild 0) brings the
        // update address and the update prompt.
        if (CheckIsOpenThing.ciot != null)
        {
            CheckIsOpenThing.ciot.setCodeState(ainfo.switchs[0]);
            CheckIsOpenThing.ciot.checkVersion(ainfo.ip);
        }
        bool isCanOpen = true;

        // The leading [000000] is an NGUI colour tag, so the whole text prints black.
        string context = "[000000]";
        if (ainfo.size != 0)
        {
            for (int i = 0; i < ainfo.annInfos.Length; i++)
            {
                // Each text is followed by a blank line; e.g. texts A and B give [000000]A, a
                // blank line, B and a blank line.
                context += (ainfo.annInfos[i].context + "\n\n");

                // A trailing space on the last announcement's text is the signal that blocks the
                // app; an empty last text has none.
                if (i == ainfo.annInfos.Length - 1 && ainfo.annInfos[i].context.Length > 0)
                {
                    int count = ainfo.annInfos[i].context.Length;
                    Debug.Log(" =============== :" + ainfo.annInfos[i].context[count - 1]);
                    if (ainfo.annInfos[i].context[count - 1] == ' ')
                    {
                        isCanOpen = false;
                    }
                }
            }
        }


        if (ainfo.size==0)
        {
            // With no announcements, a zero third switch byte quits. Otherwise nothing is shown.
            // In both cases hasShow is set.
            if (ainfo.switchs[2] == 0)
            {
                quit();
            }
            Debug.Log(" none context !");
            hasShow = true;
            return;
        }
        
        if (!isCanOpen)
        {
            quit();
            return;
        }

        Debug.Log("can open the application !");
        // Storing 1 lets later offline starts open the app.
        GlobeData_UI.GetInstance.setInt(key_isCanOpen, 1);
        if (AnnG != null)
        {
            // The label keeps a width of 430 and grows in height to fit the text. The large
            // collider lets touches anywhere over the text reach it.
            contextLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            contextLabel.SetDimensions(430, 3000);
            contextLabel.text = context;
            contextLabel.GetComponent<BoxCollider>().size = new Vector3(3000, 3000, 1);
            // Dragging is enabled only when the printed text is taller than 350 units; e.g. a
            // 300-high text stays still and a 600-high one scrolls.
            if (contextLabel.printedSize.y <= 350f)
            {
                contextLabel.GetComponent<UIDragScrollView>().enabled = false;
            }
            else
            {
                contextLabel.GetComponent<UIDragScrollView>().enabled = true;
            }
            AnnG.SetActive(true);
            try
            {
                // Slides the child named banzi in from local (0, 500, 0) over 0.8 s. A missing
                // child throws here and is only logged, so the panel stays shown without the
                // animation.
                iTween.MoveFrom(AnnG.transform.FindChild("banzi").gameObject, iTween.Hash("position", new Vector3(0, 500, 0), "time", 0.8f, "islocal", true, "easetype", iTween.EaseType.linear));
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message.ToString());
            }
        }
        hasShow = true;
    }

    public void close()
    {
        if (AnnG != null)
        {
            AnnG.SetActive(false);
        }
    }

    /// <summary>
    /// Stores 0 under the open key so that offline starts also quit. Then, on Android only, it
    /// passes 0 to AboutTimeParameter.changeTimeScale and calls showQuit on the current activity
    /// with an empty string. On other platforms only the stored value changes.
    /// </summary>
    void quit()
    {
        Debug.Log("Can not open the application!");
        GlobeData_UI.GetInstance.setInt(key_isCanOpen, 0);
        if (Application.platform == RuntimePlatform.Android)
        {
            AboutTimeParameter.changeTimeScale(0);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showQuit", string.Empty);
                }
            }
        }
    }
}
