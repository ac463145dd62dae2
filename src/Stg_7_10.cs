/*
 * Runs a stage where the bar, dining room, lobby and current room are reachable. Entering the bar,
 * kitchen or lobby activates tappable objects, and the first lobby and dining visits start
 * scMoveAndTalk with SA5 or SA4. Until the dining room has been visited, taps on the bar and
 * kitchen characters return false; after that they play SA7 or SA6.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ7-10の処理
/// </summary>
public class Stg_7_10 : StageBase {
	public Stg_7_10()
	{

	}

	private bool isGotoDiningYet;
	private bool isGotoLobbyYet;

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
		// 移動出来る場所をリストに登録
		setMovePossible();


	}

	private void setMovePossible() {
		listStrMovePossiblePlace.Add("button_floor_bg_bar");
		listStrMovePossiblePlace.Add("button_floor_bg_dining");
		listStrMovePossiblePlace.Add("button_floor_bg_lobby");

		listStrMovePossiblePlace.Add("button_floor_"+strNowBg);
	}


	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		// ★バーに移動
		case "bg_bar":
			GameObject barMenou = TransformExtensions.FindChild(goBackground, "bg_bar_menou");
			barMenou.SetActive(true);
			barMenou.GetComponent<BtnMng>().strFuncName = "ctrlAction";
			break;

		// ★キッチンに移動
		case "bg_kitchen":
			TransformExtensions.FindChild(goBackground, "bg_kitchen_ruri").SetActive(true);

			GameObject cake = TransformExtensions.FindChild(goBackground, "item_cake");
			cake.SetActive(true);
			cake.GetComponent<BtnMng>().strFuncName = "ctrlAction";

			break;

		// ★ロビーに移動
		case "bg_lobby":
			setBgObj("tap_bg_lobby_window", true);
			setBgObj("tap_bg_lobby_floor", true);
			setBgObj("tap_bg_lobby_door", true);
			setBgObj("bg_lobby_zmmasterkey", true);
			TransformExtensions.FindChild(goBackground, "bg_lobby_accountbook").SetActive(true);

			// The flag is set before the coroutine starts, so re-entering the lobby never starts
			// SA5 again.
			if (!isGotoLobbyYet) {
				isGotoLobbyYet = true;

				StartCoroutine(scMoveAndTalk("SA5"));
			}

			break;

		// ★ダイニングに移動
		case "bg_dining":
			if (!isGotoDiningYet) {
				isGotoDiningYet = true;
				StartCoroutine(scMoveAndTalk("SA4"));
			}

			break;
		}
	}


	/// <summary>
	/// 仮想関数、特殊オブジェクトをクリックした時の挙動
	/// </summary>
	/// <param name="strTarget">クリックしたオブジェクトの名前</param>
	protected override bool chkSpecialAction(string strTarget) {
		switch(strTarget) {
		case "bg_bar_menou":
			// isGotoDiningYet is set only in the dining case above, so this talk becomes available
			// after that first visit.
			if (isGotoDiningYet) {
				ctrAdvTalk("SA7");
				return true;
			} else {
				return false;
			}

		case "bg_kitchen_ruri":
			if (isGotoDiningYet) {
				ctrAdvTalk("SA6");
				return true;
			} else {
				return false;
			}
				
		case "bg_lobby_accountbook":
			// The ledger talk is chosen by whether "item_message5" is in listStrGetItem; true is
			// returned either way.
			if (!listStrGetItem.Contains("item_message5")) {
				ctrAdvTalk("SE_bg_lobby_zmacountbook");
			} else {
				ctrAdvTalk("SA2_bg_lobby_zmacountbook");
			}
			return true;

		case "item_cake":
			ctrAdvTalk("SA_item_cake");
			return true;
		}

		// Any target not matched by a case returns false.
		return false;
	}
}
