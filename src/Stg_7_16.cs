/*
 * Starts a power gauge and sends question 1 to a handler with an empty body, so presenting an item
 * has no effect here. Auto-talk commands open and close a family-picture zoom.
 */
using UnityEngine;

public class Stg_7_16: StageBase
{
	protected override void vir_Start()
	{
		setPowerGauge();
	}

	protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
	{
		switch (iQuestionNum) 
		{
		case 1:
			setTeijiItem1 (strTargetItem);
			break;
		}
	}

	private void setTeijiItem1(string strTargetItem)
	{
	}


	//アプリ用のコメント経由でメッセージ送信、メッセージをタップした時に動く
	protected override void vir_MoveAutoTalkOpt(string strText)
	{
		switch (strText) 
		{
		case "CustomizeFunc00":
			setMiddleObj("ZoomBg/bg_osoto2_zmfamilypic", ref goBgZm);
			// The zoom can only be left through CustomizeFunc01, which destroys it, hides the
			// overlay and clears bZmBgSelect.
			goBgZm.transform.Find ("close").gameObject.SetActive (false);
			GC_GameManager.goOverRay.SetActive (true);
			GC_GameManager.goOverRay.GetComponent<UISprite> ().depth = 60;
			GC_GameManager.bZmBgSelect = true;
			break;
		case "CustomizeFunc01":
			Destroy_goBgZm ();
			GC_GameManager.goOverRay.SetActive (false);
			GC_GameManager.bZmBgSelect = false;
			vir_ResetBgZmOpt ();
			break;
		}
	}
}
