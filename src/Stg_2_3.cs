/*
 * Places four objects when bg_gambler3 is shown; other backgrounds get no extra objects.
 */
using UnityEngine;

public class Stg_2_3 : StageBase
{
    // initilaize
    protected override void vir_Start()
    {

    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_gambler3":
                setBgObj("bg_gambler3_racingpicture1");
                setBgObj("bg_gambler3_ashtray");
                setBgObj("bg_gambler3_people");
                setBgObj("item_gamblenote1");
                break;
            default:
                break;
        }
    }
}
