using UnityEngine;

public class Stg_8_24 : StageBase {
	
	
	// Use this for initialization
    protected override void vir_Start()
    {
    }
}
