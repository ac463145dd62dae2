/*
 * Replays a short pop-in each time the object is enabled: after 0.1 s it rises from y 80 to 100
 * and fades in from 0 to 1 over 0.1 s. thisTweenEnd hides it 1 s later, ready to replay on the
 * next enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExIconAnimCtrl : MonoBehaviour
{
    public TweenPosition twpObj;
    public TweenAlpha twaObj;

    void OnEnable ()
    {
        twpObj.delay = 0.1f;
        twaObj.delay = 0.1f;
        twpObj.from.y = 80f;
        twpObj.to.y = 100f;
        twpObj.duration = 0.1f;
        twaObj.from = 0f;
        twaObj.to = 1f;
        twaObj.duration = 0.1f;
        twpObj.ResetToBeginning();
        twaObj.ResetToBeginning();
        twpObj.PlayForward();
        twaObj.PlayForward();
    }

    public void thisTweenEnd()
    {
        StartCoroutine(sc_tweenEnd());
    }

    IEnumerator sc_tweenEnd()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
