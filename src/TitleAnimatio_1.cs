/*
 * Chooses which title character sprites show from the saved "Title.Animation" flag string. Each of
 * the first eight characters switches a group of sprites on, or changes sprite names, when it is
 * '1'.
 */
using UnityEngine;

public class TitleAnimatio_1 : TitleAnimatioManager {

	// O/N/I で判定しているキャラクター画像 右上
	public UISprite[] uisCharacterImg;

	public void Setting_TitleAnimation1()
	{
		// PlayerPref に保存してるブランク判定
		string stBlank	= PPManager.instance.GetString ("Title.Animation", string.Empty);

		// 参加パネル OFF
		for( int i=0; i<uisCharacterImg.Length; i++ ){
			uisCharacterImg[i].enabled = false;
		}

		// ブランク判定
		if( stBlank[0].CompareTo('1') == 0 )
		{
			uisCharacterImg[0].enabled = true; // 父
			uisCharacterImg[6].enabled = true; // 父
			uisCharacterImg[11].enabled = true; // 母
		}
		if (stBlank[1].CompareTo('1') == 0) { // 乳児
			uisCharacterImg[8].enabled = true; // 乳児
			uisCharacterImg[2].enabled = true; // 乳児（独歩不可）
		}
		if (stBlank[2].CompareTo('1') == 0) { // 園児
			uisCharacterImg[4].enabled = true; // 園児
			uisCharacterImg[1].enabled = true; // 園児
		}
		if( stBlank[3].CompareTo('1') == 0 ) 
		{
			uisCharacterImg[5].enabled = true; // 姉
			uisCharacterImg[7].enabled = true; // 姉
			uisCharacterImg[10].enabled = true; // 姉
		}
		if( stBlank[4].CompareTo('1') == 0 ) 
		{
			uisCharacterImg[9].enabled = true; // コーギー
		}

		// 仕事中
		if( stBlank[5].CompareTo('1') == 0 )
		{
			uisCharacterImg[11].spriteName = "title_box_atori2";
			uisCharacterImg[1].spriteName = "title_box_oosoto2";
		}
		// 家事中
		if( stBlank[6].CompareTo('1') == 0 )
		{
			uisCharacterImg[3].enabled = true;
			uisCharacterImg[11].spriteName = "title_box_atori1";
		}
		// 外出中
		if( stBlank[7].CompareTo('1') == 0 )
		{
			uisCharacterImg[1].spriteName = "title_box_oosoto1";
		}
		// 希望調べ中
		if( stBlank[8].CompareTo('1') == 0 ){
		}

	}
}
