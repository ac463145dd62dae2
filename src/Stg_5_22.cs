/*
 * Chapter 5-22 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-22
*/
public class Stg_5_22 : StageBase
{
	#region Init
	public Stg_5_22 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
