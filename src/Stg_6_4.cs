/*
 * Lets the player roam, and in the bar shows three tappable objects whose taps each set a flag.
 * Once all three have been tapped, the next talk to end other than SA2 locks the search menu and
 * starts SA2.
 */
using System;
using UnityEngine;

/// <summary>
/// ステージ6-4の処理
/// </summary>
public class Stg_6_4 : StageBaseExtended_S6 {
	private bool bTalkflg_bg_bar_menou;
	private bool bTalkflg_bg_bar_oosoto;
	private bool bTalkflg_bg_bar_kiriko;

	public Stg_6_4()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
		// 部屋移動が可能
		bMoveInPossible = true;
		bSearchMenuLock = false;
	}

	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		// ★バーに移動
		case "bg_bar":
			setBgObj("bg_bar_menou", true);
			setBgObj("bg_bar_oosoto", true);
			setBgObj("bg_bar_kiriko", true);
			break;
		}
	}

	/// <summary>
	/// 仮想関数、特殊オブジェクトをクリックした時の挙動
	/// </summary>
	/// <param name="strTarget">クリックしたオブジェクトの名前</param>
	protected override bool chkSpecialAction(string strTarget) {
		// Every path returns false; the method only records which of the three objects was tapped.
		UnityEngine.Debug.Log("chkSpecialAction strTarget >> " + strTarget);


		if(strTarget.CompareTo("bg_bar_menou") == 0) {
			bTalkflg_bg_bar_menou = true;
			return false;
		}

		if(strTarget.CompareTo("bg_bar_oosoto") == 0) {
			bTalkflg_bg_bar_oosoto = true;
			return false;
		}

		if(strTarget.CompareTo("bg_bar_kiriko") == 0) {
			bTalkflg_bg_bar_kiriko = true;
			return false;
		}

		return false;
	}


	/// <summary>
	/// 仮想関数、TALKを終了させる
	/// </summary>
	/// <param name="strTarget">キャラクター名</param>
	protected override void vir_EndTalkOption(string strTarget) {
		// ★バーの会話終了
		if(strTarget.CompareTo("SA2") != 0 && bTalkflg_bg_bar_menou && bTalkflg_bg_bar_oosoto && bTalkflg_bg_bar_kiriko) {
			bSearchMenuLock = true;

			ctrAdvTalk("SA2");
		}
	}
}
