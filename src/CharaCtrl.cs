/*
 * Drives the room cat through wandering, idling, talking and eating, keeping all shared state on
 * the SM_MyRoom found at Start. Wandering loops: setCharaAutoMove tweens twpChara to a random
 * spot, setCharaObjTwpEnd (the tween's finish handler) idles the cat, and scSetCharaIdolingEnd
 * moves it again after two seconds. Dropped food ids queue in listFoodEat, and execFoodEatMove
 * swaps the tween's finish handler to execFoodEat, which starts scFoodEat. scFoodEat consumes the
 * food, restores the handler and either chains to the next queued id or clears bEat. A true bLvUp
 * stops most steps and hands off to sc_LvUpEffect.
 */
using UnityEngine;
using System.Collections;
using MyRoomLib;
using MyLib;

public class CharaCtrl : MonoBehaviour
{
	SM_MyRoom gcGame;

	/// <summary>
	/// Speed factors passed to MyRoomMethod.getTwpDurationTime: fMoveSpeed for wandering,
	/// fMoveSpeedFast for walks to food, and fMoveSpeedFastItem when more than one food is queued
	/// during fever.
	/// </summary>
	float fMoveSpeed = (1f / 80f);
	float fMoveSpeedFast = (1f / 1000f);
	float fMoveSpeedFastItem = (1f / 2000f);

	/// <summary>
	/// True from the first queued food until the queue empties; while it is true, new ids only join
	/// the queue and setCharaAutoMove returns early.
	/// </summary>
	[HideInInspector] public bool bEat = false;
	/// <summary>
	/// Set in execFoodEat: true when the cat's x is not less than its food's x.
	/// </summary>
	[HideInInspector] public bool bEatPosLeft = false;
	
	/// <summary>
	/// Index into gcGame.listFoodAppear of the food being approached or eaten, shared by
	/// execFoodEatMove, execFoodEat, scFoodEat and generateParticle; it is stale once scFoodEat
	/// removes that entry.
	/// </summary>
	int iFoodListNum = 0;
	/// <summary>
	/// Waits in scFoodEat before the bite sprite and before the food is removed.
	/// </summary>
	float fEatActWaitTime1 = 0.5f;
	float fEatActWaitTime2 = 1.0f;

	GameObject goTmp;
	/// <summary>
	/// Name under which the current voice clip is registered, so that scCharaVoicePlay and
	/// stopVoice stop and destroy the same clip.
	/// </summary>
	string strSoundName;

	void OnDestroy()
	{
		stopCharaCoroutine();
		
		gcGame = null;
		fMoveSpeed = 0f;
		fMoveSpeedFast = 0f;
		bEat = false;
		iFoodListNum = 0;
		fEatActWaitTime1 = 0;
		fEatActWaitTime2 = 0;
		goTmp = null;
	}

	void Start()
	{
		// Needs an object tagged SceneManager with SM_MyRoom in the scene; without it this line
		// throws and the cat never starts moving.
		gcGame = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SM_MyRoom>();
		gcGame.setCharaProperty();
		setCharaAutoMove();
	}

	void Update()
	{
		// 食事中以外の場合、Y座標に応じてキャラの表示深度を更新
		if(gcGame.E_CharaState != EnumCharaState.Eat && gcGame.E_CharaState != EnumCharaState.MoveEat && !gcGame.bLvUp)
		{
			// NGUI draws higher depth on top, so the cat's depth grows as it moves down the
			// screen. Example: y = -100 and fYPosDepth = 20 give (-100 - 20) * -1 = 120. This is
			// skipped while eating, because execFoodEat pins the depth.
			gcGame.uisImgChara.depth = Mathf.RoundToInt((gcGame.goChara.transform.localPosition.y - gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYPosDepth) * -1);
		}
	}

