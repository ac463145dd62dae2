/*
 * Stage with no start logic; its bg_idol1 case adds no objects.
 */
using UnityEngine;

public class Stg_5_5 : StageBase {

    protected override void vir_Start (){
    }
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg) {
        case "bg_idol1":

            break;
        }
    }
}
