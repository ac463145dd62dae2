/*
 * Stage whose start hook does nothing, adding no behaviour of its own.
 */
using UnityEngine;

public class Stg_5_37 : StageBase
{

	#region Start
	protected override void vir_Start () 
	{
	}
	#endregion Start

}