	// キャラの移動
	public void setCharaAutoMove()
	{
		// No wander starts during a level-up, while eating, or while the helper visits.
		if(gcGame.bLvUp || bEat || gcGame.bHelpCharaNow) return;

		// アニメーション解除
		stopCharaIdol();

		gcGame.E_CharaState = EnumCharaState.Move;
		// Picks a random target inside this level's row of arrS_CPDT (level - 1); the lower y
		// bound is reduced by fYPosPivotDiff.
		Vector3 posTarget = new Vector3(Random.Range(gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXposMin, gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXposMax),
										Random.Range(gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYposMin - gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYPosPivotDiff, gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYposMax),
										0f);
		
		// ループ再生しないようにOnceにしている
		gcGame.twpChara.style = UITweener.Style.Once;
		
		// Tweenに値を設定
		gcGame.twpChara.from = new Vector3(gcGame.goChara.transform.localPosition.x, gcGame.goChara.transform.localPosition.y, 0);
		gcGame.twpChara.to = new Vector3(posTarget.x, posTarget.y, 0);
		
		// 移動方向を確認
		if(gcGame.goChara.transform.localPosition.x < posTarget.x)
		{
			// A 180° Y rotation mirrors the sprite when the target lies to the right; otherwise
			// the rotation is zero.
			MyMethod.setLocalRotate(ref gcGame.goImgChara, new Vector3(0f, 180f, 0f));
		}
		else
		{
			MyMethod.setLocalRotate(ref gcGame.goImgChara, Vector3.zero);
		}
		
		// 移動時間設定
		gcGame.twpChara.duration = MyRoomMethod.getTwpDurationTime(gcGame.goChara.transform.localPosition.x, posTarget.x, gcGame.goChara.transform.localPosition.y, posTarget.y, fMoveSpeed);
		// Rewinds the tween so that PlayForward starts from the new from value.
		gcGame.twpChara.ResetToBeginning();
		
		if(gcGame.uisaImgChara)
		{
			gcGame.uisaImgChara.enabled = true;
		}
		
		// twpChara開始
		gcGame.twpChara.PlayForward();
	}

	// twpChara完了後の処理
	public void setCharaObjTwpEnd()
	{
		// Registered by scFoodEat as twpChara's finish handler; during a level-up it starts the
		// level-up effect instead.
		if(!gcGame.bLvUp)
		{
			// The Idoling check keeps a second scSetCharaIdolingEnd from starting while one is
			// pending.
			if(gcGame.E_CharaState != EnumCharaState.Idoling)
			{
				// idol状態
				setCharaIdol();
				// 待機コルーチン
				StartCoroutine("scSetCharaIdolingEnd");
			}
		}
		else
		{
			StartCoroutine(gcGame.sc_LvUpEffect());
		}
	}

	/// <summary>
	/// Started by name so that stopCharaCoroutine and stopCharaCoroutineEat can cancel the idle
	/// pause.
	/// </summary>
	IEnumerator scSetCharaIdolingEnd()
	{
		yield return new WaitForSeconds(2f);
		// 2秒経過後状態をIdolに変更
		gcGame.E_CharaState = EnumCharaState.Idol;
		// 暫くしたら再度移動
		setCharaAutoMove();
	}

	// キャラをアイドル状態にする
	public void setCharaIdol()
	{
		if(!gcGame.bLvUp)
		{
			if(gcGame.uisaImgChara)
			{
				gcGame.uisaImgChara.enabled = false;
			}

			// Sprite names follow "neko{level}_{pose}"; pose 0 here is the same frame that
			// CharaHelpCtrl passes to charaMoveStop.
			gcGame.uisImgChara.spriteName = "neko" + gcGame.getPPNowLv().ToString() + "_" + "0";

			// キャラ状態変更
			gcGame.E_CharaState = EnumCharaState.Idoling;

			// 上下ウネウネ動き再生
			setUpDownAct();
		}
	}

	// 上下ウネウネ動き再生
	public void setUpDownAct()
	{
		if(!gcGame.bLvUp)
		{
			// Bobs the inner image from 0 to 10 units up; stopCharaIdol disables this tween and
			// resets the image position to zero.
			gcGame.twpImgChara.from = Vector3.zero;
			gcGame.twpImgChara.to = new Vector3(0, 10f, 0);
			gcGame.twpImgChara.enabled = true;
			
			gcGame.twpImgChara.PlayForward();
		}
	}

