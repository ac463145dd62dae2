// Stand-in for NGUI's EventDelegate: a callback held in the lists widgets and tweens call
// (UITweener.onFinished, UIProgressBar.onChange, UIToggle.onChange).
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;
	/// <summary>The inspector form a scene or prefab holds: a method named on a target, kept when the object is copied.</summary>
	[UnityEngine.SerializeField] UnityEngine.MonoBehaviour mTarget;
	[UnityEngine.SerializeField] string mMethodName;

	EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(UnityEngine.MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>Runs the callback; false when there is none.</summary>
	public bool Execute()
	{
		if (mCallback == null)
		{
			if (mTarget == null || mMethodName == null) return false;
			System.Reflection.MethodInfo m = UnityEngine.Player.FindMethod(mTarget.GetType(), mMethodName);
			if (m == null) return false;
			m.Invoke(mTarget, null);
			return true;
		}
		mCallback();
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj is EventDelegate del) return mCallback != null ? Equals(mCallback, del.mCallback) : del.mCallback == null && mTarget == del.mTarget && mMethodName == del.mMethodName;
		if (obj is Callback call) return Equals(mCallback, call);
		return false;
	}
	public override int GetHashCode() => mCallback != null ? mCallback.GetHashCode() : 0;

	/// <summary>Runs every delegate of the list, in order, on a copy: a callback may change the list.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	/// <summary>Empties the list and puts the callback in it alone.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		var del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(callback)) return d;
		var del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	/// <summary>Adds the delegate unless the list already holds it.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(ev)) return;
		list.Add(ev);
	}
}
