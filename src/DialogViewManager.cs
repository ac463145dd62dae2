/*
 * Base for popup dialogs: it holds the callbacks that receive the dialog's answer, loads a CSV
 * text table once per instance, and drives a scale tween on the "Sprite_Popup" child. Awake hides
 * the popup at zero scale with the buttons locked. A subclass's ViewDialog then loads its text and
 * calls Play_PopupAnimation, which unlocks the buttons. Each button handler checks and clears
 * ClickFlg first, so only the first click after a showing reaches a callback.
 */
using UnityEngine;
using System;

/// <summary>
/// ダイアログ
/// </summary>
public class DialogViewManager : MonoBehaviour {
	[HideInInspector]
	public delegate void EventCallback( bool mbClick);
	[HideInInspector]
	public delegate void EventCallback_NoParameter();
	
	public EventCallback Evcallbacks = delegate(bool A_0) {};
	public EventCallback_NoParameter Evcallbacks_NP = delegate() {};
	
	public void DeleteEventCallback() {
		// RemoveAll with the list itself removes every entry and leaves the field null, so callers
		// null-check before invoking.
		Evcallbacks = Delegate.RemoveAll(Evcallbacks, Evcallbacks) as EventCallback;
		Evcallbacks_NP = Delegate.RemoveAll(Evcallbacks_NP, Evcallbacks_NP) as EventCallback_NoParameter;
	}
	public void AddEventCallback(EventCallback callback) {
		// Clearing first means a dialog holds at most one callback, and adding either kind drops
		// callbacks of both kinds.
		DeleteEventCallback();
		Evcallbacks += callback;
	}
	public void AddEventCallback(EventCallback_NoParameter callback) {
		DeleteEventCallback();
		Evcallbacks_NP += callback;
	}
	
	protected string[,] stLoadCsv;				// CSVデータ読み込み用
	#region PTwS_Sprite_Popup変数
	private TweenScale PTwS_Sprite_Popup;						// データ保存:ポップアップアニメーションのコンポーネント
	#region PTwS_Sprite_Popup変数用get/set
	public TweenScale TwS_Sprite_Popup{
		get {
			if(null == PTwS_Sprite_Popup){
				PTwS_Sprite_Popup = transform.Find("Sprite_Popup").GetComponent<TweenScale>();
			}
			return PTwS_Sprite_Popup;
		}
	}
	#endregion
	#endregion
	
	/// <summary>
	/// True only between Play_PopupAnimation and the first handled button press; Awake starts it
	/// false.
	/// </summary>
	protected bool ClickFlg;									// ボタン用
	
	#region ビュー読み込み後にポップアップアニメーションリセットの処理
	/// <summary>
	/// 読み込み時に一度実行
	/// </summary>
	protected void Awake(){
		Reset_PopupAnimation();
	}
	#endregion
	
	#region データロード
	/// <summary>
	/// CSVのロード
	/// </summary>
	/// <param name="mLoadCsvName">
	/// CSV名
	/// </param>
	protected virtual void LoadCSVData( string mLoadCsvName ){
		// Loads only on the first call, and later calls with any name keep the table already held.
		if( null == stLoadCsv ){
			stLoadCsv = AppManager.instance.LoadCSV( mLoadCsvName, true );
		}
	}
	#endregion
	
	/// <summary>
	/// 表示時に実行
	/// </summary>
	protected void Start(){
	}
	
	#region CSVからデータ取得
	/// <summary>
	/// CSVからデータ取得
	/// </summary>
	/// <param name="mSearchTag">
	/// 探す単語
	/// </param>
	/// <param name="Retu">
	/// 行数
	/// </param>
	/// <returns>
	/// 文字列データ
	/// </returns>
	protected virtual string GetText(string mSearchTag, int Retu = 1){
		// Until LoadCSVData has run, every lookup yields an empty string.
		if(null == stLoadCsv){ 
			return string.Empty;
		}
		return MyLibCSV.CSVMethod._GetTextData_Row(ref stLoadCsv, mSearchTag, Retu, 0, true);
	}
	#endregion
	
	#region ポップアップアニメーションをリセットするメソッド
	/// <summary>
	/// ポップアップアニメーションをリセットするメソッド
	/// </summary>
	public void Reset_PopupAnimation( ){
		ClickFlg = false;
		
		TwS_Sprite_Popup.enabled = false;
		transform.Find("Sprite_Popup").localScale = Vector3.zero;
	}
	#endregion
	#region ポップアップアニメーションを再生するメソッド
	/// <summary>
	/// ポップアップアニメーションを再生するメソッド
	/// </summary>
	public void Play_PopupAnimation(){
		ClickFlg = true;
		
		TwS_Sprite_Popup.enabled = true;
		TwS_Sprite_Popup.ResetToBeginning();
		TwS_Sprite_Popup.Play();
	}
	#endregion
	
	#region ボタン処理
	/// <summary>
	/// OKボタン
	/// </summary>
	protected virtual void Btn_Yes_Clicked( ){
		if( false == ClickFlg ){
			return;
		}
		ClickFlg = false;
		
		if( null != Evcallbacks ){
			Evcallbacks( true );
		}
	}
	
	/// <summary>
	/// 閉じるボタン
	/// </summary>
	protected virtual void Btn_No_Clicked( ){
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
	
	/// <summary>
	/// Disabling or destroying the dialog drops its callbacks, so an instance that is shown again
	/// needs them registered again.
	/// </summary>
	private void OnDisable(){
		DeleteEventCallback();
	}
}