	// キャラアニメーション解除
	public void stopCharaIdol()
	{
		if(!gcGame.bLvUp)
		{
			gcGame.twpImgChara.enabled = false;
			gcGame.goImgChara.transform.localPosition = Vector3.zero;
		}
	}



	// キャラクリック時の処理
	public void ctrlCharaVoice()
	{
		// Runs when the cat is clicked. It cancels all three named coroutines, including
		// scFoodEat, halts twpChara and disables bcImgChara until stopVoice.
		if(!gcGame.bLvUp)
		{
			// コルーチンの処理を止める
			stopCharaCoroutine();

			// ボタン移動のアニメーションを停止
			gcGame.twpChara.enabled = false;

			gcGame.bcImgChara.enabled = false;
			gcGame.E_CharaState = EnumCharaState.Serif;

			gcGame.uisaImgChara.enabled = false;

			gcGame.uisImgChara.spriteName = "neko" + gcGame.getPPNowLv().ToString() + "_" + "00";


			// 上下動
			setUpDownAct();

			// キャラセリフアクティブ
			int iTmpNum = Random.Range(1, 6);
			// Integer Random.Range excludes its upper bound, so iTmpNum is 1 to 5 and picks both
			// the bubble sprite and the voice; the bubble sits 500 depth units above the cat.
			gcGame.uisImgSerif.spriteName = "neko" + gcGame.getPPNowLv().ToString() + "_serif" + iTmpNum.ToString();
			gcGame.uisImgSerif.depth = gcGame.uisImgChara.depth + 500;
			gcGame.goImgSerif.SetActive(true);

			// キャラ声
			AudioManager.instance._Destroy(strSoundName);
			// The previous clip was destroyed just above, because this assignment overwrites the
			// only record of its name.
			strSoundName = "neko_i_" + gcGame.getPPNowLv().ToString() + "_serif_" + iTmpNum.ToString();
			AudioManager.instance._SetData(strSoundName, enumSoundType.VOICE, false, 1f, false);
			AudioManager.instance._Play(strSoundName);
			
			// コルーチンで声を鳴らし終わったら動作を戻す
			StartCoroutine("scCharaVoicePlay");
		}
	}

	// キャラ声ループ
	// @return: IEnumerator 戻り値の型
	IEnumerator scCharaVoicePlay()
	{
		// bNowPlayVoice stays true for the clip length reported by ReturnSoundLength.
		gcGame.bNowPlayVoice = true;

		yield return new WaitForSeconds(AudioManager.instance.ReturnSoundLength(strSoundName));

		gcGame.bNowPlayVoice = false;
		// 元に戻す
		stopVoice();
	}

	public void stopVoice()
	{
		// Undoes ctrlCharaVoice and then requests a wander. When reached from setFoodEatMove or
		// scFoodEat, bEat is already true, so that request returns early.
		AudioManager.instance._Stop(strSoundName);
		AudioManager.instance._Destroy(strSoundName);
		gcGame.bcImgChara.enabled = true;
		gcGame.goImgSerif.SetActive(false);
		gcGame.E_CharaState = EnumCharaState.Idol;
		gcGame.bHelpCharaNow = false;
		setCharaAutoMove();
	}

	// ごはんを食べる動作※動作を既に行っている時は次の動作を保存しとく(但しFoodは最大2つまでの配列に収める)
	public void setFoodEatMove(string[] strArrArg)
	{
		if(!gcGame.bLvUp)
		{
			// Every id is queued, even mid-meal; only the first call starts a walk, and later ids
			// wait until scFoodEat takes them from the front.
			gcGame.listFoodEat.Add(strArrArg[0]);
			
			if(bEat) return;
			
			bEat = true;
			execFoodEatMove(strArrArg);
		}
	}
	
