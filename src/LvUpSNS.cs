/*
 * Prompts the player to share their level-up and pays iShareGetCoinNo coins once per level.
 * shareOn sets the level's pref key to 1 (share pending) and opens the share. The reward then
 * comes either from the iOS share callback or when the app resumes. Both paths move the key to 2
 * before paying, so only the first one pays.
 */
using UnityEngine;

public class LvUpSNS : ExtendedMonoBehaviour
{
    private SM_MyRoom gcMyRoom;
    private string[,] sCSVAry;

    public UILabel uilIndex;
    public UILabel uilMainText;

    // Use this for initialization
    void Start ()
    {
        gcMyRoom = GameObject.FindWithTag("SceneManager").GetComponent<SM_MyRoom>();
        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);
        uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "LvUpSNSIndex", 1, 0, true);
        uilMainText.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "LvUpSNSText", 1, 0, true);
    }
	
    void shareOn()
    {
        PPManager.instance.SetInt("MyRoom_LvUpAfterSNS_" + gcMyRoom.getPPNowLv().ToString(), 1);

        if (GameObject.FindWithTag("SocialManager"))
        {
            // The image number is one below the current level, zero padded: level 4 shares
            // "myroom_share-03.jpg".
            int iLv = gcMyRoom.getPPNowLv() - 1;
            NotificationCenter.DefaultCenter.AddObserver(this, "iOSShareCallback");
            SocialManager.Instance.call_SNS("myroom_share-" + iLv.ToString("00") + ".jpg");
        }
    }

    void iOSShareCallback(Notification aData)
    {
        // Unregistering first means a share notification is handled at most once.
        NotificationCenter.DefaultCenter.RemoveObserver(this, "iOSShareCallback");

        bool isDone = (bool)aData.data["isDone"];
        if (isDone)
        {
            if (PPManager.instance.GetInt("MyRoom_LvUpAfterSNS_" + gcMyRoom.getPPNowLv().ToString()) == 1)
            {
                PPManager.instance.SetInt("MyRoom_LvUpAfterSNS_" + gcMyRoom.getPPNowLv().ToString(), 2);
                gcMyRoom.ctrlPopUpSharePresentGet(true);
                gcMyRoom.updateHaveMoney(gcMyRoom.iShareGetCoinNo);
                destroyThisObj();
            }
        }
    }

    /// <summary>
    /// Resuming the app (pauseStatus false) while the key is still 1 is treated as a finished share
    /// and pays out.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            CompleteShare();
        }        
    }

    private void CompleteShare()
    {
        if (PPManager.instance.GetInt("MyRoom_LvUpAfterSNS_" + gcMyRoom.getPPNowLv().ToString()) == 1)
        {
            PPManager.instance.SetInt("MyRoom_LvUpAfterSNS_" + gcMyRoom.getPPNowLv().ToString(), 2);
            gcMyRoom.ctrlPopUpSharePresentGet(true);
            gcMyRoom.updateHaveMoney(gcMyRoom.iShareGetCoinNo);
            destroyThisObj();
        }
    }

    void destroyThisObj()
    {
        // Evcallbacks_Bool comes from ExtendedMonoBehaviour; it is told false before the scene
        // manager closes the popup.
        if (Evcallbacks_Bool != null)
            Evcallbacks_Bool(false);

        gcMyRoom.ctrlPopUpLvUpSNS(false);
    }
}
