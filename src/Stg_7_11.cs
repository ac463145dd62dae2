/*
 * Runs one stage. It adds the kitchen and bar as move targets, handles taps on the cake, the bar
 * menu and the master-key box, and shows objects for each background. It also merges cake and sake
 * into one item and sets flags when talks end. Three flags link the hooks: isGotItemSake switches
 * the menu's talk, isGoOutLobby is set by talk SA1, and isGotItemMessage7 is set by talk
 * SA_item_message7. isGotItemMessage7 decides whether the lobby lock box can be solved and whether
 * character 03 stands in the lobby.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stg_7_11: StageBase
{
	/// <summary>
	/// Set by the first tap on the bar menu, so later taps play SE3 instead of SA2.
	/// </summary>
	private bool isGotItemSake;
	private bool isGoOutLobby;
	private bool isGotItemMessage7;

	protected override void vir_Start()
	{
		setMovePossible ();
		SetupAudioKeyOpen ();
	}

	private void setMovePossible()
	{
		listStrMovePossiblePlace.Add ("button_floor_bg_kitchen");
		listStrMovePossiblePlace.Add ("button_floor_bg_bar");
		// Adds the floor button of the background that is current when the stage starts.
		listStrMovePossiblePlace.Add ("button_floor_" + strNowBg);
	}

	protected override bool chkSpecialAction(string strTarget)
	{
		switch (strTarget) {
		case "item_cake":
			ctrAdvTalk ("SA_tap_bg_kitchen_cake");
			return true;

		case "bg_bar_menou":
			if (!isGotItemSake) {
				isGotItemSake = true;
				ctrAdvTalk ("SA2");	
			} else {
				ctrAdvTalk ("SE3");
			}
			return true;

		case "bg_lobby_zmmasterkey":
			// Until the message7 talk has finished, this case returns false and does not take over
			// the tap.
			if (isGotItemMessage7) {
				ctrAdvTalk ("SE2_" + strTarget);
				return true;
			}
			return false;
		}
		return false;
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_bar":
			goBackground.FindChild ("bg_bar_menou").SetActive (true);
			break;
		case "bg_kitchen":
			goBackground.FindChild ("bg_kitchen_ruri").SetActive (true);
			// The cake is shown only while it has not been picked up, and its button is pointed at
			// "ctrlAction".
			if (!listStrGetItem.Contains ("item_cake")) {
				GameObject item_cake = goBackground.FindChild ("item_cake");
				item_cake.SetActive (true);
				item_cake.GetComponent<BtnMng> ().strFuncName = "ctrlAction";
			}
			break;
		case "bg_lobby":
			setBgObj ("tap_bg_lobby_window", true);
			setBgObj ("tap_bg_lobby_floor",  true);
			setBgObj ("tap_bg_lobby_door",  true);
			setBgObj ("bg_lobby_zmmasterkey", true);
			// Character 03 stands in the lobby only between the end of talk SA1 and the end of
			// talk SA_item_message7.
			if (isGoOutLobby && !isGotItemMessage7) {
				setStandCharaAllConfig ("03", strNowBg);
			}
			break;
		}
	}

	protected override void vir_setBgZmOpt(string strZoomName){
		if (strZoomName == "bg_lobby_zmmasterkey") {
			GameObject mLockBox = goBgZm.FindChild ("bg_lobby_zmmasterkey");

			// After message7 the lock is live. Tapping the box shows SE2, and solving it blocks
			// taps and flashes. After 1 second it hides the closed box, shows the opened box and
			// the master key, starts SA3 and re-enables taps.
			if (isGotItemMessage7) {
				goBgZm.GetComponent<bg_lobby_zmmasterkeyController> ().Stage7_11Callback = () => 
					{
						ShowTalk ("SE2_bg_lobby_zmmasterkey");
					};

				BoxLockController mBoxLock = mLockBox.GetComponent<BoxLockController>();
				mBoxLock.OnSuccessfull = ()=> 
					{
						TapNG ();
						SetEffectFlash();
						Wait(1f,()=> 
							{
								mLockBox.SetActive(false);
								goBgZm.FindChild("bg_lobby_zmmasterkey2").SetActive(true);
								goBgZm.FindChild ("item_masterkey").SetActive(true);
								ctrAdvTalk("SA3_bg_lobby_zmmasterkey");
								TapOK();
							});
					};
			} else {
				// Before message7, every digit button loses its collider so no code can be
				// entered, and tapping the box shows SA instead.
				foreach ( GameObject mKeyLockBox in mLockBox.GetComponent<BoxLockController>().oArrayNumber){
					NGUITools.DestroyBoxCollider(mKeyLockBox);
				}
				goBgZm.GetComponent<bg_lobby_zmmasterkeyController> ().Stage7_11Callback = () => 
					{
						ShowTalk ("SA_bg_lobby_zmmasterkey");
					};
			}
		}
	}

	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		splitTalkMenuText( 20);
	}

	protected override void setItemGousei()
	{
		if (bTalkingFlg) {
			return;
		}
		string mName = ""+GC_GameManager.goItemBack.transform.Find ("Texture").gameObject.GetComponent<UITexture> ().mainTexture.name;
		// Accepts either order: held cake with selected sake, or held sake with selected cake.
		// Both items are removed and item_cakesake is given.
		if ((mName == "item_cake" && strSelectItemName == "item_sake(Clone)")
			|| (mName == "item_sake" && strSelectItemName == "item_cake(Clone)")) {
			AudioManager.instance._Play("get");
			listStrItem.Remove("item_cake");
			listStrItem.Remove("item_sake");
			ctrlGetItem ("item_cakesake");
			GC_GameManager.bItemSelect = false;
		}
	}

	protected override bool vir_ctrlGetItem(string strTargetNam)
	{
		if (strTargetNam == "item_masterkey") {
			//解錠後に画像切替する
			resetBgZm("");
		} else if (strTargetNam == "item_message7") {
			// Getting message7 takes the merged cake-and-sake item out of the search bar.
			RemoveItemInSearchBar("item_cakesake");
		}
		// Returns false for every item name.
		return false;
	}
		
	protected override void vir_EndTalkOption( string mCommand)
	{
		switch (mCommand) {
		case "SA1":
			setStandCharaAllConfig ("03", strNowBg);
			bSearchMenuLock = true;
			isGoOutLobby = true;
			break;
		case "SA_item_message7":
			isGotItemMessage7 = true;
			bCharaStandBg = false;
			break;
		// Hides the kitchen cake when talk SE_item_cake ends.
		case "SE_item_cake":
			GameObject itemcake = goBackground.FindChild ("item_cake");
			itemcake.SetActive (false);
			break;	

		}
	}

	protected override bool vir_chkComment (string strTargetChara)
	{
		return vir_chkCommentAuto (strTargetChara, 2);
	}

	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		vir_SelectTalkMenuAuto ("03", mNextCommond);
	}
}
