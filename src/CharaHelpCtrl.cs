/*
 * Runs the helper visit. Start freezes the cat, sets bHelpCharaNow, blocks the buttons, shows the
 * exclamation and effects, then walks the first leg. setSecondMoveEnd, setThirdMoveEnd and
 * setLastMoveEnd each wait, register the next handler on twpObj.onFinished and start the next leg
 * along a top-left, top-right, bottom-right, bottom-left route. The last handler clears the
 * effects and calls addExp, which animates the gauge with iTween, adds iHelpCharaAddExp, hands the
 * cat back and destroys this object.
 */
using UnityEngine;
using System.Collections;
using MyRoomLib;
using MyLib;

public class CharaHelpCtrl : MainSceneManager
{
	SM_MyRoom gcGame;

	public ParticleSystem psRingKira;
	public UISprite uisCharaImg;
	public UISpriteAnimation uisaCharaImg;
	public TweenPosition twpObj;
	public GameObject goImgChara;

	float fCharaStopTime = 0.8f;
	float fMoveDuration = 1f;
	
	/// <summary>
	/// True when the bonus reaches the next threshold; bHelpCharaNow then stays set, and the +exp
	/// popup and ikusei1 music are skipped.
	/// </summary>
	bool bLvUp;
	/// <summary>
	/// Set by expValueChange and cleared after the gauge wait, which blocks a second addExp.
	/// </summary>
	bool bNowGuageAnim;
	
	Vector3 v3FirstFromPos = new Vector3(-465f, 160f, 0f);
	Vector3 v3FirstToPos = new Vector3(150f, 160f, 0f);
	Vector3 v3SecondToPos = new Vector3(150f, -210f, 0f);
	Vector3 v3ThirdToPos = new Vector3(-551f, -210f, 0f);
	/// <summary>
	/// Serves as both the iTween duration and the wait after it, so the gauge fill ends just as
	/// cleanup runs.
	/// </summary>
	float fDelayTime = 3f;

	GameObject goNowComming;

	void Start()
	{
		gcGame = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SM_MyRoom>();
		goMiddleObj = GameObject.FindWithTag("Middle").gameObject;
		goBottomObj = GameObject.FindWithTag("Bottom").gameObject;

		// While bHelpCharaNow is true, CharaCtrl.setCharaAutoMove returns early.
		gcGame.bHelpCharaNow = true;
		// 触れないボタンと触れるボタンが重複しない様に
		gcGame.goAllNoneActive.SetActive(true);

		// キャラ動きを制御
		gcGame.charaMoveStop("neko" + gcGame.getPPNowLv().ToString() + "_0", 1000);

		// 操作ボタンを不可能に
		gcGame.resetFoodTouchList();

		//エクスクラメーション
		gcGame.twpImgEx.ResetToBeginning();
		gcGame.goImgEx.SetActive(true);
		StartCoroutine(sc_OffEx());


		InstantiateObj("Common/WhiteEffect", InstPos.Middle, ref gcGame.goWhiteEffect);
		InstantiateObj("MyRoom/Popup/NowComming", InstPos.Bottom, ref goNowComming, new Vector3(0f, -324f, 0f));

		// 1度目のキャラ移動と動きのアニメーションを開始
		firstMove();
	}

	void Update()
	{
		// Uses the cat's depth rule with a fixed 80: y = 0 gives depth 80, and y = -210 gives 290.
		uisCharaImg.depth = Mathf.RoundToInt((gameObject.transform.localPosition.y - 80f) * -1);
	}

	// 4秒後にExclamation非表示
	IEnumerator sc_OffEx()
	{
		yield return new WaitForSeconds(4f);

		gcGame.goImgEx.SetActive(false);
	}

	// 初回移動
	void firstMove()
	{
		// Dir
		charaMoveStart(twpObj, v3FirstFromPos, v3FirstToPos);
	}

	public void setSecondMoveEnd()
	{
		StartCoroutine(sc_setSecondMoveEnd());
	}

	// 2回目の移動終了から1秒後に次の動作開始
	IEnumerator sc_setSecondMoveEnd()
	{
		psRingKira.Play();
		
		yield return new WaitForSeconds(1f);

		// The handler is swapped before the leg starts, so the leg's end runs the next step.
		EventDelegate.Set(twpObj.onFinished, setThirdMoveEnd);
		
		charaMoveStart(twpObj, v3FirstToPos, v3SecondToPos, true);
	}

