using UnityEngine;

public class Stg_8_21 : StageBase {
	
	
	// Use this for initialization
    protected override void vir_Start()
    {
    }
}
