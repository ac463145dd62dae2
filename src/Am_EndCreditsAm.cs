/*
 * Runs the end-credits scene: it starts the credits clip, begins the BGM after a short delay, and
 * lets returning players fast-forward or skip while the skip panel is visible. Finishing the clip
 * saves Common.EndCredits as 1, which unlocks fast-forward on later viewings, and then moves on to
 * the stage-clear scene.
 */
using UnityEngine;
using System.Collections;

public class Am_EndCreditsAm : AnimationManager
{
    [SerializeField] private GameObject SkipPanel = null;

    private int iEndCredits;
    private string PlayAmName_0 = "EndCreditsAm";
    

    // Use this for initialization
    void Start()
    {
        GlobalData.strBGMName = "a_endroll";
        AudioManager.instance._SetData_BGM(GlobalData.strBGMName, 1f, false, false);
        StartCoroutine("AmStart");
        // Read after the coroutine's first step, so iEndCredits is 0 on a first viewing and 1 once
        // the credits have been finished before.
        iEndCredits = PPManager.instance.GetInt("Common.EndCredits", 0);
    }
    // シーン遷移直後なので0.6秒遅らせて鳴らしている
    private IEnumerator AmStart()
    {
        PlayAnimation(PlayAmName_0, false, false, false);   //スキップ付き再生
        yield return new WaitForSeconds(0.6f);
        AudioManager.instance._Play(GlobalData.strBGMName, 1f);
        PlayAndStopAm(PlayAmName_0, true);
    }
    //間違えてスキップしないようにスキップさせない
    public void DontSkipFlg()
    {
        // Hiding the panel also disables AnimationSkipFlg and AnimationSkip, since both check
        // whether it is active.
        SkipPanel.SetActive(false);
    }
    //ムービーの時よりアニメーションの端で速度を変える
    public void AnimationSkipFlg(bool isPressed)
    {

        if (Am.isPlaying && iEndCredits == 1 && SkipPanel.activeSelf)//間違えてスキップしないようにスキップさせない
        { 
            if (isPressed)
            {
                // Holding speeds the clip up 50 times; for example, 60 seconds of credits pass in
                // 1.2 seconds, and releasing restores normal speed.
                Am[PlayAmName_0].speed = 50f;   
            }
            else
            {
                Am[PlayAmName_0].speed = 1f;
            }
        }
    }
	//速度を止めずに終了させる
    public void AnimationSkip()
    {
        if (SkipPanel.activeSelf)
        {
            Debug.Log("AnimationSkip");
            SkipPanel.SetActive(false);
            RayBlock.instance.RayBlockActive(true);//プレスさせない為に良い
            PlayAnimation(PlayAmName_0, false, true,true);   //スキップ付き再生(アニメーションの終わりに進む用)
        }
    }
    //どの経路でも始まりと終わりに呼ばれる
    public override void Animation_Finished()
    {
        if (PlayReverse) return;
        SkipPanel.SetActive(false);
        // Input stays blocked and the panel stays hidden until the scene load takes over.
        RayBlock.instance.RayBlockActive(true);
        PPManager.instance.SetInt("Common.EndCredits",1, true);
        SingletonMB<SceneLoadManager>.Instance.LoadScene_StageClear(0.5f);
    }

    public override void Animation_Init()
    {
        if (!PlayReverse) return;
        SkipPanel.SetActive(true);
    }
}
