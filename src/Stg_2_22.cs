/*
 * Adjusts the stage on start and on save. chara_ruri is dropped from the character list until
 * stage 2_8 is cleared, and saving sets the next CSV to 2_4 once the tutorial is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stg_2_22 : StageBase
{

    // initilaize
    protected override void vir_Start()
    {

        if (!StageDataManager.instance.GetTagetStageClearFlg("2_8"))
        {
            listStrChara.Remove("chara_ruri");
        }
        
    }

    protected override void vir_FinishSaveData()
    {
        if (StageDataManager.instance.GetTutorialClearFlg())
        {
            PPManager.instance.SetString("Playing.NextCsvName", "2_4", true);
        }
    }
}
