/*
 * Plays one named clip forward or backward while RayBlock swallows touches, then lifts the block
 * and fires Evcallbacks from the animation event that ends that direction.
 */
using UnityEngine;


public class Am_Common : AnimationManager
{
    [SerializeField] private string strAnimationName = string.Empty;


    /// <summary>アニメーションの再生。正再生</summary>
    public void PlayAnimation_Forward()
    {
        // An empty clip name makes both play methods do nothing, so input is never blocked.
        if (string.IsNullOrEmpty(strAnimationName)) return;
        RayBlock.instance.RayBlockActive(true);
        PlayAnimation(strAnimationName, false, false, true);
    }

    /// <summary>逆再生</summary>
    public void PlayAnimation_Reverse()
    {
        if (string.IsNullOrEmpty(strAnimationName)) return;
        RayBlock.instance.RayBlockActive(true);
        PlayAnimation(strAnimationName, true, false, true);
    }

    /// <summary>アニメーションイベント用</summary>
    public virtual void Animation_Init()
    {
        // Reverse play ends on the first frame, so here the start event is the finish point;
        // forward play ignores it.
        if (!PlayReverse) return;
        RayBlock.instance.RayBlockActive(false);
        if (Evcallbacks != null) Evcallbacks();
    }

    /// <summary>アニメーションイベント用</summary>
    public virtual void Animation_Finished()
    {
        if (PlayReverse) return;
        RayBlock.instance.RayBlockActive(false);
        if (Evcallbacks != null) Evcallbacks();
    }


}
