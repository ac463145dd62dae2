/*
 * Runs the room screen, where a character eats food that appears over time, gains experience and
 * evolves level by level. Start registers sounds, restores saved food through setFood, then builds
 * the screen through setGameDisplay. Update runs the food timer and fever countdown each frame,
 * and setAppearFood stamps a tick timestamp so time spent away can be paid back as extra food.
 * Eating feeds addExp, which can start the evolution chain setLvUp → sc_LvUpEffect → scWhiteFade →
 * closeLvUpResult. Popups, ad boxes, item cut-ins and the max-level aura all check or set the
 * shared bPopUpFlg, bLvUp and bNowFeverFlg flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MyRoomLib;

public class SM_MyRoom : SM_MyRoomPropaty
{
	/// <summary>
	/// Set when the app goes to the background, so the catch-up code in OnApplicationPause runs
	/// only on a resume that follows a real pause.
	/// </summary>
	private bool bPauseJudge;
	/// <summary>
	/// Experience span of the current level: next level's threshold minus the current level's
	/// threshold. Set only for levels above 1.
	/// </summary>
	public float fDiffNextLvExp;
	/// <summary>
	/// Fill ratio of the experience gauge for the current level, from 0 upward. Also positions the
	/// gauge marker.
	/// </summary>
	public float expPersentage;
	/// <summary>
	/// Local x of the gauge marker, derived from expPersentage in ctrlGuageTargetPos.
	/// </summary>
	private float fTargetXpos;
	public GameObject goGuageTargetPos;
	/// <summary>
	/// Set when the mission-arrival popup is opened. Nothing in this class clears it.
	/// </summary>
	public bool bCreateMissionPopupFlg;

	//GameObject Temp
	private GameObject goOnRadio;

	/// <summary>
	/// Dark overlay shared by the share, movie-ad and mission popups. It is kept apart from
	/// goPopUpBgBlack, so closing one of these popups leaves the item, gallery, help or SNS overlay
	/// alone.
	/// </summary>
	private GameObject goPopUpBgBlackShare;
	private GameObject goPopUpMovieADConfirm;
	private GameObject goPopUpMissionLvArrival;
	private GameObject goFeverTimeBg;
	private GameObject goItemStartEffect;
	private GameObject goCutIn;
	/// <summary>
	/// While true, useItem returns at once, so a second tap cannot start another help sequence.
	/// </summary>
	[HideInInspector]
	public bool bNowItemUse;
	private GameObject goCircleTemp;
	/// <summary>
	/// Key of the cut-in voice that is loaded now. stopCutInVoice sets it back to string.Empty once
	/// the clip is stopped and freed.
	/// </summary>
	private string strCutInVoice;
	private GameObject goHelpChara;
	private string strCharaNo;
	/// <summary>
	/// Once true, startHelpCharaScene does nothing. It is set by skipping, so a late call cannot
	/// rebuild the help character.
	/// </summary>
	[HideInInspector]
	public bool bStopMoveHelpChara;

	/// <summary>
	/// Privacy panel instance. Null means none is open, which lets btn_inquiry_click create only
	/// one.
	/// </summary>
	private GameObject mPrivacyPolicy = null;

	private GameObject goPopUpComHome;

	/// <summary>
	/// The loops register every BGM name at full volume with looping and every SE name at 0.6
	/// volume without looping. They come first so later _Play calls find their data. setFood runs
	/// before setGameDisplay so restored food exists before the first-run check counts it.
	/// </summary>
	void Start()
	{
		//AudioManager用の初期データ作成
		for (int idx = 0; idx < strBgmName.Length; idx++)
		{
			AudioManager.instance._SetData_BGM(strBgmName[idx], 1f, true);
		}
		for (int idx = 0; idx < strSEName.Length; idx++)
		{
			AudioManager.instance._SetData_SE(strSEName[idx], 0.6f, false);
		}

		setFood();
		setGameDisplay();
		startVoicePlay();
		AudioManager.instance.Set_PlayVoiceChangeVolume(false);
	}

	/// <summary>
	/// Deletes the room's level, experience, gallery and purchase-marker keys straight from
	/// PlayerPrefs. It then reloads the active scene so Start rebuilds everything from the
	/// now-empty values.
	/// </summary>
	private void myroom_ResetAll()
	{
		PlayerPrefs.DeleteKey("Game.Exp");
		PlayerPrefs.DeleteKey("MyRoom_CharaLv");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_2");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_3");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_4");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_5");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_6");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_7");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_8");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_9");
		PlayerPrefs.DeleteKey("MyRoom_LvUpAfterSNS_10");
		PlayerPrefs.DeleteKey("MyRoom_GalleryMainCharaViewed");
		PlayerPrefs.DeleteKey("MyRoom_GalleryHelpCharaViewed");
		PlayerPrefs.DeleteKey("MyRoom_HelpCharaDone");
		PlayerPrefs.DeleteKey("MyRoom_HelpCharaDone");
		PlayerPrefs.DeleteKey("MyRoom_IkuseiPowerFakeBuy");
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

	}
	/// <summary>
	/// Clears held items and coins, then reloads the scene the same way as myroom_ResetAll.
	/// </summary>
	private void item_ResetAll()
	{
		PlayerPrefs.DeleteKey("MyRoom_HaveItemNo");
		PlayerPrefs.DeleteKey("Game.Coin");
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
	/// <summary>
	/// Adds 100 coins through the same path that purchases use, so the header is refreshed too.
	/// </summary>
	private void addCoinInDebug()
	{
		updateHaveMoney(100);
	}
	/// <summary>
	/// Feeds a fixed amount straight into addExpItem, so the level-up check still runs.
	/// </summary>
	private void addExpInDebug(int iaddExp)
	{
		addExpItem(iaddExp);
	}

	/// <summary>
	/// Rebuilds the food on screen in two passes. First it recreates the saved count of each type
	/// 1–3. Then it adds the food that would have appeared while the app was closed. bFoodCreate
	/// stays false throughout, so createFood cannot spawn anything halfway through.
	/// </summary>
	private void setFood()
	{
		int iFoodNum = 0;
		bFoodCreate = false;

		for (int i = 1; i <= 3; i++)
		{
			iFoodNum = getPPFoodAppearNum(i);
			if (0 < iFoodNum)
			{
				for (int l = 0; l < iFoodNum; l++)
				{
					// iListFoodNum is the running ID given to each food. In this restore pass it
					// wraps back to 1 after reaching iFoodMaxNum.
					if (iListFoodNum < iFoodMaxNum)
					{
						iListFoodNum++;
					}
					else
					{
						iListFoodNum = 1;
					}
					MyRoomMethod.addListLastFood(ref listFoodAppear, iListFoodNum, i, "MyRoom/Food/Food" + i.ToString());
					// The int overload of Random.Range returns -248 to 247, which is then stored
					// as a float. The y range between the two walls uses the float overload, which
					// includes both ends.
					float fX = UnityEngine.Random.Range(-248, 248);
					float fY = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);
					MyRoomMethod.setParrent(ref listFoodAppear, ref goBottomObj, Vector3.one, new Vector3(fX, fY, 0));
				}
			}
		}
		iFoodNum = 0;

		string lastTime = getPPELastFoorAppearTime();
		// No saved timestamp means no food has ever appeared, so there is nothing to catch up.
		if (lastTime != null && lastTime != string.Empty)
		{
			long past = Convert.ToInt64(lastTime);
			long now = System.DateTime.Now.Ticks;
			// DateTime ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole
			// seconds away. For example, 600 s with fFoodAppearTime = 60 gives 10 foods.
			long total = (now - past) / 10000000;

			int TnumApperFood = (int)(total / fFoodAppearTime);
			// Trims the catch-up so the total never goes over the cap. With iFoodMaxNum 20, 15
			// foods on screen and 10 due: 10 − (15 + 10 − 20) = 5, which brings the screen to
			// exactly 20.
			if (iFoodMaxNum < TnumApperFood + listFoodAppear.Count)
			{
				TnumApperFood -= listFoodAppear.Count + TnumApperFood - iFoodMaxNum;
			}
			else if (TnumApperFood < 0)
			{
				TnumApperFood = 0;
			}

			for (int i = 0; i < TnumApperFood; i++)
			{
				setAppearFood();
			}
		}
		bFoodCreate = true;
	}


	/// <summary>
	/// Called every frame from Update. During fever it counts down the fever time, saves what is
	/// left and uses the faster item interval. After the limit it ends fever. Otherwise it uses the
	/// normal interval.
	/// </summary>
	private void createFood()
	{
		if (bNowFeverFlg)
		{
			fFeverTimeCount += Time.deltaTime;
			// goFeaverTimeRemain is the on-screen counter. It exists only between setFeverTime and
			// setFeverTimeEnd.
			if (goFeaverTimeRemain)
			{
				fFeverTimeRemain = fFeverTimeMax - fFeverTimeCount;
				uilFeaverTimeRemain.text = ((int)fFeverTimeRemain).ToString();
			}
			if (fFeverTimeCount <= fFeverTimeMax)
			{
				// The remaining fever time is saved every frame, so if the app is killed,
				// setFeverTimeOnMidway can resume it on the next start.
				setPPFeverRestTime(fFeverTimeRemain);
				fFoodInterval = fFoodAppearTimeItem;
			}
			else
			{
				setFeverTimeEnd();
			}
		}
		else
		{
			fFoodInterval = fFoodAppearTime;
		}

		if (bFoodCreate)
		{
			// The timer runs only below the cap. At the cap it stays at zero, so the next food
			// appears a full interval after space frees up, not at once.
			if (listFoodAppear.Count < iFoodMaxNum)
			{
				fFoodAppearTimer += Time.deltaTime;
				if (fFoodInterval <= fFoodAppearTimer)
				{
					fFoodAppearTimer = 0f;
					setAppearFood();
				}
			}
			else
			{
				fFoodAppearTimer = 0f;
			}
		}
	}

	/// <summary>
	/// Adds one food, picked by weighted chance from the normal or fever rate set. It places the
	/// food at random inside the room, counts the type through setPPAddFoodAppearNum and saves the
	/// current tick count as the last-appearance time.
	/// </summary>
	private void setAppearFood()
	{
		int iN;
		int iR;
		int iSR;
		if (bNowFeverFlg)
		{
			iN = iFoodNRateItem;
			iR = iFoodRRateItem;
			iSR = iFoodSRRateItem;
		}
		else
		{
			iN = iFoodNRate;
			iR = iFoodRRate;
			iSR = iFoodSRRate;
		}
		int iMax = iN + iR + iSR;

		// Int Random.Range excludes its upper bound, so iPerChk falls in 1..iMax. For example,
		// with N 70, R 25, SR 5: 1–5 gives type 3, 6–30 gives type 2, and 31–100 gives type 1.
		int iPerChk = UnityEngine.Random.Range(1, iMax + 1);

		// Here the food ID wraps at int.MaxValue instead of at iFoodMaxNum as in setFood.
		if (iListFoodNum < int.MaxValue)
		{
			iListFoodNum++;
		}
		else
		{
			iListFoodNum = 1;
		}
		if (iPerChk <= iSR)
		{
			MyRoomMethod.addListLastFood(ref listFoodAppear, iListFoodNum, 3, "MyRoom/Food/Food3");
			setPPAddFoodAppearNum(3);
		}
		else if (iPerChk <= iSR + iR)
		{
			MyRoomMethod.addListLastFood(ref listFoodAppear, iListFoodNum, 2, "MyRoom/Food/Food2");
			setPPAddFoodAppearNum(2);
		}
		else
		{
			MyRoomMethod.addListLastFood(ref listFoodAppear, iListFoodNum, 1, "MyRoom/Food/Food1");
			setPPAddFoodAppearNum(1);
		}
		float fX = UnityEngine.Random.Range(-248, 248);
		float fY = UnityEngine.Random.Range(goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y);
		MyRoomMethod.setParrent(ref listFoodAppear, ref goBottomObj, Vector3.one, new Vector3(fX, fY, 0));
		// The delayed pop sound is skipped during evolution, so it does not play over the level-up
		// sounds.
		if (!bLvUp)
		{
			StartCoroutine(sc_PlaypopupSE());
		}

		// Saving the timestamp here is what setFood and OnApplicationPause measure time away from.
		long nowTime = System.DateTime.Now.Ticks;
		setPPLastFoorAppearTime(nowTime.ToString());
	}

	/// <summary>
	/// Waits one second after a food appears, then plays its sound.
	/// </summary>
	IEnumerator sc_PlaypopupSE()
	{
		yield return new WaitForSeconds(1);
		AudioManager.instance._Play("mokumoku");
	}

	/// <summary>
	/// On resume, this adds the food that would have appeared while paused, using the same capped
	/// sum as setFood. At max level no catch-up happens. bFoodCreate is false during the loop, so
	/// the frame timer cannot add extra food.
	/// </summary>
	private void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			//ここにバックグラウンドに移ったときに記述する処理
			bPauseJudge = true;
		}
		else if (bPauseJudge)
		{
			//ここにアプリ開始時に記述する処理
			bFoodCreate = false;
			// Cleared first, so a resume that was not preceded by a pause does nothing.
			bPauseJudge = false;
			string lastTime = getPPELastFoorAppearTime();
			if (lastTime != null && lastTime != string.Empty && getPPNowLv() < iMaxLv)
			{
				long past = Convert.ToInt64(lastTime);
				long now = System.DateTime.Now.Ticks;
				long total = (now - past) / 10000000;

				int TnumApperFood = (int)(total / fFoodAppearTime);
				if (iFoodMaxNum < TnumApperFood + listFoodAppear.Count)
				{
					TnumApperFood -= listFoodAppear.Count + TnumApperFood - iFoodMaxNum;
				}
				else if (TnumApperFood < 0)
				{
					TnumApperFood = 0;
				}

				for (int i = 0; i < TnumApperFood; i++)
				{
					setAppearFood();
				}
			}
			bFoodCreate = true;
		}
	}

	/// <summary>
	/// If a level-up starts while fever is on, fever is stopped once. bPauseFeverFlg makes
	/// setFeverTimeEnd save the time left, so it can resume after the level-up popup closes. Food
	/// keeps spawning only while this is not the case.
	/// </summary>
	private void Update()
	{
		if (bLvUp && bNowFeverFlg)
		{
			bPauseFeverFlg = true;
			setFeverTimeEnd();
		}
		else
		{
			createFood();
		}
	}


	#region ■初回起動時のゲーム画面表示
	/// <summary>
	/// Builds the screen in a fixed order. Position data and background come before the character,
	/// and food specs come before the interval and status text. On a first visit the help popup
	/// opens. Otherwise the ad-box timer starts, using the longer first delay only once.
	/// </summary>
	public void setGameDisplay()
	{
		AudioManager.instance._Play("ikusei1");

		setCharaPosData();

		createBg();

		createChara();

		setFoodSpec();
		fFoodInterval = fFoodAppearTime;

		setStatusProperty();
		setFeverTimeOnMidway();
		footerBtnCtrl();

		//ごはんの初期数を待たせる
		if (getPPNowLv() == 1 && getPPExp() == 0 && getPPFoodAppearNum(1) <= 0)
		{
			// First run only: level 1, zero experience and no saved type-1 food. Ten foods are
			// spawned so there is something to eat at once.
			for (int ii = 0; ii < 10; ii++)
			{
				setAppearFood();
			}
		}

		if (PPManager.instance.GetInt("MyRoom_HelpViewed", 0) == 0)
		{
			ctrlPopUpHelp(true);
		}
		else
		{
			// The key is created as 1 when missing. It is then read and set to 0, so
			// fBoxSpanTimeFirst is used only on the first visit after the help popup has been
			// seen.
			if (!PPManager.instance.HasKey("Ntp.bIsGetFirstPresentBox"))
			{
				PPManager.instance.SetInt("Ntp.bIsGetFirstPresentBox", 1, true);
			}

			if (PPManager.instance.GetInt("Ntp.bIsGetFirstPresentBox") == 1)
			{
				PPManager.instance.SetInt("Ntp.bIsGetFirstPresentBox", 0, true);

				Invoke("setMovieADBox", fBoxSpanTimeFirst);
			}
			else
			{
				Invoke("setMovieADBox", fBoxSpanTime);
			}
		}

		galleryPPInitChk();
		goGalleryNewIcon.SetActive(chkGalleryNewIconOnOff());

		if (!PPManager.instance.HasKey("MyRoom_CharaLv"))
		{
			PPManager.instance.SetInt("MyRoom_CharaLv", 1, true);
		}
	}

	/// <summary>
	/// Restores fever left over from an earlier session or a level-up pause. The saved remainder
	/// becomes the new maximum, and the count was reset to 0 by setFeverTimeEnd, so the countdown
	/// resumes where it stopped.
	/// </summary>
	public void setFeverTimeOnMidway()
	{
		fFeverTimeRemain = getPPFeverRestTime();
		if (0f < fFeverTimeRemain)
		{
			fFeverTimeMax = fFeverTimeRemain;
			setFeverTime();
		}
	}

	/// <summary>
	/// Toggles the side menu. "0" closes it by playing the tweens forward and rebinds the close
	/// button to "1". "1" opens it by playing them in reverse and rebinds to "0".
	/// </summary>
	private void setMenu(string[] strAry)
	{
		switch (strAry[0])
		{
			case "0":
				AudioManager.instance._Play("cancel");
				MyBtnLib.BtnMethod.SetBtnFunction(ref goMenubtn_Close, "setMenu", new string[] { "1" });
				ctrlMenuBtn(twpMenuBtn_Diary, 0);
				ctrlMenuBtn(twpMenuBtn_Item, 0);
				break;
			case "1":
				AudioManager.instance._Play("button");
				MyBtnLib.BtnMethod.SetBtnFunction(ref goMenubtn_Close, "setMenu", new string[] { "0" });
				ctrlMenuBtn(twpMenuBtn_Diary, 1);
				ctrlMenuBtn(twpMenuBtn_Item, 1);
				break;
		}
	}

	/// <summary>
	/// Status 0 plays the tween forward and 1 plays it in reverse. Any other value does nothing.
	/// </summary>
	private void ctrlMenuBtn(TweenPosition twp, int iStatusNo)
	{
		switch (iStatusNo)
		{
			case 0:
				twp.PlayForward();
				break;
			case 1:
				twp.PlayReverse();
				break;
		}
	}

	/// <summary>
	/// Refreshes coin, level, experience and mission text. It is called at start and after each
	/// level-up.
	/// </summary>
	private void setStatusProperty()
	{
		updateMoneytext();
		setLv();
		setExp();
		setMissionPt();
	}

	/// <summary>
	/// Saves the coin change, then redraws the shared header so the new total shows.
	/// </summary>
	public void updateHaveMoney(int iMoney)
	{
		setPPHaveCoinUpdate(iMoney);
		updateMoneytext();
	}

	public void updateMoneytext()
	{
		GC_Common_header.RefreshHeaderData();
	}

	/// <summary>
	/// Saved experience is cumulative. iNextLvEXP[lv] is the total needed to leave level lv. Level
	/// 1 fills from 0, and higher levels fill from the previous threshold. At the last level the
	/// text shows MAX LV and the gauge is full.
	/// </summary>
	private void setExp()
	{
		if (getPPNowLv() + 1 <= iMaxLv)
		{
			if (getPPNowLv() == 1)
			{
				uilExp.text = getPPExp() + "/" + iNextLvEXP[getPPNowLv()].ToString();
				expPersentage = (float)getPPExp() / (float)iNextLvEXP[getPPNowLv()];
				uisExpGauge.fillAmount = expPersentage;
			}
			else
			{
				uilExp.text = getPPExp() + "/" + iNextLvEXP[getPPNowLv()].ToString();
				// For example, at level 3 with iNextLvEXP[2] = 100, iNextLvEXP[3] = 250 and
				// experience 160: span 150, fill (160 − 100) / 150 = 0.4.
				fDiffNextLvExp = (float)iNextLvEXP[getPPNowLv()] - (float)iNextLvEXP[(getPPNowLv() - 1)];
				expPersentage = ((float)getPPExp() - (float)iNextLvEXP[getPPNowLv() - 1]) / fDiffNextLvExp;
				uisExpGauge.fillAmount = expPersentage;
				ctrlGuageTargetPos();
			}
		}
		else
		{
			uilExp.text = "MAX LV";
			uisExpGauge.fillAmount = 1;
		}
	}

	private void setLv()
	{
		uilLV.text = getPPNowLv().ToString("00");
	}

	/// <summary>
	/// Maps fill 0..1 onto x −203..111. The marker then sits 5 units left of that. For example,
	/// fill 0.4 gives −203 + 125.6 = −77.4, so the marker goes at −82.4.
	/// </summary>
	private void ctrlGuageTargetPos()
	{
		fTargetXpos = -203f + expPersentage * 314f;
		goGuageTargetPos.transform.localPosition = new Vector3(fTargetXpos - 5f, 482.6f, 0f);
	}

	/// <summary>
	/// Popup callback. Only a false flag restores the aura, the header and the popup flag.
	/// </summary>
	public void MissionPopupClose(bool mflg)
	{
		if (!mflg)
		{
			bPopUpFlg = false;
			maxLvOura(true);
			Common_header_Enable(true);
		}
	}

	/// <summary>
	/// Shows the current mission when one is active, otherwise the next one. With neither, the CSV
	/// name stays empty and no popup opens.
	/// </summary>
	public void btn_click_CreateMissionDataPopup()
	{
		AudioManager.instance._Play("button");
		string CSVName = string.Empty;
		if (StageDataManager.instance.This_MissionFlg)
		{
			CSVName = StageDataManager.instance.This_MissionCSVName;
		}
		else if (StageDataManager.instance.Next_MissionFlg)
		{
			CSVName = StageDataManager.instance.Next_MissionCSVName;
		}

		if (!string.IsNullOrEmpty(CSVName))
		{
			var popup = CreatePopup<PopUp_Mission>("PopUp_Mission", InstPos.Middle);
			popup.ViewDialog(CSVName, false);
			popup.AddEventCallback(MissionPopupClose, true);

			// ボタン非表示
			Common_header_Enable(false);
			maxLvOura(false);
			bPopUpFlg = true;
		}
	}

	public void btn_click_NextMissionStart()
	{
		StageDataManager.instance.MissionChallengeAnimationPlay();
	}

	/// <summary>
	/// Picks the current mission's points over the next mission's. Only a current mission sets
	/// bThisChallengeMissionFlg, which addExp needs before it shows the arrival popup. A value of
	/// −1 hides the mission display.
	/// </summary>
	private void setMissionPt()
	{
		bThisChallengeMissionFlg = false;
		if (StageDataManager.instance.This_MissionFlg)
		{
			iMissionPoint = StageDataManager.instance.This_MissionPoint;
			bThisChallengeMissionFlg = true;
		}
		else if (StageDataManager.instance.Next_MissionFlg)
		{
			iMissionPoint = StageDataManager.instance.Next_MissionPoint;
		}

		if (iMissionPoint != -1)
		{
			uilNextMissionPt.text = iMissionPoint.ToString();
			goMissionObj.SetActive(true);
		}
		else
		{
			uilNextMissionPt.text = "-";
			goMissionObj.SetActive(false);
		}
	}

	/// <summary>
	/// Loads and plays the start voice. The coroutine frees it once the clip length has passed.
	/// </summary>
	private void startVoicePlay()
	{
		AudioManager.instance._SetData("neko_i_start", enumSoundType.VOICE, false);
		AudioManager.instance._Play("neko_i_start");
		StartCoroutine(sc_startVoicePlay());
	}

	IEnumerator sc_startVoicePlay()
	{
		yield return new WaitForSeconds(AudioManager.instance.ReturnSoundLength("neko_i_start"));
		AudioManager.instance._Stop("neko_i_start");
		AudioManager.instance._Destroy("neko_i_start");
	}


	#region MessageBoard関連
	/// <summary>
	/// Replaces the background with the one for the current level. It then checks whether the
	/// purchased radio decoration should appear on the new background.
	/// </summary>
	public void createBg()
	{
		if (goBg)
		{
			MyLib.MyMethod.setDestroyObj(goBg);
		}
		InstantiateObj("MyRoom/Bg/Bg" + getPPNowLv().ToString(), InstPos.Bottom, ref goBg);
		PurchasedItemOn();
	}

	/// <summary>
	/// The radio appears only for a real purchase. When the purchase flag was granted by the
	/// max-level gift, the marker key makes this return before anything is created.
	/// </summary>
	private void PurchasedItemOn()
	{
		if (PPManager.instance.GetInt("Purchased.IkuseiPower", 0) == 1 || PPManager.instance.GetInt("MyRoom_IkuseiPowerFakeBuy", 0) == 1)
		{
			if (!goOnRadio)
			{
				if (PPManager.instance.GetInt("MyRoom_IkuseiPowerFakeBuy", 0) == 1)
				{
					return;
				}
				InstantiateObj("MyRoom/Bg/OnRadio", InstPos.Bottom, ref goOnRadio);
			}
		}
	}
	#endregion
	#region キャラ関連

	/// <summary>
	/// Swaps in the character for the current level and caches its CharaCtrl. During a level-up the
	/// aura is hidden again, because a max-level character would otherwise show it under the result
	/// popup.
	/// </summary>
	public void createChara()
	{
		if (goChara)
		{
			MyLib.MyMethod.setDestroyObj(goChara);
			gcChara = null;
		}
		InstantiateObj("MyRoom/Chara/Chara" + getPPNowLv().ToString(), InstPos.Bottom, ref goChara);

		gcChara = goChara.GetComponent<CharaCtrl>();

		if (bLvUp)
		{
			maxLvOura(false);
		}
	}

	/// <summary>
	/// Caches child parts found by name. charaMoveStop, setLvUp and useItem read these references,
	/// so this must have run for the current goChara before them.
	/// </summary>
	public void setCharaProperty()
	{
		if (goChara)
		{
			twpChara = goChara.GetComponent<TweenPosition>();

			goImgChara = goChara.transform.Find("ImgChara").gameObject;
			bcImgChara = goImgChara.GetComponent<BoxCollider>();
			twpImgChara = goImgChara.GetComponent<TweenPosition>();
			uisImgChara = goImgChara.GetComponent<UISprite>();
			uisaImgChara = goImgChara.GetComponent<UISpriteAnimation>();

			goImgEat = goChara.transform.Find("ImgEat").gameObject;
			goImgSerif = goChara.transform.Find("ImgSerif").gameObject;
			uisImgSerif = goImgSerif.GetComponent<UISprite>();
			goImgEx = goChara.transform.Find("Ex").gameObject;
			twpImgEx = goImgEx.GetComponent<TweenPosition>();
		}
	}

	public void setFoodEat(string[] strArrArg)
	{
		// The food ID in strArrArg[0] is turned into a list index by getFoodTargetNum. The food is
		// told to start its tap reaction, and the same args go to the character's eating move.
		if (listFoodAppear[MyRoomMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj)
		{
			AudioManager.instance._Play("trash2");
			generateParticle(listFoodAppear[MyRoomMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj, goTapParticle);
			listFoodAppear[MyRoomMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(strArrArg[0]))].goObj.SendMessage("setTapStart");
			goChara.SendMessage("setFoodEatMove", strArrArg);
		}
	}

	/// <summary>
	/// Spawns an effect at the food's position unless a popup is open. Looping effects get stop and
	/// self-destroy components, so they end instead of playing forever.
	/// </summary>
	private void generateParticle(GameObject Parrentobj, GameObject goParticle)
	{
		if (bPopUpFlg)
		{
			return;
		}
		GameObject tmpGobj = Instantiate(goParticle) as GameObject;
		MyLib.MyMethod.setParrent(ref tmpGobj, ref goBottomObj, Vector3.one, Parrentobj.transform.localPosition);
		tmpGobj.SetActive(true);

		var particle = tmpGobj.GetComponent<ParticleSystem>();
		if (particle != null)
		{
			if (particle.main.loop)
			{
				tmpGobj.AddComponent<CFX_AutoStopLoopedEffect>();
				tmpGobj.AddComponent<CFX_AutoDestructShuriken>();
			}
		}
	}

	/// <summary>
	/// 素材別の落ちるお金の作成
	/// </summary>
	/// <param name="iFoodType"></param>
	/// <param name="v3Pos"></param>
	public void createMoney(int iFoodType, Vector3 v3Pos)
	{
		// Stored in a field that genCon reads later. A newer createMoney call therefore moves any
		// coins still waiting in an earlier coroutine.
		v3MoneyPos = v3Pos;
		string[] strManuName = new string[2];

		switch (iFoodType)
		{
			case 1:
				strManuName[0] = strN_FoodCoin;
				strManuName[1] = "0.1";
				if (PPManager.instance.GetInt("Campaign.CPDuringTheEvent", 0) == 1)
				{
					fNormalFoodCoinAppear = 0.3f;   //イベント時は3割の確率
				}
				else
				{
					fNormalFoodCoinAppear = 0.1f;   //通常時金貨を表示するのは10％
				}
				// Only normal food rolls for coins: 30 % during the campaign, 10 % otherwise. The
				// other two types always drop.
				if (UnityEngine.Random.value <= fNormalFoodCoinAppear)
				{
					StartCoroutine("scCreateMoney", strManuName);
				}
				break;
			case 2:
				strManuName[0] = strR_FoodCoin;
				strManuName[1] = "0.1";
				StartCoroutine("scCreateMoney", strManuName);
				break;
			case 3:
				strManuName[0] = strSR_FoodCoin;
				strManuName[1] = "0.1";
				StartCoroutine("scCreateMoney", strManuName);
				break;
		}

	}
	IEnumerator scCreateMoney(string[] strArrArg)
	{
		// Waiting zero seconds yields for one frame. strArrArg[0] must parse as an int count and
		// [1] as a float gap. For example, 3 and "0.1" give one coin now, then two more 0.1 s
		// apart.
		yield return new WaitForSeconds(0f);
		int iMoneyNum = int.Parse(strArrArg[0]);
		float fInterval = float.Parse(strArrArg[1]);

		genCon();
		if (1 < iMoneyNum)
		{
			for (int i = 0; i < iMoneyNum - 1; i++)
			{
				yield return new WaitForSeconds(fInterval);
				genCon();
			}
		}
	}

	/// <summary>
	/// Each coin is a new half-scale instance at the last stored drop position. goTmp is cleared so
	/// the field holds no reference.
	/// </summary>
	public void genCon()
	{
		AudioManager.instance._Play("coin1");
		goTmp = MyLib.MyMethod.setInstantiate("MyRoom/Coin/Coin");
		MyLib.MyMethod.setParrent(ref goTmp, ref goBottomObj, new Vector3(0.5f, 0.5f, 0.5f), v3MoneyPos);
		goTmp = null;
	}

	/// <summary>
	/// Experience per food comes from column 1 of fArrFoodSpec, multiplied by fIkuseiPower and
	/// truncated when the power item was bought (10 × 1.5 → 15). The amount is passed to setPPExp
	/// and the gain is shown on the character's eating side. During fever no level-up check runs,
	/// so experience can pile past the threshold until a later call.
	/// </summary>
	public void addExp(int iFoodType)
	{
		if (getPPNowLv() == iMaxLv)
		{
			return;
		}
		int iSetExp = (int)fArrFoodSpec[iFoodType, 1];

		// 育成パワー
		if (PPManager.instance.GetInt("Purchased.IkuseiPower") == 1)
		{
			float ff = iSetExp * fIkuseiPower;
			iSetExp = (int)ff;
		}
		setPPExp(iSetExp);
		setExp();

		GameObject goTmp;
		if (goChara.GetComponent<CharaCtrl>().bEatPosLeft)
		{
			goTmp = Instantiate(goAddEXPLabel) as GameObject;
			MyLib.MyMethod.setParrent(ref goTmp, ref goChara, Vector3.one, new Vector3(-85f, 130f, 0));
		}
		else
		{
			goTmp = Instantiate(goAddEXPLabel2) as GameObject;
			MyLib.MyMethod.setParrent(ref goTmp, ref goChara, Vector3.one, new Vector3(85f, 130f, 0));
		}
		goTmp.GetComponent<UILabel>().text = "+" + iSetExp.ToString();


		// 育成パワーボーナスのアイコンを表示
		if (PPManager.instance.GetInt("Purchased.IkuseiPower") == 1)
		{
			goTmp.transform.Find("Bonus").gameObject.SetActive(true);
		}
		goTmp.SetActive(true);
		goTmp = null;

		if (getPPNowLv() != iMaxLv)
		{
			// 最大経験地を超えたらレベルアップ
			if (iNextLvEXP[getPPNowLv()] <= getPPExp() && !bNowFeverFlg)
			{
				setLvUp();
			}

			//達成ボーナス報酬の判定
			else if (bThisChallengeMissionFlg && iMissionPoint <= getPPExp()
				&& bMissionLvArrivalView == true && bLvUp == false && bNowFeverFlg == false)
			{
				bMissionLvArrivalView = false;

				ctrlPopUpMissionLvArrival(true);
			}
		}
	}

	/// <summary>
	/// Like addExp but with a given amount: no multiplier, no label and no mission check.
	/// </summary>
	public void addExpItem(int iAddExp)
	{
		if (getPPNowLv() == iMaxLv)
		{
			return;
		}

		setPPExp(iAddExp);
		setExp();

		// 最大経験地を超えたらレベルアップ
		if (iNextLvEXP[getPPNowLv()] <= getPPExp() && !bNowFeverFlg)
		{
			setLvUp();
		}
	}

	/// <summary>
	/// Starts evolution. bLvUp is set first, so closing the item and gallery popups and the food
	/// taps happens under level-up rules. The level is raised before the status refresh and before
	/// any prefab is picked by level. The old character then tweens to its evolution spot.
	/// </summary>
	private void setLvUp()
	{
		AudioManager.instance._Stop("ikusei1", 1f);
		AudioManager.instance._Stop("ikusei2");

		goAllNoneActive.SetActive(true);

		// その他進化前の強制的な設定（ポップアップなどを閉じて最初の状態に）
		bLvUp = true;
		ctrlPopUpItem(false);
		ctrlPopUpGallery(false);
		resetFoodTouchList();
		setPPNowLv(getPPNowLv() + 1);

		// 最大レベルに達したら、自動で有料アイテムを付与する
		if (getPPNowLv() == iMaxLv && PPManager.instance.GetInt("Purchased.IkuseiPower") == 0)
		{
			// On reaching the top level without the power item, both keys are written. This grants
			// the multiplier and marks it as a gift, so PurchasedItemOn does not add the radio.
			PPManager.instance.SetInt("MyRoom_IkuseiPowerFakeBuy", 1, true);
			PPManager.instance.SetInt("Purchased.IkuseiPower", 1, true);
			if (goFooter_PointsetBtn)
			{
				goFooter_PointsetBtn.SetActive(false);
			}
		}

		// アナリティクス
		if (getPPNowLv() == 9)
		{
			// Records hours from first start to level 9 once. Slot 2 of the flag array moves from
			// "0" to "1". Level 10 accepts "0" or "1", so it is still recorded if level 9's entry
			// was missed, and then it moves to "2".
			HotelTimeManager.instance.GetNow((Time) =>
			{
				if (Time != null && PlayerPrefs.GetString("FirstStartGame") != null && PPManager.instance.getStringArrayData("UnityAnalyticsSaveFlg", 2) == "0")
				{
					var FTime = new System.DateTime(1900, 01, 01, 01, 01, 01);
					FTime = System.DateTime.Parse(PlayerPrefs.GetString("FirstStartGame"));
					var NextStep = (System.DateTime)Time - FTime;
					SetUnityAnalytics("ClearTime", "OPtoLevel9", (int)NextStep.TotalHours);
					PPManager.instance.SetStringArrayPrefs("UnityAnalyticsSaveFlg", 2, "1");
				}
			});
		}

		if (getPPNowLv() == 10)
		{
			HotelTimeManager.instance.GetNow((Time) =>
			{
				if (Time != null && PlayerPrefs.GetString("FirstStartGame") != null && (PPManager.instance.getStringArrayData("UnityAnalyticsSaveFlg", 2) == "0" || PPManager.instance.getStringArrayData("UnityAnalyticsSaveFlg", 2) == "1"))
				{
					var FTime = new System.DateTime(1900, 01, 01, 01, 01, 01);
					FTime = System.DateTime.Parse(PlayerPrefs.GetString("FirstStartGame"));
					var NextStep = (System.DateTime)Time - FTime;
					SetUnityAnalytics("ClearTime", "OPtoLevel10", (int)NextStep.TotalHours);
					PPManager.instance.SetStringArrayPrefs("UnityAnalyticsSaveFlg", 2, "2");
				}
			});
		}

		setStatusProperty();

		InstantiateObj("MyRoom/LvUp/LvUpBeforeBg", InstPos.Middle, ref goLvUpBeforeBg);
		InstantiateObj("MyRoom/LvUp/LvUpBeforeWhiteFade", InstPos.Middle, ref goLvUpBeforeWhite);

		// arrS_CPDT is indexed from zero by level. [lv − 1] is the new form's spot, and [lv − 2]
		// below is the old form's.
		InstantiateObj("MyRoom/LvUp/LvUpEvoChara" + getPPNowLv().ToString(), InstPos.Bottom, ref goLvUpEvoChara, arrS_CPDT[getPPNowLv() - 1].v3LvUpPos);

		charaMoveStop("neko" + (getPPNowLv() - 1).ToString() + "_0", 1610);
		twpChara.from = goChara.transform.localPosition;
		twpChara.to = arrS_CPDT[getPPNowLv() - 2].v3LvUpPos;
		goTopObj.SetActive(false);
		MyLib.MyMethod.setLocalRotate(ref goImgChara, Vector3.zero);
		twpChara.duration = 1f;
		twpChara.ResetToBeginning();
		twpChara.PlayForward();
	}

	public void charaMoveStop(string strSpriteName, int iDepth)
	{
		twpChara.enabled = false;
		twpImgChara.enabled = false;
		uisaImgChara.enabled = false;
		bcImgChara.enabled = false;

		goImgEat.SetActive(false);
		goImgSerif.SetActive(false);
		goImgEx.SetActive(false);

		uisImgChara.spriteName = strSpriteName;
		uisImgChara.depth = iDepth;
	}
	#endregion

	/// <summary>
	/// listFoodEat holds food IDs as strings. Each matching food is told to reset its tap state,
	/// and then the list is emptied.
	/// </summary>
	public void resetFoodTouchList()
	{
		for (int i = 0; i < listFoodEat.Count; i++)
		{
			listFoodAppear[MyRoomMethod.getFoodTargetNum(ref listFoodAppear, int.Parse(listFoodEat[i]))].goObj.SendMessage("setTapReset");
		}
		listFoodEat = new List<string>();
	}

	/// <summary>
	/// Alternates old and new forms 29 times. Even steps show the old character and odd steps the
	/// new one. The first 8 steps wait 0.3 s and the other 21 wait 0.1 s, 4.5 s in all. The white
	/// fade is started after step 19's wait.
	/// </summary>
	public IEnumerator sc_LvUpEffect()
	{
		Debug.Log("============****=================================================");
		AudioManager.instance._Play("sinka1");
		float fFlashSlowTime = 0.3f;
		float fFlashFastTime = 0.1f;
		for (int i = 0; i < 29; i++)
		{
			if (i % 2 == 1)
			{
				setlvUpCharaFlash(2);
			}
			else
			{
				setlvUpCharaFlash(1);
			}
			if (i < 8)
			{
				yield return new WaitForSeconds(fFlashSlowTime);
			}
			else
			{
				yield return new WaitForSeconds(fFlashFastTime);
			}
			if (i == 19)
			{
				StartCoroutine("scWhiteFade");
			}

		}
	}

	/// <summary>
	/// Type 1 shows the current character and hides the evolved one. Any other value does the
	/// reverse.
	/// </summary>
	public void setlvUpCharaFlash(int iType)
	{
		if (iType == 1)
		{
			goImgChara.SetActive(true);
			goLvUpEvoChara.SetActive(false);
		}
		else
		{
			goImgChara.SetActive(false);
			goLvUpEvoChara.SetActive(true);
		}
	}

	/// <summary>
	/// Fades to white, swaps in the new character and background under a second white layer, fades
	/// that layer out and shows the result popup. goAllNoneActive was turned on in setLvUp and is
	/// only turned off at the very end.
	/// </summary>
	IEnumerator scWhiteFade()
	{
		yield return new WaitForSeconds(0.5f);
		goLvUpBeforeWhite.GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds(1.1f);
		StopCoroutine("scLvUpEffect");
		MyLib.MyMethod.setDestroyObj(goLvUpBeforeBg);
		goLvUpBeforeBg = null;
		MyLib.MyMethod.setDestroyObj(goLvUpEvoChara);
		goLvUpEvoChara = null;
		// createChara needs the level already raised in setLvUp, so the new form is loaded here.
		createChara();
		Common_header_Enable(false);

		InstantiateObj("MyRoom/LvUp/LvUpBeforeWhiteFade", InstPos.Middle, ref goLvUpBeforeWhite2);
		MyLib.MyMethod.setDepth(ref goLvUpBeforeWhite2, 800);
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().from = 1.0f;
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().to = 0.0f;
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().ResetToBeginning();
		// This second white layer starts fully opaque and fades to clear once PlayForward is
		// called below.
		goLvUpBeforeWhite2.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);

		goMiddleObj.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		createBg();
		goTopObj.SetActive(true);
		MyLib.MyMethod.setDestroyObj(goLvUpBeforeWhite);
		goLvUpBeforeWhite = null;
		InstantiateObj("MyRoom/LvUp/LvUpEvoChara" + getPPNowLv().ToString(), InstPos.Middle, ref goLvUpEvoChara, arrS_CPDT[getPPNowLv() - 1].v3LvUpPos);
		MyLib.MyMethod.setDepth(ref goLvUpEvoChara, 1610);
		goLvUpEvoChara.SetActive(true);

		AudioManager.instance._Play("sinka2");

		InstantiateObj("Common/OverRay", InstPos.Middle, ref goOverRay);
		MyLib.MyMethod.setDepth(ref goOverRay, 710);
		InstantiateObj("MyRoom/LvUp/LvUpResult", InstPos.Middle, ref goLvUpResult);
		goLvUpResult.transform.Find("Index").GetComponent<UISprite>().spriteName = "levelup_title" + getPPNowLv().ToString();
		goLvUpBeforeWhite2.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(1.0f);
		AudioManager.instance._Play("ikusei1");

		// Turning this off again ends the block that setLvUp started.
		goAllNoneActive.SetActive(false);
	}

	/// <summary>
	/// Cleans up the evolution objects and ends level-up mode. The character resumes the first
	/// queued food if there is one, otherwise it walks on its own. The SNS popup then opens, and
	/// closing it resumes any paused fever.
	/// </summary>
	public void closeLvUpResult()
	{
		MyLib.MyMethod.setDestroyObj(goLvUpEvoChara, goLvUpBeforeWhite2, goLvUpResult, goOverRay);
		bLvUp = false;
		if (0 < listFoodEat.Count && listFoodEat[0] != string.Empty && listFoodEat[0] != null)
		{
			gcChara.execFoodEatMove(new string[] { listFoodEat[0] });
		}
		else
		{
			gcChara.bEat = false;
			gcChara.setCharaAutoMove();
		}
		ctrlPopUpLvUpSNS(true);

		goGalleryNewIcon.SetActive(chkGalleryNewIconOnOff());
	}
	#endregion

	#region ポップアップ関連
	#region 初期化
	/// <summary>
	/// Creates the gallery arrays when missing: 9 slots for main forms, 4 for helper viewed and 4
	/// for helper done, all "0".
	/// </summary>
	private void galleryPPInitChk()
	{
		if (PPManager.instance.GetString("MyRoom_GalleryMainCharaViewed", string.Empty) == string.Empty)
		{
			PPManager.instance.InitStringArray("MyRoom_GalleryMainCharaViewed", "0", 9);
		}
		if (PPManager.instance.GetString("MyRoom_GalleryHelpCharaViewed", string.Empty) == string.Empty)
		{
			PPManager.instance.InitStringArray("MyRoom_GalleryHelpCharaViewed", "0", 4);
		}
		if (PPManager.instance.GetString("MyRoom_HelpCharaDone", string.Empty) == string.Empty)
		{
			PPManager.instance.InitStringArray("MyRoom_HelpCharaDone", "0", 4);
		}
	}

	/// <summary>
	/// Returns true if any earlier form is unseen, or any helper that has appeared is unseen. At
	/// level 3, main slots 0 and 1 are checked. At level 1 the first loop checks nothing.
	/// </summary>
	private bool chkGalleryNewIconOnOff()
	{
		bool bResult = false;
		for (int i = 0; i <= getPPNowLv() - 2; i++)
		{
			if (PPManager.instance.getStringArrayData("MyRoom_GalleryMainCharaViewed", (i)) == "0")
			{
				bResult = true;
			}
		}
		for (int i = 0; i < 4; i++)
		{
			if (PPManager.instance.getStringArrayData("MyRoom_GalleryHelpCharaViewed", (i)) == "0" && PPManager.instance.getStringArrayData("MyRoom_HelpCharaDone", (i)) == "1")
			{
				bResult = true;
			}
		}
		return bResult;
	}
	#endregion
	/// <summary>
	/// Opening sets the popup flag, hides the aura and places the dark overlay at depth 1050.
	/// Closing always clears the flag, but it only tidies up, plays the cancel sound and refreshes
	/// coins if the shop really exists.
	/// </summary>
	public void ctrlPopUpItem(bool bCreate)
	{
		if (bCreate)
		{
			bPopUpFlg = true;
			maxLvOura(false);
			InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlack);
			InstantiateObj("MyRoom/Popup/ItemShop", InstPos.Middle, ref goItemShop);
			goPopUpBgBlack.GetComponent<UITexture>().depth = 1050;
			Common_header_Enable(false);
		}
		else
		{
			bPopUpFlg = false;
			if (goItemShop)
			{
				AudioManager.instance._Play("cancel");
				maxLvOura(true);
				MyLib.MyMethod.setDestroyObj(goItemShop);
				MyLib.MyMethod.setDestroyObj(goPopUpBgBlack);
				updateMoneytext();
				Common_header_Enable(true);
			}
		}
	}

	/// <summary>
	/// Same open and close steps as the item shop, for the gallery panel.
	/// </summary>
	public void ctrlPopUpGallery(bool bCreate)
	{
		if (bCreate)
		{
			AudioManager.instance._Play("button");
			bPopUpFlg = true;
			maxLvOura(false);
			InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlack);
			InstantiateObj("MyRoom/Popup/Gallery", InstPos.Middle, ref goMyRoomGallery);
			goPopUpBgBlack.GetComponent<UITexture>().depth = 1050;
			Common_header_Enable(false);
		}
		else
		{
			bPopUpFlg = false;
			if (goMyRoomGallery)
			{
				AudioManager.instance._Play("cancel");
				maxLvOura(true);
				MyLib.MyMethod.setDestroyObj(goMyRoomGallery);
				MyLib.MyMethod.setDestroyObj(goPopUpBgBlack);
				Common_header_Enable(true);
			}
		}
	}
	/// <summary>
	/// Closing the help panel for the first time also saves it as seen and starts the ad-box timer
	/// with the first-time delay.
	/// </summary>
	public void ctrlPopUpHelp(bool bCreate)
	{
		if (bCreate)
		{
			bPopUpFlg = true;
			InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlack);
			InstantiateObj("MyRoom/Popup/HelpPanel", InstPos.Middle, ref goMyRoomHelp);
			MyLib.MyMethod.setDepth(ref goPopUpBgBlack, 710);
			Common_header_Enable(false);
		}
		else
		{
			bPopUpFlg = false;
			if (goMyRoomHelp)
			{
				PPManager.instance.SetInt("MyRoom_HelpViewed", 1, true);
				MyLib.MyMethod.setDestroyObj(goMyRoomHelp);
				MyLib.MyMethod.setDestroyObj(goPopUpBgBlack);
				PPManager.instance.SetInt("Ntp.bIsGetFirstPresentBox", 0, true);
				Invoke("setMovieADBox", fBoxSpanTimeFirst);
				Common_header_Enable(true);
			}
		}
	}
	/// <summary>
	/// Closing this popup calls setFeverTimeOnMidway, which resumes fever that a level-up paused.
	/// </summary>
	public void ctrlPopUpLvUpSNS(bool bCreate)
	{
		if (bCreate)
		{
			bPopUpFlg = true;
			InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlack);
			InstantiateObj("MyRoom/Popup/LvUpSNS", InstPos.Middle, ref goLvUpSNS);
			MyLib.MyMethod.setDepth(ref goPopUpBgBlack, 710);
			Common_header_Enable(false);
		}
		else
		{
			bPopUpFlg = false;
			if (goLvUpSNS)
			{
				MyLib.MyMethod.setDestroyObj(goLvUpSNS);
				MyLib.MyMethod.setDestroyObj(goPopUpBgBlack);
				setFeverTimeOnMidway();
				maxLvOura(true);
				Common_header_Enable(true);
			}
		}
	}
	/// <summary>
	/// Uses the share overlay. Closing it also closes an open SNS popup, so both go away together.
	/// </summary>
	public void ctrlPopUpSharePresentGet(bool bCreate)
	{
		if (bCreate)
		{
			bPopUpFlg = true;
			InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlackShare);
			InstantiateObj("MyRoom/Popup/SharePresentGet", InstPos.Middle, ref goSharePresentGet);
			MyLib.MyMethod.setDepth(ref goPopUpBgBlackShare, 710);
			maxLvOura(false);
		}
		else
		{
			bPopUpFlg = false;
			if (goLvUpSNS)
			{
				ctrlPopUpLvUpSNS(false);
			}
			MyLib.MyMethod.setDestroyObj(goSharePresentGet);
			MyLib.MyMethod.setDestroyObj(goPopUpBgBlackShare);
			maxLvOura(true);
		}
	}

	/// <summary>
	/// The on-screen box is removed first in both cases, since tapping it leads here. The confirm
	/// popup does not open during a level-up. Closing restarts the box timer.
	/// </summary>
	public void ctrlPopUpMovieADConfirm(bool bCreate)
	{
		MyLib.MyMethod.setDestroyObj(goMovieADBox);
		if (bCreate)
		{
			if (!bLvUp)
			{
				setUnityABeforMovie("HotelMovieAd", "PresentBoxMovie", 1);

				bPopUpFlg = true;
				InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlackShare);
				InstantiateObj("MyRoom/Popup/MoviADConfirm", InstPos.Middle, ref goPopUpMovieADConfirm);

				MyLib.MyMethod.setDepth(ref goPopUpBgBlackShare, 710);
				maxLvOura(false);

				Common_header_Enable(false);
			}
		}
		else
		{
			bPopUpFlg = false;
			MyLib.MyMethod.setDestroyObj(goPopUpMovieADConfirm);
			MyLib.MyMethod.setDestroyObj(goPopUpBgBlackShare);
			maxLvOura(true);
			Invoke("setMovieADBox", fBoxSpanTime);

			Common_header_Enable(true);
		}
	}

	/// <summary>
	/// Opens the mission-arrival popup unless a level-up is running. Closing only removes it and
	/// its overlay.
	/// </summary>
	public void ctrlPopUpMissionLvArrival(bool bCreate)
	{
		if (bCreate)
		{
			if (!bLvUp)
			{
				bCreateMissionPopupFlg = true;

				bPopUpFlg = true;
				AudioManager.instance._Play("get");
				InstantiateObj("Common/OverRay", InstPos.Middle, ref goPopUpBgBlackShare);
				InstantiateObj("MyRoom/Popup/MissionLvArrival", InstPos.Middle, ref goPopUpMissionLvArrival);

				MyLib.MyMethod.setDepth(ref goPopUpBgBlackShare, 710);
				maxLvOura(false);

				Common_header_Enable(false);
			}
		}
		else
		{
			bPopUpFlg = false;

			MyLib.MyMethod.setDestroyObj(goPopUpMissionLvArrival);
			MyLib.MyMethod.setDestroyObj(goPopUpBgBlackShare);
			maxLvOura(true);

			Common_header_Enable(true);
		}
	}
	/// <summary>
	/// Closes the named popup, then removes the dark overlay and shows the header again whatever
	/// name was given.
	/// </summary>
	public void closePopUp(string[] strArrArg)
	{
		switch (strArrArg[0])
		{
			case "Item":
				ctrlPopUpItem(false);
				break;
			case "Gallery":
				ctrlPopUpGallery(false);
				break;
			case "Help":
				ctrlPopUpHelp(false);
				break;
		}
		MyLib.MyMethod.setDestroyObj(goPopUpBgBlack);
		Common_header_Enable(true);
	}
	#region MovieADs（レベルアップ・億劫箱に反応）
	/// <summary>
	/// The callback is set before playing. A finished ad starts fever, and setFeverTime also closes
	/// the confirm popup. A failed ad closes the popup, which also restarts the box timer.
	/// </summary>
	public void ShowMovieAds()
	{
		TelvovoAdsManagerController.Instance.MovieAdsCallBack = status =>
		{
			switch (status)
			{
				case TelvovoAdsManagerController.MovieAdsStatus.Finished: //広告終了時

					setFeverTime();

					setUnityAnalyticsAfterMovie("HotelMovieAd", SingletonMB<GlobalData>.Instance.strMovieAdLocation, 1);

					break;
				case TelvovoAdsManagerController.MovieAdsStatus.Failed:  //失敗

					ctrlPopUpMovieADConfirm(false);

					break;
			}
		};

		TelvovoAdsManagerController.Instance.PlayMovieAds();
	}
	#endregion
	/// <summary>
	/// Speeds up the room BGM, sets the fever flag read by createFood and setAppearFood, greys out
	/// the menu buttons and shows the countdown label that createFood updates.
	/// </summary>
	public void setFeverTime()
	{
		AudioManager.instance.ChangeSoundPitch("ikusei1", 1.5f);
		if (goPopUpMovieADConfirm)
		{
			ctrlPopUpMovieADConfirm(false);
		}
		bNowFeverFlg = true;

		onOffItemBtn(false);
		InstantiateObj("Common/WhiteEffect", InstPos.Middle, ref goFeverTimeBg);
		// The white fever overlay gets no collider, so it does not take touches meant for the
		// food.
		goFeverTimeBg.GetComponent<BoxCollider>().enabled = false;
		InstantiateObj("MyRoom/Popup/FeaverTimeRemain", InstPos.Bottom, ref goFeaverTimeRemain);
		uilFeaverTimeRemain = goFeaverTimeRemain.transform.Find("Label").gameObject.GetComponent<UILabel>();
	}

	/// <summary>
	/// Ends fever. Outside a level-up the pause flag is cleared, so the saved time is 0 and fever
	/// is over. During a level-up the time left is saved for setFeverTimeOnMidway. The maximum goes
	/// back to 21 s.
	/// </summary>
	public void setFeverTimeEnd()
	{
		if (!bLvUp)
		{
			bPauseFeverFlg = false;
		}

		bNowFeverFlg = false;
		onOffItemBtn(true);
		setPPFeverRestTime(0);
		if (bPauseFeverFlg)
		{
			setPPFeverRestTime(fFeverTimeRemain);
		}
		else
		{
			fFeverTimeRemain = 0f;
		}
		fFeverTimeMax = 21f;
		fFeverTimeCount = 0f;
		fFoodInterval = fFoodAppearTime;
		if (goFeverTimeBg)
		{
			MyLib.MyMethod.setDestroyObj(goFeverTimeBg);
		}
		if (goFeaverTimeRemain)
		{
			MyLib.MyMethod.setDestroyObj(goFeaverTimeRemain);
			uilFeaverTimeRemain = null;
		}
		uisMenuBtn_Item.color = new Color32(255, 255, 255, 255);
		bcMenuBtn_Item.enabled = true;
		AudioManager.instance.ChangeSoundPitch("ikusei1", 1f);
	}

	/// <summary>
	/// Needs a held item and no use in progress. It locks the menu, freezes the character, picks a
	/// helper 1–4 (the int range excludes 5), marks that helper as appeared and either plays the
	/// cut-in or jumps straight to the helper scene when skipping is on.
	/// </summary>
	public void useItem()
	{
		if (bNowItemUse || getPPHaveItem() <= 0)
		{
			return;
		}
		AudioManager.instance._Play("button");
		bNowItemUse = true;
		onOffItemBtn(false);
		Common_header_Enable(false);
		bStopMoveHelpChara = false;

		AudioManager.instance._Stop("ikusei1");
		AudioManager.instance._Play("ikusei2");
		resetFoodTouchList();
		charaMoveStop("neko" + (getPPNowLv() - 1).ToString() + "_0", uisImgChara.depth);
		iHelpCharaNo = UnityEngine.Random.Range(1, 5);
		StartCoroutine(sc_screenSkipBtn());

		if (!PPManager.instance.HasKey("MyRoom_HelpCharaDone"))
		{
			PPManager.instance.InitStringArray("MyRoom_HelpCharaDone", "0", 4);
		}
		// Slot index is helper number minus 1, so helper 3 writes slot 2.
		PPManager.instance.SetStringArrayPrefs("MyRoom_HelpCharaDone", (iHelpCharaNo - 1), "1");

		if (!PPManager.instance.HasKey("MyRoom_GalleryHelpCharaViewed"))
		{
			PPManager.instance.InitStringArray("MyRoom_GalleryHelpCharaViewed", "0", 4);
		}
		if (PPManager.instance.getStringArrayData("MyRoom_GalleryHelpCharaViewed", (iHelpCharaNo - 1)) == "0")
		{
			bNowNewIcon = true;
			goGalleryNewIcon.SetActive(true);
		}

		if (!bItemAnimSkip)
		{
			goAllNoneActive.SetActive(true);
			InstantiateObj("Common/OverRay", InstPos.Middle, ref goOverRay);
			MyLib.MyMethod.setDepth(ref goOverRay, 650);
			MyLib.MyMethod.setDestroyObj(goItemStartEffect);
			iTweenPath.paths.Clear();
			InstantiateObj("MyRoom/Popup/ItemStartEffect", InstPos.Middle, ref goItemStartEffect);
			maxLvOura(false);

			if (!bItemAnimSkip)
			{
				StartCoroutine(sc_ItemUsePreScene());
			}
		}
		else
		{
			startHelpCharaScene();
		}
	}

	/// <summary>
	/// The skip button appears only after 1.5 s.
	/// </summary>
	IEnumerator sc_screenSkipBtn()
	{
		yield return new WaitForSeconds(1.5f);
		InstantiateObj("MyRoom/Popup/Btn_AnimSkip", InstPos.Bottom, ref goBtn_AnimSkip);
	}

	/// <summary>
	/// Turning buttons off greys them at once. Turning them on waits 2 s first.
	/// </summary>
	public void onOffItemBtn(bool bOn)
	{
		if (bOn)
		{
			Wait(2.0f, () =>
			{
				uisMenuBtn_Item.color = new Color32(255, 255, 255, 255);
				bcMenuBtn_Item.enabled = bOn;
				uisMenuBtn_Diary.color = new Color32(255, 255, 255, 255);
				bcMenuBtn_Diary.enabled = bOn;

			});
		}
		else
		{
			uisMenuBtn_Item.color = new Color32(100, 100, 100, 255);
			bcMenuBtn_Item.enabled = bOn;
			uisMenuBtn_Diary.color = new Color32(100, 100, 100, 255);
			bcMenuBtn_Diary.enabled = bOn;
		}
	}

	/// <summary>
	/// Pulses the circle, flashes white, then swaps the start effect for the chosen helper's
	/// cut-in. goCircleTemp is checked after each wait because skipUseItemAnim can destroy it in
	/// between.
	/// </summary>
	IEnumerator sc_ItemUsePreScene()
	{
		if (!bItemAnimSkip)
		{
			goCircleTemp = goItemStartEffect.transform.Find("Circle").gameObject;
			goCircleTemp.SetActive(true);

			yield return new WaitForSeconds(0.5f);
			if (goCircleTemp)
			{
				objTweenRestart(goCircleTemp);
			}
			yield return new WaitForSeconds(1f);
			if (goCircleTemp)
			{
				goCircleTemp.GetComponent<TweenScale>().duration = 0.3f;
				objTweenRestart(goCircleTemp);

				goItemStartEffect.transform.Find("Bellwid").gameObject.GetComponent<TweenScale>().enabled = true;
				goItemStartEffect.transform.Find("Bellwid").gameObject.GetComponent<TweenAlpha>().enabled = true;

				yield return new WaitForSeconds(0.15f);
				InstantiateObj("Common/WhiteEffectMoment", InstPos.Middle);
				yield return new WaitForSeconds(0.15f);
				MyLib.MyMethod.setDestroyObj(goItemStartEffect);
				InstantiateObj("MyRoom/CutIn/CutIn_" + iHelpCharaNo, InstPos.Middle, ref goCutIn);
				playCutInVoice();
			}
		}
	}

	/// <summary>
	/// Frees any voice still loaded, maps helpers 1–4 to their clip keys, loads and plays the clip,
	/// then lets scCutInVoicePlay stop it when it ends.
	/// </summary>
	private void playCutInVoice()
	{
		if (strCutInVoice != string.Empty)
		{
			AudioManager.instance._Destroy(strCutInVoice);
		}
		switch (iHelpCharaNo)
		{
			case 1:
				strCutInVoice = "atori_i_01";
				break;
			case 2:
				strCutInVoice = "ruri_i_01";
				break;
			case 3:
				strCutInVoice = "menou_i_01";
				break;
			case 4:
				strCutInVoice = "shihainin_i_01";
				break;
		}
		AudioManager.instance._SetData(strCutInVoice, enumSoundType.VOICE, false);
		AudioManager.instance._Play(strCutInVoice);
		StartCoroutine("scCutInVoicePlay");
	}

	/// <summary>
	/// bNowPlayVoice stays true for the clip's length, then stopCutInVoice clears it.
	/// </summary>
	IEnumerator scCutInVoicePlay()
	{
		bNowPlayVoice = true;
		yield return new WaitForSeconds(AudioManager.instance.ReturnSoundLength(strCutInVoice));
		stopCutInVoice();
	}

	/// <summary>
	/// Does nothing when no voice is loaded. Otherwise it stops and frees the clip and clears the
	/// key.
	/// </summary>
	private void stopCutInVoice()
	{
		if (strCutInVoice != string.Empty)
		{
			bNowPlayVoice = false;
			AudioManager.instance._Stop(strCutInVoice);
			AudioManager.instance._Destroy(strCutInVoice);
			strCutInVoice = string.Empty;
		}
	}

	/// <summary>
	/// Rewinds both tweens before enabling the object, so they replay from the start instead of
	/// resuming.
	/// </summary>
	private void objTweenRestart(GameObject goObj)
	{
		goObj.GetComponent<TweenScale>().ResetToBeginning();
		goObj.GetComponent<TweenAlpha>().ResetToBeginning();
		if (!goObj.activeSelf)
		{
			goObj.SetActive(true);
		}
		goObj.GetComponent<TweenScale>().PlayForward();
		goObj.GetComponent<TweenAlpha>().PlayForward();
	}

	/// <summary>
	/// Removes the cut-in and overlay, spawns the helper with its walk animation and gives control
	/// back to the header in its click-blocking state. When skipping, the helper's movement tween
	/// is turned off at once.
	/// </summary>
	public void startHelpCharaScene()
	{
		if (bStopMoveHelpChara)
		{
			return;
		}
		MyLib.MyMethod.setDestroyObj(goCutIn);
		MyLib.MyMethod.setDestroyObj(goOverRay);

		InstantiateObj("MyRoom/HelpChara/HelpChara", InstPos.Bottom, ref goHelpChara);

		switch (iHelpCharaNo)
		{
			case 1:
				strCharaNo = "atori";
				break;
			case 2:
				strCharaNo = "ruri";
				break;
			case 3:
				strCharaNo = "menou";
				break;
			case 4:
				strCharaNo = "shihainin";
				break;
		}

		// The prefix and first frame are set, then the animation is reset. Without the reset the
		// new prefix would not take effect, as the comment below says.
		goHelpChara.transform.Find("ImgChara").gameObject.GetComponent<UISprite>().spriteName = strCharaNo + "Move_1";
		goHelpChara.transform.Find("ImgChara").gameObject.GetComponent<UISpriteAnimation>().namePrefix = strCharaNo + "Move_";
		goHelpChara.transform.Find("ImgChara").gameObject.GetComponent<UISpriteAnimation>().ResetToBeginning();
		// setNamePrefixをメソッドで実行しても　reset引数もつけて実行しても、後でプレフィックス変える場面で
		// resetしないと変わらない

		// スキップ時
		if (bItemAnimSkip)
		{
			bStopMoveHelpChara = true;
			goHelpChara.GetComponent<TweenPosition>().enabled = false;
		}

		Common_header_ButtonClickBlock(true);
		Common_header_Enable(true);

	}

	// ボタンを押すと直接こちらを
	private void skipUseItemAnim()
	{
		// 複数回連続して押せてしまわないように
		if (bItemAnimSkip)
		{
			// After the flag is set, later presses do nothing.
			return;
		}

		bItemAnimSkip = true;

		// スキップで消してしまうから必要ないかと思ったが
		// スキップ後に声の再生があるため必要
		stopCutInVoice();

		if (goBtn_AnimSkip)
		{
			MyLib.MyMethod.setDestroyObj(goBtn_AnimSkip);
		}


		if (goCutIn)
		{
			MyLib.MyMethod.setDestroyObj(goCutIn);
		}


		if (goOverRay)
		{
			MyLib.MyMethod.setDestroyObj(goOverRay);
		}


		if (goCircleTemp)
		{
			MyLib.MyMethod.setDestroyObj(goCircleTemp);
		}

		if (goItemStartEffect)
		{
			MyLib.MyMethod.setDestroyObj(goItemStartEffect);
		}


		// If the helper already exists its walk is frozen. Otherwise it is created first, with its
		// walk frozen inside startHelpCharaScene because bItemAnimSkip is already true.
		if (goHelpChara)
		{
			bStopMoveHelpChara = true;
			goHelpChara.GetComponent<TweenPosition>().enabled = false;
		}
		else
		{
			startHelpCharaScene();

			MyLib.MyMethod.setDestroyObj(goOverRay);
		}

		// Both branches end with the helper jumping to its last move, with its sprite hidden.
		goHelpChara.GetComponent<CharaHelpCtrl>().setLastMoveEnd();

		goHelpChara.transform.Find("ImgChara").gameObject.GetComponent<UISprite>().enabled = false;
	}

	/// <summary>
	/// Removes every object the item sequence may have left: skip button, cut-in, overlay, circle,
	/// start effect, the helper's sprite and sparkle, and any object tagged "Product".
	/// </summary>
	private void destroySkipObj()
	{
		if (goBtn_AnimSkip)
		{
			MyLib.MyMethod.setDestroyObj(goBtn_AnimSkip);
		}


		if (goCutIn)
		{
			MyLib.MyMethod.setDestroyObj(goCutIn);
		}


		if (goOverRay)
		{
			MyLib.MyMethod.setDestroyObj(goOverRay);
		}


		if (goCircleTemp)
		{
			MyLib.MyMethod.setDestroyObj(goCircleTemp);
		}

		if (goItemStartEffect)
		{
			MyLib.MyMethod.setDestroyObj(goItemStartEffect);
		}

		if (goHelpChara)
		{
			goHelpChara.GetComponent<TweenPosition>().enabled = false;
			goHelpChara.transform.Find("ImgChara").gameObject.GetComponent<UISprite>().enabled = false;
			goHelpChara.transform.Find("Particle_RingKira2").gameObject.SetActive(false);
		}

		GameObject goProduct = GameObject.FindGameObjectWithTag("Product");
		if (goProduct)
		{
			MyLib.MyMethod.setDestroyObj(goProduct);
		}
	}

	/// <summary>
	/// Spawns the ad box only when none exists and fever is off. It removes itself after
	/// fBoxLimitTime.
	/// </summary>
	private void setMovieADBox()
	{
		if (!goMovieADBox && !bNowFeverFlg)
		{
			InstantiateObj("MyRoom/Bg/MovieADBox", InstPos.Top, ref goMovieADBox);
			Invoke("destroyMovieADBox", fBoxLimitTime);
		}
	}

	/// <summary>
	/// Starts the exit animation only if the box still exists, since tapping it may already have
	/// removed it.
	/// </summary>
	public void destroyMovieADBox()
	{

		if (goMovieADBox)
		{
			StartCoroutine(destroyBox());
		}
	}

	/// <summary>
	/// Plays the box's exit tween for a second, destroys it and schedules the next one. This keeps
	/// the box cycle running.
	/// </summary>
	IEnumerator destroyBox()
	{
		goMovieADBox.GetComponent<TweenPosition>().enabled = true;

		yield return new WaitForSeconds(1);
		MyLib.MyMethod.setDestroyObj(goMovieADBox);
		Invoke("setMovieADBox", fBoxSpanTime);
	}

	/// <summary>
	/// The aura only exists on the top-level character, so below max level this does nothing.
	/// </summary>
	private void maxLvOura(bool bOnOff)
	{
		if (getPPNowLv() == iMaxLv)
		{
			if (goChara)
			{
				goChara.transform.Find("CFXM3_MagicAura").gameObject.SetActive(bOnOff);
			}
		}
	}

	/// <summary>
	/// Hides the aura while the paid shop is open and shows it again when the shop closes.
	/// </summary>
	protected override void Ver_CreatePaidShop(bool OpenFlg)
	{
		maxLvOura(!OpenFlg);
	}
	#endregion


	/// <summary>
	/// The fade object removes itself through endFadeInOut when its alpha tween finishes.
	/// </summary>
	public void startFadeInOut()
	{
		InstantiateObj("Common/FadeInOut", InstPos.Middle, ref goFadeInOut);
		twaFadeInOut = goFadeInOut.GetComponent<TweenAlpha>();
		EventDelegate.Set(twaFadeInOut.onFinished, endFadeInOut);
	}

	public void endFadeInOut()
	{
		MyLib.MyMethod.setDestroyObj(goFadeInOut);
		goFadeInOut = null;
		twaFadeInOut = null;
	}

	#region 次のシーンへ
	/// <summary>
	/// Fades out both room tracks over 0.5 s, matching the 0.5 s scene transition.
	/// </summary>
	public void SceneLoad_MyPage()
	{
		AudioManager.instance._Stop("ikusei1", 0.5f);
		AudioManager.instance._Stop("ikusei2", 0.5f);
		AudioManager.instance._Play("button");
		SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
	}
	#endregion

	#region プライバシーポリシー 特定商取引法

	private void Btn_PrivacyPolicy_Clicked()
	{
		AudioManager.instance._Play("button");
		SocialManager.Instance.OpenURL_PrivacyPolicy();
	}

	/// <summary>
	/// Builds the panel only if none is open and hooks its close event to
	/// Btn_Close_PrivacyPolicy_Clicked. Ray blocking is on only while it is being created.
	/// </summary>
	private void btn_inquiry_click()
	{
		if (null == mPrivacyPolicy)
		{
			RayBlock.instance.RayBlockActive(true);

			AudioManager.instance._Play("button");

			InstantiateObj("hoge", InstPos.Middle, ref mPrivacyPolicy);
			mPrivacyPolicy.GetComponent<PrivacyPolicyManager>().OnClicked += new PrivacyPolicyManager.ButtonCloseClicked(Btn_Close_PrivacyPolicy_Clicked);
			RayBlock.instance.RayBlockActive(false);
		}
	}

	/// <summary>
	/// Deactivates and destroys the panel, clears the reference so it can be opened again and frees
	/// unused assets.
	/// </summary>
	private void Btn_Close_PrivacyPolicy_Clicked()
	{
		if (null != mPrivacyPolicy)
		{
			mPrivacyPolicy.SetActive(false);
			Destroy(mPrivacyPolicy);
			mPrivacyPolicy = null;
			Resources.UnloadUnusedAssets();
		}
	}

	#endregion

	#region フッターボタン制御
	/// <summary>
	/// The coin-set button hides for LimitedTimeCoin value 1 or 2. The point-set button hides once
	/// the special set or the power item is owned, including when the max-level gift granted it.
	/// </summary>
	private void footerBtnCtrl()
	{
		if (PPManager.instance.GetInt("Purchased.LimitedTimeCoin", 0) == 1 || PPManager.instance.GetInt("Purchased.LimitedTimeCoin", 0) == 2)
		{
			goFooter_CoinsetBtn.SetActive(false);
		}
		else
		{
			goFooter_CoinsetBtn.SetActive(true);
		}

		if (PPManager.instance.GetInt("Purchased.SpecialSet", 0) == 1)
		{
			goFooter_PointsetBtn.SetActive(false);
		}
		else if (PPManager.instance.GetInt("Purchased.IkuseiPower", 0) == 1)
		{
			goFooter_PointsetBtn.SetActive(false);
		}
		else
		{
			goFooter_PointsetBtn.SetActive(true);
		}
	}
	#endregion

	/// <summary>
	/// Plays the button sound and opens the paid shop for the given number.
	/// </summary>
	public void popupSpecialStoryShop(int iNo)
	{
		AudioManager.instance._Play("button");
		CreatePaidShop(iNo);
	}



	/// <summary>
	/// Creates the confirm dialog only once. Later calls just set the popup flag and hide the aura
	/// again.
	/// </summary>
	private void CreatePopUp_ComHome()
	{
		bPopUpFlg = true;
		maxLvOura(false);
		AudioManager.instance._Play("button");
		RayBlock.instance.RayBlockActive(true);

		if (goPopUpComHome == null)
		{
			InstantiateObj("MyRoom/Popup/ConfirmToHome", InstPos.Middle, ref goPopUpComHome);
			var ctrl = goPopUpComHome.GetComponent<PopUp_ConfirmToHome>();
			ctrl.ViewDialog();
			ctrl.AddEventCallback(popUpComfirmHomeMethod, true);
		}
		RayBlock.instance.RayBlockActive(false);
	}
	/// <summary>
	/// True leaves for the home scene. False closes the dialog and restores the aura.
	/// goPopUpComHome is not set to null here, so the next CreatePopUp_ComHome call builds no new
	/// dialog.
	/// </summary>
	public void popUpComfirmHomeMethod(bool mflg)
	{
		if (mflg)
		{
			AudioManager.instance._Play("button");
			SceneLoad_MyPage();
		}
		else
		{
			bPopUpFlg = false;
			maxLvOura(true);
			var ctrl = goPopUpComHome.GetComponent<PopUp_ConfirmToHome>();
			ctrl.DestroyPopup();
		}
	}

	/// <summary>
	/// After any shop event, this updates the footer buttons and the radio decoration to match what
	/// is now bought.
	/// </summary>
	protected override void PopUp_PaidShopEventCallback(ShopEventEnum miEventNo)
	{
		footerBtnCtrl();
		// 育成パワーボーナスのアイコンを表示
		PurchasedItemOn();
	}
}
