/*
 * Chapter 5-25 stage, reached from 5-24 when the saved flag is 1; it adds nothing to StageBase.
 */
using UnityEngine;

/*
 * Chapter 5-25
*/
public class Stg_5_25 : StageBase
{
	#region Init
	public Stg_5_25 () : base () {}
	
	protected override void vir_Start ()
	{
    }
	#endregion
}
