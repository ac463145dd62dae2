/*
 * Chapter 5-24 stage with moves between the dining room, lobby and kitchen. The first dining visit
 * and the first kitchen visit each start a talk once, guarded by two flags. After the dining room
 * has been visited, entering the lobby starts SA4. Choosing S1 ends the stage and picks the next
 * one from the value saved by chapter 5-18.
 */
using UnityEngine;

/*
 * Chapter 5-24
*/
public class Stg_5_24 : StageBase
{
	#region Variable
	//ご飯に移動した際に、一回のみ会話を始める
	private bool isDinningGoto;
	
	//キッチンに移動した際に、一回のみ会話を始める
	private bool isKitchenGoto;
	#endregion
	
	#region Init
	
	public Stg_5_24()
		: base()
    {
    }
	
	protected override void vir_Start ()
	{
        setMovePossible();

    }

    private void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_dining");
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
        listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
	}
	#endregion
	
	#region Object Bg config
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
			case "bg_lobby":
			setBgObj("tap_bg_lobby_window" ,true);
			setBgObj("tap_bg_lobby_floor" ,true);
            setBgObj("tap_bg_lobby_door", true);

            // Once the dining room has been visited, SA4 starts on every lobby entry, not just the
            // first.
            if (this.isDinningGoto == true)
			StartCoroutine(scMoveAndTalk("SA4"));
			break;

			case "bg_dining":
			if(this.isDinningGoto == false)
			{
				this.isDinningGoto = true;
				StartCoroutine(scMoveAndTalk("SA2"));
			}
			break;

			case "bg_kitchen":
			if(this.isKitchenGoto == false)
			{
				this.isKitchenGoto = true;
				StartCoroutine(scMoveAndTalk("SA3"));
			}
			break;
		}

	}
	#endregion
	
	#region In Talk
	protected override void vir_EndTalkOption(string mCommand)
	{
		//食前2択に対する選択肢
		if(mCommand == "S1")
		{
			// Example: a stored 1 (S0 chosen in 5-18) leads to 5_25; a stored 0, or no key at all
			// (default 0), leads to 5_26.
			if(PPManager.instance.GetInt("Novel_TalkFlg5_18" , 0) == 1)
			{
				this.bSearchMenuLock = true;
				base.NextStageData("5_25");
				SingletonMB<SceneLoadManager>.Instance.LoadScene_StageClear(0.5F);
				
			}
			else
			{
				this.bSearchMenuLock = true;
				base.NextStageData("5_26");
				SingletonMB<SceneLoadManager>.Instance.LoadScene_StageClear(0.5F);
			}
		}
	}
	#endregion
	
	
}
