/*
 * Stage 3-3 shows the second picture in the bg_osoto1 view. When shared text grants
 * "item_list_information", it takes "item_list1" out of the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージ3-3
/// </summary>
public class Stg_3_3 :  StageBase {

    /// <summary>
    /// 処理開始
    /// </summary>
    protected override void vir_Start()
    {
    }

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
				goBackground.transform.Find( "bg_osoto1_picture2" ).gameObject.SetActive( true );
				break;
			}
			default:
			{
				break;
			}
		}
    }

    #region ゲーム側の呼び出し

    /// <summary>
    /// 共通テキストでフラグを制御
    /// </summary>
    /// <param name="strTargetNam">アイテムを直接指定する（AVG関連のみ使用）</param>
    protected override bool vir_ctrlGetItem(string strTargetNam)
    {
        switch(strTargetNam)
        {
            case "item_list_information":
            {
                // The item is removed from the list, and its inventory object is destroyed through
                // its "(Clone)" instance name. The method returns false either way.
                listStrItem.Remove("item_list1");
				Destroy( GameObject.Find( "item_list1(Clone)" ) );
                break;
            }
        }
        return false;
    }

    #endregion ゲーム側の呼び出し
}
