/*
 * Shows a white fade-in effect when a talk reaches CustomizeFunc00 and removes it when an auto
 * talk ends on CustomizeFunc01; goWhiteFade carries the instance between the two.
 */
using UnityEngine;
using MyLib;

public class Stg_6_0 : StageBase {

    GameObject goWhiteFade;


    protected override void vir_Start() {
    }

    //アドベンチャーコマンド終了後に動く
    protected override void vir_NextTalk(string strText){
        switch (strText) {
        case "CustomizeFunc00":
            goWhiteFade = MyLib.MyMethod.setInstantiate ("Effect/WhiteFadeIn");
            MyLib.MyMethod.setParrent (ref goWhiteFade, ref GC_GameManager.goTopObj);
            // With its BoxCollider off, the fade gets no collider-based input.
            goWhiteFade.GetComponent<BoxCollider> ().enabled = false;
            break;
        }
    }


    // 自動会話型のコマンド終了後にイベント移行に必要な処理などを記述
    protected override void vir_MoveAutoTalkOpt(string stCommand){
        switch (stCommand) {
        case "CustomizeFunc01":
            // Skips the destroy when no fade was created; a Unity object that has already been
            // destroyed also tests false.
            if (goWhiteFade)
                MyLib.MyMethod.setDestroyObj (goWhiteFade);
            break;
        }
    }

}
