/*
 * Starts a named still-image animation and stops it, calling TapOK before Am.Stop() when stopping.
 */
using UnityEngine;

public class Am_Still : AnimationManager
{
    public void Play_OpenStill(string strAnimationName)
    {
        PlayAnimation(strAnimationName, false, false);
    }

    public void Stop_OpenStill()
    {
        TapOK();
        Am.Stop();
    }

}
