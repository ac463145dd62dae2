using UnityEngine;

public class Stg_6_10 : StageBase
{
	// Use this for initialization
	protected override void vir_Start()
	{
	}
}
