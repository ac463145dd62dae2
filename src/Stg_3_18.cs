/*
 * Stage 3-18 only adds the second picture to the bg_osoto1 view. Other backgrounds get nothing
 * extra, and it switches the object on directly through Find.
 */
using UnityEngine;

/// <summary>
/// ステージ3-18
/// </summary>
public class Stg_3_18 : StageBase {

    /// <summary>
    /// 背景ごとに出す物設定
    /// </summary>
    /// <param name="strTargetBg">背景名</param>
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch(strTargetBg)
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
