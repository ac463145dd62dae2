/*
 * Stage whose only override is an empty start hook.
 */
using UnityEngine;

public class Stg_7_14: StageBase
{
	protected override void vir_Start()
	{
	}
}
