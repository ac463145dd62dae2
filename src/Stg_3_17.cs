/*
 * Stage 3-17 only turns on "bg_osoto1_picture2" in the bg_osoto1 view. Any other background shows
 * no extra objects.
 */
using UnityEngine;

/// <summary>
/// ステージ3-17
/// </summary>
public class Stg_3_17 : StageBase {

    /// <summary>背景ごとに出す物設定</summary>
    /// <param name="strTargetBg">背景名</param>
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch ( strTargetBg )
		{
			case "bg_osoto1":
			{
				goBackground.transform.Find( "bg_osoto1_picture2" ).gameObject.SetActive( true );

				break;
			}
			default:
			{
				break;
			}
		}
    }
}
