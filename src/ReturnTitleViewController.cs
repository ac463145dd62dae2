/*
 * Asks for confirmation before returning to the title screen. ViewDialog fills the title and body
 * from the "DialogView" table, leaves the note label empty and plays the popup. Only the Yes
 * button is overridden, adding a button sound before it reports true through the bool callback.
 * The No button falls back to the base handler, which reports false.
 */
using UnityEngine;

/// <summary>
/// タイトルに戻る前に表示するダイアログのビューコントローラクラス
/// </summary>
public class ReturnTitleViewController : DialogViewManager {
	const string stLoadCsvName = "DialogView";				// CSV名
	const float TicketAm_Duration = .7f;
	
	#region ダイアログのタイトル
	/// <summary>
	/// Dialogのタイトル
	/// </summary>
	private string confirm_Title{
		set{
			transform.Find("Sprite_Popup/confirmData/confirm_Title").GetComponent<UILabel>().text = value;
		}
	}
	#endregion
	#region ダイアログのテキスト
	/// <summary>
	/// Dialogのテキスト
	/// </summary>
	private string confirm_Info{
		set{
			transform.Find("Sprite_Popup/confirmData/confirm_Info").GetComponent<UILabel>().text = value;
		}
	}
	#endregion
	#region ダイアログの注釈
	/// <summary>
	/// Dialogの注釈
	/// </summary>
	private string TextAttention{	
		set{
			transform.Find("Sprite_Popup/Attention").GetComponent<UILabel>().text = value;
		}
	}
	#endregion
	#region ダイアログの削除アイテムの有無
	/// <summary>
	/// Dialogの削除アイテムの有無
	/// </summary>
	private bool ActiveconfirmData{
		set{
			transform.Find("Sprite_Popup/confirmData").gameObject.SetActive(value);
		}
	}
	#endregion
	
	#region ボタン
	/// <summary>
	/// 初期表示に一度実行
	/// </summary>
	private void Start(){
		
	}
	#endregion
	
	#region ビュー表示
	/// <summary>
	/// ビュー表示
	/// </summary>
	public void ViewDialog(){
		UnityEngine.Debug.Log("TutorialFlg TRUE");
		LoadCSVData( stLoadCsvName );
		confirm_Title = GetText( "confirm_Title" );
		confirm_Info = GetText( "confirm_Info_01" );
		TextAttention = GetText( "Attention_01" );
		TextAttention = string.Empty;
		
		// Playing the popup is what sets ClickFlg and so unlocks the buttons.
		Play_PopupAnimation();
	}
	#endregion
	
	#region ボタン処理
	/// <summary>
	/// Yesボタン
	/// </summary>
	protected override void Btn_Yes_Clicked( ){
		if( false == ClickFlg ){
			return;
		}
		// Cleared before the callback runs, so repeated taps on Yes report true at most once per
		// showing.
		ClickFlg = false;
		
		AudioManager.instance._Play("button");
		
		if( null != Evcallbacks ){
			Evcallbacks( true );
		}
	}
	#endregion
}
