/*
 * Chapter 5-0 stage. Loading the barshed background shows the sheets object. When talk SA1 ends,
 * the sheets are hidden, search is locked and talk SA2 starts.
 */
using UnityEngine;

/*
 * Chapter 5-0
*/
public class Stg_5_0 : StageBase
{
	#region Init
	public Stg_5_0 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
	
	#region Object Bg config
    protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
			case "bg_barshed":
			setBgObj("bg_barshed_sheets" , true);
			break;
		}
	}
	#endregion
	
	#region In Talk
	protected override void vir_EndTalkOption(string mCommand)
    {

		switch (mCommand)
        {
			case "SA1":
                //バーのシーツ調べたとき
                setBgObj("bg_barshed_sheets", false);
                this.bSearchMenuLock = true;
                ctrAdvTalk("SA2", -1);
            break;

		}
	}
	#endregion
	
}
