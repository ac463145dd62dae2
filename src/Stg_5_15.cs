/*
 * Chapter 5-15 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-15
*/
public class Stg_5_15 : StageBase
{
	#region Init
	public Stg_5_15 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
