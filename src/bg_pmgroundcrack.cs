/*
 * Plays the ground-crack production. Start registers its sounds and starts the rumble. attackHand,
 * called from Stg_7_25, animates the last hand, shakes the scene, flashes red, shows blood and
 * then fades the black overlay.
 */
using UnityEngine;
using System.Collections;

public class bg_pmgroundcrack : MonoBehaviour {

	public UISprite uisLastHand;
	public GameObject goLastHand;
	public TweenAlpha twaBlackOverRay;

	public GameObject goBackground;
	public GameObject goBackground2;
	public GameObject goHands;
	public GameObject goEye;

	public GameObject goRedEffect;
	public GameObject goBlood;

	private Stg_7_25 stgMng;
	private int iNo;

	private GameObject goTmp;

	void Start(){
		stgMng = GameObject.FindWithTag("SceneManager").gameObject.GetComponent<Stg_7_25>();
		AudioManager.instance._SetData("gutya", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("gogogo", enumSoundType.SE, false, 0.3f, false);
		AudioManager.instance._Play("gogogo", 0.8f);
	}

	public void attackHand(){
		StartCoroutine(sc_changeHand());
	}

	/// <summary>
	/// The timing is 0.3 s and 0.2 s for the sprite swaps, then 0.4 s before the impact sound and
	/// shake, then 0.2 s before the red effect.
	/// </summary>
	private IEnumerator sc_changeHand(){
		goLastHand.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		uisLastHand.spriteName =  "bg_pmgroundcrack_handA_2";
		yield return new WaitForSeconds(0.2f);
		uisLastHand.spriteName =  "bg_pmgroundcrack_handA_1";

		yield return new WaitForSeconds(0.4f);
		AudioManager.instance._Play("gutya");
		shakeGroundCtrl();

		yield return new WaitForSeconds(0.2f);
		StartCoroutine(sc_redEffect());
	}

	private IEnumerator sc_destroySelf(){
		AudioManager.instance._Stop("gogogo", 1f);
		yield return new WaitForSeconds(twaBlackOverRay.delay + 1.8f);
	} 

	IEnumerator sc_redEffect(){
		// The loop runs once, so iNo goes from 0 to 1 and the red effect is shown before its alpha
		// tween takes over.
		for(int i = 1;i < 2;i++){
			iNo++;
			
			yield return new WaitForSeconds(0.1f);
			if(iNo % 2 != 0){
				goRedEffect.SetActive(true);
			}else{
				goRedEffect.SetActive(false);
			}
		}

		goBlood.SetActive(true);
	
		goRedEffect.GetComponent<TweenAlpha>().enabled = true;

		yield return new WaitForSeconds(1.5f);
		// The duration is set before reversing, so the fade to black takes 1.2 s.
		twaBlackOverRay.duration = 1.2f;
		twaBlackOverRay.PlayReverse();
	}

	public void shakeGroundCtrl() {
		shakeObj(goBackground);
		shakeObj(goBackground2);
		shakeObj(goHands);
		shakeObj(goEye);
	}

	/// <summary>
	/// Shakes the object up to 0.05 units on x and y for 0.7 s.
	/// </summary>
	private void shakeObj(GameObject goObj){
		iTween.ShakePosition(goObj, iTween.Hash("x",0.05f, "y",0.05f, "time",0.7f));
	}
}
