/*
 * Reveals strMessageText one character at a time into SM_Game's full label by rescheduling
 * textshow with Invoke every fIntervalQ seconds. When the message is done, ResetText clears state,
 * starts the blinking tap indicator and calls AutoMode. AutoMode arms AutoNextText after a delay
 * chosen by AutoSpeed, and that method sends Call_TapEvent_Auto to the SceneManager object. With
 * NoWait set, the next call shows the whole message at once.
 */
using System;
using UnityEngine;
using MyLib;

public class TypingText : MonoBehaviour
{
    //タイピング表示時間
    float fSumTimeQ = 0f;
	//１文字あたりの表示時間
	public volatile float fIntervalQ;
	//速い時の時間
	public float fFastSpeedText;
	//早いときの時間
	public float fHighSpeedText;
	//通常速度の時の時間
	public float fNormalSpeedText;
	//遅いときの時間
	public float fLowSpeedText;
	//配列の長さを取得する（文字列の長さチェック）
	public int iTextQLen;
	//指定した文字
	//例：　さあれれ・・・本当にそんな話を
	public string strMessageText;
	//表示用
	//例：　さあれ
	public string strViewText;
	//アニメーション・スタート
	public bool bAnimeStart;
	//アニメーション・フラグ
	public bool bAnimeStatus;
    //遅い時のフラグ
    public bool bLowSpeed;
    //早い時のフラグ
    public bool bHighSpeed;
    //通常速度の時
    public bool bNormalSpeed;
    //ストーリーフラグ
    public bool bStgEnd;
    public bool bWaitTalk;
	public bool bAnimeStatusFirstLoad = true;

    private SM_Game GC_GameManager;
    private GameObject goSceneManager;

    //オート設定
    private volatile int autoSpeed;
    //即時表示制御フラグ
    private volatile bool pNoWait;

    //てんめつ
    private GameObject goTapTenmetu;
    private TweenAlpha taTapTenmetu;
    private TweenPosition tpTapTenmetu;

	public int AutoSpeed
	{
		get { return autoSpeed; }
		set{
			autoSpeed = value; 
			// Setting a nonzero speed while no reveal is running arms auto-advance at once.
			if (autoSpeed != 0 && !bAnimeStart) {
				AutoMode ();
			}
		}
	}
	public bool NoWait
	{
		get { return pNoWait; }
		set{ pNoWait = value; }
	}


    void Awake()
    {

		autoSpeed = 0;

        // Requires an object named SceneManager with SM_Game, whose goTalkCommon has a "tenmetu"
        // child carrying both tweens.
        goSceneManager = GameObject.Find("SceneManager").gameObject;
        GC_GameManager = goSceneManager.GetComponent<SM_Game>();

		goTapTenmetu = GC_GameManager.goTalkCommon.transform.Find("tenmetu").gameObject;
		taTapTenmetu = goTapTenmetu.transform.GetComponent<TweenAlpha>();
		tpTapTenmetu = goTapTenmetu.transform.GetComponent<TweenPosition>();
		goTapTenmetu.SetActive (false);
    }


	public void textshow()
	{
		if (!string.IsNullOrEmpty(strMessageText)) {
			// Runs on every rescheduled call, but after the first pass no '@' remains.
			strMessageText = strMessageText.Replace("@", System.Environment.NewLine);
		}
		Invoke_textshow ();
	}
    //文字表示
    public void Invoke_textshow() {

        // ResetText and HideTextView empty the message, so the next scheduled call returns here
        // and the Invoke chain stops.
        if (strMessageText == string.Empty) return;

		// Cancels any pending reveal and blink calls, shows the full text and resets, which also
		// arms auto-advance.
		if (pNoWait) {
			CancelInvoke ("textshow");
			CancelInvoke ("setTenmetu");
			GC_GameManager.uilFullLabel.text = strMessageText;
			ResetText ();
			return;
		}

		setTenmetu (false);

        bAnimeStart = true;

        // Adds only the current frame's delta, not the time since the last Invoke. With fIntervalQ
        // 0.05 and about 0.0167 s frames, roughly four calls pass before each character.
        fSumTimeQ += Time.deltaTime;
        
        // 文字の逐次表示ループ処理 _________________________________________
        if (bAnimeStart && fSumTimeQ > fIntervalQ)
        {
            // メッセージの最大サイズより、文字数が多かったら
            if (strMessageText.Length > iTextQLen)
            {
                //表示文字文随時更新
                strViewText += strMessageText.Substring(iTextQLen, 1);
                iTextQLen += 1;
                GC_GameManager.uilFullLabel.text = strViewText;

                //タイプライター文時間リセット
                fSumTimeQ = 0;
                
                //静止ステータス
                bAnimeStatus = true;


            }
            // メッセージの最大サイズより、文字数が少なかったら
            else
            {
                //テキスト情報リセット
                ResetText();

            }


        }
        // Always rescheduled, even right after ResetText, which is why the empty check above ends
        // the loop.
        Invoke("textshow", fIntervalQ);        
        //テキスト_________________________________________

    }


    //ビュー表示クリア
    public void HideTextView()
    {
        strMessageText = string.Empty;
        strViewText = string.Empty;
        bAnimeStatus = false;
		// Hides the indicator without touching iTextQLen or bAnimeStart.
		setTenmetu (false);
    }


    //テキスト情報リセット
    private void ResetText()
    {
        strMessageText = String.Empty;
        strViewText = String.Empty;
        iTextQLen = 0;
        bAnimeStatus = false;
		bAnimeStatusFirstLoad = false;

        bLowSpeed = false;
        bHighSpeed = false;
        bNormalSpeed = false;
        bAnimeStart = false;

		setTenmetu (true);
		AutoMode ();

    }

	public void setTenmetu(bool mEnable)
	{
		goTapTenmetu.SetActive (mEnable);
		if (mEnable) {
			taTapTenmetu.ResetToBeginning ();
			tpTapTenmetu.ResetToBeginning ();
			taTapTenmetu.PlayForward ();
			tpTapTenmetu.PlayForward ();
		} else {
			// Stops the tweens' coroutines so the hidden indicator stops animating.
			taTapTenmetu.StopAllCoroutines ();
			tpTapTenmetu.StopAllCoroutines ();
		}
	}




	//オートモードオート可変
	public void AutoMode() {
		// Any pending advance is cancelled, so only one is ever scheduled. Speed 1 waits 1.5 s, 2
		// waits 0.75 s, 3 waits 1 s and 9 fires next frame; other values schedule nothing.
		if (IsInvoking ("AutoNextText")) {
			//オート機能スリープ
			CancelInvoke ("AutoNextText");
		}

		switch (AutoSpeed) {
		case 0:
			CancelInvoke ("AutoNextText");
			break;

		case 1:		//スロー
			Invoke ("AutoNextText", 1.5f);
			break;
		case 2:		//早い
			Invoke ("AutoNextText", 0.75f);
			break;
		case 3:		//標準
			Invoke ("AutoNextText", 1f);
			break;
		case 9:		//MAX
			Invoke ("AutoNextText", 0f);
			break;
		default:
			break;
		}

		return;
	}

	//送り
	private void AutoNextText() {
        // SendMessage calls Call_TapEvent_Auto on any component of SceneManager.
        goSceneManager.SendMessage("Call_TapEvent_Auto");
	}
	//オートモード復帰処理
	public void Call_AutoMode_ComebackProcessing() {
		// Drops any pending advance and re-arms it only when auto is on and no reveal is in
		// progress.
		CancelInvoke ("AutoNextText");

		if (autoSpeed != 0 && !bAnimeStart) {
			AutoMode ();
		}
	}


}
