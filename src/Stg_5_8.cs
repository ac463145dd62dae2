/*
 * Stage whose only setup shows bg_idol1_tirakari2 on bg_idol1; start does nothing.
 */
using UnityEngine;

public class Stg_5_8 : StageBase {

    protected override void vir_Start (){
    }
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg) {
        case "bg_idol1":
            setBgObj ("bg_idol1_tirakari2", true);

            break;
        }
    }

}