	public void execFoodEatMove(string[] strArrArg)
	{
		if(!gcGame.bLvUp)
		{
			stopVoice();

			gcGame.bcImgChara.enabled = false;
			// scFoodEat is left running because scFoodEat calls this method from inside itself.
			stopCharaCoroutineEat();
			// アイドル状態を止める
			stopCharaIdol();

			// キャラ状態を移動中に変更
			gcGame.E_CharaState = EnumCharaState.MoveEat;

			// int.Parse throws on text that is not an integer; getFoodTargetNum's result is used
			// as the index into listFoodAppear.
			iFoodListNum = MyRoomMethod.getFoodTargetNum(ref gcGame.listFoodAppear, int.Parse(strArrArg[0]));
			
			// ターゲットが存在していた場合のみif文の中へ
			if(gcGame.listFoodAppear[iFoodListNum].goObj)
			{
				Vector3 posTarget = new Vector3();

				// Pos位置補正
				if(0 < gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x)
				{
					// Stops fXPosEatDiff short of the food on the side toward x = 0: food at 200
					// with a diff of 60 gives 140, and food at -200 gives -140.
					posTarget.x = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x - gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosEatDiff;
				}
				else
				{
					posTarget.x = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x + gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosEatDiff;
				}
			
				posTarget.y = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.y;
				//y軸は全キャラ同じ値で補正
				posTarget.y += gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYPosEatDiff;

				if(gcGame.goChara.transform.localPosition.x < posTarget.x)
				{
					MyLib.MyMethod.setLocalRotate(ref gcGame.goImgChara, new Vector3(0f, 180f, 0f));
				}
				else
				{
					MyLib.MyMethod.setLocalRotate(ref gcGame.goImgChara, Vector3.zero);
				}

				// The fast factor applies by default; fMoveSpeedFastItem is used only when more
				// than one id is queued and fever is on.
				float fTmpMoveSpeed = fMoveSpeedFast;
				if(1 < gcGame.listFoodEat.Count)
				{
					fTmpMoveSpeed = fMoveSpeedFast;
					if(gcGame.bNowFeverFlg)
					{
						fTmpMoveSpeed = fMoveSpeedFastItem;
					}
				}

				// ループ再生しないようにOnceにしている
				gcGame.twpChara.style = UITweener.Style.Once;

				// Tweenに値を設定
				gcGame.twpChara.from = new Vector3(gcGame.goChara.transform.localPosition.x, gcGame.goChara.transform.localPosition.y, 0);
				gcGame.twpChara.to = new Vector3(posTarget.x, posTarget.y, 0);
				gcGame.twpChara.duration = MyRoomMethod.getTwpDurationTime(gcGame.goChara.transform.localPosition.x, posTarget.x, gcGame.goChara.transform.localPosition.y, posTarget.y, fTmpMoveSpeed);
				gcGame.twpChara.enabled = false;
				gcGame.twpChara.ResetToBeginning();
				gcGame.twpChara.PlayForward();
				gcGame.twpChara.enabled = true;

				gcGame.uisaImgChara.ResetToBeginning();
				gcGame.uisaImgChara.enabled = true;
			
				// Set replaces every onFinished handler, so arrival now triggers execFoodEat until
				// scFoodEat restores setCharaObjTwpEnd.
				EventDelegate.Set(gcGame.twpChara.onFinished, execFoodEat);
			}
		}
	}

