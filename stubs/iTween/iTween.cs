// Stand-in for iTween, the tweening library: each call adds an iTween component to the target,
// which on the frame loop (stubs/UnityEngine/Player.cs) moves the target, shakes it or moves a
// value over "time" seconds after "delay", with the ease given (linear when none is given), and
// calls "onstart"/"onupdate"/"oncomplete" by SendMessage on "onstarttarget"/"onupdatetarget"/
// "oncompletetarget" (or the target itself) with "onstartparams"/"onupdateparams"/
// "oncompleteparams" (a ValueTo passes its current value to onupdate), or calls them directly when
// they are delegates. Argument names are read in any letter case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// This stub has only three ease types and two loop types, while iTween itself offers many more
	/// eases, such as easeOutExpo, and a pingPong loop.
	/// </summary>
	public enum EaseType { linear, easeOutQuart, easeInOutSine }
	public enum LoopType { none, loop }

	/// <summary>Makes the argument table from name, value, name, value...</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		// When the argument count is odd, this stub silently drops the last argument, whereas
		// iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", "to", args);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", "to", args);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, "shake", "position", args);
	public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, "shake", "rotation", args);

	/// <summary>Stops every tween running.</summary>
	public static void Stop()
	{
		foreach (iTween t in FindObjectsOfType<iTween>()) t.Dispose();
	}

	/// <summary>Stops the target's tweens of a type ("move", "shake", "value"), or of a type and method ("shakeposition").</summary>
	public static void Stop(GameObject target, string type)
	{
		string name = (type ?? "").ToLowerInvariant();
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.type == name || t.type + t.method == name) t.Dispose();
	}

	static void Launch(GameObject target, string type, string method, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.duration = t.Float("time", 1f);
		t.delayLeft = t.Float("delay", 0f);
		// With no easetype given, this stub tweens linearly, whereas iTween defaults to
		// easeOutExpo.
		t.ease = t.EnumArg("easetype", EaseType.linear);
		t.loop = t.EnumArg("looptype", LoopType.none);
	}

	string type = "", method = "";
	readonly Hashtable args = new Hashtable();
	float duration, delayLeft, elapsed;
	EaseType ease;
	LoopType loop;
	bool begun, stopped;

	// What the tween runs between, taken when it begins.
	Vector3 startPos, endPos, shakeAmount;
	Quaternion startRot;
	Vector3[] path;
	object fromValue, toValue;

	bool IsLocal => args["islocal"] is bool b && b;

	float Float(string key, float fallback) => args[key] == null ? fallback : Convert.ToSingle(args[key]);

	T EnumArg<T>(string key, T fallback) where T : struct
	{
		object v = args[key];
		if (v is T t) return t;
		return v is string s && System.Enum.TryParse(s, true, out T parsed) ? parsed : fallback;
	}

	void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (delayLeft > 0f)
		{
			delayLeft -= dt;
			if (delayLeft > 0f) return;
			dt = -delayLeft;
		}
		if (!begun) Begin();
		if (stopped) return;
		elapsed += dt;
		float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(p);
		if (stopped) return;
		if (p < 1f) return;
		if (loop == LoopType.loop)
		{
			elapsed = 0f;
			return;
		}
		stopped = true;
		Callback("oncomplete", null);
		Destroy(this);
	}

	void Begin()
	{
		begun = true;
		Transform tr = transform;
		startPos = IsLocal ? tr.localPosition : tr.position;
		startRot = IsLocal ? tr.localRotation : tr.rotation;
		switch (type)
		{
			case "move":
				if (args["path"] is Vector3[] nodes) path = nodes;
				else if (args["path"] is Transform[] points) path = points.Select(p => p.position).ToArray();
				else if (args.ContainsKey("path")) path = new Vector3[0];
				endPos = args["position"] is Transform target ? target.position
					: args["position"] is Vector3 v ? v : startPos;
				if (args["x"] != null) endPos.x = Float("x", 0f);
				if (args["y"] != null) endPos.y = Float("y", 0f);
				if (args["z"] != null) endPos.z = Float("z", 0f);
				break;
			case "shake":
				shakeAmount = args["amount"] is Vector3 a ? a : Vector3.zero;
				if (args["x"] != null) shakeAmount.x = Float("x", 0f);
				if (args["y"] != null) shakeAmount.y = Float("y", 0f);
				if (args["z"] != null) shakeAmount.z = Float("z", 0f);
				break;
			case "value":
				fromValue = args["from"];
				toValue = args["to"];
				break;
		}
		Callback("onstart", null);
	}

	float Eased(float p)
	{
		switch (ease)
		{
			case EaseType.easeOutQuart: return 1f - (1f - p) * (1f - p) * (1f - p) * (1f - p);
			case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * p) - 1f) / 2f;
			default: return p;
		}
	}

	void Apply(float p)
	{
		float e = Eased(p);
		object value = null;
		switch (type)
		{
			case "move":
				if (path != null) MoveAlongPath(e);
				else SetPosition(Vector3.LerpUnclamped(startPos, endPos, e));
				break;
			case "shake":
				if (p >= 1f)
				{
					if (method == "position") SetPosition(startPos); else SetRotation(startRot);
					break;
				}
				float left = 1f - p;
				var offset = new Vector3(UnityEngine.Random.Range(-shakeAmount.x, shakeAmount.x) * left,
					UnityEngine.Random.Range(-shakeAmount.y, shakeAmount.y) * left,
					UnityEngine.Random.Range(-shakeAmount.z, shakeAmount.z) * left);
				if (method == "position") SetPosition(startPos + offset);
				else SetRotation(startRot * Quaternion.Euler(offset));
				break;
			case "value":
				value = Between(fromValue, toValue, e);
				break;
		}
		Callback("onupdate", value);
	}

	static object Between(object from, object to, float e)
	{
		if (from is Vector3 v0 && to is Vector3 v1) return Vector3.LerpUnclamped(v0, v1, e);
		if (from is Color c0 && to is Color c1) return new Color(Mathf.LerpUnclamped(c0.r, c1.r, e), Mathf.LerpUnclamped(c0.g, c1.g, e),
			Mathf.LerpUnclamped(c0.b, c1.b, e), Mathf.LerpUnclamped(c0.a, c1.a, e));
		return Mathf.LerpUnclamped(Convert.ToSingle(from), Convert.ToSingle(to), e);
	}

	/// <summary>Moves along the path's straight legs at an even speed, facing the way it goes when "orienttopath" is set.</summary>
	void MoveAlongPath(float e)
	{
		// This stub moves in straight lines between the points, while iTween moves along a curve
		// through them.
		if (path.Length == 0) return;
		if (path.Length == 1) { SetPosition(path[0]); return; }
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float along = total * e;
		int leg = 1;
		for (; leg < path.Length - 1; leg++)
		{
			float len = Vector3.Distance(path[leg - 1], path[leg]);
			if (along <= len) break;
			along -= len;
		}
		Vector3 a = path[leg - 1], b = path[leg];
		float legLen = Vector3.Distance(a, b);
		SetPosition(legLen > 0f ? Vector3.LerpUnclamped(a, b, along / legLen) : b);
		Vector3 d = (b - a).normalized;
		if (args["orienttopath"] is bool orient && orient && d != Vector3.zero)
			SetRotation(Quaternion.Euler(-(float)Math.Asin(d.y) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f));
	}

	void SetPosition(Vector3 v)
	{
		if (IsLocal) transform.localPosition = v; else transform.position = v;
	}

	void SetRotation(Quaternion q)
	{
		if (IsLocal) transform.localRotation = q; else transform.rotation = q;
	}

	void Callback(string name, object value)
	{
		object call = args[name];
		if (call == null) return;
		object param = args.ContainsKey(name + "params") ? args[name + "params"] : value;
		if (call is Action<object> action) { action(param); return; }
		if (call is Delegate d) { d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : new[] { param }); return; }
		GameObject target = args[name + "target"] as GameObject ?? gameObject;
		if (param == null) target.SendMessage(call.ToString(), SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(call.ToString(), param, SendMessageOptions.DontRequireReceiver);
	}
}
