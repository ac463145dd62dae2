/*
 * Chapter 5-13 stage spanning the dining room, lobby, bar and kitchen. Start registers which floor
 * buttons can be used and sizes a six-slot flag array. Entering each room shows its tap objects or
 * brings a character back, and entering the dining room starts talk SA2. Talk menus for characters
 * 05 and 03 come from split menu text. Each of six talk or inspect endings sets one flag, after
 * which CheckArrayFlag decides whether to start SA3 and lock the menus.
 */
using UnityEngine;

/*
 * Chapter 5-13
*/
public class Stg_5_13 : StageBase
{
	#region Init
	
	public Stg_5_13()
		: base()
    {
    }

    protected override void vir_Start()
    {
        setMovePossible();
        // Slot layout: 0 outside object, 1 Talk2, 2 kiriko inspection, 3 menu inspection, 4 Talk1,
        // 5 the dining talk SA2.
        InitArrayFlag(6);
    }

    private void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_dining");
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
        listStrMovePossiblePlace.Add("button_floor_bg_bar");
        listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
        // The current background's own button is also listed, built from strNowBg at the time
        // start runs.
        listStrMovePossiblePlace.Add("button_floor_" + this.strNowBg);
    }
	#endregion
	
	#region Object Bg config
	protected override void setObjOpteBg(string strTargetBg)
    {
		switch(strTargetBg)
        {
				//after move lobby
				case "bg_lobby":
					setBgObj("tap_bg_lobby_window" ,true);
					setBgObj("tap_bg_lobby_floor" ,true);
					setBgObj("tap_bg_lobby_door" ,true);

					//プロデューサー再表示、調査解除
					setStandCharaAllConfig("03", this.strNowBg);
				break;

				//after move dining
				case "bg_dining":

					//移動後、プロデューサーがきて会話
                    StartCoroutine(scMoveAndTalk("SA2"));
                    
				break;

				//after move kitchen
				case "bg_kitchen":
                //キッチン入場時に大杉さん再出現
                setStandCharaAllConfig("05", this.strNowBg);

                break;

				//after move bar
				case "bg_bar":
                    // The menu and kiriko objects are activated directly under goBackground rather
                    // than through setBgObj.
                    TransformExtensions.FindChild(goBackground, "bg_bar_menou").SetActive(true);
				        TransformExtensions.FindChild(goBackground, "bg_bar_kiriko").SetActive(true);
					setBgObj("bg_bar_oosoto" ,true);
					
				break;
		}
	}
	#endregion
	
	#region In Talk
	protected override void vir_makeTalkMenu ( string strTargetChara )
	{
		switch(strTargetChara)
		{
			//after chara (05)
			case "05":
				splitTalkMenuText(37);
				break;
			//after chara (03)
			case "03":
				splitTalkMenuText(38);
				break;
		}
	}

    protected override bool vir_chkComment ( string strTargetChara )
	{
		return vir_chkCommentAuto(strTargetChara, 1);
	}


    protected override void vir_SelectTalkMenu ( string mNextCommond )
	{

		// Talk1 belongs to character 05 and Talk2 to character 03; any other command is ignored.
		if(mNextCommond == "Talk1")
		{
			vir_SelectTalkMenuAuto("05", mNextCommond);
		}
		else if(mNextCommond == "Talk2")
		{
			vir_SelectTalkMenuAuto("03", mNextCommond);
		}
	}
	
	protected override void vir_EndTalkOption(string mCommand)
	{
        //再度話す状態が起こるとき（バーの外、バーの店員、バーのメニュー）

        System.Action CheckBarFunc = delegate() {

            if (CheckArrayFlag())
            {
                ShowTalk("SA3");
                this.bTalkMenuOpen = false;
                this.bSearchMenuLock = true;
            }

        };

        // Each case sets its slot and then re-runs the check, so the check runs after every flag
        // is set, not only after a fixed one.
        switch (mCommand)
        {
            case "SA_bg_bar_oosoto":
                SetFlagAtIndex(0, true);
                CheckBarFunc();
                break;

            case "Talk2":
                SetFlagAtIndex(1, true);
                CheckBarFunc();
                break;

            case "Talk1":
                SetFlagAtIndex(4, true);
                CheckBarFunc();
                break;
            case "SA2":
                SetFlagAtIndex(5, true);
                CheckBarFunc();
                break;

            case "SA_bg_bar_menou":
                SetFlagAtIndex(3, true);
                CheckBarFunc();
                break;
            case "SA_bg_bar_kiriko":
                SetFlagAtIndex(2, true);
                CheckBarFunc();
                break;


        }

    }
	#endregion
	
}
