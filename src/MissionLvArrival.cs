/*
 * Fills the mission level arrival notice's title and body on Start from the MissionLvArrivalIndex
 * and MissionLvArrivalMain rows of the MyRoom CSV table.
 */
using UnityEngine;

public class MissionLvArrival : MonoBehaviour
{
    private string[,] sCSVAry;
    public UILabel uilIndex;
    public UILabel uilMainText;

    // Use this for initialization
    void Start ()
    {
        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);
        uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MissionLvArrivalIndex", 1, 0, true);
        uilMainText.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MissionLvArrivalMain", 1, 0, true);
    }

    //btn関数　Lvアップ側でめんどくさい
    public void btn_click_NextMissionStart()
    {
    }
}
