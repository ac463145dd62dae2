/*
 * Ramps a VignetteAndChromaticAberration effect's intensity from 0 to 1, or from 1 to 0, over a
 * given time using coroutines. After a further wait it sets the effect's enabled state and invokes
 * the stored callback. Each new play stops the previous outer coroutine and replaces the pending
 * callback, so only the latest request finishes normally. While enabled, the component exposes
 * itself through the static Instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class ImagEffectManagerForUICamera : MonoBehaviour {

	#region VACA
	[SerializeField]
	VignetteAndChromaticAberration VACATo;
	const float vacaStartSize = 0.0f;
	const float vacaEndSize = 1.0f;
	/// <summary>
	/// Ramp duration in seconds, shared by both directions; each play call sets it before starting
	/// its coroutine.
	/// </summary>
	float IE_Time = 0f;
	/// <summary>
	/// Handle of the running outer coroutine, kept so the next play can stop it; IE_VACADataEND
	/// clears it.
	/// </summary>
	IEnumerator IE_VACAData;
	public bool VACAEnable {
		set {
			VACATo.enabled = value;
		}
		get {
			return VACATo.enabled;
		}
	}
	#endregion

	#region Instance
	public static ImagEffectManagerForUICamera Instance {
		get {
			return instance;
		}
	}
	static ImagEffectManagerForUICamera instance = null;

	void OnEnable() {
		instance = this;
	}

	void OnDisable(){
		// Clears the static reference even if another enabled instance assigned itself after this
		// one.
		instance = null;
	}
	#endregion

	[HideInInspector]
	public delegate void EventCallback();
	EventCallback Evcallbacks = () =>
	{
		// 何も処理しない関数
	};

	void Start()
	{
	}


	#region CallBack
	void AddEventCallback(ImagEffectManagerForUICamera.EventCallback callback)
	{
		// Removing the whole invocation list first means only the newest callback stays; the
		// default no-op is dropped as well.
		DeleteEventCallback ();
		Evcallbacks += callback;
	}

	public void DeleteEventCallback(){
		// RemoveAll of a delegate's list from itself leaves null.
		Evcallbacks = (ImagEffectManagerForUICamera.EventCallback)System.Delegate.RemoveAll(Evcallbacks, Evcallbacks);
	}

	static EventCallback ack;
	#endregion

	/// <summary>
	/// Final step of both sequences: enabled ends true after the forward ramp and false after the
	/// reverse, then the handle is cleared before the callback runs.
	/// </summary>
	void IE_VACADataEND(bool Enable)
	{
		VACAEnable = Enable;
		IE_VACAData = null;
		Evcallbacks ();
	}
	public void VACAOnePlay(float mTime,EventCallback callback, float mWait = 1f)
	{
		AddEventCallback (callback);
		IE_Time = mTime;
		if (IE_VACAData != null) StopCoroutine (IE_VACAData);
		IE_VACAData = IE_VACAPlay (mWait);
		VACAEnable = true;
		StartCoroutine (IE_VACAData);
	}
	public void VACAOnePlayReverse(float mTime,EventCallback callback, float mWait = 1f)
	{
		AddEventCallback (callback);
		IE_Time = mTime;
		if (IE_VACAData != null) StopCoroutine (IE_VACAData);
		IE_VACAData = IE_VACAOnePlayReverse (mWait);
		VACAEnable = true;
		StartCoroutine (IE_VACAData);
	}

	IEnumerator IE_VACAPlay(float mPingWait)
	{
		yield return StartCoroutine (IE_VACAPlay ());
		yield return new WaitForSeconds (mPingWait);
		IE_VACADataEND (true);
	}
	IEnumerator IE_VACAOnePlayReverse(float mPingWait)
	{
		yield return StartCoroutine (IE_VACAReverse ());
		yield return new WaitForSeconds (mPingWait);
		IE_VACADataEND (false);
	}
	IEnumerator IE_VACAPlay()
	{
		float StartTime = Time.time;
		float fCount = Time.time - StartTime;
		while (fCount < IE_Time) {
			fCount = Time.time - StartTime;
			// Since end minus start is 1, this is fCount / IE_Time; with IE_Time 2, at 0.5 s the
			// intensity is 0.25. The last frame can overshoot past 1, so the value is set to
			// exactly 1 afterwards; with IE_Time 0 the loop is skipped.
			VACATo.intensity = fCount/(IE_Time/(vacaEndSize-vacaStartSize));
			yield return null;
		}
		VACATo.intensity = 1f;
	}
	IEnumerator IE_VACAReverse()
	{
		float StartTime = Time.time;
		float fCount = Time.time - StartTime;
		while (fCount < IE_Time) {
			fCount = Time.time - StartTime;
			// The mirror image of the forward ramp: with IE_Time 2, at 0.5 s the intensity is
			// 0.75, and it ends at exactly 0.
			VACATo.intensity = 1f - (fCount/(IE_Time/(vacaEndSize-vacaStartSize)));
			yield return null;
		}
		VACATo.intensity = 0f;
	}
}
