/*
 * Declares a stage with an empty vir_Start, adding no behaviour to StageBase.
 */
using UnityEngine;

public class Stg_6_21 : StageBase
{
	protected override void vir_Start()
	{

	}
}
