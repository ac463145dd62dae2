/*
 * Animates Unity standard-asset image effects with coroutines: blur size and
 * vignette/chromatic-aberration intensity ramp up or down, and sepia can be switched on and off.
 * Each public Blur* or VACA* call registers the callback, replacing any earlier one, and stores
 * the duration in IE_Time. It then stops the running coroutine of its kind, enables the effect and
 * starts a composite coroutine. That coroutine ramps, waits, then calls the matching *DataEND
 * method, which sets the final enabled state and invokes the callback. Blur and VACA share IE_Time
 * and the single callback slot, so a call of one kind replaces the duration and callback the other
 * is using. Instance points to the enabled manager.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class ImagEffectManager : MonoBehaviour {


    [SerializeField]
    private BlurOptimized BlurOp;

    [SerializeField]
    private SepiaTone SepiaTo;

    [SerializeField]
    private VignetteAndChromaticAberration VACATo;
    /// <summary>
    /// Blur ramps between size 0 and 6.
    /// </summary>
    private const float blurStartSize = 0.0f;
    private const float blurEndSize = 6.0f;


    private float IE_Time;

    private IEnumerator IE_BlurData;

    private IEnumerator IE_VACAData;

    private const float vacaStartSize = 0.0f;

    private float vacaEndSize = 0.538f;



    private static ImagEffectManager instance = null;
    private static EventCallback vy;
    [HideInInspector]
    public delegate void EventCallback();
    /// <summary>
    /// Starts as a no-op delegate, so the end handlers can invoke it before any callback is added.
    /// </summary>
    private EventCallback Evcallbacks = () => { return; };

	public bool BlurOptimizedEnable
	{
		get
		{
			return this.BlurOp.enabled;
		}
		set
		{
			this.BlurOp.enabled = value;
		}
	}

	public bool SepiaToneEnable
	{
		get
		{
			return this.SepiaTo.enabled;
		}
		set
		{
			this.SepiaTo.enabled = value;
		}
	}

    public bool VACAEnable
    {
        get
        {
            return this.VACATo.enabled;
        }
        set
        {
            this.VACATo.enabled = value;
        }
    }

	public static ImagEffectManager Instance
	{
		get
		{
			return ImagEffectManager.instance;
		}
	}

    private void OnEnable()
    {
        ImagEffectManager.instance = this;
	}

	private void OnDisable()
	{
        ImagEffectManager.instance = null;
	}

	private void Start()
	{
	}

	private void AddEventCallback(EventCallback callback)
	{
		// Clearing first leaves exactly the new callback registered. A null callback therefore
		// leaves Evcallbacks null, and the end handler would then throw when invoking it.
		this.DeleteEventCallback();
		this.Evcallbacks = (EventCallback)Delegate.Combine(this.Evcallbacks, callback);
	}

	public void DeleteEventCallback()
	{
		// RemoveAll of a delegate from itself removes every entry and leaves null. After calling
		// this, the next animation end throws unless a callback is added again.
		this.Evcallbacks = (Delegate.RemoveAll(this.Evcallbacks, this.Evcallbacks) as EventCallback);
	}









    /// <summary>
    /// Ramps blur up over mTime, holds for mWait, ramps back down over mTime, then disables blur
    /// and fires the callback.
    /// </summary>
    public void BlurPing(float mTime, EventCallback callback, float mWait = 1.0f)
    {
        this.AddEventCallback(callback);

        this.IE_Time = mTime;

        bool BlurFlg = true;
        if (this.IE_BlurData != null)
        {
            // A replaced animation is stopped before its end handler runs, so its callback never
            // fires.
            StopCoroutine(this.IE_BlurData);
        }
        this.IE_BlurData = this.IE_BlurPing(mWait);

		if (BlurFlg == true) {
            this.BlurOptimizedEnable = true;
            StartCoroutine(this.IE_BlurData);
		}
    }

    /// <summary>
    /// Ramps blur up, waits mWait, then fires the callback with blur left enabled at full size.
    /// </summary>
    public void BlurOnePlay(float mTime, EventCallback callback, float mWait = 1.0f)
    {
        this.AddEventCallback(callback);

        this.IE_Time = mTime;

        bool BlurFlg = true;
        if (this.IE_BlurData != null)
        {
            StopCoroutine(this.IE_BlurData);
        }
        this.IE_BlurData = this.IE_BlurOnePlay(mWait);

		if (BlurFlg == true) {
            this.BlurOptimizedEnable = true;
            StartCoroutine(this.IE_BlurData);
		}
    }

    /// <summary>
    /// Ramps blur down from full size, waits mWait, then disables blur and fires the callback.
    /// </summary>
    public void BlurOnePlayReverse(float mTime, EventCallback callback, float mWait = 1.0f)
    {
        this.AddEventCallback(callback);

        this.IE_Time = mTime;

        bool BlurFlg = true;
        if (this.IE_BlurData != null)
        {
            StopCoroutine(this.IE_BlurData);
        }
        this.IE_BlurData = this.IE_BlurOnePlayReverse(mWait);

		if (BlurFlg == true) {
            this.BlurOptimizedEnable = true;
            StartCoroutine(this.IE_BlurData);
		}
    }


    /// <summary>
    /// Clearing IE_BlurData marks that no blur coroutine is running before the callback runs.
    /// </summary>
    private void IE_BlurDataEND(bool Enable)
    {
        this.BlurOptimizedEnable = Enable;
        this.IE_BlurData = null;
        this.Evcallbacks();
    }

    private void IE_VACADataEND(bool Enable)
    {
        this.VACAEnable = Enable;
        this.IE_VACAData = null;
        this.Evcallbacks();
    }

    //ピンポンBlur
    private IEnumerator IE_BlurPing(float mPingWait)
    {
        yield return StartCoroutine(this.IE_BlurPlay());
        yield return new WaitForSeconds(mPingWait);
        yield return StartCoroutine(this.IE_BlurReverse());

        this.IE_BlurDataEND(false);
    }


    //リループなしBlur
    private IEnumerator IE_BlurOnePlay(float mPingWait)
    {
        yield return StartCoroutine(this.IE_BlurPlay());
        yield return new WaitForSeconds(mPingWait);
        this.IE_BlurDataEND(true);
    }


    //リループなしBlur
    private IEnumerator IE_BlurOnePlayReverse(float mPingWait)
    {
        yield return StartCoroutine(this.IE_BlurReverse());
        yield return new WaitForSeconds(mPingWait);
        this.IE_BlurDataEND(false);
    }

    //BlurがかかるプレイBlur
    private IEnumerator IE_BlurPlay()
    {

        float StartTime = Time.time;
        float fCount = Time.time - StartTime;
        while (fCount < this.IE_Time)
        {
            fCount = Time.time - StartTime;
            // Size is fCount*6/IE_Time. For example, with IE_Time 2 the size is 3 after 1 second.
            // An IE_Time of 0 skips the loop entirely.
            this.BlurOp.blurSize = fCount / (this.IE_Time / blurEndSize);
            yield return null;
        }
        // The last frame can overshoot 6, so the size is pinned to the end value once the loop
        // exits.
        this.BlurOp.blurSize = blurEndSize;

    }

    //Blurが外れるプレイBlur
    private IEnumerator IE_BlurReverse()
    {

        float StartTime = Time.time;
        float fCount = Time.time - StartTime;
        while (fCount < this.IE_Time)
        {
            fCount = Time.time - StartTime;
            // The mirror of the ramp-up, going from 6 toward 0.
            this.BlurOp.blurSize = blurEndSize - (fCount / (this.IE_Time / blurEndSize));
            yield return null;
        }
        this.BlurOp.blurSize = blurStartSize;

    }

    /// <summary>
    /// mKouka is the target intensity, 0.538 by default.
    /// </summary>
    public void VACAOnePlay(float mTime, EventCallback callback, float mWait = 1.0f, float mKouka = 0.538f)
    {
        this.AddEventCallback(callback);

        this.IE_Time = mTime;

        bool BlurFlg = true;
        if (this.IE_VACAData != null)
        {
            StopCoroutine(this.IE_VACAData);
        }
        this.IE_VACAData = this.IE_VACAPlay(mWait, mKouka);

        if (BlurFlg == true)
        {
            this.VACAEnable = true;
            StartCoroutine(this.IE_VACAData);
        }
    }

    public void VACAOnePlayReverse(float mTime, EventCallback callback, float mWait = 1.0f, float mKouka = 0.538f)
    {
        this.AddEventCallback(callback);

        this.IE_Time = mTime;

        bool BlurFlg = true;
        if (this.IE_VACAData != null)
        {
            StopCoroutine(this.IE_VACAData);
        }
        this.IE_VACAData = this.IE_VACAOnePlayReverse(mWait, mKouka);

        if (BlurFlg == true)
        {
            this.VACAEnable = true;
            StartCoroutine(this.IE_VACAData);
        }
    }

    //リループなしVACA
    private IEnumerator IE_VACAPlay(float mPingWait, float mKouka)
    {
        // This calls the one-argument overload, which performs the actual ramp.
        yield return StartCoroutine(this.IE_VACAPlay(mKouka));
        yield return new WaitForSeconds(mPingWait);
        this.IE_VACADataEND(true);
    }


    //リループなしVACA
    private IEnumerator IE_VACAOnePlayReverse(float mPingWait, float mKouka)
    {
        yield return StartCoroutine(this.IE_VACAReverse(mKouka));
        yield return new WaitForSeconds(mPingWait);
        this.IE_VACADataEND(false);
    }

    //VACAがかかるプレイVACA
    private IEnumerator IE_VACAPlay(float mKouka)
    {

        float StartTime = Time.time;
        float fCount = Time.time - StartTime;
        while (fCount < this.IE_Time)
        {
            fCount = Time.time - StartTime;
            if (((fCount / (this.IE_Time / mKouka)) > 1))
            {
                this.VACATo.intensity = mKouka;
                break;
            }
            // Intensity is fCount*mKouka/IE_Time. For example, with IE_Time 2 and mKouka 0.538 it
            // is 0.269 after 1 second. No value is assigned after the loop, so the intensity left
            // is the last one computed inside it.
            this.VACATo.intensity = fCount / (this.IE_Time / mKouka);
            yield return null;
        }
    }

    //VACAが外れるプレイVACA
    private IEnumerator IE_VACAReverse(float mKouka)
    {

        float StartTime = Time.time;
        float fCount = Time.time - StartTime;
        while (fCount < this.IE_Time)
        {
            fCount = Time.time - StartTime;
            this.VACATo.intensity = mKouka - (fCount / (this.IE_Time / mKouka));
            yield return null;
        }
        // The reverse ramp always ends at intensity 0.
        this.VACATo.intensity = 0;

    }

    /// <summary>
    /// Debug controls step intensity by 0.01 and show the value in the label named "EffectValue".
    /// </summary>
    public void addValue()
    {
        VACATo.intensity += 0.01f;
        GameObject.Find("EffectValue").GetComponent<UILabel>().text = VACATo.intensity.ToString();
    }

    public void mainasuValue()
    {
        VACATo.intensity -= 0.01f;
        GameObject.Find("EffectValue").GetComponent<UILabel>().text = VACATo.intensity.ToString();
    }

    public void ichiValue()
    {
        VACATo.intensity = 1;
        GameObject.Find("EffectValue").GetComponent<UILabel>().text = VACATo.intensity.ToString();
    }
}
