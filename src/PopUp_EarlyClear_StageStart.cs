/*
 * Closing here acts like confirming: it invokes Evcallbacks and destroys the pop-up rather than
 * returning to the status view.
 */
using UnityEngine;

/*
 * オープニングの先へ
 * 
 * _Closeオーバーライド処理
 * 
 */
public class PopUp_EarlyClear_StageStart : PopUp_EarlyClear
{
	/// <summary>
	/// Btn_Close_Clickオーバーライド
	/// </summary>	
	protected override void Btn_Close_Click()
	{
		if(!ClickFlg)
			return;
		
		ClickFlg = false;
		AudioManager.instance._Play( "cancel" );		
		if( Evcallbacks != null ){
			Evcallbacks();
		}
		DestroyPopup();
	}
}
