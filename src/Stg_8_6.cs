/*
 * Records item_kirikopuzzle in listStrGetItemSave when it is picked up; vir_ctrlGetItem returns
 * false for every item.
 */
using UnityEngine;

public class Stg_8_6 : StageBase {
	
	
	// Use this for initialization
    protected override void vir_Start()
    {
    }
	 protected override bool vir_ctrlGetItem(string strTargetNam)
    {
		//キリコパズル取得しない処理
		if (strTargetNam == "item_kirikopuzzle")
		{
				listStrGetItemSave.Add("item_kirikopuzzle");
			return false;
		} 
        return false;
    }
}
