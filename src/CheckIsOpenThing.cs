/*
 * Holds feature switches and the update prompt, reached through the static ciot that Start sets so
 * Announcement and ConnectServer can use the last started instance. Server switch bytes are kept
 * as PlayerPrefs keys, and the presence of a key alone means on: a nonzero byte stores the key and
 * zero deletes it. checkVersion saves an update address and shows the update panel with
 * platform-specific text and buttons. toOpenUrl later opens that address, on iPhone only.
 */
using UnityEngine;

public class CheckIsOpenThing : MonoBehaviour
{

    /// <summary>
    /// Overwritten by each instance's Start and null until one runs, which is why callers check it
    /// before use.
    /// </summary>
    public static CheckIsOpenThing ciot = null;
    public GameObject code;

    public GameObject upDateG = null;
    public UILabel showLabel;
    public GameObject iosButton;
    public GameObject andButton;


    private string keyPackageAdress = "packageadress";

    private static bool isRun = false;

    // Use this for initialization
    void Start()
    {
        ciot = this;
        // The nested if has no braces, so the code button is hidden only on iPhone when no
        // code_open key exists. Other platforms keep the button as it was set in the scene.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        if (code != null && !PlayerPrefs.HasKey("code_open"))
        {
            code.SetActive(false);
        }
    }

    /// <summary>
    /// Zero deletes the key and leaves the button as it is. Any other value stores the key and
    /// shows the button.
    /// </summary>
    public void setCodeState(sbyte s)
    {
        Debug.Log("code : " + s);
        if (s == 0)
        {
            PlayerPrefs.DeleteKey("code_open");
        }
        else
        {
            PlayerPrefs.SetInt("code_open", s);
            code.SetActive(true);
        }
    }

    public bool judgeIsOpenCode()
    {
        if (PlayerPrefs.HasKey("code_open"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same presence-means-on rule as setCodeState, under friend_open, but it touches no button.
    /// </summary>
    public void setKFriendndRank(sbyte s)
    {
        Debug.Log("friend rank : " + s);
        if (s == 0)
        {
            PlayerPrefs.DeleteKey("friend_open");
        }
        else
        {
            PlayerPrefs.SetInt("friend_open", s);
        }
    }

    public bool judgeIsOpenFriendRank()
    {
        if (PlayerPrefs.HasKey("friend_open"))
        {
            return true;
        }
        return false;
    }

    public void checkVersion(string ip)
    {
        Debug.Log("ip : " + ip);
        // A null or empty address means no update is needed, so nothing is saved or shown.
        if (!string.IsNullOrEmpty(ip))
        {
            PlayerPrefs.SetString(keyPackageAdress, ip);
            toUpDateVersion();
        }
    }

    public void toUpDateVersion()
    {
        if (upDateG != null)
        {
            // Entries 104 and 105 of the loaded language table hold the iPhone and the
            // other-platform messages.
            CSVDataInfo.GetInstance.loadTextInfo();
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                iosButton.SetActive(true);
                andButton.SetActive(false);
                showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[104];
            }
            else
            {
                iosButton.SetActive(false);
                andButton.SetActive(true);
                showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[105];
            }
            upDateG.SetActive(true);
        }
    }

    public void toOpenUrl()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Reads the address saved by checkVersion; without one, nothing opens.
            string adress = PlayerPrefs.GetString(keyPackageAdress);
            if (!string.IsNullOrEmpty(adress))
            {
                Application.OpenURL(adress);
            }
        }
    }

    public void closeVersion()
    {
        if (upDateG != null)
        {
            upDateG.SetActive(false);
        }
    }
}
