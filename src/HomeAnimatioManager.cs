/*
 * Plays a home-screen intro clip named in the inspector and lets a shared skip panel cut it short.
 * StartAnimation clears the skip flag and runs IE_StartAnimation. On a play where PlayReverse is
 * false, Animation_Init lowers the ray block and sets the flag, and AnimationSkip acts only when
 * that flag and AnimationisPlaying are both true. Animation_Finished invokes ueAnimationFinish and
 * then lowers the ray block.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class HomeAnimatioManager : AnimationManager {

    /// <summary>
    /// プレイするアニメーション
    /// </summary>
    [SerializeField]
    protected string PlayAmName;

    /// <summary>
    /// アニメーションが終了したらイベントを実行
    /// </summary>
    [SerializeField]
    protected UnityEvent ueAnimationFinish;


    /// <summary>
    /// 一回でもアニメーションを実行したらスキップフラグをON
    /// </summary>
    private bool AnimationSkipFlg;

    /// <summary>
    /// アニメーションを開始する
    /// </summary>
    public virtual void StartAnimation()
    {
        // With an empty PlayAmName, both StartAnimation and InitAnimation do nothing, so the skip
        // flag keeps its old value.
        if (string.IsNullOrEmpty(PlayAmName)) return;
        AnimationSkipFlg = false;
        StartCoroutine("IE_StartAnimation");
    }

    /// <summary>
    /// アニメーションを初期化をする
    /// </summary>
    public virtual void InitAnimation()
    {
        if (string.IsNullOrEmpty(PlayAmName)) return;
        AnimationSkipFlg = false;
        PlayAnimation(PlayAmName, false, false, false);
    }


    /// <summary>
    /// アニメーションを再生する
    /// </summary>
    protected IEnumerator IE_StartAnimation()
    {
        RayBlock.instance.RayBlockActive(true);
        PlayAnimation(PlayAmName, false, false, false);
        // PlayAndStopAm is called with true 0.6 seconds after the first play. A skip inside that
        // window replays the clip while this coroutine is still pending.
        yield return new WaitForSeconds(0.6f);
        PlayAndStopAm(PlayAmName, true);
    }


    /// <summary>
    /// スキップパネルのタッチ処理
    /// </summary>
    public void AnimationSkip()
    {
        if (AnimationisPlaying 
            && AnimationSkipFlg)
        {
            Debug.Log("AnimationSkip");

              RayBlock.instance.RayBlockActive(true);
        
            PlayAnimation(PlayAmName, false, true);
        }
    }

    /// <summary>
    /// 開始処理
    /// </summary>
    /// <remarks>
    /// ここで再生終了時のフラグを変更
    /// </remarks>
    public override void Animation_Init()
    {
        if (!PlayReverse)
        {
            RayBlock.instance.RayBlockActive(false);
            AnimationSkipFlg = true;
        }
    }
    /// <summary>
    /// 終了処理
    /// </summary>
    /// <remarks>
    /// ここで終了時の呼び出し(UnityEvent)を実行
    /// </remarks>
    public override void Animation_Finished()
    {
        if (!PlayReverse)
        {
            if (null != ueAnimationFinish)
            {
                ueAnimationFinish.Invoke();
            }
            RayBlock.instance.RayBlockActive(false);
        }
    }
}
