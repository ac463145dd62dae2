/*
 * Starts story playback by attaching a per-scenario component whose type is looked up by name at
 * runtime. Start sets the typing wait to 2 and calls InitGame. The ContinuousGame methods set the
 * wait to 0, destroy the component named in strOldScriptName, run MainStory_StartSetting on the
 * target CSV and then call InitGame; two of them call AutoHeadeSetting first. InitGame picks the
 * main-story or side-story component from AppManager's game mode.
 */
using UnityEngine;
public partial class SM_Game : CommonSceneManager{


	//UIオブジェクト
	//暗転時に消さない
	[SerializeField]
	public GameObject goTopObj_UI;

	void Awake() {

	}

	// Use this for initialization
	void Start () {
		//表示速度を標準に
		GlobalData.fFastTypingWait = 2f;

		//ゲーム初期化
		InitGame();

	}

	public void ContinuousGame() {
		GlobalData.fFastTypingWait =0f;

		//シナリオ更新(選択肢先のシナリオを読みこんでいるはず)
		string TargetCSV = PPManager.instance.GetString("Playing.NextCsvName", string.Empty);

		//まだベース化されていないコンポーネントを削除
		if (strOldScriptName.Length != 0) {
			// Unity's Destroy takes effect at the end of the frame, so the old component still
			// exists while the new one is added.
			Destroy(this.GetComponent(strOldScriptName));
		}

		//ベース化
		StageDataManager.instance.MainStory_StartSetting(TargetCSV,0);

		//ゲーム開始
		InitGame();
	}

	/// <summary>
	/// 選択肢後用
	/// </summary>
	public void ContinuousGameOnFade() {
		// Runs the same steps as ContinuousGame(), plus AutoHeadeSetting before InitGame.
		GlobalData.fFastTypingWait =0f;

		//シナリオ更新(選択肢先のシナリオを読みこんでいるはず)
		string TargetCSV = PPManager.instance.GetString("Playing.NextCsvName", string.Empty);

		//まだベース化されていないコンポーネントを削除
		if (strOldScriptName.Length != 0) {
			Destroy(this.GetComponent(strOldScriptName));
		}

		//ベース化
		StageDataManager.instance.MainStory_StartSetting(TargetCSV,0);

		//特殊判定チェック処理
		GC_Common_header.AutoHeadeSetting();

		//ゲーム開始
		InitGame();

	}
	/// <summary>
	/// シナリオ直接参照描画用
	/// </summary>
	public void ContinuousGame(string strTargetCSV) {
		// Uses the given CSV name instead of the one stored under Playing.NextCsvName.
		GlobalData.fFastTypingWait =0f;

		//シナリオ更新
		string TargetCSV = strTargetCSV;

		//まだベース化されていないコンポーネントを削除
		if (strOldScriptName.Length != 0) {
			Destroy(this.GetComponent(strOldScriptName));
		}

		//ベース化
		StageDataManager.instance.MainStory_StartSetting(TargetCSV,0);

		//特殊判定チェック処理
		GC_Common_header.AutoHeadeSetting();

		//ゲーム開始
		InitGame();

	}

	/// <summary>
	/// ゲーム開始
	/// </summary>
	public void InitGame() {

		//ゲームモードにあわせて必要なクラスを追加
		switch (AppManager.instance.AppGameMode){
		case enumGameMode.MainStory:
			AddMainStoryScript();
			break;
		case enumGameMode.SideStory:
			AddSideStoryScript();
			break;
		case enumGameMode.None:
			// Sets an error code and logs the error; any other unlisted mode adds no component.
			GlobalData.stErrorCode = "GameMode 0";
			Debug.LogError(MyDebug.LogColor.Red("ERROR SM_Game enumGameMode"));
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// 本編ストーリー用コンポーネントを付ける
	/// (選択肢後や連続読み込み時は、存在するコンポーネントを削除してから呼び出す)
	/// </summary>
	string strOldScriptName = string.Empty;
	private void AddMainStoryScript(){
		// Reads GlobalData.sPlayingCsvName, not the CSV name that the ContinuousGame methods pass
		// to MainStory_StartSetting.
		string TargetsCSV = GlobalData.sPlayingCsvName;

		if (TargetsCSV.Length != 0) {

			//コンポーネント作成
			// [Stg_YY_MM_DD_NN]
			string strClassName = "Stg_"+ TargetsCSV.Replace('-','_');
			// Recorded so the next ContinuousGame call can destroy this component; the side-story
			// path never updates it.
			strOldScriptName = strClassName;
			this.gameObject.AddComponent(System.Type.GetType(strClassName));

		}else {
			Debug.LogError("ERROR: AddMainStoryScript LengthCsvName 0 [CsvName>>" + TargetsCSV +"]");
		}
	}
	/// <summary>
	/// サブストーリー用コンポーネントを付ける
	/// (選択肢後や連続読み込み時は、存在するコンポーネントを削除してから呼び出す)
	/// </summary>
	private void AddSideStoryScript(){
		string TargetsCSV = GlobalData.sPlayingShortStoryName;

		if (TargetsCSV.Length != 0) {
			string strClassName = TargetsCSV;
			this.gameObject.AddComponent(System.Type.GetType(strClassName));
		} else {
			Debug.LogError("ERROR: AddSideStoryScript LengthCsvName 0 [CsvName>>" + TargetsCSV +"]");
		}
	}
}
