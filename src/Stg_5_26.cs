/*
 * Chapter 5-26 stage built around a radio dial puzzle in the dining room. Talk SA1 opens the radio
 * zoom with a dark overlay and writes the starting display. Through vir_setBgZmOpt it then starts
 * talk SA2, which opens the footer menu. radioNoCtrl steps one dial per call, wraps its range,
 * updates the sprite or label and re-evaluates whether that dial matches. When the star and all
 * four digits match, further input is blocked and a coroutine closes the zoom and starts the
 * solved-radio talk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Chapter 5-26
*/
public class Stg_5_26 : StageBase
{
    #region variare
    /// <summary>
    /// Star dial value, kept between 1 and 12. It starts at 5 to agree with the display that
    /// initRadioNo writes.
    /// </summary>
    private int iS_StarNo = 5;
    /// <summary>
    /// Starts true because digit 1 starts at 0, which is its matching value.
    /// </summary>
    private bool bNo1_Correct = true;
    /// <summary>
    /// Digit dials, each kept between 0 and 9 and starting at 0; initRadioNo writes the same
    /// starting values to the labels.
    /// </summary>
    private int iS_No1;
    private int iS_No2;
    private int iS_No3;
    private int iS_No4;

    //演算用
    private bool bTouchRadio;

    //演算用
    private bool bStarNo_Correct;

    //演算用
    private bool bNo2_Correct;

    //演算用
    private bool bNo3_Correct;

    //演算用
    private bool bNo4_Correct;

    //演算用
    private bool bRadioCorrect;
    #endregion
    #region Init

    public Stg_5_26()
        : base()
    {
	}
	
	protected override void vir_Start ()
	{
	}
	#endregion

    #region In Talk
    protected override void vir_EndTalkOption(string strCommand)
    {
        switch (strCommand)
        {
            //ラジオを見たとき
            case "SA1":
                //ラジオをズーム
                this.bSearchMenuLock = true;
                // goBgZm must be created here before initRadioNo runs, because that method looks
                // up the zoom's Touch children.
                base.setMiddleObj("ZoomBg/bg_dining_zmradio", ref goBgZm);

                //黒幕とロック
                GC_GameManager.goOverRay.SetActive(true);
                // The overlay is shown with sprite depth 60 and bZmBgSelect marks a zoom as open;
                // the solve coroutine clears both.
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
                GC_GameManager.bZmBgSelect = true;

                //番号を初期化して表示
                this.initRadioNo();

                //Zoomback Optional
                this.vir_setBgZmOpt("bg_dining_zmradio");

                break;
            
            case "SA2":
                //プロデューサーがラジオを触る瞬間
                this.bTouchRadio = true;
                this.bSearchMenuLock = true;
                // bTeijiFlg is raised only around openFooterMenu, so it affects just this one
                // call.
                this.bTeijiFlg = true;
                this.openFooterMenu(new string[]{ "File",""});
                this.bTeijiFlg = false;
                break;

            //ラジオの番号の変更
            case "SE_bg_dining_zmradio" :
                this.bSearchMenuLock = true;
                this.openFooterMenu(new string[] { "File", "" });
                // Also hides the reset button under BottomUI while a dial is being changed.
                GameObject.Find("UIPanel_UI/BottomUI/reset").gameObject.SetActive(false);
                break;

        }
    }

    //ラジオズーム画面に進入したとき
    protected override void vir_setBgZmOpt(string strZoomName)
    {
        switch (strZoomName)
        {
            case "bg_dining_zmradio":
                ctrAdvTalk ("SA2", -1);
                break;
        }
    }

    //ラジオの初期番号
    private void initRadioNo()
    {
        //初期番号入力
        int iStarNo = 5;
        int iNo1 = 0;
        int iNo2 = 0;
        int iNo3 = 0;
        int iNo4 = 0;

        // The sprite name is the prefix plus the star number; for example, 5 gives
        // bg_dining_zmradiostar5. Only the display is written here, and the iS_ fields keep their
        // current values.
        goBgZm.transform.Find("Touch/RadioStar").gameObject.GetComponent<UISprite>().spriteName = "bg_dining_zmradiostar" + iStarNo;
        goBgZm.transform.Find("Touch/1").gameObject.GetComponent<UILabel>().text = iNo1.ToString();
        goBgZm.transform.Find("Touch/2").gameObject.GetComponent<UILabel>().text = iNo2.ToString();
        goBgZm.transform.Find("Touch/3").gameObject.GetComponent<UILabel>().text = iNo3.ToString();
        goBgZm.transform.Find("Touch/4").gameObject.GetComponent<UILabel>().text = iNo4.ToString();
    }