	public void setThirdMoveEnd()
	{
		StartCoroutine(sc_setThirdMoveEnd());
	}

	// 3回目の移動終了から1秒後に次の動作開始
	IEnumerator sc_setThirdMoveEnd()
	{
		psRingKira.Play();
		
		yield return new WaitForSeconds(1f);

		EventDelegate.Set(twpObj.onFinished, setLastMoveEnd);

		charaMoveStart(twpObj, v3SecondToPos, v3ThirdToPos, true);
	}

	public void setLastMoveEnd()
	{
		StartCoroutine(sc_setLastMoveEnd());
	}

	IEnumerator sc_setLastMoveEnd()
	{
		yield return new WaitForSeconds(0.5f);

		if(gcGame.goWhiteEffect)
		{
			MyMethod.setDestroyObj(gcGame.goWhiteEffect);
		}
		if(goNowComming)
		{
			MyMethod.setDestroyObj(goNowComming);
		}

		twpObj.enabled = false;

		if(gcGame.goBtn_AnimSkip)
		{
			MyMethod.setDestroyObj(gcGame.goBtn_AnimSkip);
		}

		// With the skip flag set and bStopMoveHelpChara false, the visit ends without addExp.
		if(gcGame.bItemAnimSkip && !gcGame.bStopMoveHelpChara)
		{
			yield break;
		}

		addExp();
	}

	public void destroySelf()
	{
		gcGame.Common_header_ButtonClickBlock(false);

		Destroy(gameObject);
	}

	// 専用の経験値加算
	void addExp()
	{
		// Both guards keep a second gauge animation from overlapping a running one.
		if(gcGame.bNowShine) return;
		if(bNowGuageAnim) return;

		StartCoroutine(sc_exGaugeDelay());
	}

	// 専用経験値加算アニメーション開始
	IEnumerator sc_exGaugeDelay()
	{
		// エフェクトの重複を阻止
		gcGame.bNowShine = true;
		InstantiateObj("MyRoom/Popup/MyRoom_Shine", InstPos.Middle);

		yield return new WaitForSeconds(2f);

		// 値を変更
		expValueChange();

		// パーティクル
		gcGame.goAddExpParticle.SetActive(true);

		gcGame.twcExpGauge.ResetToBeginning();
		gcGame.twcExpGauge.enabled = true;
		
		gcGame.twcExpGauge.PlayForward();

		yield return new WaitForSeconds(fDelayTime);
		
		bNowGuageAnim = false;

		// 元に戻す
		gcGame.twcExpGauge.enabled = false;

		// パーティクル
		gcGame.goAddExpParticle.SetActive(false);

		// ごはんボタン押下可
		gcGame.onOffItemBtn(true);

		if(!bLvUp)
		{
			gcGame.twaAddExp.ResetToBeginning();
			gcGame.twpAddExp.ResetToBeginning();
			
			if(gcGame.getPPNowLv() != gcGame.iMaxLv)
			{
				gcGame.goAddExp.SetActive(true);
			}

			gcGame.twaAddExp.PlayForward();
			gcGame.twpAddExp.PlayForward();

			// ここでキャラの移動可
			gcGame.bHelpCharaNow = false;
			gcGame.gcChara.setCharaIdol();
		}

		// 触れるボタンと触れないボタンを切り替える
		gcGame.goAllNoneActive.SetActive(false);

		// At max level no experience is added, but setPPHaveItemUpdate(-1) and the money text
		// update still run.
		if(gcGame.getPPNowLv() != gcGame.iMaxLv)
		{
			gcGame.addExpItem(gcGame.iHelpCharaAddExp);
		}
		gcGame.setPPHaveItemUpdate(-1);
		gcGame.updateMoneytext();

		// カンストしている状態でゴールドキャットが使用された場合、対象が無くなるのでキラキラをつける
		if(gcGame.getPPNowLv() == gcGame.iMaxLv && gcGame.goChara && gcGame.bNowItemUse == false)
		{
			// If no child named CFXM3_MagicAura exists, Find returns null and this line throws.
			gcGame.goChara.transform.Find("CFXM3_MagicAura").gameObject.SetActive(true);
		}

		gcGame.bNowShine = false;
		gcGame.bItemAnimSkip = false;

		// 1.5秒かけてフェードアウト
		AudioManager.instance._Stop("ikusei2", 1.5f);
		if(!bLvUp)
		{
			AudioManager.instance._Play("ikusei1", 1.5f);
		}

		gcGame.bNowItemUse = false;

		destroySelf();
	}

