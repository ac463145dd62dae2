/*
 * Holds handlers for tween-finished events. They hide or destroy DestroyObj, or this object when
 * DestroyObj is null, and some fire UeEndEvent first. The AwakeStart flag sets the sprite and
 * collider in Awake. After a 0.1 s delay in Start it also switches the sprite, collider and
 * TweenAlpha, so with AwakeStart false all three stay off.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;



[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(TweenAlpha))]
[RequireComponent(typeof(UISprite))]

public class AfterTweenManager : MonoBehaviour {
    public GameObject DestroyObj;  // 外から破壊させたい場合は使用しよう
    public UnityEvent UeEndEvent;
    public bool     AwakeStart = true;

    void Awake()
    {
        // Awake runs before Start's delay, so the sprite and collider match AwakeStart from the
        // first frame.
        gameObject.GetComponent<BoxCollider>().enabled = AwakeStart;
        gameObject.GetComponent<UISprite>().enabled = AwakeStart;
    }

    IEnumerator Start()
    {
        // The TweenAlpha is switched only here, 0.1 s after Start begins.
        yield return new WaitForSeconds(0.1f);
        TweenEnable(AwakeStart);
    }

    private void TweenEnable(bool mView)
    {
        gameObject.GetComponent<UISprite>().enabled = mView;
        gameObject.GetComponent<TweenAlpha>().enabled = mView;
        gameObject.GetComponent<BoxCollider>().enabled = mView;
    }

    public void offAfterTweenObj()
    {
		if (null == DestroyObj)
		{
			gameObject.SetActive(false);
		}
		else
		{
			DestroyObj.SetActive(false);
		}
    }


    public void destroyAfterTween()
    {
        // UeEndEvent fires before Destroy, while the target still exists.
        if (UeEndEvent != null)
        {
            UeEndEvent.Invoke();
        }
		if (null == DestroyObj)
		{
			Destroy(gameObject);
		}
		else
		{
			Destroy(DestroyObj);
		}
    }

    public void noActAfterTween()
    {
        if (UeEndEvent != null)
        {
            UeEndEvent.Invoke();
        }
    }

    public void destroyAfterTweenEffect()
    {
        // Because the coroutine is started by name, StopCoroutine("sc_destroyObj") can cancel it.
        StartCoroutine("sc_destroyObj");
    }

    IEnumerator sc_destroyObj()
    {
        TweenAlpha twaObj = gameObject.GetComponent<TweenAlpha>();
        // The duration is read before PlayReverse so the wait covers one full fade back; for
        // example, a duration of 0.5 waits 0.5 s before the event and the destroy.
        float fTweenTime = twaObj.duration;
        twaObj.PlayReverse();
        yield return new WaitForSeconds(fTweenTime);
        if (UeEndEvent != null)
        {
            UeEndEvent.Invoke();
        }
        if (null == DestroyObj)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(DestroyObj);
        }
    }
}
