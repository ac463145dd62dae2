/*
 * Chapter 5-11 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-11
*/
public class Stg_5_11 : StageBase
{
	#region Init
	public Stg_5_11 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
