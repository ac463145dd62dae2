/*
 * Chapter 5-20 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-20
*/
public class Stg_5_20 : StageBase
{
	#region Init
	public Stg_5_20 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
