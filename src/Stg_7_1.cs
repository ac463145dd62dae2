/*
 * Stage whose only behaviour is to activate three child objects, found by name under goBackground,
 * when the bar is entered.
 */
using UnityEngine;

/// <summary>
/// ステージ7-1の処理
/// </summary>
public class Stg_7_1 : StageBase {
	public Stg_7_1()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
	}

	private void Setup_bg_bar() {
		// Each lookup is by exact child name under goBackground, and all three objects become
		// active on every bar entry.
		TransformExtensions.FindChild(goBackground, "bg_bar_oosoto").SetActive(true);
		TransformExtensions.FindChild(goBackground, "bg_bar_menou").SetActive(true);
		TransformExtensions.FindChild(goBackground, "bg_bar_kiriko").SetActive(true);
	}

	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		
		// バーに移動
		case "bg_bar":
			Setup_bg_bar();
			break;

		}
	}
}
