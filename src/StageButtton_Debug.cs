/*
 * A debug stage button that writes the stage's saved state into its title and starts that stage
 * directly when clicked.
 */
using UnityEngine;



public class StageButtton_Debug : StageButtton
{
    // Use this for initialization
    void Start()
    {
        // The chapter's string holds one character per stage: '1' means unlocked and not cleared,
        // '2' means cleared, and anything else reads as locked. It must be longer than the stage
        // number.
        string strStageComp = PPManager.instance.GetString(PPKey.Stage_Comp(Get_ChapterNo), string.Empty);
        string strStageComp_Insert = "未解放(未クリア)";
        if (strStageComp[Get_StageNo].CompareTo('1') == 0)
        {
            strStageComp_Insert = "解放済み(未クリア)";
        }
        else if (strStageComp[Get_StageNo].CompareTo('2') == 0)
        {
            strStageComp_Insert = "解放済み(攻略済み)";
        }
        // Replaces the "%C" placeholder in the title text with the state label.
        uilTitle.text = uilTitle.text.Replace("%C", strStageComp_Insert);

        // Shows the "Now" marker only when this stage's CSV name equals the saved
        // "Playing.CsvName".
        transform.Find("Now").gameObject.SetActive(0 == Get_CsvName.CompareTo(PPManager.instance.GetString("Playing.CsvName", string.Empty)));
    }

	public void click_StageButtton()
    {
        Debug.Log("[Debug] " + GetType().FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        StageDataManager.instance.MainStory_StartSetting(Get_CsvName, 0);
        SceneLoadManager.Instance.LoadScene_Game(0.5f);
    }
}
