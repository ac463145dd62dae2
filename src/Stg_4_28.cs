/*
 * Starts the power gauge when the stage begins; every other hook is left to StageBase.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_２８
//=========================================================================
public class Stg_4_28 : StageBase
{
	public Stg_4_28()
	{

	}

	protected override void vir_Start()
	{
		setPowerGauge();
	}
}
