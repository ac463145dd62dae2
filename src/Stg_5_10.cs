/*
 * Chapter 5-10 stage in the bar. Start turns on moving and sizes a five-slot flag array. Talk
 * commands S0 to S2, the menu inspection and the first tap on the outside object each set one
 * slot. After each of these, CheckArrayFlag decides whether to close the talk menu, lock search
 * and start SA2. The outside object is handled in chkSpecialAction, which plays a different talk
 * on the second tap. A custom talk step hides the menu object.
 */
using UnityEngine;

/*
 * Chapter 5-10
*/
public class Stg_5_10 : StageBase
{
	#region Variable
	/// <summary>
	/// Set on the first tap of the outside object, so later taps play the second-visit talk
	/// instead.
	/// </summary>
	private bool isOosotoTap;
	#endregion
	#region Init
	
	public Stg_5_10()
		: base()
    {
    }
	
	protected override void vir_Start ()
	{
		this.bMoveInPossible = true;

		// Slot layout: indices 0 to 2 come from talk commands S0 to S2, 3 from the menu talk, and
		// 4 from the first tap on the outside object.
		InitArrayFlag(5);
	}
	#endregion
	
	#region Object Bg config
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
			case "bg_bar":
				setBgObj("bg_bar_menou" ,true);
				setBgObj("bg_bar_oosoto" ,true);
			break;
		}
	}

	protected override bool chkSpecialAction(string strTarget) {

		switch (strTarget) {
		case "bg_bar_oosoto":
			if (this.isOosotoTap) {
				//2回目
				ShowTalk ("SA2_bg_bar_oosoto");

			} else {
				//1回目
				this.isOosotoTap = true;
                SetFlagAtIndex(4, true);
				ShowTalk ("SA_bg_bar_oosoto");
			}
			// Returning true marks the outside-object tap as handled here; every other target
			// falls through to return false.
			return true;


		}
		return false;
	}
	#endregion
	
	#region In Talk
	protected override void vir_EndTalkOption(string mCommand)
	{
        //再度話す状態が起こるとき（バーの外、バーの店員、バーのメニュー）

        System.Action CheckBarFunc = delegate () {

            if(CheckArrayFlag())
            {
                this.bTalkMenuOpen = false;
                this.bSearchMenuLock = true;
                ShowTalk("SA2");

            }

        };

        switch (mCommand) {
		case "S0":
            SetFlagAtIndex(0, true);
            CheckBarFunc();
            break;

		case "S1":
            SetFlagAtIndex(1, true);
            CheckBarFunc();
            break;
		case "S2":
            SetFlagAtIndex(2, true);
            CheckBarFunc();
            break;

		case "SA_bg_bar_menou":
            SetFlagAtIndex(3, true);
            CheckBarFunc();
            break;

		// Flag 4 was already set when the object was first tapped, so ending this talk only
		// re-runs the check.
		case "SA_bg_bar_oosoto":
            CheckBarFunc();
            break;


		
		}
	}

	protected override void vir_NextTalk(string strText)
	{
		switch (strText)
		{
			case "CustomizeFunc00":
				setBgObj("bg_bar_menou", false);
				break;
		}
	}
	#endregion
	
}
