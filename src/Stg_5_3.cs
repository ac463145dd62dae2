/*
 * Chapter 5-3 stage that adds nothing to StageBase; its start hook is empty.
 */
using UnityEngine;

/*
 * Chapter 5-3
*/
public class Stg_5_3 : StageBase
{
	#region Init
	public Stg_5_3 () : base () {}
	
	protected override void vir_Start ()
	{
    }
	#endregion
}
