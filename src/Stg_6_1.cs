/*
 * Sets up the kitchen background with a pan, a tap area over the pan and a cake, and records which
 * of them the player has tapped. Each time one of the related talks ends, it checks whether the
 * pan, its tap area, the cake and the Talk1 conversation have all been seen; the first time they
 * have, it locks the search menu and starts talk SA2. Choosing Talk1 also updates strRuriTalkFlg,
 * which vir_chkComment reads for character "05".
 */
using System;
using System.Linq;
using UnityEngine;

public class Stg_6_1 : StageBaseExtended_S6
{
	bool bTap_kitchen_Nabe;
	bool bTap_bg_kitchen_pan;
	bool bTap_item_cake;
	bool bTap_kitchen_ruri;
	bool bFlg_RuriTalk;

	public Stg_6_1()
	{
	}

	protected override void vir_Start()
	{
		bMoveInPossible = true;
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg)
		{
		case "bg_kitchen":
			setBgObj("bg_kitchen_pan", true);
			setBgObj("tap_bg_kitchen_pan", true);
			// The tap area's hit box is resized here to centre (207.3, 68.8) with size 180.3 x
			// 133, flat on z.
			BoxCollider BoxCol = goBackground.transform.Find("tap_bg_kitchen_pan").GetComponent<BoxCollider>();
			BoxCol.center = new Vector3(207.3f, 68.8f, 0);
			BoxCol.size = new Vector3(180.3f, 133, 0);
			BoxCol = null;

			setBgObj("item_cake", true);
			break;
		}
	}

	protected override bool vir_ctrlGetItem(string strTargetBg)
	{
		// Returns true only for item_cake, which marks the cake as seen and plays its talk.
		if (strTargetBg.CompareTo("item_cake") == 0)
		{
			bTap_item_cake = true;
			ctrAdvTalk("SA_tap_bg_kitchen_cake", -1);
			return true;
		}

		return false;
	}

//-------------------------------------basebg-extended
	protected override void vir_tapFlg(string strTarget)
	{
		switch (strTarget)
		{
		case "bg_kitchen_pan":
			bTap_kitchen_Nabe = true;
			break;

		case "tap_bg_kitchen_pan":
			bTap_bg_kitchen_pan = true;
			break;

		default:
			break;
		}
	}

	// For original effects.
	protected override void vir_EndTalkOption(string strTarget)
	{
		if (strTarget.CompareTo("SA1") == 0)
		{
			bSearchMenuLock = true;
			setStandCharaAllConfig("05", "bg_kitchen");
		}

		else if (strTarget.CompareTo("SA_tap_bg_kitchen_pan") == 0 || strTarget.CompareTo("SA_tap_bg_kitchen_cake") == 0 || strTarget.CompareTo("SA_bg_kitchen_pan") == 0 || strTarget.CompareTo("Talk1") == 0)
		{
			if (strTarget.CompareTo("Talk1") == 0)
			{
				bFlg_RuriTalk = true;
			}

			// The four flags can be set in any order, because this check runs after each listed
			// talk ends. bTap_kitchen_ruri makes SA2 play at most once.
			if (bFlg_RuriTalk && bTap_kitchen_Nabe && bTap_bg_kitchen_pan && bTap_item_cake && !bTap_kitchen_ruri)
			{
				bSearchMenuLock = true;
				bTap_kitchen_ruri = true;
				ctrAdvTalk("SA2", -1);
			}

			return;
		}

	}

	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		if (strNowBg.Equals("bg_kitchen"))
		{
			splitTalkMenuText(24);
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
			// Exactly one '1' is needed, so a string with none or with two or more returns false.
			if (strRuriTalkFlg.Where(c => c == '1').Count() == 1)
			{
				return true; //For call specific script.
			}
			return false;
		}
		return false;
	}
}
