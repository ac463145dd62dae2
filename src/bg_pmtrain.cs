/*
 * Plays the train production. Start stops all sound and starts the crossing and passing-train
 * sounds. resetOnTweenAFinish runs the impact sequence, which ends by fading to black and calling
 * Stg_8_12.gotoBadEnd.
 */
using UnityEngine;
using System.Collections;

public class bg_pmtrain : MonoBehaviour {
	public GameObject goBackground;
	public TweenAlpha twaTrain;
	public TweenPosition twpTrain;
	public GameObject goBlood;
	public GameObject goRedEffect;
	public TweenAlpha twaBlackFade;
	private int iNo;

	void Start(){

		AudioManager.instance._SetData("gutya", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("kankan", enumSoundType.BGM, false, 1f, false);
		AudioManager.instance._SetData("trainpass", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._ALLSoundStop(false);

		AudioManager.instance._Play("kankan");
		AudioManager.instance._Play("trainpass");
	}

	public void resetOnTweenAFinish(){
		// Clearing twaTrain's finish delegates first stops them from firing again when the tween
		// is replayed in sc_redEffect.
		twaTrain.RemoveAllDelegateOnFinish ();
		StartCoroutine(sc_redEffect());
	}

	private IEnumerator sc_redEffect(){
		reTweenAlpha(twaTrain,0.2f, 1f, 1.5f, 0f);

		// Waits until 0.2 s before the train position tween ends; for a 2 s tween, that is 1.8 s.
		yield return new WaitForSeconds(twpTrain.duration - 0.2f);
		iTween.ShakePosition(goBackground, iTween.Hash("x",0.12f, "y",0.05f, "time",0.7f));
		AudioManager.instance._Stop("kankan");
		AudioManager.instance._Play("gutya");
		AudioManager.instance._Stop("trainpass", 3.5f);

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
		startVibe();
		
		goRedEffect.GetComponent<TweenAlpha>().enabled = true;
		
		yield return new WaitForSeconds(1.5f);
		twaBlackFade.duration = 1.2f;
		twaBlackFade.PlayReverse();

		// Finds the stage through the SceneManager tag, so the object with that tag must hold a
		// Stg_8_12.
		GameObject.FindWithTag("SceneManager").gameObject.GetComponent<Stg_8_12>().gotoBadEnd();

		yield return new WaitForSeconds(2);
		
	}

	private void reTweenAlpha(TweenAlpha twa, float fFrom = 0f, float fto = 0f, float fduration = 0f, float delay = 0f){
		twaTrain.from = fFrom;
		twaTrain.to = fto;
		twaTrain.duration = fduration;
		twaTrain.delay = delay;
		
		twaTrain.ResetToBeginning();
		twaTrain.PlayForward();
	}

	private void startVibe(){
		// Vibrates only when the Setting.VibeMode preference is on.
		if(PPManager.instance.GetBool("Setting.VibeMode")){
			Handheld.Vibrate();
		}
	}
}
