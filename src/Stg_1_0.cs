/**
// [STORY] [Stg_1_0] Stage_1-0 用スクリプト
**/

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;



/// <summary>
/// [STORY] [Stg_1_0] Stage_1-0用スクリプト
/// </summary>
// ===========================================================================
// class Stg_1_0
//   Stage_1-0 用スクリプト

public class Stg_1_0 : StageBase {

    /// <summary>
    /// Fade effect made by sc_startFade; the same coroutine destroys it once its wait ends.
    /// </summary>
    GameObject goBEffect;

    /// <summary>
    /// Becomes true when Talk1 is picked in vir_SelectTalkMenu, which switches vir_makeTalkMenu to
    /// the second menu layout.
    /// </summary>
    bool bTalkedNeko = false;

    public Stg_1_0() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
    }

    protected override void setObjOpteBg(string strTargetBg) { // virtual-override
        // Setting ObjOptionalBackGround (オプション背景の設定)
        switch (strTargetBg) {
        case "bg_horizon": // for TitleChange
            // On this stage, switching to bg_horizon starts the black fade-in rather than setting
            // up tap objects.
            StartCoroutine(sc_startFade());
            break;
        }
    }

    IEnumerator sc_startFade() {
        goBEffect = MyMethod.setInstantiate("Effect/BlackFadeIn");
        MyMethod.setParrent(ref goBEffect, ref GC_GameManager.goBottomObj_Fade);
        goBEffect.GetComponent<TweenAlpha>().duration = 2.0f;
        // The wait is 0.4 seconds longer than the 2.0 second tween, so the fade has finished
        // before the effect is destroyed.
        yield return new WaitForSeconds(2.4f);
        MyMethod.setDestroyObj(goBEffect);
    }

    protected override void vir_EndTalkOption(string mCommand) { // virtual-override
        // 会話終了後のOption 【Chara.csv参照】
        switch (mCommand) {
        case "SA1": // Tutorial.
            break;
        }
    }

    protected override void vir_makeTalkMenu(string strTargetChara) { // virtual-override
        if (bTalkedNeko) {
            // The list is cleared before it is rebuilt with 2 passed to splitTalkMenuText; before
            // Talk1 the menu is built with 1.
            listTalkMenu.Clear();
            splitTalkMenuText(2);
        } else {
            splitTalkMenuText(1);
        }
    }
    protected override void vir_SelectTalkMenu(string mNextCommond) { // virtual-override
        if (mNextCommond == "Talk1") bTalkedNeko = true;
    }

} // class Stg_1_0
