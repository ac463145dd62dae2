/*
 * Chapter 5-17 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-17
*/
public class Stg_5_17 : StageBase
{
	#region Init
	public Stg_5_17 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
