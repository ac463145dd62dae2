/// <summary>
/// Stage that shows the bg_couple1_mizu object on bg_couple1; other backgrounds change nothing.
/// </summary>
public class Stg_4_8 : StageBase
{
	//コンストラクタ
	public Stg_4_8 ()
	{
		
	}
	
	//キャラ座標設定
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
		case "bg_couple1":
                setBgObj("bg_couple1_mizu", true);
			break;
		
		default:
			break;
		
		}
	}
	
}
