/*
 * Chapter 5-21 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-21
*/
public class Stg_5_21 : StageBase
{
	#region Init
	public Stg_5_21 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
