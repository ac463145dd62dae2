/*
 * Builds the in-game shop's three product lists (tickets, coins, other) from rows of CSV data and
 * wires each cell's buy button to PurchaseManager. SetupData copies the rows and calls ResetTable
 * once to fill all three grids. The purchase callbacks, registered in Awake, log revenue through
 * the Adjust SDK and clear and rebuild only the grid whose one-time item was just bought.
 * ResetTable reads the "Purchased.*" flags from PPManager each time it runs, so a rebuild hides
 * bought limited or beginner offers and marks one-off items as sold out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using com.adjust.sdk;

public class ShopViewController : ExtendedBehavior
{
		public UIToggle oToggleTicket;
		public UIToggle oToggleCoin;
		public UIToggle oToggleOther;

		public Action<ShopEventEnum> EventCallback;
		public Action<bool> ShowLoading;

		public UIGrid oGridTicket, oGridCoin;
		public UIGrid oTableOther;
		public GameObject oCellPrefabsRef, oCellOtherPrefabsRef;
		/// <summary>
		/// Each row is keyed by CSV column: Tab, StoreID, Title, Detail, Image and BeginnerORLimit
		/// are read when cells are built.
		/// </summary>
		private List<Dictionary<string,string>> mCsvData;

		void Awake ()
		{
				// Registering here ties the purchase handlers to this instance before any buy
				// button can be clicked.
				SetupPurchaseCallBack ();
		}

		public void SetupData (List<Dictionary<string,string>> data)
		{
				// A copy is stored, so later changes to the caller's list do not reach the shop.
				mCsvData = new List<Dictionary<string, string>> (data);

				// Tab 0 builds cells for every tab; cells are only added, so the grids are
				// expected to be empty at this point.
				ResetTable ();
				oTableOther.Reposition ();
				oTableOther.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
				oGridCoin.Reposition ();
				oGridCoin.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
				oGridTicket.Reposition ();
				oGridTicket.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		}

		/// <summary>
		/// atTab selects which cells are rebuilt: 0 builds all, 1 only Tab "1" (tickets), 2 only
		/// Tab "2" (coins), 3 only Tab "3" (other).
		/// </summary>
		private void ResetTable (int atTab = 0)
		{
				var newTabData = new List<Dictionary<string,string>> (mCsvData);
				var listRemove = new List<Dictionary<string,string>> ();

				// The limited and beginner offers are found by fixed row position: rows 0 and 1
				// for tickets, rows 9 to 11 for coins, so the CSV order must keep them there.
				if (PPManager.instance.GetInt ("Purchased.LimitedTimeTicker") != 0)
						listRemove.Add (newTabData [0]);
				if (PPManager.instance.GetInt ("Purchased.BeginnerTicker") != 0)
						listRemove.Add (newTabData [1]);

				if (PPManager.instance.GetInt ("Purchased.LimitedTimeCoin") != 0)
						listRemove.Add (newTabData [9]);
				if (PPManager.instance.GetInt ("Purchased.BeginnerCoinA") != 0)
						listRemove.Add (newTabData [10]);
				if (PPManager.instance.GetInt ("Purchased.BeginnerCoinB") != 0)
						listRemove.Add (newTabData [11]);

				// Contains compares dictionary references, so only those exact row objects are
				// dropped, even if another row holds the same values.
				newTabData.RemoveAll (x => listRemove.Contains (x));

				if (atTab == 1) {
						newTabData.RemoveAll (x => x ["Tab"] == "2" || x ["Tab"] == "3");
				} else if (atTab == 2) {
						newTabData.RemoveAll (x => x ["Tab"] == "1" || x ["Tab"] == "3");
				} else if (atTab == 3) {
						newTabData.RemoveAll (x => x ["Tab"] == "1" || x ["Tab"] == "2");
				}

				newTabData.EachWithIndex ((item, index) => {
						GameObject obj = null;

						string mTab = item ["Tab"];

						if (mTab == "1")
								obj = NGUITools.AddChild (oGridTicket.gameObject, oCellPrefabsRef);
						else if (mTab == "2")
								obj = NGUITools.AddChild (oGridCoin.gameObject, oCellPrefabsRef);
						else if (mTab == "3")
								obj = NGUITools.AddChild (oTableOther.gameObject, oCellOtherPrefabsRef);

						// A Tab value other than "1", "2" or "3" leaves obj null, so every row
						// must carry one of those values.
						var shopCellVC = obj.GetComponent<ShopCellViewController> ();
						var mItemID = item ["StoreID"];

						shopCellVC.oLabel_Title.text = item ["Title"];
						shopCellVC.oLabel_Detail.text = item ["Detail"];
						shopCellVC.itemID = mItemID;
						shopCellVC.oLabel_Price.text = PurchaseManager.Instance.localizedPriceString (mItemID);

						if (mTab == "3") {
								shopCellVC.oSpriteIcon.spriteName = item ["Image"];
								shopCellVC.oSpriteIcon.MakePixelPerfect ();
						}

						switch (item ["BeginnerORLimit"]) {
						case "1":
								//限時
								shopCellVC.oLabel_Timer.gameObject.SetActive (true);
								// The offer ends five days after the stored first-install time. If
								// that text does not parse, the timer label stays visible with its
								// prefab text and no sale badge or background is set.
								var dateAdd = DateTime.MinValue;
								if (DateTime.TryParse (PlayerPrefs.GetString ("Ntp.iFirstInstallTimer"), out dateAdd)) {
										dateAdd = dateAdd.Add (TimeSpan.FromDays (5));
			
										shopCellVC.oLabel_Timer.text = dateAdd.ToString ("yyyy/MM/dd HH:mm");

										shopCellVC.oSpriteType.gameObject.SetActive (true);
										shopCellVC.oSpriteType.spriteName = "shop_timesale";
										shopCellVC.SetBackground (true);
								}
								break;

						case "2":
								//初次
								shopCellVC.oLabel_Timer.gameObject.SetActive (false);
								shopCellVC.oSpriteType.gameObject.SetActive (true);
								shopCellVC.oSpriteType.spriteName = "shop_biginer";
								shopCellVC.SetBackground (true);
								break;

						case "3":
								//Special set
								if (item ["StoreID"] == "tasohote_specialset_tc") {
										shopCellVC.SetBackground (true);
								} else {
										shopCellVC.SetBackground (false);
								}

								shopCellVC.oButtonHelper.transform.parent.gameObject.SetActive (true);
								UIEventListener.Get (shopCellVC.oButtonHelper.gameObject).onClick = delegate (GameObject sender) {
										AudioManager.instance._Play ("button");
										if (this.EventCallback != null)
												this.EventCallback (ShopEventEnum.SpecialStoryAbout);
								};
								break;
				
						default:
								shopCellVC.SetBackground (false);
								if (mTab == "1" || mTab == "2") {
										shopCellVC.oSpriteType.gameObject.SetActive (false);
										shopCellVC.oLabel_Timer.gameObject.SetActive (false);
								} else if (mTab == "3") {
										shopCellVC.oButtonHelper.transform.parent.gameObject.SetActive (false);
								}

								break;
						}

						// Set again for all tabs; only tab 3 icons were resized with
						// MakePixelPerfect above.
						shopCellVC.oSpriteIcon.spriteName = item ["Image"];

						// The special set is marked sold out with the third badge when the
						// cloud-save flag is 1 but the local purchase flag is still 0.
						if (mItemID == "tasohote_specialset_tc" && PPManager.instance.GetInt ("Purchased.SpecialSetForCloudSave") == 1 && PPManager.instance.GetInt ("Purchased.SpecialSet") == 0) {
								obj.FindChild ("ButtonBuy").SetActive (false);
								shopCellVC.oButtonSoldOut.gameObject.SetActive (true);
								shopCellVC.oButtonSoldOut.spriteName = "shop_soldout3";
						} else if ((mItemID == "tasohote_specialset_tc" && PPManager.instance.GetInt ("Purchased.SpecialSet") != 0) || 
												(mItemID == "tasohote_specialstory_tc" && PPManager.instance.GetInt ("Purchased.SpecialStory") != 0) ||
												(mItemID == "tasohote_ikuseipower_tc" && PPManager.instance.GetInt ("Purchased.IkuseiPower") != 0) ||
												(mItemID == "tasohote_answer_movieskip_tc" && PPManager.instance.GetInt ("Purchased.SeeAnswer") != 0)
						) {
								shopCellVC.oButtonSoldOut.gameObject.SetActive (true);
								obj.FindChild ("ButtonBuy").SetActive (false);

								// With FirstIAP equal to 1, the set shows badge 1 and the other
								// items badge 2. Above 1, all of them show badge 1. At 0 or below,
								// the prefab's badge sprite is kept.
								if (PPManager.instance.GetInt ("Purchased.FirstIAP", 0) == 1) {
										if (mItemID == "tasohote_specialset_tc")
												shopCellVC.oButtonSoldOut.spriteName = "shop_soldout1";
										else 																		
												shopCellVC.oButtonSoldOut.spriteName = "shop_soldout2";

								} else if (PPManager.instance.GetInt ("Purchased.FirstIAP", 0) > 1) {
										shopCellVC.oButtonSoldOut.spriteName = "shop_soldout1";
								}
						} else {
								//bring cell ID to item;
								SetupCellClick (obj, mItemID);
						}
				});
		}

		private void SetupPurchaseCallBack ()
		{
				// Assignment replaces any earlier failure handler. Only NET_FLAT opens a popup,
				// which destroys itself when closed; every error hides the loading overlay.
				PurchaseManager.Instance.FailureCallbacks	= delegate (IAPErrorCallBack mErrorNumber) {
						switch (mErrorNumber) {
						case IAPErrorCallBack.NET_FLAT:
								var mPopup = NGUITools.AddChild (base.gameObject, "PopUpView/PopUp_InternetConfirm")
								.GetComponent<PopUp_InternetConfirm> ();
								mPopup.ShowDialog ();
								mPopup.OnClose = delegate {
										NGUITools.Destroy (mPopup.gameObject);
								};
								break;
						}
						ShowLoading (false);
				};

				// The success handler is added rather than assigned, so each instance that runs
				// Awake adds another one.
				PurchaseManager.Instance.AddEventCallback (delegate(string item, double price, string Currency, string TransactionId) {

						ShowLoading (false);

						// The revenue event uses the token mapped from the store ID; a second
						// event with a fixed token is tracked on every purchase.
						AdjustEvent mAdjustEven = new AdjustEvent (chkAdjustToken (item));

						mAdjustEven.setRevenue (price, Currency);
						Adjust.trackEvent (mAdjustEven);

						//-----
						AdjustEvent mAdjustEven2 = new AdjustEvent ("hklk16");
						Adjust.trackEvent (mAdjustEven2);
						mAdjustEven2 = null;
						//-----

						if (this.EventCallback != null)
								this.EventCallback (ShopEventEnum.RefreshHeader);

						if (item == "tasohote_storyticket_limitedtime_tc" || item == "tasohote_storyticket_beginner_tc") {
								// Each destroyed child must leave the grid for childCount to fall,
								// or this loop would not end.
								while (oGridTicket.transform.childCount > 0)
										NGUITools.Destroy (oGridTicket.GetChild (0).gameObject);

								// The ticket grid is rebuilt so that a limited or beginner ticket
								// that is now flagged as bought drops out.
								ResetTable (1);

								oGridTicket.Reposition ();
								oGridTicket.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
						}


						if (item == "tasohote_coin_limitedtime_tc" || item == "tasohote_coin_beginner_1_tc" || item == "tasohote_coin_beginner_2_tc") {
								while (oGridCoin.transform.childCount > 0)
										NGUITools.Destroy (oGridCoin.GetChild (0).gameObject);

								ResetTable (2);

								oGridCoin.Reposition ();
								oGridCoin.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
						}
			

						// Only the one-time items cause the "other" grid to be rebuilt, so their
						// sold-out state appears. Purchases of ordinary tickets or coins leave
						// every grid as it was.
						if (item == "tasohote_specialset_tc" || item == "tasohote_specialstory_tc" || item == "tasohote_ikuseipower_tc" || item == "tasohote_answer_movieskip_tc") {
								while (oTableOther.transform.childCount > 0)
										NGUITools.Destroy (oTableOther.GetChild (0).gameObject);

								ResetTable (3);

								oTableOther.Reposition ();
								oTableOther.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
						}

				});
		}
	
		/// <summary>
		/// Tab numbers here start at 0 (0 ticket, 1 coin, 2 other), unlike ResetTable, where they
		/// start at 1.
		/// </summary>
		public void SetCurrentActiveTab (int mCurrentActiveTab = 0)
		{
				SetToggleButton (mCurrentActiveTab);
		}

		//call at Loading phase.
		public void LoadingInitView (bool ObjEnabel)
		{
				// Only direct children are switched on or off; the controller's own object stays
				// as it is.
				foreach (Transform item in transform) {
						item.gameObject.SetActive (ObjEnabel);
				}
		}

		//do tab selection.
		public void SetToggleButton (int mCurrentActiveTab)
		{
				// All toggles are enabled and one is marked startsActive. Flags set on earlier
				// calls are not cleared, and a value outside 0 to 2 marks none.
				oToggleTicket.enabled = true;
				oToggleCoin.enabled = true;
				oToggleOther.enabled = true;

				switch (mCurrentActiveTab) {
				case 0:
						oToggleTicket.startsActive = true;
						break;
				case 1:
						oToggleCoin.startsActive = true;
						break;
				case 2:
						oToggleOther.startsActive = true;
						break;
				default:
						break;
				}
		}

		//Setup item's button click.
		private void SetupCellClick (GameObject cell, string itemID)
		{
				// Assignment replaces any earlier handler on this button. The overlay shown here
				// is hidden again by the success or failure callback registered in
				// SetupPurchaseCallBack.
				UIEventListener.Get (cell.FindChild ("ButtonBuy")).onClick = delegate (GameObject sender) {
						ShowLoading (true);
						AudioManager.instance._Play ("button");
						PurchaseManager.Instance.BuyProductID (itemID);
				};
		}

		/// <summary>
		/// Maps a store ID to the matching Adjust event token; an unknown ID is returned unchanged
		/// and is then used as the token itself.
		/// </summary>
		string chkAdjustToken (string strTargetToken)
		{
				switch (strTargetToken) {
				case "tasohote_storyticket_limitedtime_tc":
						strTargetToken = "nfn2le";
						break;

				case "tasohote_storyticket_beginner_tc":
						strTargetToken = "j8p0qk";
						break;

				case "tasohote_storyticket_1_tc":
						strTargetToken = "md3pt8";
						break;

				case "tasohote_storyticket_5_tc":
						strTargetToken = "nuofzh";
						break;

				case "tasohote_storyticket_10_tc":
						strTargetToken = "x61d8t";
						break;

				case "tasohote_storyticket_20_tc":
						strTargetToken = "k384ov";
						break;

				case "tasohote_storyticket_30_tc":
						strTargetToken = "viuh9v";
						break;

				case "tasohote_storyticket_50_tc":
						strTargetToken = "1n2yl1";
						break;

				case "tasohote_storyticket_80_tc":
						strTargetToken = "dt655o";
						break;

				case "tasohote_coin_limitedtime_tc":
						strTargetToken = "mjmany";
						break;

				case "tasohote_coin_beginner_1_tc":
						strTargetToken = "c21qjm";
						break;

				case "tasohote_coin_beginner_2_tc":
						strTargetToken = "a4b9my";
						break;

				case "tasohote_coin_1_tc":
						strTargetToken = "d68vol";
						break;

				case "tasohote_coin_2_tc":
						strTargetToken = "lkp7bk";
						break;

				case "tasohote_coin_3_tc":
						strTargetToken = "ny72vw";
						break;

				case "tasohote_coin_4_tc":
						strTargetToken = "u3g523";
						break;

				case "tasohote_coin_5_tc":
						strTargetToken = "xgm9ej";
						break;

				case "tasohote_coin_6_tc":
						strTargetToken = "9dgbba";
						break;

				case "tasohote_specialset_tc":
						strTargetToken = "8zdlk7";
						break;

				case "tasohote_specialstory_tc":
						strTargetToken = "69a332";
						break;

				case "tasohote_ikuseipower_tc":
						strTargetToken = "puhra7";
						break;

				case "tasohote_answer_movieskip_tc":
						strTargetToken = "3rq374";
						break;

				default:
						break;
				}
				return strTargetToken;
		}
}
