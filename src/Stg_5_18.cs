/*
 * Chapter 5-18 stage that records the S0/S1 choice. S0 stores 1 and S1 stores 0 under
 * Novel_TalkFlg5_18 through PPManager, and chapter 5-24 reads that value to pick its next stage.
 */
using UnityEngine;

/*
 * Chapter 5-18
*/
public class Stg_5_18 : StageBase
{
	#region Init
	public Stg_5_18 () : base () {}
	
	protected override void vir_Start ()
	{
    }
	#endregion

	#region In Talk
	protected override void vir_EndTalkOption(string mCommand)
	{
        switch (mCommand)
        {
            case "S0":
                //PP保存。mono→stereo
                PPManager.instance.SetInt("Novel_TalkFlg5_18", 1, true);

                break;
            case "S1":
                //PP保存。stereo→mono
                PPManager.instance.SetInt("Novel_TalkFlg5_18", 0, true);

                break;
        }


    }
	#endregion
}
