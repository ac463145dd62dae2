/*
 * Chapter 5-27 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-27
*/
public class Stg_5_27 : StageBase
{
	#region Init
	public Stg_5_27 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
}
