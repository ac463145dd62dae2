/*
 * On Start, finds SM_MyRoom on the object tagged SceneManager, then fills the heading and body
 * labels from the LvUpSNSIndex and SharePresentGetCoin100 rows of the MyRoom CSV.
 */
using UnityEngine;

using MyLibCSV;

public class SharePresentGet : MonoBehaviour {

	private SM_MyRoom gcMyRoom;
    private string[,] sCSVAry;

	public UILabel uilIndex;
    public UILabel uilMainText;
	// Use this for initialization
	void Start () {
		gcMyRoom = GameObject.FindWithTag ("SceneManager").GetComponent<SM_MyRoom>();

        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);
        uilIndex.text = CSVMethod._GetTextData_Row(ref sCSVAry, "LvUpSNSIndex", 1, 0);
        uilMainText.text = CSVMethod._GetTextData_Row(ref sCSVAry, "SharePresentGetCoin100", 1, 0);
	}
}
