/*
 * A debug menu popup. ViewDialog plays the open animation, and Close reports false to
 * Evcallbacks_Bool and destroys the popup. Each Debug_* method takes a single int, which matches a
 * SendMessage receiver such as the ones DebugMenuButtonSetting calls with its button index.
 */
using UnityEngine;

public class DebugPopUp_DebugMenu : PopUpManager
{
	private void Start()
    {
	}

	public void ViewDialog()
    {
		this.Play_OpenPopupAnimation();
	}

	protected override void Btn_Close_Click()
	{
		// The popup accepts one close press per open.
		if (!this.ClickFlg)
			return;
		this.ClickFlg = false;
		AudioManager.instance._Play("cancel");
		if (this.Evcallbacks_Bool != null)
        {
			this.Evcallbacks_Bool(false);
		}
		this.DestroyPopup();
	}

	protected void Debug_ALLDataReset(int mSetData)
    {
	}

	protected void Debug_ALLStageDataSetting(int mSetData)
	{
	}

	protected void Debug_ALLSpecialStoryDataSetting(int mSetData)
	{
	}

	protected void Debug_EarlyClearBonusSetting(int mSetData)
	{
	}

	protected void Debug_PurchaseShopSetting(int mSetData)
	{
	}

	protected void Debug_GameMissionSetting(int mSetData)
	{
	}

	protected void Debug_TicketSetting(int mSetData)
	{
	}

	protected void Debug_GallerySetting(int mSetData)
	{
	}

	protected void Debug_EndRootCheck(int mSetData)
	{
	}

	protected void Debug_Stage1Comp(int mSetData)
	{
	}
}
