/*
 * Marks item_kirikopuzzle and item_hellkey as not to be saved at start whenever the stored flag
 * for either is 1.
 */
using UnityEngine;

public class Stg_8_5 : StageBase {

	
    // Use this for initialization
    protected override void vir_Start()
    {
		   if (PPManager.instance.GetInt("item_kirikopuzzle", 0) == 1)
        {
			listStrNonGetItemSave.Add("item_kirikopuzzle");
        }
        if (PPManager.instance.GetInt("item_hellkey", 0) == 1)
        {
			listStrNonGetItemSave.Add("item_hellkey");
        }
    }
	
}
