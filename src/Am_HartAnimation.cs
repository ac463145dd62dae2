/*
 * Plays the "HartAnimation" clip, and when it finishes sends strFuncName as a message to goTaget.
 */
using UnityEngine;

public class Am_HartAnimation : AnimationManager
{
    public GameObject goTaget;
    public string strFuncName;
    private string PlayAmName_0 = "HartAnimation";

    public void LoveUPAnimationStart()
    {
        PlayAnimation(PlayAmName_0, false, false, true);
    }

    public override void Animation_Finished()
    {
        Call_SendMessage(goTaget, strFuncName);
    }
}
