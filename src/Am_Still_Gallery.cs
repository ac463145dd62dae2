/*
 * Switches a full-view gallery still between zoom states with one clip, played with mPlayMode as
 * its second argument, and flips the zoom buttons and the listed hide objects around it.
 * Play_ZoomStill hides both buttons and raises the ray block. On a play where PlayReverse is
 * false, Animation_Finished shows the zoom-out button. On a play where PlayReverse is true,
 * Animation_Init restores the hide objects and the zoom-in button.
 */
using UnityEngine;

public class Am_Still_Gallery : AnimationManager
{
    private const string strAnimationName = "StillFullView_Gallery";

    [SerializeField]
    private GameObject goBtnZoomIn;
    [SerializeField]
    private GameObject goBtnZoomOut;

    [SerializeField]
    private GameObject[] goStillZoomHideObj;

    /// <summary>
    /// 非表示にするアクター部分のアクティブを切り替える
    /// </summary>
    /// <param name="mEnable"></param>
    private void StillZoomHideObjEnable(bool mEnable)
    {
        foreach (GameObject goTmp in goStillZoomHideObj)
        {
            goTmp.SetActive(mEnable);
        }
    }

    /// <summary>
    /// ズームイン/アウトするアニメーション
    /// </summary>
    /// <param name="mPlayMode"></param>
    public void Play_ZoomStill(bool mPlayMode)
    {
        RayBlock.instance.RayBlockActive(true);

        AudioManager.instance._Play("button");
        
        goBtnZoomIn.SetActive(false);
        goBtnZoomOut.SetActive(false);

        PlayAnimation(strAnimationName, mPlayMode, false, true);
        // The hide objects are turned off only when mPlayMode is false; they come back in
        // Animation_Init when PlayReverse is true.
        if (!mPlayMode)
        {
            StillZoomHideObjEnable(false);
        }
    }

    /// <summary>
    /// 開始処理
    /// </summary>
    public override void Animation_Init()
    {
        if (PlayReverse)
        {
            RayBlock.instance.RayBlockActive(false);

            StillZoomHideObjEnable(true);

            goBtnZoomIn.SetActive(true);
        }
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public override void Animation_Finished()
    {
        if (!PlayReverse)
        {
            RayBlock.instance.RayBlockActive(false);

            goBtnZoomOut.SetActive(true);
        }
    }
}
