/*
 * Shows a purchase confirmation popup whose Yes button does nothing until a checkbox is ticked.
 * ShowDialog starts the scale tween on the PopUpBase child, CheckBoxChangeValue stores the toggle
 * state in isConfirm and fades the YES sprite, and the buttons report through Evcallbacks_Bool.
 * Yes reports true and destroys the popup; Close reports false and leaves it in place.
 */
using System;
using UnityEngine;
using MyLibCSV;
using MyBtnLib;

//========================================================================================
/// <summary>
/// class：PopUp_ShopConfirm
/// 概要　：ショップ購入確認ポップアップ
/// </summary>
//========================================================================================
public class PopUp_ShopConfirm : MonoBehaviour
{
	#region variables

	public Action<bool> Evcallbacks_Bool = null;
    public AnimatedColor mSpriteYESColor;
    /// <summary>
    /// Starts false, so Yes is ignored until the checkbox is ticked, and becomes false again when
    /// it is unticked.
    /// </summary>
    bool isConfirm = false;
	
	#endregion

	#region Munbers

	//========================================================================================
    #region Method

    //========================================================================================
    /// <summary>
    /// Functiion：ShowDialog()
    /// 概要　　　：外部からの呼び出し用メソッド
    /// </summary>
	//========================================================================================
    public void ShowDialog()
    {
        // Needs a child named PopUpBase with a TweenScale; enabling that component runs its tween.
        TweenScale mTween = transform.Find("PopUpBase").GetComponent<TweenScale>();
        mTween.enabled = true;
    }

    #endregion

    #region Inside

    private void Btn_Yes_Click ()
	{
        if(!isConfirm)return;

		AudioManager.instance._Play ("button");

		//コールバックを呼んで要求元に通知
		//=================================
        if (Evcallbacks_Bool != null) 
		{
			Evcallbacks_Bool(true);
		}

		//破棄処理
		//=================================
		NGUITools.Destroy (this.gameObject); //---ビュー終了時には終了
	}

    private void Btn_Close_Click()
    {
        //コールバックを呼んで要求元に通知
        //=================================
        if (Evcallbacks_Bool != null) 
        {
            Evcallbacks_Bool(false);
        }
    }

    #endregion

    #region Outside

    //========================================================================================
    /// <summary>
    /// Functiion：CheckBoxChangeValue()
    /// 概要　　　：チェックボックスのカレント値を取得してボタンの不透明度可変
    /// </summary>
    //========================================================================================
    public void CheckBoxChangeValue()
    {
        // UIToggle.current is the toggle raising the change event, so this must be called as that
        // toggle's callback.
        bool checkboxResult = UIToggle.current.value;
        isConfirm = checkboxResult;

        // Fades the YES sprite's alpha over 0.1 s, from 0.5 to 1 when ticked and from 1 to 0.5
        // when unticked; the onUpdate lambda writes each step's value.
        iTween.ValueTo (base.gameObject, iTween.Hash ("from", checkboxResult ? 0.5f : 1f, "to", checkboxResult ? 1f : 0.5f, "time", 0.1f, "onUpdate", (Action<object>)((newX) =>
            {
                mSpriteYESColor.color.a = (float)newX;
            })));
    }

    #endregion
    #endregion
}
