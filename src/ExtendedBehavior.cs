/*
 * Helpers for MonoBehaviours: TapNG and TapOK switch NGUI touch input off and on by toggling the
 * UICamera on the object tagged MainCamera, and Wait runs a callback after a delay through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class ExtendedBehavior : MonoBehaviour
{
	public void TapNG()
	{
		GameObject.FindWithTag("MainCamera").GetComponent<UICamera>().enabled = false;
	}
	
	public void TapOK()
	{
		GameObject.FindWithTag("MainCamera").GetComponent<UICamera>().enabled = true;
	}
	
	/// <param name="seconds">Seconds.</param>
	/// <param name="action">Action.</param>
	public void Wait(float seconds, System.Action action)
	{
		// Wait returns at once, and the callback runs on a later frame once the time has passed in
		// scaled time. The callback is dropped if this game object is deactivated or destroyed
		// first.
		StartCoroutine(_wait(seconds, action));
	}
	
	private IEnumerator _wait(float time, System.Action callback)
	{
		yield return new WaitForSeconds(time);
		callback();
	}
	
	/// <summary>
	/// 複数回試す.
	/// </summary>
	/// <param name="action">Action.</param>
	/// <param name="done">Done.</param>
	/// <param name="retryInterval">Retry interval.</param>
	/// <param name="retriesCount">Retries count.</param>
	public void Do(System.Action action, System.Action done, float retryInterval, int retriesCount = 3)
	{
		StartCoroutine(_do(action, done, retryInterval, retriesCount));
	}
	
	private IEnumerator _do(System.Action action, System.Action done, float retryInterval, int retriesCount)
	{
		var exceptions = new System.Collections.Generic.List<System.Exception> ();
		
		for (var i = 0; i < retriesCount; ++i) {
			if (i > 0)
			{ 
				yield return new WaitForSeconds(retryInterval);
			}
			try {
				action();
				break;
			} catch (System.Exception exc) {
				exceptions.Add (exc);
			}
		}
		
		if (exceptions.Count >= retriesCount)
		{
			done ();
		}
	}
}