	public void execFoodEat()
	{
		if(!gcGame.bLvUp)
		{
			// キャラ状態を食事中に変更
			gcGame.E_CharaState = EnumCharaState.Eat;
		
			if(gcGame.goChara.transform.localPosition.x < gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x)
			{
				bEatPosLeft = false;
				MyLib.MyMethod.setLocalRotate(ref gcGame.goImgChara, new Vector3(0f, 180f, 0f));
				MyLib.MyMethod.setLocalRotate(ref gcGame.goImgEat, new Vector3(0f, 180f, 0f));
			}
			else
			{
				bEatPosLeft = true;
				MyLib.MyMethod.setLocalRotate(ref gcGame.goImgChara, Vector3.zero);
				MyLib.MyMethod.setLocalRotate(ref gcGame.goImgEat, Vector3.zero);
			}
			
			// Depths 635 and 634 put the cat in front with the food just behind it; Update leaves
			// the cat's depth alone while the state is Eat.
			gcGame.uisaImgChara.enabled = false;
			
			// 食べる際はgcChara.uisImgCharaをフロントへ配置
			gcGame.uisImgChara.depth = 635;
			gcGame.uisImgChara.spriteName = "neko" + gcGame.getPPNowLv().ToString() + "_" + 3;
			
			gcGame.listFoodAppear[iFoodListNum].foodscriptObj.bDepth = false;
			// 食べ物をキャラのすぐ後ろへ配置
			gcGame.listFoodAppear[iFoodListNum].uisObj.depth = 634;

			// With more than one id queued, both waits drop from 0.5 and 1.0 to 0.2 and 0.5
			// seconds.
			if(1 < gcGame.listFoodEat.Count)
			{
				fEatActWaitTime1 = 0.2f;
				fEatActWaitTime2 = 0.5f;
			}
			else
			{
				fEatActWaitTime1 = 0.5f;
				fEatActWaitTime2 = 1.0f;
			}
			// コルーチンで少し動作を待たせた後、実行
			StartCoroutine("scFoodEat");
		}
		else
		{
			// If a level-up began during the walk, the meal is skipped and the effect starts.
			StartCoroutine(gcGame.sc_LvUpEffect());
		}
	}

	/// <summary>
	/// Levels 4–5 give souzi2, 6 gives souzi3, 7–9 give souzi4, 10 gives souzi5, and any other
	/// level gives souzi1.
	/// </summary>
	string eatSECtrl(int iLv)
	{
		string strTmp;

		switch(iLv)
		{
			case 4:
			case 5:
				strTmp = "souzi2";
			break;
			case 6:
				strTmp = "souzi3";
				break;
			case 7:
			case 8:
			case 9:
				strTmp = "souzi4";
				break;
			case 10:
				strTmp = "souzi5";
				break;
			default:
				strTmp = "souzi1";
			break;
		}

		return strTmp;
	}

	// ごはんを食べる
	IEnumerator scFoodEat()
	{
		AudioManager.instance._Play(eatSECtrl(gcGame.getPPNowLv()));
		yield return new WaitForSeconds(fEatActWaitTime1);

		// The type is copied now because its entry is removed before addExp runs.
		int iFoodTypeTmp = gcGame.listFoodAppear[iFoodListNum].iFoodType;

		// タッチ無しに変更
		gcGame.listFoodAppear[iFoodListNum].uisObj.enabled = false;
		// ごはんボタン消す前にアニメーション生成の処理を実行
		gcGame.uisImgChara.spriteName = "neko" + gcGame.getPPNowLv().ToString() + "_4_" + gcGame.listFoodAppear[iFoodListNum].iFoodType.ToString();
		// キャラ食事エフェクト生成
		generateParticle();
		
		yield return new WaitForSeconds(fEatActWaitTime2);

		// 食べ物表示数を1減らす
		gcGame.setPPDelFoodAppearNum(gcGame.listFoodAppear[iFoodListNum].iFoodType);

		// 1つ食べ終わったので配列の一番最初を削除
		if(0 < gcGame.listFoodEat.Count)
		{
			// The queue head is dropped only when it matches this food's iNum.
			if(gcGame.listFoodEat[0] == gcGame.listFoodAppear[iFoodListNum].iNum.ToString())
			{
				// listFoodEatの先頭を削除
				gcGame.listFoodEat.RemoveAt(0);
			}
		}

		// 現在のLvで必要とされているおやつを中心に経験値獲得用のお金を生成
		gcGame.createMoney(gcGame.listFoodAppear[iFoodListNum].iFoodType, gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition);

		// ユーザーが食べた食事ボタンを削除
		Destroy(gcGame.listFoodAppear[iFoodListNum].goObj);
		
		// The entry is blanked and then removed; later entries shift down by one, so iFoodListNum
		// no longer refers to this food.
		gcGame.listFoodAppear[iFoodListNum] = new ObjFoodType(0, 0, null);

		// listFoodAppearのターゲット指定の食事データを削除
		gcGame.listFoodAppear.RemoveAt(iFoodListNum);

		// 未使用アセットを解放
		Resources.UnloadUnusedAssets();

		// 移動アニメーション終了後の処理をリセット
		EventDelegate.Set(gcGame.twpChara.onFinished, setCharaObjTwpEnd);
		// setCharaObjTwpEnd starts the idle timer; if another food follows, execFoodEatMove
		// cancels that timer through stopCharaCoroutineEat.
		if(!gcGame.bLvUp)
		{
			setCharaObjTwpEnd();
		}
		gcGame.bcImgChara.enabled = true;

		// 経験値加算
		gcGame.addExp(iFoodTypeTmp);

		// 続けて食べるものが存在していた場合
		if(!gcGame.bLvUp)
		{
			// Checked again after addExp; when bLvUp is true nothing chains and bEat is left as it
			// is.
			if(0 < gcGame.listFoodEat.Count && gcGame.listFoodEat[0] != string.Empty && gcGame.listFoodEat[0] != null)
			{
				execFoodEatMove(new string[] {gcGame.listFoodEat[0]});
			}
			else
			{
				bEat = false;
			}
		}
	}

