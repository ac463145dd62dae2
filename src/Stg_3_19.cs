/*
 * Stage 3-19 adds the second picture to bg_osoto1 through setBgObj. The switch has no default, so
 * other backgrounds add nothing.
 */
using UnityEngine;

/// <summary>ステージ3-19</summary>
public class Stg_3_19 : StageBase
{
	#region 領域

	/// <summary>背景ごとに出す物設定</summary>
	/// <param name="strTargetBg">背景名</param>
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg)
		{
			case "bg_osoto1":
			{
                setBgObj( "bg_osoto1_picture2" , true );

				break;
			}
		}
	}

	#endregion 領域
}
