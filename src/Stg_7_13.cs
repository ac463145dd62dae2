/*
 * Stage whose only override is an empty start hook.
 */
using UnityEngine;

public class Stg_7_13: StageBase
{
	protected override void vir_Start()
	{
	}
}