	public void stopCharaCoroutine()
	{
		// StopCoroutine with a string stops only coroutines started with that same string, so
		// sc_LvUpEffect, which is started by reference, is not affected.
		StopCoroutine("scSetCharaIdolingEnd");
		StopCoroutine("scCharaVoicePlay");
		StopCoroutine("scFoodEat");
	}
	public void stopCharaCoroutineEat()
	{
		StopCoroutine("scSetCharaIdolingEnd");
		StopCoroutine("scCharaVoicePlay");
	}

	// パーティクル生成
	void generateParticle()
	{
		// No particle appears while a popup, the paid shop popup or a mission popup is up.
		if(!gcGame.bPopUpFlg)
		{
			if(gcGame.goPopUp_PaidShop || gcGame.bCreateMissionPopupFlg) return;

			GameObject goObj;

			if(gcGame.getPPNowLv() == gcGame.iMaxLv)
			{
				goObj = Instantiate(gcGame.goAttackParticleMax);
			}
			else if(gcGame.getPPNowLv() == 6)
			{
				goObj = Instantiate(gcGame.goAttackParticleIdol);
			}
			else
			{
				goObj = Instantiate(gcGame.goAttackParticle);
			}
			
			// Pos位置補正
			Vector3 posTmp = new Vector3();

			if(0 < gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x)
			{
				// Same offset rule as the walk, using fXPosParticleDiff, or fXPosEatDiff when that
				// value is zero; y follows the same rule with fYPosParticleDiff.
				if(gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosParticleDiff == 0)
				{
					posTmp.x = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x - gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosEatDiff;
				}
				else
				{
					posTmp.x = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x - gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosParticleDiff;
				}
			}
			else
			{
				if(gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosParticleDiff == 0)
				{
					posTmp.x = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x + gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosEatDiff;
				}
				else
				{
					posTmp.x = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.x + gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fXPosParticleDiff;
				}
				
			}

			posTmp.y = gcGame.listFoodAppear[iFoodListNum].goObj.transform.localPosition.y;
			//y軸は全キャラ同じ値で補正
			if(gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYPosParticleDiff == 0)
			{
				posTmp.y += gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYPosEatDiff;
			}
			else
			{
				posTmp.y += gcGame.arrS_CPDT[gcGame.getPPNowLv() - 1].fYPosParticleDiff;
			}

			// パーティクルをBottom配下へ配置
			MyRoomMethod.setParrent(ref goObj, ref gcGame.goBottomObj, Vector3.one, new Vector3(posTmp.x, posTmp.y, 1f));
	
			goObj.SetActive(true);
	
			var p = goObj.GetComponent<ParticleSystem>();
			if (p != null)
			{
				// Looping systems get CFX_AutoDestructShuriken, which destroys the object once the
				// system is no longer alive.
				if(p.main.loop)
				{
					// ループするパーティクルは再生終了後に自動で破棄
					goObj.AddComponent<CFX_AutoDestructShuriken>();
				}
			}
		}
	}
}
