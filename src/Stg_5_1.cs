/*
 * Chapter 5-1 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-1
*/
public class Stg_5_1 : StageBase
{
	#region Init
	public Stg_5_1 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
