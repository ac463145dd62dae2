/*
 * Chapter 5-19 stage that keeps StageBase behaviour, with an empty start hook.
 */
using UnityEngine;

/*
 * Chapter 5-19
*/
public class Stg_5_19 : StageBase
{
	#region Init
	public Stg_5_19 () : base () {}
	
	protected override void vir_Start ()
	{
    }
	#endregion
}
