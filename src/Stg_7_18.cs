/*
 * Runs a stage that starts a power gauge and judges the item presented for question 1. It also
 * opens and closes the family-picture zoom from auto-talk commands.
 */
using UnityEngine;

public class Stg_7_18: StageBase
{
	public Stg_7_18()
	{
	}

	protected override void vir_Start()
	{
		setPowerGauge ();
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
		// Two items succeed with TeijiSuccess: item_atoripicture and item_resume. Each starts its
		// own success talk; anything else plays TeijiWrong.
		switch (strFileTeijiCommond + "_" + strTargetItem) {
		case "TeijiSuccess_item_atoripicture":
			closeFooterMenu (new string[] {"File", string.Empty});
			ctrAdvTalk ("TeijiSuccess_"+ strTargetItem);
			break;
		case "TeijiSuccess_item_resume":
			closeFooterMenu (new string[] {"File", string.Empty});
			ctrAdvTalk ("TeijiSuccess_"+ strTargetItem);
			break;
		default:
			closeFooterMenu (new string[] {"File", string.Empty});
			ctrAdvTalk ("TeijiWrong");
			break;
		}
	}


	//アプリ用のコメント経由でメッセージ送信、メッセージをタップした時に動く
	protected override void vir_MoveAutoTalkOpt(string strText)
	{
		switch (strText) 
		{
		// Here the zoom opens on command "S1", and CustomizeFunc01 closes it as in the other
		// stages.
		case "S1":
			setMiddleObj("ZoomBg/bg_osoto2_zmfamilypic", ref goBgZm);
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
