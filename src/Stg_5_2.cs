/*
 * Chapter 5-2 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-2
*/
public class Stg_5_2 : StageBase
{
	#region Init
	public Stg_5_2 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
