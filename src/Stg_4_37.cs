/// <summary>
/// Stage on bg_couple4 that shows the akari1 object and answers taps with special talks. The tooru
/// and kyoko objects become visible when SA1 ends and hidden when the CustomizeFunc00 step is
/// reached.
/// </summary>
public class Stg_4_37 : StageBase
{

	//コンストラクタ
	public Stg_4_37 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
		// Turns on bMoveInPossible for this stage.
		bMoveInPossible = true;			
	}
	
	//キャラ座標設定
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
		case "bg_couple4":
                setBgObj("akari1", true);
			break;

		}
	}
    //特殊アクション
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget)
        {
            case "bg_couple4_tooru":
                ctrAdvTalk("SE_bg_couple4_tooru");
                return true;
            case "bg_couple4_kyoko":
                ctrAdvTalk("SE_bg_couple4_kyoko");
                return true;
            case "akari1":
                // The "(Clone)" suffix is Unity's name for an instantiated copy, so the comparison
                // must include it; with that item selected the SA2 talk plays, otherwise the SE
                // talk.
                if (strSelectItemName == "item_bouennkyou(Clone)")
                {
                    ctrAdvTalk("SA2_tap_bg_couple_light1");
                }
                else
                {
                    ctrAdvTalk("SE_tap_bg_couple_light1");
                }
                return true;
            default:
                break;

        }
        // False leaves any other target to the caller's normal handling.
        return false;
    }
	protected override void vir_EndTalkOption(string strCommand)
	{
		switch (strCommand) {
		case "SA1":
                setBgObj("bg_couple4_tooru", true);
                setBgObj("bg_couple4_kyoko", true);
                break;
		}
	}

	/// <summary>
	/// Fires on CustomizeFunc00 during a talk, undoing the reveal made when SA1 ended.
	/// </summary>
	protected override void vir_NextTalk(string strText)
	{
		switch (strText) {
		case "CustomizeFunc00":
                setBgObj("bg_couple4_tooru", false);
                setBgObj("bg_couple4_kyoko", false);
				break;
		}
	}

	
}
