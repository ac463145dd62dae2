/*
 * Shows the level-up result popup and credits the reward for the level just reached. Start reads
 * the level from the scene manager, shows its level sprite and starts the timed reveal.
 * changePresent then grants the reward and fills the label texts and icon from the MyRoom CSV.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LvUpResult : MonoBehaviour
{
    public GameObject goLvUP_IndexAnim;
    public GameObject goAfterOnObj;
    public UISprite uisIllusionLv;

    private string[,] sCSVAry;

    public UILabel uilPresentNum;
    public UILabel uilPresentText;
    public GameObject goPresentObj;
    private UISprite uisPresentObj;
    private Vector3 v3PresentObjScale;
    private string strNum;
    private string strText;
    private string strSpriteName;

    private SM_MyRoom MyRoomMng;

    // Use this for initialization
    void Start()
    {
        MyRoomMng = GameObject.FindWithTag("SceneManager").GetComponent<SM_MyRoom>();
        uisIllusionLv.spriteName = "mission_illusion_lv" + MyRoomMng.getPPNowLv();
        StartCoroutine(sc_goLvUP_IndexAnim());

        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);

        uisPresentObj = goPresentObj.GetComponent<UISprite>();
        v3PresentObjScale = goPresentObj.transform.localScale;
        // The reward is credited here, as soon as the popup starts, not on a button press.
        changePresent(MyRoomMng.getPPNowLv());
    }

    /// <summary>
    /// iLv picks both the reward and its CSV text keys. Levels 2 to 4 and 6 to 9 give 50 coins,
    /// level 5 gives one ticket and level 10 gives the still picture. For example, iLv 7 adds 50
    /// coins and shows the "coin" sprite with the GetCoinNum50 and GetPresentCoinText50 texts.
    /// </summary>
    void changePresent(int iLv)
    {        
        switch (iLv)
        {
            //コインプレ
            case 2:
                strNum = "GetCoinNum50";
                strText = "GetPresentCoinText50";
                strSpriteName = "coin";
                v3PresentObjScale = new Vector3(0.8f, 0.8f, 1f);
                MyRoomMng.updateHaveMoney(50);
                break;
            case 3:
            case 4:
            case 6:
            case 7:
            case 8:
            case 9:
                strNum = "GetCoinNum50";
                strText = "GetPresentCoinText50";
                strSpriteName = "coin";
                v3PresentObjScale = new Vector3(0.8f, 0.8f, 1f);
                MyRoomMng.updateHaveMoney(50);
                break;
            //チケットプレ
            case 5:
                strNum = "GetTicketNum1";
                strText = "GetPresentTicketText1";
                strSpriteName = "ticket";
                v3PresentObjScale = new Vector3(0.8f, 0.8f, 1f);
                AppManager.instance.GC_TicketManager.AddStockTicket(1);
                break;
            //スチルプレ
            case 10:
                strNum = "GetStillNum";
                strText = "GetPresentStillText";
                strSpriteName = "myroom_levelup_still";
                v3PresentObjScale = new Vector3(1.1f, 0.8f, 1f);
                // Marks still "still99" with '2' in the app's still data, then calls
                // SaveStillData.
                AppManager.instance.SetStillData("still99", '2');
                AppManager.instance.SaveStillData();
                break;
            default:
                break;
        }

        // strNum and strText hold row keys, not display text; the shown text is looked up in the
        // loaded table.
        uilPresentNum.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, strNum, 1, 0, true);
        uilPresentText.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, strText, 1, 0, true);
        uisPresentObj.spriteName = strSpriteName;
        goPresentObj.transform.localScale = v3PresentObjScale;
    }

    /// <summary>
    /// Staggered reveal: the level-up heading animation appears 0.5 s after Start and the follow-up
    /// objects at 1.5 s.
    /// </summary>
    IEnumerator sc_goLvUP_IndexAnim()
    {
		yield return new WaitForSeconds(0.5f);
        goLvUP_IndexAnim.SetActive(true);
        yield return new WaitForSeconds(1f);
        goAfterOnObj.SetActive(true);


    }
}
