/*
 * Two-button dialog that asks whether to download. ViewDialog fills the title and body from the
 * "DialogView" table, clears the note label and plays the popup. The Yes and No buttons each play
 * a sound and report true or false through the single bool callback. Unlike the internet-check
 * dialog, it does not destroy itself after an answer.
 */
using UnityEngine;

/// <summary>
/// ダウンロードの確認をするダイアログのビューコントローラクラス
/// </summary>
public class DownloadCheckDialog : DialogViewManager {
	const string stLoadCsvName = "DialogView";				// CSV名
	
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
	
	/// <summary>
	/// ダイアログ表示
	/// </summary>
	public void ViewDialog(){
		LoadCSVData( stLoadCsvName );
		
		// Uses its own title key, while the other dialogs share "confirm_Title".
		confirm_Title = GetText( "confirm_Title_04" );
		confirm_Info = GetText( "confirm_Info_04" );
		TextAttention = string.Empty;
		
		Play_PopupAnimation();
	}
	
	#region ボタン処理
	/// <summary>
	/// Yesボタン
	/// </summary>
	protected override void Btn_Yes_Clicked( ){
		if( false == ClickFlg ){
			return;
		}
		// Cleared before the callback runs, so a second tap during the callback or after it is
		// ignored.
		ClickFlg = false;
		
		AudioManager.instance._Play("button");
		
		if( null != Evcallbacks ){
			Evcallbacks( true );
		}
	}
	
	/// <summary>
	/// Noボタン
	/// </summary>
	protected override void Btn_No_Clicked( ){
		if( false == ClickFlg ){
			return;
		}
		ClickFlg = false;
		
		AudioManager.instance._Play("cancel");
		
		if( null != Evcallbacks ){
			Evcallbacks( false );
		}
	}
	#endregion
}
