/*
 * Adds game-specific handlers to the debug menu, in the same int-argument SendMessage form.
 */
using UnityEngine;

public class DebugPopUp_DebugMenu_Game : DebugPopUp_DebugMenu
{

	protected void Debug_Item_hellkey(int mSetData)
    {
	}

	protected void Debug_Item_kirikopuzzle(int mSetData)
    {
	}

	protected void Debug_EndFlg(int mSetData)
	{
	}
}
