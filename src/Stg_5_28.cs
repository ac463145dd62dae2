/*
 * Chapter 5-28 stage that counts wrong answers. Each SE2 choice increments a miss counter. From
 * the second miss on, custom talk steps 00 to 02 lock search and send the next talk to SA3. Custom
 * steps 03 and 04 show and then hide an idol2 object.
 */
using UnityEngine;

/*
 * Chapter 5-28
*/
public class Stg_5_28 : StageBase
{
    //間違いの回数リセットしない
    private int iMissNo;

    //3回以上まちがうとw.
    private bool bThreeWrong;

    #region Init
    public Stg_5_28 () : base () {}
	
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
                setBgObj("bg_idol1_tirakari2", true);

                break;
        }
	}
	#endregion
	
	#region In Talk
    protected override bool vir_SelectTalkOption(string mCommand)
    {
        switch (mCommand)
        {
            case "SE2":
                this.iMissNo++;
                Debug.Log("iMissNo : " + this.iMissNo);
                // The threshold is 2, so the second SE2 choice sets bThreeWrong; nothing in this
                // class resets the counter.
                if (this.iMissNo >= 2)
                    bThreeWrong = true;
                break;

        
        }
		// Returns false for every command, including SE2.
		return false;

    }

    protected override void vir_NextTalk(string mCommand)
    {
        switch (mCommand)
        {
            case "CustomizeFunc00":
            case "CustomizeFunc01":
            case "CustomizeFunc02":
            
                if (this.bThreeWrong)
                {
                    this.bSearchMenuLock = true;
                    // Overrides the next talk command with SA3.
                    this.stNextCommand = "SA3";

                }
                    break;

            case "CustomizeFunc04" :
                setBgObj("bg_idol2_kanekono" ,false);
                break;
        }

    }

        protected override void vir_MoveAutoTalkOpt(string mCommand)
    {
        switch(mCommand)
        {
            case "CustomizeFunc03" :
                setBgObj ("bg_idol2_kanekono" ,true);
                break;

        }



    }
	#endregion
}
