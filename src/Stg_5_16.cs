/*
 * Chapter 5-16 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-16
*/
public class Stg_5_16 : StageBase
{
	#region Init
	public Stg_5_16 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
