/*
 * Restarts the UISpriteAnimation from its first frame, schedules the next restart with Invoke
 * after a random 1.5 to 4 seconds, and cancels the pending call when destroyed.
 */
using UnityEngine;

public class RandomSpriteAnimManager : MonoBehaviour {

	private UISpriteAnimation uisaObj;
	private float fDuration;

	// Use this for initialization
	void Start () {

		uisaObj = gameObject.GetComponent<UISpriteAnimation> ();

		randomPlay ();
	}

	void randomPlay()
	{
		uisaObj.ResetToBeginning ();

		fDuration = Random.Range (1.5f, 4.0f);

		uisaObj.Play ();

		Invoke ("randomPlay", fDuration);
	}

	void OnDestroy()
	{
		CancelInvoke ("randomPlay");
	}
}
