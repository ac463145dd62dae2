/*
 * Shows the "bg_osoto2_wheelchair" object whenever the bg_osoto2 background is set up; startup
 * does nothing else.
 */
using UnityEngine;

/// <summary>
/// ステージ6-9の処理
/// </summary>
public class Stg_6_9 : StageBase {
	public Stg_6_9()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {

	}

	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		//ウィルチェア表示
		case "bg_osoto2":
			setBgObj("bg_osoto2_wheelchair", true);
			break;
		}
	}

}
