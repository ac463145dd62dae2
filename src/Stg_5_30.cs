/*
 * Chapter 5-30 stage. Loading idol1 shows two extra objects. When the window-talk command SG ends,
 * one of them is hidden, search is locked and talk SA2 starts.
 */
using UnityEngine;

/*
 * Chapter 5-30
*/
public class Stg_5_30 : StageBase
{
	#region Init
	public Stg_5_30 () : base () {}
	
	protected override void vir_Start ()
	{
    }
	#endregion
	
	#region Object Bg config
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
        {
            case "bg_idol1":
                setBgObj("bg_idol1_kanekono", true);
                setBgObj("bg_idol1_tirakari2", true);
                break;

        }
	}
	#endregion
	
	#region In Talk
    protected override void vir_EndTalkOption(string strCommand)
    {

        //まど越しに話しているシーンのオプション
        switch (strCommand)
        {
            case "SG":
                setBgObj("bg_idol1_kanekono", false);
                // Search is locked before SA2 starts, so it stays locked while SA2 plays.
                this.bSearchMenuLock = true;
                ctrAdvTalk("SA2", -1);
                break;

        }

    }
	#endregion
}