    //ラジオの番号ローテーション
    private void radioNoCtrl(int iNo)
    {
        //ラジオが合っているフラグがtrueの時は無効(映像から認識されるかも!?)
        if (this.bRadioCorrect)
            return;

        //クリックしたときの音
        AudioManager.instance._Play("button");

        // Dial indices: 0 is the star, 1 to 4 are the digits from left to right. Any other index
        // changes no dial, but the click still plays and the combination is still checked.
        switch (iNo)
        {
            //星の変更
            case 0:
                this.iS_StarNo++;
                // Wraps 12 back to 1. From the start value 5, eight presses reach 1, the matching
                // position.
                if (this.iS_StarNo > 12)
                    this.iS_StarNo = 1;

                goBgZm.transform.Find("Touch/RadioStar").gameObject.GetComponent<UISprite>().spriteName = "bg_dining_zmradiostar" + iS_StarNo;

                //ここでraioが合っているか認識させる。
                if (this.iS_StarNo == 1)
                    this.bStarNo_Correct = true;
                else
                    this.bStarNo_Correct = false;

                break;

            //左から1文字目
            case 1:
                this.iS_No1++;
                // Wraps 9 back to 0. Digit 1 matches at 0, so from the start it takes ten presses
                // to match again.
                if (this.iS_No1 > 9)
                    this.iS_No1 = 0;

                goBgZm.transform.Find("Touch/1").gameObject.GetComponent<UILabel>().text = iS_No1.ToString();

                //ここでraioが合っているか認識させる。
                if (this.iS_No1 == 0)
                    this.bNo1_Correct = true;
                else
                    this.bNo1_Correct = false;
                break;

            //左から2文字目
            case 2:
                this.iS_No2++;
                // Digit 2 matches at 4, which is four presses from its start at 0.
                if (this.iS_No2 > 9)
                    this.iS_No2 = 0;

                goBgZm.transform.Find("Touch/2").gameObject.GetComponent<UILabel>().text = iS_No2.ToString();

                //ここでraioが合っているか認識させる。
                if (this.iS_No2 == 4)
                    this.bNo2_Correct = true;
                else
                    this.bNo2_Correct = false;
                break;

            //左から3文字目
            case 3:
                // Digit 3 matches at 1, which is one press from its start at 0.
                this.iS_No3++;
                if (this.iS_No3 > 9)
                    this.iS_No3 = 0;

                goBgZm.transform.Find("Touch/3").gameObject.GetComponent<UILabel>().text = iS_No3.ToString();

                //ここでraioが合っているか認識させる。
                if (this.iS_No3 == 1)
                    this.bNo3_Correct = true;
                else
                    this.bNo3_Correct = false;
                break;

            //左から4文字目
            case 4:
                // Digit 4 matches at 9, which is nine presses from its start at 0.
                this.iS_No4++;
                if (this.iS_No4 > 9)
                    this.iS_No4 = 0;

                goBgZm.transform.Find("Touch/4").gameObject.GetComponent<UILabel>().text = iS_No4.ToString();

                //ここでraioが合っているか認識させる。
                if (this.iS_No4 == 9)
                    this.bNo4_Correct = true;
                else
                    this.bNo4_Correct = false;
                break;

            default:
                break;
        }


        //ラジオの番号が全部合ったら
        if (this.bStarNo_Correct && this.bNo1_Correct && this.bNo2_Correct && this.bNo3_Correct && this.bNo4_Correct)
        {
            // Set before the coroutine starts, so presses during its 0.7 second wait return early.
            this.bRadioCorrect = true;
            
            StartCoroutine(sc_crrectRadio());
            
        }

    }

	//ラジオの番号が全部合ったら
	private IEnumerator sc_crrectRadio()
	{
		// Search stays locked through the wait and the cleanup that follows it.
		this.bSearchMenuLock = true;

		yield return new WaitForSeconds (0.7F);

		AudioManager.instance._Play ("keyopen");
		setEffect ("f");

		// Destroys the zoom, hides the overlay and clears the zoom flag, undoing what SA1 set up,
		// before the footer closes and the talk starts.
		Destroy_goBgZm();
		GC_GameManager.goOverRay.SetActive (false);
		GC_GameManager.bZmBgSelect = false;
		vir_ResetBgZmOpt ();
		closeFooterMenu(new string[] { "File", "" });

        ctrAdvTalk ("SA2_bg_dining_zmradio" ,-1);


	}
	#endregion
	
}
