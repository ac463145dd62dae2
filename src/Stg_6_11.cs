/*
 * Runs a chain of puzzles across the bg_osoto1 and bg_osoto2 views, with all progress held in this
 * class's fields. A four-digit dial in the withdrawal zoom, set to 4,5,7,1, enables the shift
 * table and iron bar. Combining the iron bar with the grip gives the crank, and using the crank on
 * the wall hole sets bFlg_View_bg_osoto2_wallhole, which makes bg_osoto2 show an iron ring.
 * Tapping the cross ring sets bFirstTap_bg_osoto2_ironring to 1, which enables an extra closet
 * view and its talk. A five-wheel wall lock opens through a coroutine-driven animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Stg_6_11 : StageBaseExtended_S6
{
	// Key Code Name Set.

	// Bg_Osoto1.
	bool bFlg_View_bg_osoto2_wallhole;		// bg_osoto2 shows wall holl when true.


	/// <summary>
	/// 1 shows the dial digits, 2 enables the shift table and iron bar, and 3, set when the iron
	/// bar is picked up, shows bg_osoto1_zmwithdrawal2 instead.
	/// </summary>
	int bView_bg_osoto1_zmwithdrawal1 = 1;   // 1:zmwithdrawalPad  2:zmwithdrawalCorrect

	bool bFirstView_bg_osoto1_zmwithdrawal1;
	/// <summary>
	/// Stays 0 until the cross ring bg_osoto2_ironring1 is tapped, then becomes 1; it picks which
	/// ring bg_osoto2 shows and gates the closet extra.
	/// </summary>
	int bFirstTap_bg_osoto2_ironring;
	bool bFirstView_bg_osoto2_zmbirdcage;
	bool bFirstView_bg_osoto1_zmpics;

	//[0:A - 1:B - 2:C - 3:D]
	int[] iLockNo_zmwithdrawal_Correct = new int[] { 4, 5, 7, 1 };
	/// <summary>
	/// Reset to zeros each time the withdrawal zoom opens in state 1, so partial input is lost
	/// between visits.
	/// </summary>
	int[] iLockNo_zmwithdrawal = new int[4];
	/// <summary>
	/// Dial digits run 0..9 and wall-lock wheels run 0..10; a press at the maximum wraps to 0.
	/// </summary>
	const int MAX_LOCK_NO_A = 9;
	const int MAX_LOCK_NO_B = 10;

	//[0:A - 1:B - 2:C - 3:D - 4:E]
	int[] iLockNo_zmwalllock_Correct = new int[] { 1, 2, 3, 4, 5 };
	int[] iLockNo_zmwalllock = new int[5];
	bool bFlg_bg_osoto2_zmwalllock;

	public Stg_6_11()
	{
	}

	protected override void vir_Start()
	{
		bMoveInPossible = true;
		Init_ViewChangeBg_osoto1(1);
		SetupChangeViewBtn();
		bSearchMenuLock = false;
		// Sets up the two sounds that UnLockAnimationEffect plays by name.
		AudioManager.instance._SetData_SE("keyopen", 1f, false, false);
		AudioManager.instance._SetData_SE("katan", 1f, false, false);

	}
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg)
		{
			case "bg_osoto1":
				setBgObj("bg_osoto1_zmpics", true);
				setBgObj("bg_osoto1_zmcloset", true);
				setBgObj("bg_osoto1_zmwithdrawal", true);
				setBgObj("bg_osoto1_hikidashi", true);
				//-------------------------------------------------------------------------Last player.
				if (!listStrGetItem.Contains("item_womanpic1"))
				{
					setBackground("item_womanpic1");
				}
				break;

			case "bg_osoto2":
				// The base background is hidden and background2 is shown in its place.
				goBackground.transform.Find("background").gameObject.SetActive(false);
				setBackground("background2");
				setBackground("bg_osoto2_zmbirdcage");
				setBackground("bg_osoto2_zmfamilypic");
				setBackground("bg_osoto2_zmwalllock");

				// Shows ring1 until it is tapped and ring2 afterwards, and hides the other ring,
				// because this setup runs again from chkSpecialAction and CustomizeFunc01 after
				// the ring state changes.
				if (bFlg_View_bg_osoto2_wallhole)
				{
					if (bFirstTap_bg_osoto2_ironring == 0) //Cross
					{
						setBackground("bg_osoto2_ironring1");
                        goBackground.transform.Find("bg_osoto2_ironring2").gameObject.SetActive(false);
					}
					else // X
					{
						setBackground("bg_osoto2_ironring2");
                        goBackground.transform.Find("bg_osoto2_ironring1").gameObject.SetActive(false);
					}
				}
				break;

			case "bg_osoto3":
				break;
		}
	}
	protected override void vir_setBgZmOpt(string strZoomName)
	{
		Debug.Log("vir_setBgZmOpt strZoomName >> " + strZoomName);
		// Called when a zoom opens and also from this class to refresh a zoom after its state
		// changes.
		if (strZoomName.CompareTo("bg_osoto1_zmcloset") == 0)
		{
				goBgZm.transform.Find("bg_osoto1_zmcloset1").gameObject.SetActive(bFirstTap_bg_osoto2_ironring == 1 ? true : false);
			//==================================================================Grip control.
			if (!listStrGetItem.Contains("item_grip"))
			{
				goBgZm.transform.Find("item_grip").gameObject.SetActive(true);
			}

		}
		else if (strZoomName.CompareTo("bg_osoto1_zmwithdrawal") == 0)
		{
			if (bView_bg_osoto1_zmwithdrawal1 == 1)
			{
				Init_zmwithdrawal_No();
				if (!bFirstView_bg_osoto1_zmwithdrawal1)
				{
					bFirstView_bg_osoto1_zmwithdrawal1 = true;
					ctrAdvTalk("SA_bg_osoto1_zmwithdrawal", -1);
				}
			}

			// With state 3 both items are disabled again, as they are in state 1.
			BgZm_Enabled_Obj("item_shifttable", (bView_bg_osoto1_zmwithdrawal1 == 2));
			BgZm_Enabled_Obj("item_ironbar", (bView_bg_osoto1_zmwithdrawal1 == 2));

			goBgZm.transform.Find("bg_osoto1_zmwithdrawal/No").gameObject.SetActive((bView_bg_osoto1_zmwithdrawal1 == 1));
			goBgZm.transform.Find("bg_osoto1_zmwithdrawal2").gameObject.SetActive((bView_bg_osoto1_zmwithdrawal1 == 3));
		}
		else if (strZoomName.CompareTo("bg_osoto2_zmwalllock") == 0)
		{
			// While the lock is still closed, every opening replays the talk and resets all wheels
			// to 0.
			if (!bFlg_bg_osoto2_zmwalllock)
			{
				ctrAdvTalk("SA_bg_osoto2_zmwalllock", -1);
				Init_zmwalllock_No();
			}
			goBgZm.transform.Find("bg_osoto2_zmwalllock").gameObject.SetActive(!bFlg_bg_osoto2_zmwalllock);
			// The masked copy stays hidden here and is shown only for the unlock animation in
			// click_zmwalllock_No.
			goBgZm.transform.Find("MaskPanel/bg_osoto2_zmwalllock").gameObject.SetActive(false);
			goBgZm.transform.Find("bg_osoto2_zmwallhole2").gameObject.SetActive(bFlg_View_bg_osoto2_wallhole);
		}
		else if (strZoomName.CompareTo("bg_osoto2_zmfamilypic") == 0)
		{
			ctrAdvTalk("SA_bg_osoto2_zmfamilypic", -1);
		}
		else if (strZoomName.CompareTo("bg_osoto2_zmbirdcage") == 0)
		{

			goBgZm.transform.Find("bg_osoto2_zmbirdcage_bird2").gameObject.SetActive(true);
			// The bird is shown but its collider is turned off, so taps do not reach it.
			goBgZm.transform.Find("bg_osoto2_zmbirdcage_bird2").GetComponent<BoxCollider>().enabled = false;
			//================================goBgZm birdfood control.

			if (!listStrGetItem.Contains("item_birdfood"))
			{
				goBgZm.transform.Find("item_birdfood").gameObject.SetActive(true);
			}

			if (!bFirstView_bg_osoto2_zmbirdcage)
			{
				bFirstView_bg_osoto2_zmbirdcage = true;
				ctrAdvTalk("SA_bg_osoto2_zmbirdcage", -1);
			}
		}

	}
	/// <summary>
	/// Every branch returns false; the branches exist for their side effects on bCloseNonText,
	/// listStrItem and the withdrawal state.
	/// </summary>
	protected override bool vir_ctrlGetItem(string strTargetBg)
	{
		if (strTargetBg.CompareTo("item_birdfood") == 0)
		{
			bCloseNonText = true;
			return false;
		}
		else if (strTargetBg.CompareTo("item_womanpic1") == 0)
		{

			return false;
		}
		else if (strTargetBg.CompareTo("item_womanpic3") == 0)
		{
			AudioManager.instance._Play("get");
			bCloseNonText = true;
			// Getting item_womanpic3 removes item_womanpic1 and item_birdfood from listStrItem.
			listStrItem.Remove("item_womanpic1");
			listStrItem.Remove("item_birdfood");
			return false;
		}
		else if (strTargetBg.CompareTo("item_shifttable") == 0)   //--------------------------shifttable setting.
		{
			return false;
		}
		else if (strTargetBg.CompareTo("item_ironbar") == 0)   //--------------------------ironbar setting.
		{
			// Moves the withdrawal zoom to state 3 and redraws it, which hides the dial and both
			// items and shows bg_osoto1_zmwithdrawal2.
			bView_bg_osoto1_zmwithdrawal1 = 3;
			vir_setBgZmOpt("bg_osoto1_zmwithdrawal");
			return false;
		}
		else if (strTargetBg.CompareTo("item_grip") == 0)   //---------------------item_grip setting.
		{
			bCloseNonText = true;
			return false;
		}
		else if (strTargetBg.CompareTo("item_crank") == 0)   //---------------------item_crank setting.
		{
			return false;
		}
		return false;
	}

	protected override void setItemGousei()
	{
		// Combining is ignored while a talk is running or an item is being picked up.
		if (bTalkingFlg) { return; }

		if (bCtrlGetItem) { return; }
		string SelectItem = Get_SelectItemTextureName;

		if (Item_GouseiCheck(SelectItem, "item_womanpic2", "item_birdfood",true))
		{
			bNonDeleteItemBgZm = true;
			ctrAdvTalk("SA2", -1);
			SetOverRayDepth_60();
			return;
		}
		// The iron bar and grip are removed from listStrItem and replaced by item_crank through
		// ctrlGetItem.
		if (Item_GouseiCheck(SelectItem, "item_ironbar", "item_grip", false))
		{
			bNonDeleteItemBgZm = true;
			AudioManager.instance._Play("get");
			listStrItem.Remove("item_ironbar");
			listStrItem.Remove("item_grip");
			bCloseNonText = true;
			ctrlGetItem("item_crank");
			SetOverRayDepth_60();
			return;
		}
	}

	/// <summary>
	/// True means the tap was handled here (the comments call this closing the item dialog); false
	/// lets the default handling go on.
	/// </summary>
	protected override bool chkSpecialAction(string strTarget)
	{
		if (strTarget.CompareTo("item_grip") == 0 && !listStrGetItem.Contains("item_grip")) //---------------------item_grip message.
		{
			ctrAdvTalk("SA_bg_osoto2_item_grip", -1);
			return true;
		}
		else if (strTarget.CompareTo("bg_osoto2_zmwallhole") == 0)
		{
			// Setup and zoom refresh run before the wall-hole flag is set, so they leave the ring
			// and zmwallhole2 hidden. Ring1 is then shown explicitly, and zmwallhole2 appears
			// later through scRotation360.
			if (Item_SelectCheck("item_crank")) //---------------------------------------------------------item_crank use to open wallhole.
			{
				listStrItem.Remove("item_crank");
				setObjOpteBg("bg_osoto2");
				vir_setBgZmOpt("bg_osoto2_zmwalllock");
				bFlg_View_bg_osoto2_wallhole = true;
				setBackground("bg_osoto2_ironring1");
				ctrAdvTalk("SA3_bg_osoto2_zmwalllock", -1);
				bCloseNonText = true;
				return true;
			}
			else if (bFlg_View_bg_osoto2_wallhole)
			{
				ctrAdvTalk("SE4_bg_osoto2_zmwalllock", -1);
				bCloseNonText = true;
				return true;
			}
			// Without the crank, and before the hole is open, the tap is absorbed silently.
			return true;// close Item Dialog
		}
		else if (strTarget.CompareTo("bg_osoto2_ironring1") == 0) // Cross Ironring
		{
			// Only the first tap returns false, letting default handling run after the state flips
			// to 1; later taps return true.
			if (bFirstTap_bg_osoto2_ironring == 0)
			{
				bFirstTap_bg_osoto2_ironring = 1;
				return false;
			}
			return true;// X close Item Dialog
		}
		else if (strTarget.CompareTo("bg_osoto2_ironring2") == 0) // X Ironring
		{
			return true;// N close Item Dialog
		}
		else if (strTarget.CompareTo("item_birdfood") == 0 && !listStrGetItem.Contains("item_birdfood")) //-----------item_birdfood message.
		{
			ctrAdvTalk("SE_bg_osoto2_zmbirdcage", -1);
			return true;
		}
		else if (strTarget.CompareTo("bg_osoto2_zmbirdcage_bird2") == 0)
		{
			return true;
		}
		else if (strTarget.CompareTo("bg_osoto2_zmbirdcage") == 0)
		{
			return true;
		}
		else if (strTarget.CompareTo("bg_osoto1_zmcloset1") == 0)
		{
			if (bFirstTap_bg_osoto2_ironring == 1)
				ctrAdvTalk("SA2_bg_osoto1_zmcloset", -1);
			return true;
		}
		return false;
	}

	//-------------------------------------basebg-extended
	protected override void vir_tapFlg(string strTarget)
	{}

	// For original effects.
	protected override void vir_EndTalkOption(string strTarget)
	{}


//----------------------------------------------------------------------------------zmwithdrawal_No.
	void Init_zmwithdrawal_No()
	{
		//------------------------Initialize
		iLockNo_zmwithdrawal = new int[4];
		for (int i = 0; i < iLockNo_zmwithdrawal.Length; i++)
		{
			// The custom format "number_0" keeps "number_" as literal text and puts the digit in
			// place of 0, so a value of 7 gives sprite "number_7". The children are named "1" to
			// "4".
			goBgZm.transform.Find("bg_osoto1_zmwithdrawal/No/" + (i + 1).ToString()).GetComponent<UISprite>().spriteName = iLockNo_zmwithdrawal[i].ToString("number_0");
		}
	}

	void click_zmwithdrawal_No(string mObjName)
	{
		// Presses count only while the digits are visible, which is state 1.
		if (bView_bg_osoto1_zmwithdrawal1 != 1)
		{
			return;
		}

		AudioManager.instance._Play("button");
		

		// The clicked child name "1" to "4" becomes index 0 to 3; a name that is not a number
		// makes Parse throw.
		int mNumber = System.Int32.Parse(mObjName) - 1;
		// For example, 8 becomes 9, and 9 wraps to 0.
		iLockNo_zmwithdrawal[mNumber] = iLockNo_zmwithdrawal[mNumber] < MAX_LOCK_NO_A ? ++iLockNo_zmwithdrawal[mNumber] : 0;

		//--------Rotation
		goBgZm.transform.Find("bg_osoto1_zmwithdrawal/No/" + mObjName).GetComponent<UISprite>().spriteName = iLockNo_zmwithdrawal[mNumber].ToString("number_0");

		//--------CheckCorrect
		for (int j = 0; j < iLockNo_zmwithdrawal.Length; j++)
		{
			// All four digits are compared on every press; any mismatch leaves the dial as it is.
			if (!iLockNo_zmwithdrawal[j].Equals(iLockNo_zmwithdrawal_Correct[j]))
			{
				return;
			}
		}
		//----------------------------itemget
		bView_bg_osoto1_zmwithdrawal1 = 2;
		vir_setBgZmOpt("bg_osoto1_zmwithdrawal");
		ctrAdvTalk("SE2_bg_osoto1_zmwithdrawal", -1);
	}

//----------------------------------------------------------------------------------zmwalllock_No.
	void Init_zmwalllock_No()
	{
		//------------------------Initialize
		iLockNo_zmwalllock = new int[5];
	}

	void click_zmwalllock_No(string mObjName)
	{
		if (bFlg_bg_osoto2_zmwalllock)
		{
			return;
		}
		AudioManager.instance._Play("button");
		int mNumber = System.Int32.Parse(mObjName) - 1;
		// With an upper limit of 10, a wheel at 10 wraps to 0; each target 1..5 is reached by that
		// many presses from 0.
		iLockNo_zmwalllock[mNumber] = iLockNo_zmwalllock[mNumber] < MAX_LOCK_NO_B ? ++iLockNo_zmwalllock[mNumber] : 0;

		//--------CheckCorrect
		for (int j = 0; j < iLockNo_zmwalllock.Length; j++)
		{
			if (!iLockNo_zmwalllock[j].Equals(iLockNo_zmwalllock_Correct[j]))
			{
				return;
			}
		}


		//----------------------------itemget
		bFlg_bg_osoto2_zmwalllock = true;
		goBgZm.transform.Find("MaskPanel/bg_osoto2_zmwalllock").gameObject.SetActive(true);
		goBgZm.transform.Find("bg_osoto2_zmwalllock").gameObject.SetActive(false);
		StartCoroutine("UnLockAnimationEffect");

	}

	/// <summary>
	/// Plays keyopen and effect "f", then half a second later plays katan and runs the masked
	/// lock's animation forward, with Open_zmwalllock registered as its callback.
	/// </summary>
	IEnumerator UnLockAnimationEffect()
	{
		AudioManager.instance._Play("keyopen");
		setEffect("f");
		yield return new WaitForSeconds(0.5f);
		AudioManager.instance._Play("katan");
		Am_Common GC_Am_Common = goBgZm.transform.Find("MaskPanel/bg_osoto2_zmwalllock").GetComponent<Am_Common>();
		GC_Am_Common.AddEventCallback(Open_zmwalllock, true);
		GC_Am_Common.PlayAnimation_Forward();
	}
	void Open_zmwalllock()
	{
		// Stops katan (0.5 is passed to _Stop) and starts the talk that follows the opening.
		AudioManager.instance._Stop("katan",0.5f );
		ctrAdvTalk("SA2_bg_osoto2_zmwalllock", -1);
	}

//------------------------------------------------------------------------------------------------	
	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		if (strNowBg.Equals("bg_kitchen"))
		{
			splitTalkMenuText(25);
		}
	}

	// For original effects.
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		if (mNextCommond == "Talk1")
		{
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
		}
	}

	protected override bool vir_chkComment(string strTargetChara)
	{
		switch (strTargetChara)
		{
		case "05":		// Ruri.
			if (strRuriTalkFlg.Where(c => c == '1').Count() == 1)
			{
				return true; //For call specific script.
			}
			return false;
		}
		return false;
	}

	protected override void vir_NextTalk(string strTargetCommand)
	{
		switch (strTargetCommand)
		{
		// Script commands: CustomizeFunc00 spins the wall hole, and CustomizeFunc01 reruns the
		// bg_osoto2 setup so the ring becomes visible.
		case "CustomizeFunc00":
			StartCoroutine("scRotation360");
			break;
		case "CustomizeFunc01":
			setObjOpteBg("bg_osoto2");
			break;

		default:
			//none
			break;
		}
	}

	IEnumerator scRotation360()
	{
		// Visibility follows the wall-hole flag. The tween plays once as enabled, then after one
		// second is reset to turn z from -180 to 0 and replayed.
		goBgZm.transform.Find("bg_osoto2_zmwallhole2").gameObject.SetActive(bFlg_View_bg_osoto2_wallhole);
		goBgZm.transform.Find("bg_osoto2_zmwallhole2").gameObject.GetComponent<TweenRotation>().enabled = true;
		TweenRotation tr = goBgZm.transform.Find("bg_osoto2_zmwallhole2").gameObject.GetComponent<TweenRotation>();
		yield return new WaitForSeconds(1f);
		tr.from.z = -180;
		tr.to.z = 0;
		tr.ResetToBeginning();
		tr.enabled = true;
		yield return new WaitForSeconds(1f);
		tr = null;
	}

}
