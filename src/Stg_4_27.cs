/*
 * Starts the power gauge when the stage begins and handles item presentation for question 1 only.
 * The match key is strFileTeijiCommond, "_" and the item name. The two success keys play scenes of
 * the same name, and anything else plays "TeijiWrong". The footer File menu is closed in every
 * case before the scene starts.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_２７
//=========================================================================
public class Stg_4_27 : StageBase
{
	public Stg_4_27()
	{

	}

	protected override void vir_Start()
	{
		setPowerGauge();
	}
	
	protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
	{
		Debug.Log("iQuestionNum: " + iQuestionNum);
		
		// Any question number other than 1 is ignored, with no scene and the footer left open.
		switch (iQuestionNum) {
			
		case 1:
			setTeijiItem1(strTargetItem);
			break;
			
		default:
			break;
		}
	}
	
	void setTeijiItem1(string strTargetItem)
	{
		Debug.Log("strFileTeijiCommond: " + strFileTeijiCommond);
		
		// For example, "TeijiSuccess" with item_konintodoke gives "TeijiSuccess_item_konintodoke";
		// any other command value sends every item to TeijiWrong.
		switch (strFileTeijiCommond + "_" + strTargetItem) {
			
		case "TeijiSuccess_item_konintodoke":
			closeFooterMenu(new string[]{ "File" , "" });
			ctrAdvTalk("TeijiSuccess_item_konintodoke", -1);
			break;
			
		case "TeijiSuccess_item_theaterscript":
			closeFooterMenu(new string[]{ "File" , "" });
			ctrAdvTalk("TeijiSuccess_item_theaterscript", -1);
			break;

		default:
			closeFooterMenu(new string[]{ "File" , "" });
			ctrAdvTalk("TeijiWrong", -1);
			break;
		}
	}
}
