/*
 * Runs a stage with two viewpoints, bg_manager1 and bg_manager2, switched by the left and right
 * arrows. Three drawer puzzles each give a candy, and the three candies placed in a box open it to
 * reveal a bell. A tobacco case gives a match that is lit by tapping it, and the lit match lights
 * a lamp. A chest key opens a chest holding a gun. The per-colour status ints and flags are read
 * each time a zoom opens, so reopened zooms show the progress made so far.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Stg_7_12: StageBase
{
	/// <summary>
	/// Set when the match is lit. It is a third check, besides the two listStrGetItem entries, that
	/// hides the match in the tobacco case.
	/// </summary>
	private bool bGetMatch;
	private bool mLightActive;
	private bool mBellRinging;
	private bool mChestOpened;
	/// <summary>
	/// Candy status per colour: 0 means the drawer is untouched, 1 the drawer is open with the
	/// candy visible, 2 the candy has been picked up, and 3 the candy has been placed in the box.
	/// </summary>
	private int mBallRedStatus;
	private int mBallBlueStatus;
	private int mBallGreenStatus;
	private bool isDollGoOut;

	private string strViewChangeBgName1 = "bg_manager1";
	private string strViewChangeBgName2 = "bg_manager2";

	/// <summary>
	/// Candy pickups rename the got item to "2", "3", "4" in pickup order, whatever the colour.
	/// </summary>
	private int mTalkCount = 2;

	protected override void vir_Start()
	{
		SetupChangeViewBtn ();

		bMoveInPossible = true;

		SetupAudioKeyOpen ();

		// Registers the sounds this stage plays: katan for the tobacco lid, kati for placing a
		// candy, hikidashi for opening drawers.
		AudioManager.instance._SetData_SE ("katan", 1f);
		AudioManager.instance._SetData_SE ("kati", 1f);
		AudioManager.instance._SetData_SE ("hikidashi", 1f);
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
		case "bg_manager1":
			if (null != goBackground.FindChild ("bg_manager1_zmaiueo")) {
				goBackground.FindChild ("bg_manager1_zmaiueo").SetActive (true);
			}
			// Hides the left arrow on bg_manager1, since no view lies further left.
			GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (false);
			// Once the doll has come out, revisiting restores its final state. It is fully opaque
			// and its position tween is removed, matching where the CustomizeFunc01 tween ends.
			if (isDollGoOut) {
				goBackground.FindChild ("bg_manager1_zmdoll").SetActive (true);
				goBackground.FindChild ("bg_manager1_husuma").SetActive (true);
				GameObject doll = goBackground.FindChild ("bg_manager1_doll");
				doll.SetActive (true);
				doll.GetComponent<UISprite> ().alpha = 1f;
				NGUITools.Destroy (doll.GetComponent <TweenPosition> ());
			}
			break;
		}
	}

	//視点切替のボタンを追加
	private void SetupChangeViewBtn()
	{
		// Arrow clicks pass only a direction; vir_setBgObj maps it to a background.
		UIEventListener.Get (GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject).onClick = delegate(GameObject sender){
			changeViewObj("right");
		};

		UIEventListener.Get (GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject).onClick = delegate(GameObject sender){
			changeViewObj("left");
		};	
	}

	protected override void vir_setBgObj(string strRightOrLeft)
	{
		// Strips "(Clone)" from the instantiated name so it can be compared with the plain
		// background names.
		string currentBgName = goBackground.name.Replace ("(Clone)", string.Empty);

		// Only two moves exist: bg_manager1 with right goes to bg_manager2, and bg_manager2 with
		// left goes back. Any other pairing does nothing.
		if (currentBgName == strViewChangeBgName1 ) {
			if (strRightOrLeft == "right") {
				//Background　を切り替える
				setBg(strViewChangeBgName2);
			}
		} else if (currentBgName == strViewChangeBgName2) {
			if (strRightOrLeft == "left") {
				//Background　を切り替える
				setBg(strViewChangeBgName1);
			}
		}
	}

	protected override void vir_MoveViewAfter()
	{
		string currentBgName = goBackground.name.Replace ("(Clone)", string.Empty);

		// After a move, only the arrow pointing to the other view stays visible.
		if (currentBgName == strViewChangeBgName1 ) 
		{
			GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (false);

			GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject.SetActive (true);
		} 
		else if (currentBgName == strViewChangeBgName2) 
		{
			GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject.SetActive (false);

			GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (true);
		}	
	}

	protected override void vir_setBgZmOpt(string strZoomName)
	{
		switch(strZoomName)
		{
		case "bg_manager1_zmkaidanchest":
			SetupKaidanchest ();
			break;
		case "bg_manager2_zmlight":
			if (mLightActive) {
				GameObject mMatchOn = goBgZm.FindChild ("bg_manager2_zmlight/bg_manager2_zmlight2");
				mMatchOn.SetActive (true);
			}
			break;
		case "bg_manager1_zmbox":
			SetupBoxCandy ();
			// Once the bell is taken, the box shows open and both box objects lose their
			// colliders, so the box can't be tapped again. The sprite inside is hidden.
			if (mBellRinging) {
				GameObject bg_manager1_zmbox_open = goBgZm.FindChild ("bg_manager1_zmbox_open");
				bg_manager1_zmbox_open.SetActive (true);
				NGUITools.DestroyBoxCollider(bg_manager1_zmbox_open);
				NGUITools.DestroyBoxCollider(goBgZm.FindChild ("bg_manager1_zmbox"));
				goBgZm.FindChild ("bg_manager1_zmbox_open/Sprite").SetActive (false);
			}
			break;
		case "bg_manager1_zmchest":
			if (mChestOpened) {
				goBgZm.FindChild ("bg_manager1_zmchest2").SetActive (true);
				goBgZm.FindChild ("item_gun").SetActive (true);
			}
			break;
		}
	}

	private void SetupKaidanchest(){
		// For each colour, a non-zero status shows the opened drawer and hides its gimmick so the
		// puzzle can't be replayed. The candy is shown only at status 1, before pickup.
		if (mBallRedStatus != 0) {
			goBgZm.FindChild ("bg_manager1_zmkaidanchest1").SetActive (true);
			goBgZm.FindChild ("bg_manager1_zmkaidanchest/gimmick1").SetActive (false);
		}

		if (mBallRedStatus == 1) {
			goBgZm.FindChild ("item_redcandy").SetActive (true);
		}

		if (mBallBlueStatus != 0) {
			goBgZm.FindChild ("bg_manager1_zmkaidanchest2").SetActive (true);
			goBgZm.FindChild ("bg_manager1_zmkaidanchest/gimmick2").SetActive (false);
		}

		if (mBallBlueStatus == 1) {
			goBgZm.FindChild ("item_bluecandy").SetActive (true);
		}

		if (mBallGreenStatus != 0) {
			goBgZm.FindChild ("bg_manager1_zmkaidanchest3").SetActive (true);
			goBgZm.FindChild ("bg_manager1_zmkaidanchest/gimmick3").SetActive (false);
		}

		if (mBallGreenStatus == 1) {
			goBgZm.FindChild ("item_greencandy").SetActive (true);
		}
	}

	private void SetupBoxCandy(bool isHaveEffect = false){
		GameObject bg_manager1_zmbox_candy1 = goBgZm.FindChild ("bg_manager1_zmbox/bg_manager1_zmbox_candy1");
		GameObject bg_manager1_zmbox_candy2 = goBgZm.FindChild ("bg_manager1_zmbox/bg_manager1_zmbox_candy2");
		GameObject bg_manager1_zmbox_candy3 = goBgZm.FindChild ("bg_manager1_zmbox/bg_manager1_zmbox_candy3");

		// Slots map by colour: blue to candy1, green to candy2, red to candy3.
		if (mBallBlueStatus == 3) {
			bg_manager1_zmbox_candy1.SetActive (true);
		}

		if (mBallGreenStatus == 3) {
			bg_manager1_zmbox_candy2.SetActive (true);
		}

		if (mBallRedStatus == 3) {
			bg_manager1_zmbox_candy3.SetActive (true);
		}

		// The box opens only when all three slots are active. For example, with blue and green at
		// 3, placing red sets red to 3 and activates candy3, so the box opens. With isHaveEffect
		// it flashes, waits 1 second with taps blocked, then talks. On a plain zoom open it just
		// shows the box open.
		if (bg_manager1_zmbox_candy1.activeSelf &&bg_manager1_zmbox_candy2.activeSelf && bg_manager1_zmbox_candy3.activeSelf) {
			if (isHaveEffect) {
				SetEffectFlash();
				TapNG();
				Wait(1f,()=> {
						goBgZm.FindChild("bg_manager1_zmbox_open").SetActive(true);
						ctrAdvTalk("SA_bg_manager1_zmbox");	
						TapOK();
					});
			} else {
				goBgZm.FindChild("bg_manager1_zmbox_open").SetActive(true);
			}
		}
	}

	protected override bool chkSpecialAction(string strTarget)
	{
		switch (strTarget) {
			case "gimmick1":
				AudioManager.instance._Play("zoom");
				SetupPuzzle01 ();
				return true;
			case "gimmick2":
				AudioManager.instance._Play("zoom");
				SetupPuzzle02 ();
				return true;
			case "gimmick3":
				AudioManager.instance._Play("zoom");
				SetupPuzzle03 ();
				return true;
			case "bg_manager1_zmchest":
				// The key is used up: removed from the list, its inventory object destroyed and
				// the selection cleared.
				if (strSelectItemName == "item_managerchestkey(Clone)") {
					mChestOpened = true;

					listStrItem.Remove ("item_managerchestkey");
					Destroy (GameObject.Find ("item_managerchestkey(Clone)"));
					strSelectItemName = string.Empty;

					SetEffectFlash ();
					goBgZm.FindChild ("bg_manager1_zmchest2").SetActive (true);
					goBgZm.FindChild ("item_gun").SetActive (true);
				} else {
					ctrAdvTalk ("SE_" + strTarget);
				}
				return true;
			case "bg_manager1_zmtobacco":
				// katan plays only while the open lid is not yet showing, so the sound plays once
				// per zoom.
				if(!goBgZm.FindChild("bg_manager1_zmtobacco2").activeSelf){
					AudioManager.instance._Play ("katan");
				}
				goBgZm.FindChild ("bg_manager1_zmtobacco2").SetActive (true);
				// If the match is already got, it is hidden and the lid loses its collider, so the
				// bg_manager1_zmtobacco2 case can't give it again.
				if(listStrGetItem.Contains("item_match") || listStrGetItem.Contains("item_match2") || bGetMatch){
					goBgZm.FindChild ("bg_manager1_zmtobacco2/bg_manager1_zmtobacco_match").SetActive (false);
					NGUITools.DestroyBoxCollider (goBgZm.FindChild ("bg_manager1_zmtobacco2"));
				}
				return true;
			case "bg_manager1_zmtobacco2":
				AudioManager.instance._Play("get");
				resetBgZm ();
				ctrlGetItem ("item_match");	
				bCloseNonText = true;
				return true;
			case "bg_manager2_zmlight":
				GameObject mMatchOn = goBgZm.FindChild ("bg_manager2_zmlight/bg_manager2_zmlight2");

				// Only the lit match lights the lamp. Later taps show SE3 when the lamp is lit and
				// SE when it is not.
				if (strSelectItemName == "item_match2(Clone)") {
					mLightActive = true;
					mMatchOn.SetActive (true);

					listStrItem.Remove ("item_match2");
					strSelectItemName = string.Empty;

					ctrAdvTalk ("SA2_" + strTarget);
				} 
				else if (mMatchOn.activeSelf) 
				{
					ctrAdvTalk ("SE3_" + strTarget);
				} 
				else if(!mMatchOn.activeSelf)
				{
					ctrAdvTalk ("SE_" + strTarget);
				}

				return true;
			case "bg_manager1_zmbox":
				// The selected candy goes to status 3. SetupBoxCandy(true) and the deselect run
				// even when no candy is selected.
				if (strSelectItemName == "item_bluecandy(Clone)") {
					AudioManager.instance._Play ("kati");
					mBallBlueStatus = 3;
					listStrItem.Remove ("item_bluecandy");
					Destroy (GameObject.Find ("item_bluecandy(Clone)"));
				} else if (strSelectItemName == "item_greencandy(Clone)") {
					AudioManager.instance._Play ("kati");
					mBallGreenStatus = 3;
					listStrItem.Remove ("item_greencandy");
					Destroy (GameObject.Find ("item_greencandy(Clone)"));
				} else if (strSelectItemName == "item_redcandy(Clone)") {
					AudioManager.instance._Play ("kati");
					mBallRedStatus = 3;
					listStrItem.Remove ("item_redcandy");
					Destroy (GameObject.Find ("item_redcandy(Clone)"));
				}

				SetupBoxCandy (true);

				DeselectItemSelected ();

				return true;
			case "bg_manager1_zmbox_open":
				mBellRinging = true;
				ctrAdvTalk ("SA_item_bell");
				return true;
			case "test":
				ctrAdvTalk("SA_item_bell");
				return true;
		}
		return false;
	}

	/// <summary>
	/// CustomizeFunc00 closes the zoom. CustomizeFunc01 sets isDollGoOut and shows the doll with a
	/// 2.5-second alpha tween. When the tween finishes, it drops the position tween and puts the
	/// doll back at the position captured beforehand.
	/// </summary>
	protected override void vir_NextTalk(string strNextCommand)
	{
		switch (strNextCommand) {
		case "CustomizeFunc00":
			resetBgZm ();
			bCloseNonText = true;
			break;
		case "CustomizeFunc01":
			isDollGoOut = true;
			goBackground.FindChild ("bg_manager1_zmdoll").SetActive (true);
			goBackground.FindChild ("bg_manager1_husuma").SetActive (true);
			GameObject doll = goBackground.FindChild ("bg_manager1_doll");
			Vector3 pos = doll.transform.localPosition;
			doll.SetActive (true);
			TweenAlpha mTA = TweenAlpha.Begin (doll,2.5f,1f,0f);   
			mTA.AddOnFinished (delegate {
				NGUITools.Destroy (doll.GetComponent<TweenPosition>());  
				doll.transform.localPosition = pos;
			});

			break;
		}
	}

	private void SetupPuzzle01(){
		GameObject boardgame = goBgZm.FindChild ("gimmick1");
		boardgame.SetActive (true);
		// Solving this pattern lock blocks taps and flashes. After 1 second it sets red to status
		// 1, hides the puzzle and shows the opened drawer and red candy. SetupPuzzle02 and
		// SetupPuzzle03 do the same for blue and green with BoxLockController.
		boardgame.GetComponent<PatternBoxLockController> ().OnSuccessfull = () => {
			TapNG ();
			SetEffectFlash ();
			Wait (1f, () => {
				AudioManager.instance._Play ("hikidashi");
				mBallRedStatus = 1;
				boardgame.SetActive (false);
				goBgZm.FindChild ("bg_manager1_zmkaidanchest1").SetActive (true);
				goBgZm.FindChild ("item_redcandy").SetActive (true);
				TapOK ();
			}); 
		};
	}

	private void SetupPuzzle02(){
		GameObject mLockBox = goBgZm.FindChild ("gimmick2");
		mLockBox.SetActive (true);
		mLockBox.GetComponent<BoxLockController> ().OnSuccessfull = () => {
			TapNG ();
			SetEffectFlash ();
			Wait (1f, () => {
				AudioManager.instance._Play ("hikidashi");
				mBallBlueStatus = 1;
				mLockBox.SetActive (false);
				goBgZm.FindChild ("bg_manager1_zmkaidanchest2").SetActive (true);
				goBgZm.FindChild ("item_bluecandy").SetActive (true);
				TapOK ();
			}); 
		};
	}

	private void SetupPuzzle03(){
		GameObject mLockBox = goBgZm.FindChild ("gimmick3");
		mLockBox.SetActive (true);
		mLockBox.GetComponent<BoxLockController> ().OnSuccessfull = () => {
			TapNG ();
			SetEffectFlash ();
			Wait (1f, () => {
				AudioManager.instance._Play ("hikidashi");
				mBallGreenStatus = 1;
				mLockBox.SetActive (false);
				goBgZm.FindChild ("bg_manager1_zmkaidanchest3").SetActive (true);
				goBgZm.FindChild ("item_greencandy").SetActive (true);
				TapOK ();
			}); 
		};
	}

	protected override void setItemGousei()
	{
		if (bTalkingFlg) {
			return;
		}
		if (bCtrlGetItem) {
			return;
		}
		string mName = ""+GC_GameManager.goItemBack.transform.Find ("Texture").gameObject.GetComponent<UITexture> ().mainTexture.name;
		// Tapping item_match with nothing selected lights it: item_match is swapped for
		// item_match2 and bGetMatch is set.
		if ((mName == "item_match" && strSelectItemName == string.Empty)) {
			AudioManager.instance._Play("matti");
			listStrItem.Remove("item_match");
			resetBgZm ();
			ctrlGetItem ("item_match2");	
			bCloseNonText = true;
			bGetMatch = true;
		}
	}

	protected override void vir_changeGetItemName(string strTargetNam)
	{
		switch (strTargetNam) {
		case "item_redcandy":
		case "item_bluecandy":
		case "item_greencandy":
			// The candy's got-item name becomes the counter value, then the counter moves on.
			strGetItemName = mTalkCount.ToString ();
			mTalkCount++;
			break;
		}
	}

	protected override bool vir_ctrlGetItem(string strTargetNam)
	{
		switch (strTargetNam) {
		case "item_redcandy":
			// Pickup moves the colour to status 2 so its candy is not shown again when the drawer
			// zoom reopens.
			mBallRedStatus = 2;
			break;
		case "item_bluecandy":
			mBallBlueStatus = 2;
			break;
		case "item_greencandy":
			mBallGreenStatus = 2;
			break;
		}
		return false;
	}
}
