/*
 * Chapter 5-14 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-14
*/
public class Stg_5_14 : StageBase
{
	#region Init
	public Stg_5_14 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
