/*
 * Replays the sprite animation, then schedules itself again after a random 1 to 5 seconds, so the
 * blinks keep repeating.
 */
using UnityEngine;

public class EyeBlink : MonoBehaviour {
	private UISpriteAnimation uisaObj;

	void Awake(){
		uisaObj = gameObject.GetComponent<UISpriteAnimation>();
	}

	// Use this for initialization
	void Start () {
		blinkEye();
	}

	public void blinkEye(){
		uisaObj.enabled = true;
		uisaObj.ResetToBeginning();
		uisaObj.Play();
		
		float fTime = Random.Range(1f, 5f);
		Invoke("blinkEye" , fTime);
		
	}

}
