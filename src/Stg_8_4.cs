/*
 * Sets up a stage with three movable places and talk characters 03, 04 and 05. Start registers the
 * move targets and marks two items as not saved when their stored flag is 1. Ending SA1 places 03
 * and locks search. After Talk1 to Talk3, SA2 plays once when the comment check for 03 passes,
 * which also switches 03's menu text from 52 to 53. The lobby shows 03 only after SA1.
 */
using UnityEngine;

public class Stg_8_4 : StageBase {


    // Use this for initialization
    protected override void vir_Start()
    {

		setMovePossible();
		
        // A stored value of 1 adds the item to listStrNonGetItemSave; any other value, including
        // the default 0 when unset, leaves the list unchanged.
        if (PPManager.instance.GetInt("item_kirikopuzzle", 0) == 1)
        {
            listStrNonGetItemSave.Add("item_kirikopuzzle");
        }
        if (PPManager.instance.GetInt("item_hellkey", 0) == 1)
        {
            listStrNonGetItemSave.Add("item_hellkey");
        }

    }
	void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
        listStrMovePossiblePlace.Add("button_floor_bg_bar");
		listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
    }

	bool isSA2Showed;
	bool isSA1Showed;

	protected override void vir_EndTalkOption(string mCommand)
    {
    //Talk終了後にほかのトークを出す場合は以下に指定して

		switch(mCommand){
			case "SA1":
				isSA1Showed = true;
				bSearchMenuLock = true;
				setStandCharaAllConfig("03",strNowBg);
				break;
			case "Talk1":
			case "Talk2":
			case "Talk3":
				bool bChgSA2 = vir_chkCommentAuto("03",3);
				// isSA2Showed makes SA2 play at most once and is also what switches the 03 talk
				// menu to text 53.
				if(bChgSA2 && !isSA2Showed) {
					bSearchMenuLock = true;
					setFileBtnGrayOff();
					isSA2Showed = true;
					ctrlFooterGray(true);
					ShowTalk("SA2");
				}
				break;
		}

    }	
    protected override void vir_makeTalkMenu(string strTargetChara)
    {
        switch (strTargetChara)
        {
            case "03":
				if(isSA2Showed) splitTalkMenuText(53);
				else splitTalkMenuText(52);
                break;
            case "04":
                splitTalkMenuText(54);
                break;
            case "05":
                splitTalkMenuText(55);
                break;
        }
		goTalkMenu.transform.Find("TalkChara").gameObject.GetComponent<UISprite>().spriteName = "play_footer_chara2";
    }

    protected override bool vir_chkComment(string strTargetChara)
    {
        switch (strTargetChara)
        {
            case "03":
                // Character 03 passes 4 here, while the SA2 check after Talk1 to Talk3 passes 3.
                return vir_chkCommentAuto(strTargetChara, 4);
            case "04":
                return vir_chkCommentAuto(strTargetChara,1);
            case "05":
                return vir_chkCommentAuto(strTargetChara,1);	
        }
        return false;
    }

    protected override void vir_SelectTalkMenu(string mNextCommond)
    {
		//会話の続きは明示的に
		
        if (mNextCommond == "Talk5")
        {
            strMenouTalkFlg = setStatusChage(strMenouTalkFlg, 1);
        }else if (mNextCommond == "Talk6")
        {
            strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
        }else{
            vir_SelectTalkMenuAuto("03",mNextCommond);
		}
    }

	protected override void setObjOpteBg(string strTargetBg){
		
		switch(strTargetBg){
			case "bg_bar" :
				setStandCharaAllConfig("04", strNowBg);
				break;
			case "bg_lobby" :
				setBgObj("tap_bg_lobby_door", true);
				//ホスト出現
				if(isSA1Showed){
					setStandCharaAllConfig("03", strNowBg);
				}
				break;
			case "bg_kitchen" :
				setStandCharaAllConfig("05", strNowBg);
				break;
		}

	}

}
