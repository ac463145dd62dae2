/*
 * Chapter 5-12 stage. Loading idol1 shows an extra object. CustomFunc00 opens a zoom view without
 * its close button, and CustomFunc01 destroys it.
 */
using UnityEngine;

/*
 * Chapter 5-12
*/
public class Stg_5_12 : StageBase
{
	#region Init
	public Stg_5_12 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
	
	#region Object Bg config
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_idol1":
                setBgObj("bg_idol1_tirakari2", true);
       
                break;

        }
    }

    #endregion

    #region In Talk
    protected override void vir_NextTalk(string strTargetCommand)
    {
        switch (strTargetCommand)
        {

            case "CustomFunc00":
               
                base.setMiddleObj("ZoomBg/bg_idol2_zmgakuhu", ref goBgZm);

                // With the close button hidden, the zoom stays open until the CustomFunc01 step
                // destroys it.
                goBgZm.transform.Find("close").gameObject.SetActive(false);
                
                break;

            case "CustomFunc01":
               
                Object.Destroy(goBgZm);
                // Cleared so the field no longer refers to the destroyed zoom.
                goBgZm = null;

                break;
        }

        
    }
    #endregion
}
