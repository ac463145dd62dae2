/*
 * Runs a panel where one of six items is picked. On creation it blocks taps and hides the drag
 * widget. Start labels the panel and dims each slot whose flag in GetItemList is '0', and AmFinish
 * lifts the tap block. Tapping slots toggles the selection. OK or the skip button fades the panel
 * out, sends the chosen number (0 for none) to the object tagged "SceneManager", and destroys the
 * panel.
 */
using UnityEngine;

public class ItemSelect : MonoBehaviour {
	/// <summary>
	/// 1-based slot number of the current choice; 0 means nothing is selected.
	/// </summary>
	private int SelectItemNo;
	[SerializeField]
	private GameObject		AllNoTap;
	public GameObject[] goItemS;
	[SerializeField]
	private UIWidget 		uiwDruggable;
	private string GetItemList;
	
	#region 初回呼び出し、RayBlockをONにする
	private void Awake() {
		uiwDruggable.alpha = 0;
		RayBlock.instance.RayBlockActive(true);
		AllNoTap.SetActive(true);
	}
	#endregion

	#region 二回目以降呼び出し、アイテムの選択を初期化する
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
		Init_Item();
	}
	#endregion
	
	#region 買って無いアイテムに黒色をかける初期化関数
	public void Init_Item(){
		SelectItemNo = 0;
		string[,] csv 				 = AppManager.instance.LoadCSV("ComonData", true);
 		GameObject _goClickInfo  	 = transform.Find("Info").gameObject;
        _goClickInfo.GetComponent<UILabel>().text = MyLibCSV.CSVMethod._GetTextData_Row(ref csv, "Game_ItemSelect", 1, 0, true);
		// Expects goItemS and GetItemList to have at least six entries each, with slot i paired
		// with character i.
		for(int i = 0;i < 6;i ++)
		{
			goItemS[i].transform.Find("ItemEf").gameObject.SetActive(false);
			if(GetItemList[i].CompareTo('0') == 0)
			{
				goItemS[i].transform.Find("ItemImg").transform.GetComponent<UISprite>().color = new Color32(60,60,60,255);
			}
		}
	}
	#endregion
	
	#region アニメーション実行後RayBlockを削除する
	public void AmFinish() {
		RayBlock.instance.RayBlockActive(false);
		AllNoTap.SetActive(false);
	}
	#endregion
	
	#region アイテム選択時のオンオフエフェクト、音鳴らす関数
	public void Call_Select(int mItemNo){
		// mItemNo is 1-based, so slot 3 reads GetItemList[2] and goItemS[2].
		int _ind = mItemNo - 1;
		int _Tmp = SelectItemNo;
		if(GetItemList[_ind].CompareTo('0') == 0)
		{
			return;
		}
		if(_Tmp > 0 && _Tmp < 7)goItemS[_Tmp - 1].transform.Find("ItemEf").gameObject.SetActive(false);
		// Tapping the selected slot again deselects it: with 3 selected, Call_Select(3) sets 0 and
		// plays the cancel sound.
		if(_Tmp == System.Convert.ToInt32(mItemNo)){
			SelectItemNo = 0;
			AudioManager.instance._Play("cancel");
		}else{
			AudioManager.instance._Play("pin");
			SelectItemNo = mItemNo;
			goItemS[_ind].transform.Find("ItemEf").gameObject.SetActive(true);
			TweenAlpha _twa = goItemS[_ind].transform.Find("ItemEf").gameObject.GetComponent<TweenAlpha>();
			_twa.ResetToBeginning();
			_twa.Play();
		}
	}
	#endregion
	
	#region OKボタンを押したとき、アイテムを選択していたなら、アイテムを取って処理を行う
	public void Call_OK(){
		if(SelectItemNo == 0) return;
		
		AudioManager.instance._Play("button");
		SetGameItem();
	}
	#endregion
	
	#region 全く使わないボタンを押したとき
	public void Call_ItemNotSelext(){
		SelectItemNo = 0;
		
		AudioManager.instance._Play("button");
		SetGameItem();
	}
	#endregion
	
	#region OKボタン、或いはアイテムを使わないを押して、Stageにアイテムを伝える
	/// <summary>
	/// OKボタンを押したとき
	/// </summary>
	private void SetGameItem()
	{
		//ブロック作ってタップの反応を一旦ストップ
		RayBlock.instance.RayBlockActive(true);
		
		TweenAlpha mAlpha = transform.GetComponent<TweenAlpha>();
		// NextText runs when the reverse fade ends, so the number is sent only after the panel has
		// faded out.
		mAlpha.AddOnFinished(NextText);
		mAlpha.PlayReverse();
	}
	
	public void NextText() {
		GameObject _sm = GameObject.FindGameObjectWithTag("SceneManager");
		_sm.SendMessage("Call_SelectGameItem",SelectItemNo,SendMessageOptions.RequireReceiver);
		Destroy (this.gameObject);
	}
	#endregion
}