	// キャラが移動する処理
	void charaMoveStart(TweenPosition twp, Vector3 v3FromPos, Vector3 v3ToPos, bool bLeftDir = false)
	{
		twp.from = v3FromPos;
		twp.to = v3ToPos;

		twp.ResetToBeginning();

		if(bLeftDir)
		{
			MyLib.MyMethod.setLocalRotate(ref goImgChara, new Vector3(0f, 180f, 0f));
		}
		twp.PlayForward();
	}

	// UI-シーン上で経験値の値を変更する
	void expValueChange()
	{
		if(bNowGuageAnim) return;

		// 値変更アニメーション開始
		bNowGuageAnim = true;

		// 現在のLvが最大だった場合、経験値加算を行わない
		if(gcGame.getPPNowLv() == gcGame.iMaxLv)
		{
			// bNowGuageAnim is already set, so it stays set until sc_exGaugeDelay clears it; the
			// gauge does not move at max level.
			return;
		}
		
		float fStart = gcGame.getPPExp();
		float fEnd = fStart + gcGame.iHelpCharaAddExp;
		
		// The fill is the fraction of the current level, and reaching iNextLvEXP[level] fills it
		// to 1. Example at level 1: exp 30, bonus 20 and threshold 100 give 50 / 100 = 0.5.
		if(gcGame.iNextLvEXP[gcGame.getPPNowLv()] <= gcGame.getPPExp() + gcGame.iHelpCharaAddExp)
		{
			// レベルアップ用変数をオン
			bLvUp = true;
			fStart = gcGame.expPersentage;
			fEnd = 1;
		}
		else
		{
			// レベルアップ用変数をオフ
			bLvUp = false;
			
			// 経験値ゲージの最小値
			fStart = gcGame.expPersentage;
			
			// 経験値ゲージの最大値
			if(gcGame.getPPNowLv() == 1)
			{
				fEnd = (float)(gcGame.getPPExp() + gcGame.iHelpCharaAddExp) / (float)gcGame.iNextLvEXP[gcGame.getPPNowLv()];
			}
			else
			{
				// Above level 1 the previous threshold is subtracted first: exp 120, bonus 20,
				// iNextLvEXP[1] = 100 and fDiffNextLvExp = 150 give 40 / 150 ≈ 0.27.
				fEnd = (gcGame.getPPExp() + gcGame.iHelpCharaAddExp - gcGame.iNextLvEXP[gcGame.getPPNowLv() - 1]) / gcGame.fDiffNextLvExp;
			}

			foodListReset();
		}
		
		Hashtable hTable = new Hashtable();
		hTable.Add("from", fStart);
		hTable.Add("to", fEnd);
		hTable.Add("time", fDelayTime);			//Exp表示時間に合わせとく
		hTable.Add("delay", 0.0f);
		hTable.Add("easeType", iTween.EaseType.linear);
		hTable.Add("loopType", iTween.LoopType.none);
		hTable.Add("onupdate", "ValueChanged");
		hTable.Add("onupdatetarget", gameObject);
		
		// iTween calls ValueChanged on this object every frame with a value moving linearly from
		// fStart to fEnd over fDelayTime.
		iTween.ValueTo(gameObject, hTable);
	}

	// onupdate時に呼ばれるコールバック
	void ValueChanged(float value)
	{
		// クランプ付きの値が渡される
		gcGame.uisExpGauge.fillAmount = value;
		iTweenPath.paths.Clear();
	}

	void foodListReset()
	{
		// 食べ物の配列が残っていた場合は食べる
		if(0 < gcGame.listFoodEat.Count && gcGame.listFoodEat[0] != string.Empty && gcGame.listFoodEat[0] != null)
		{
			gcGame.gcChara.execFoodEatMove(new string[]{gcGame.listFoodEat[0]});
		}
		else
		{
			gcGame.gcChara.bEat = false;
			gcGame.gcChara.setCharaAutoMove();
		}
	}
}
