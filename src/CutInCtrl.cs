/*
 * Plays a level-up cut-in in two phases of NGUI position tweens. Start brings the character in
 * from the left (x -649 to 100 in 0.15 s) and the background behind it (x -838 to -82, starting
 * 0.15 s later). moveSecond and moveBgSecond then continue from those end points with slow drifts.
 * When the character drift ends, the parent alpha tween is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutInCtrl : MonoBehaviour
{
    private SM_MyRoom gcGame;

    public TweenPosition twpCharaObj;
    public TweenPosition twpBgObj;
    public TweenAlpha twaParrent;
    public GameObject goShadow;
    public GameObject goParticleKira;
    public GameObject goSerif;

	public float fCharaImgYpos;


    void Start ()
    {
        gcGame = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SM_MyRoom>();
        setTweenPos(twpCharaObj,new Vector3(-649, fCharaImgYpos, 0), new Vector3(100, fCharaImgYpos, 0), 0.15f, 0f);
        setTweenPos(twpBgObj, new Vector3(-838, 0, 0), new Vector3(-82, 0, 0), 0.15f, 0.15f);
    }

    public void moveSecond()
    {
        setTweenPos(twpCharaObj, new Vector3(100, fCharaImgYpos, 0), new Vector3(158, fCharaImgYpos, 0), 3f, 0f);
        // Clearing first leaves twaParrentStart as the only finish handler, so the fade is enabled
        // once and any earlier handler does not fire again.
        twpCharaObj.RemoveAllDelegateOnFinish();
        EventDelegate.Add(twpCharaObj.onFinished, twaParrentStart);
        reStartTwp(twpCharaObj);
        goShadow.SetActive(true);
        goParticleKira.SetActive(true);
        StartCoroutine(sc_serifStart());
    }

    IEnumerator sc_serifStart()
    {
        yield return new WaitForSeconds(0.2f);
        goSerif.SetActive(true);
    }

    public void moveBgSecond()
    {
        setTweenPos(twpBgObj, new Vector3(-82, 0, 0), new Vector3(125, 0, 0), 3.5f, 0f);
        twpBgObj.RemoveAllDelegateOnFinish();
        reStartTwp(twpBgObj);
    }

    void setTweenPos(TweenPosition twpObj, Vector3 v3SPos, Vector3 v3EPos, float fDuration, float fStartDelay)
    {
        twpObj.from = v3SPos;
        twpObj.to = v3EPos;
        twpObj.duration = fDuration;
        twpObj.delay = fStartDelay;
    }

    void reStartTwp(TweenPosition twpObj)
    {
        twpObj.ResetToBeginning();
        twpObj.PlayForward();
    }

    void twaParrentStart()
    {
        twaParrent.enabled = true;
    }

    /// <summary>
    /// Uses gcGame from Start, so this must not run before Start. The help-character scene is
    /// started first, then the parent, and with it this whole cut-in, is destroyed.
    /// </summary>
    public void destroyObj()
    {
        gcGame.startHelpCharaScene();
        Destroy(gameObject.transform.parent.gameObject);
    }
}
