/*
 * Chapter 5-29 stage that only adds background objects: idol1 gets two extra objects and idol2 one
 * extra object when each background loads.
 */
using UnityEngine;

/*
 * Chapter 5-29
*/
public class Stg_5_29 : StageBase
{
	#region Init
	public Stg_5_29 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
	
	#region Object Bg config
    protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
            case "bg_idol1" :
                setBgObj("bg_idol1_tirakari2", true);
                setBgObj("bg_idol1_kanekono", true);

                break;

            case "bg_idol2" :
                setBgObj("bg_idol2_kanekono", true);
                break;
		}
	}
	#endregion
}
