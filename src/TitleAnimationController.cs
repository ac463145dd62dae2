/*
 * Picks one of two title layouts from the saved "Title.Animation" string at start and applies it.
 * It sets the logo, background, UI animation reset, and label positions and colours, then
 * activates and starts the matching animation object while deactivating the other.
 */
using UnityEngine;

public class TitleAnimationController : MonoBehaviour {

	public TitleAnimatio_UI GC_TitleAnimatio_UI;
	public TitleAnimatio_1 GC_TitleAnimatio_1;
	public TitleAnimatio_2 GC_TitleAnimatio_2;

	[SerializeField]
	UITexture uitBackground;

	[SerializeField]
	GameObject gotitle2flame;

	// 開発者用のアプリバージョン表示
	[SerializeField]
	Transform tfAppVerstion;
	// 共通の権利表示位
	[SerializeField]
	Transform tfCopyright;

	void Start () {
		// PlayerPref に保存してるブランク判定
		string stBlank	= PPManager.instance.GetString ("Title.Animation", string.Empty);

		// タイトルのアニメーション初期設定＆再生
		// 横向きアニメーション用
		if (stBlank [8].CompareTo ('1') == 0) {

			TitleAnimatioSettingAndPlay (2);

		} else {

			TitleAnimatioSettingAndPlay (1);
		}
	}


	private void TitleAnimatioSettingAndPlay(int mAmNo)
	{
		// 基準ロゴ1＆2
		GC_TitleAnimatio_UI.LogoFastPostion ( mAmNo );

		// 背景切り替え
		ChangeBackground(mAmNo);

		// アニメーション初期化
		//　開始前にアニメーションパーツの座標を初期化する
		GC_TitleAnimatio_UI.InitTitleAnimation ();

		// Animation No 1
		switch (mAmNo) {
		case 1:
			tfAppVerstion.localPosition = new UnityEngine.Vector3 (232f, 517f, 0f);
			tfAppVerstion.GetComponent<UILabel> ().color = new UnityEngine.Color32 (236, 227, 208, 255);
			tfCopyright.localPosition = new UnityEngine.Vector3 (0f, -535f, 0f);

			GC_TitleAnimatio_1.gameObject.SetActive (true);
			GC_TitleAnimatio_2.gameObject.SetActive (false);

			GC_TitleAnimatio_1.Setting_TitleAnimation1 ();
			GC_TitleAnimatio_1.StartTitleAnimation ();

			break;
		case 2:
			tfAppVerstion.localPosition = new UnityEngine.Vector3 (303f, 545f, 0f);
			tfAppVerstion.GetComponent<UILabel> ().color = new UnityEngine.Color32 (64, 40, 40, 255);
			tfCopyright.localPosition = new UnityEngine.Vector3 (0f, -544f, 0f);

			GC_TitleAnimatio_1.gameObject.SetActive (false);
			GC_TitleAnimatio_2.gameObject.SetActive (true);

			GC_TitleAnimatio_2.StartTitleAnimation ();

			break;
		}
	}


	#region 背景切り替え

	/// <summary>
	/// Change Title background.
	/// </summary>
	/// <param name="mAmNo">M am no.</param>
	public void ChangeBackground(int mAmNo)
	{
		// Animation No 1
		bool bBgFlg = ( 1 == mAmNo );

		// FilePath
		string stLoadPath = "TitleBackground/" + (bBgFlg? "title1_bg" : "title2_bg" );
		// The old texture is released from the UITexture before loading, so UnloadUnusedAssets
		// afterwards can free it.
		uitBackground.mainTexture = null;

		// The frame object is visible only for layout 1.
		gotitle2flame.SetActive(bBgFlg);

		uitBackground.mainTexture = MyLib.MyDataLoad.ResourcesLoad<Texture>( stLoadPath );

		Resources.UnloadUnusedAssets ();
	}

	#endregion
}
