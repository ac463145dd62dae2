/*
 * Stage 3-20 only shows the second picture in the bg_osoto1 view, using setBgObj rather than a
 * direct Find on the background.
 */
using UnityEngine;

/// <summary>
/// ステージ3-20
/// </summary>
public class Stg_3_20 :  StageBase {

    /// <summary>
    /// 背景ごとに出す物設定
    /// </summary>
    /// <param name="strTargetBg">背景名</param>
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch ( strTargetBg )
		{
			case "bg_osoto1":
			{
				setBgObj( "bg_osoto1_picture2" , true );

				break;
			}
			default:
			{
				break;
			}
		}
    }
}
