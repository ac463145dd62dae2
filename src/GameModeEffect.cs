/*
 * After a 0.2 s pause, activates the grid's children one every 0.25 s, then after 0.5 s shows the
 * particle object and enables the effect's alpha and scale tweens.
 */
using UnityEngine;
using System.Collections;

public class GameModeEffect : MonoBehaviour {

	public GameObject goGrid;
	public GameObject goParticle;
	public GameObject goTansakuEffect;

	// Use this for initialization
	void Start () {
		
	}
	
	public void startTypeMoji()
	{
		StartCoroutine ("scStartTypeMoji");
	}

	public IEnumerator scStartTypeMoji()
	{
		yield return new WaitForSeconds (0.2f);

		for (int i = 0; i < goGrid.transform.childCount; ++i) {
			yield return new WaitForSeconds (0.25f);
			// Children must be named "1" up to childCount for Find to locate each one.
			goGrid.transform.Find ((i + 1).ToString ()).gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (0.5f);

		if (goParticle != null) {
			goParticle.SetActive (true);
		}
		goTansakuEffect.GetComponent<TweenAlpha> ().enabled = true;
		goTansakuEffect.GetComponent<TweenScale> ().enabled = true;
	}

}
