/*
 * Stage whose startup does nothing and which adds no room handling.
 */
using UnityEngine;

/// <summary>
/// ステージ6-7の処理
/// </summary>
public class Stg_6_7 : StageBase {

	public Stg_6_7()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
	}
}
