/*
 * Plays the opening sequence. Start records the first launch time once, registers sound effects,
 * starts the music, loads the OP text table and launches the sc_startOP coroutine. The coroutine
 * steps through timed fades of images, labels and a black overlay, with a shake, vibration and
 * sounds, and ends by calling SceneLoad_Next. The skip button, shown only after the opening has
 * been seen once, calls SceneLoad_Next too, and bAmEndFlg lets only the first of the two calls do
 * the handover.
 */
using UnityEngine;
using System;
using System.Collections;

public class SM_OP : MainSceneManager
{



    /// <summary>
    /// Text table for the OP CSV, looked up by row key; fadeLabel reads it during the coroutine.
    /// </summary>
    private string[,] sCSVAry;

    public GameObject goImg1, goImg2, goImg3, goBlood, goBlackFade, goBlackFadeLast;
    public GameObject goLabel;
    public GameObject goLabel2;
    public UILabel uilLabel;

    /// <summary>
    /// Set by the first SceneLoad_Next call so that a later skip or the end of the coroutine
    /// returns at once.
    /// </summary>
    private bool bAmEndFlg = false;

    // Use this for initialization
    void Start()
    {
        // The callback writes only when a time value arrives: FirstStartGame is set when it is
        // empty, together with UnityAnalyticsSaveFlg set to "000", and later launches leave both
        // as they are.
        HotelTimeManager.instance.GetNow(delegate (DateTime? Time)
        {
            if (Time.HasValue)
            {

                if (PlayerPrefs.GetString("FirstStartGame") == null ||
                    PlayerPrefs.GetString("FirstStartGame") == string.Empty)
                {
                    PlayerPrefs.SetString("FirstStartGame", Time.ToString());
                    PlayerPrefs.SetString("UnityAnalyticsSaveFlg", "000");


                }

            }
        });

        // スキップボタンの初期化
        SkipButtonEnable();

        AudioManager.instance._SetData("water", enumSoundType.SE);
        AudioManager.instance._SetData("dosa", enumSoundType.SE);
        AudioManager.instance._SetData("gutya", enumSoundType.SE);

        AudioManager.instance._PlayBGM("kowai", "no", 1.5f);
        // Loaded before the coroutine starts because fadeLabel reads sCSVAry.
        sCSVAry = AppManager.instance.LoadCSV("OP");
        uilLabel.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "op_01", 1);
           

