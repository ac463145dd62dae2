using UnityEngine;

public class Stg_8_23 : StageBase {
	
	
	// Use this for initialization
    protected override void vir_Start()
    {
    }
}
