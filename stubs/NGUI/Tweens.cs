// Stand-in for NGUI's tweens: UITweener and TweenPosition, TweenAlpha, TweenScale, TweenColor,
// TweenRotation. Each is a MonoBehaviour whose Update, on the frame loop, moves its value from
// `from` to `to` over `duration` seconds after `delay`, shaped by animationCurve; a Once tween
// that reaches its end disables itself and then runs its onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public AnimationCurve animationCurve = Linear();
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] float mFactor;
	[SerializeField] float mDirection = 1f;
	bool mStarted;
	float mStartTime;

	static AnimationCurve Linear() => new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += (duration > 0f ? 1f / duration : 1000f) * mDirection * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDirection = -mDirection; }
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor);
	}

	void Sample(float factor)
	{
		float val = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val);
	}

	/// <summary>Puts the tweened value at the given point of the way from `from` (0) to `to` (1).</summary>
	protected abstract void OnUpdate(float factor);

	public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);
	public void AddOnFinished(EventDelegate del) => EventDelegate.Add(onFinished, del);

	public void Play() => Play(true);
	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);
	void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Goes back to the start of the current direction (from when forward, to when reversed); the delay applies again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	/// <summary>Gets or adds the tween on the object and starts it afresh, forward, once, over the duration.</summary>
	protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.delay = delay;
		comp.style = Style.Once;
		comp.animationCurve = Linear();
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	/// <summary>A tween begun with no duration jumps to its end at once.</summary>
	protected static void FinishIfInstant(UITweener comp)
	{
		if (comp.duration > 0f) return;
		comp.mFactor = 1f;
		comp.Sample(1f);
		comp.enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) => transform.localPosition = from * (1f - factor) + to * factor;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration, 0f);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		FinishIfInstant(comp);
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) => transform.localScale = from * (1f - factor) + to * factor;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration, 0f);
		comp.from = go.transform.localScale;
		comp.to = scale;
		FinishIfInstant(comp);
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) =>
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
}

/// <summary>Tweens the alpha of the widget or panel on the object (or else the first one under it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect Rect() => GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();

	protected override void OnUpdate(float factor)
	{
		UIRect rect = Rect();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
		UIRect rect = comp.Rect();
		comp.from = rect != null ? rect.alpha : 1f;
		comp.to = alpha;
		FinishIfInstant(comp);
		return comp;
	}
}

/// <summary>Tweens the colour of the widget on the object (or else the first one under it).</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}
