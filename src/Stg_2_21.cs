/*
 * Picks the opening scene from the saved GamblerEnd value: 1 plays SA2, 0 plays SA1, and any other
 * value uses the command at AdvCsvData[1, 13].
 */
using UnityEngine;

public class Stg_2_21 : StageBase
{
    protected override void FirstActionSetting()
    {
        bSearchMenuPush = true;
        if (PPManager.instance.GetInt("GamblerEnd") == 1)
        {
            FirstAction("SA2");
        }
        else if (PPManager.instance.GetInt("GamblerEnd") == 0)
        {
            FirstAction("SA1");
        }
        else {
            FirstAction(AdvCsvData[1, 13]);
        }
    }
}
