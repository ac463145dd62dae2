/*
 * Shakes the object around the position it had when StartAnimation was called. Every 5 seconds it
 * picks a point within 0.3 units and starts a 5 second iTween move after a random delay of up to 5
 * seconds.
 */
using UnityEngine;

public class ShakeTween : MonoBehaviour 
{
	private Vector3 originPosition;
	float shakeAmplitude = 0.3f;
	float shakeFrequency = 5f;
	
	public void StartAnimation()
	{
		originPosition = transform.position;
		InvokeRepeating("NewRandomPosition", 0f, shakeFrequency);
	}
	
	void NewRandomPosition()
	{
		Vector3 NewPosition = originPosition + Random.insideUnitSphere * shakeAmplitude;
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", (Random.Range(0.0f, shakeFrequency)), "position", NewPosition, "time", shakeFrequency,
			"easetype", iTween.EaseType.easeInOutSine));
	}
	
}