        StartCoroutine(sc_startOP());
    }

    //OPを一度見ていればスキップボタンを表示
    private void SkipButtonEnable()
    {
        bool bFirstOPFlg = PPManager.instance.GetBool("Movie.OpeningSawitonce");
        // SceneLoad_Next saves this flag, so the skip button appears from the second viewing on.
        goTopObj.transform.Find("btn_Skip").gameObject.SetActive(bFirstOPFlg);
        

    }
    // スキップボタン
    public void btn_Skip()
    {
        AudioManager.instance._Play("button");
        SceneLoad_Next();
    }

    // OPを終わらせて次のシーンへ移動する処理
    public void SceneLoad_Next()
    {

        if (bAmEndFlg == true)
        {
            return;
        }

        bAmEndFlg = true;
        PPManager.instance.SetBool("Movie.OpeningSawitonce", true);
        // Coming from the gallery returns there; otherwise the still entry "op" is marked and
        // saved before the chapter title scene loads.
        if (SingletonMB<SceneLoadManager>.Instance.GetBeforeSceneName.CompareTo("Gallery") == 0)
        {
            AudioManager.instance._StopBGM(0.5f);
            SingletonMB<SceneLoadManager>.Instance.LoadScene_Gallery(0.5f);
        }
        else
        {
            AppManager.instance.SetStillData("op", '1');
            AppManager.instance.SaveStillData();
            AudioManager.instance._StopBGM(0.5f);
            SingletonMB<SceneLoadManager>.Instance.LoadScene_ChapterTitle(0.5f);
        }
    }
    /// <summary>
    /// スタート演出
    /// 
    /// </summary>
    /// <returns></returns> 
    private System.Collections.IEnumerator sc_startOP()
    {
        yield return new WaitForSeconds(1.0f);

        // Each fade here passes alpha 0 to 1, overriding fadeImg's default of 1 to 0.
        fadeImg(goImg1, "op01", 1, 2.0f, 0.0f, 1.0f);

        yield return new WaitForSeconds(2.0f);
        startVibe();

        AudioManager.instance._Play("gutya");

        iTween.ShakePosition((goImg1), iTween.Hash("x", 0.01f, "time", 0.7f));

        yield return new WaitForSeconds(1.5f);

        fadeLabel(goLabel, "op_01", 8, 2.0f, 0.0f, 1.0f);



        yield return new WaitForSeconds(4.0f);

        // Pictures use depth 1, text depth 8 and the black overlay depth 1050, so the overlay
        // covers both while it fades in and the picture and text fade out.
        fadeImg(goBlackFade, "black", 1050, 3.0f, 0.0f, 1.0f);
        goImg1.GetComponent<TweenAlpha>().PlayReverse();
        goLabel.GetComponent<TweenAlpha>().PlayReverse();


        yield return new WaitForSeconds(2.3f);

        goBlood.SetActive(true);

        yield return new WaitForSeconds(1.3f);
        AudioManager.instance._Play("water");
        goBlood.GetComponent<TweenPosition>().ResetToBeginning();
        goBlood.GetComponent<TweenPosition>().PlayForward();


        yield return new WaitForSeconds(1.3f);
        AudioManager.instance._Play("water");

        yield return new WaitForSeconds(0.7f);
        AudioManager.instance._Play("dosa");

        fadeImg(goImg1, "op04", 1, 2.0f, 0.0f, 1.0f);


        yield return new WaitForSeconds(2.0f);

        fadeLabel(goLabel, "op_02", 8, 2.0f, 0.0f, 1.0f);




        yield return new WaitForSeconds(4.0f);
        // The overlay's tween is reset before reuse so that this fade starts again from alpha 0.
        goBlackFade.GetComponent<TweenAlpha>().ResetToBeginning();
        fadeImg(goBlackFade, "black", 1050, 3.0f, 0.0f, 1.0f);


        yield return new WaitForSeconds(1.5f);

        goImg1.SetActive(false);
        goLabel.SetActive(false);



        yield return new WaitForSeconds(0.5f);

        fadeImg(goImg2, "op05", 1, 2.0f, 0.0f, 1.0f);

        yield return new WaitForSeconds(7.0f);

        goBlackFade.GetComponent<TweenAlpha>().ResetToBeginning();
        fadeImg(goBlackFade, "black", 1050, 4.0f, 0.0f, 1.0f);


        yield return new WaitForSeconds(2.0f);

        goImg2.SetActive(false);


        goImg3.SetActive(true);


        yield return new WaitForSeconds(8.0f);

        goBlackFade.GetComponent<TweenAlpha>().ResetToBeginning();
        fadeImg(goBlackFade, "black", 1050, 3.0f, 0.0f, 1.0f);

        yield return new WaitForSeconds(1.5f);

        goImg3.SetActive(false);



        fadeLabel(goLabel2, "op_03", 8, 3.0f, 0.0f, 1.0f);
        
        yield return new WaitForSeconds(4.0f);

        goBlackFadeLast.SetActive(true);


        yield return new WaitForSeconds(5.0f);

        // The waits before this call add up to 49.6 seconds (1.0 + 2.0 + 1.5 + 4.0 + ... + 4.0 +
        // 5.0).
        SceneLoad_Next();
    }

    /// <summary>
    /// 画像をフェードさせて表示する処理
    /// 
    /// </summary>
    private void fadeImg(GameObject goObj, string strSpriteName, int iDepth = 1, float fDuration = 2.0f, float fFrom = 1.0f, float fTo = 0.0f)
    {

        // The object must carry both a TweenAlpha and a UISprite. The sprite and depth are changed
        // and the object is activated before the tween is set up and played forward.
        TweenAlpha mFog = goObj.GetComponent<TweenAlpha>();


        goObj.GetComponent<UISprite>().depth = iDepth;
        goObj.GetComponent<UISprite>().spriteName = strSpriteName;
        goObj.SetActive(true);

        mFog.from = fFrom;
        mFog.to = fTo;
        mFog.duration = fDuration;
        mFog.PlayForward();

    }

    /// <summary>
    /// 文字をフェードさせて表示する処理
    /// 
    /// </summary>
    private void fadeLabel(GameObject goObj, string strTextIndexName, int iDepth = 1, float fDuration = 2.0f, float fFrom = 1.0f, float fTo = 0.0f)
    {

        UILabel mLabel = goObj.GetComponent<UILabel>();
        TweenAlpha mFog = goObj.GetComponent<TweenAlpha>();
        // Text comes from column 1 of the row keyed by strTextIndexName, so sCSVAry must already
        // be loaded.
        mLabel.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, strTextIndexName, 1);
        mLabel.depth = iDepth;

        goObj.SetActive(true);

        mFog.from = fFrom;
        mFog.to = fTo;
        mFog.duration = fDuration;
        mFog.PlayForward();

    }

    /// <summary>
    /// バイブレーションを起動する処理
    /// 
    /// </summary>
    private void startVibe()
    {
        // Vibrates only when the saved vibe setting is on.
        if (PPManager.instance.GetBool("Setting.VibeMode") == true)
        {

            Handheld.Vibrate();

        }
    }

}
