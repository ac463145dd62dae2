/*
 * Stage whose startup does nothing and which adds no room handling.
 */
using UnityEngine;

/// <summary>
/// ステージ7-0の処理
/// </summary>
public class Stg_7_0 : StageBase {
	public Stg_7_0()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
	}
}
