/*
 * Runs a timed cliff sequence. Start spawns the time-limit UI, reveals one enemy hand per second
 * and starts a countdown from 10. The outcome is saved under Novel_Pmcliff: 0 on timeout, 1 after
 * a wrong item, 2 after the white umbrella. Timeout and miss fade to black and ask Stg_8_19 for a
 * game over. Clearing bCountDown on a choice keeps the timeout path from also running.
 */
using UnityEngine;
using System.Collections;

public class bg_pmcliff : MonoBehaviour {

	public GameObject	goMyHand;
	public UISprite		uisMyHand;
	public TweenPosition	twpMyHand;
	public TweenAlpha	twaBlackOverRay;
	public GameObject 	goEnemyHandParrent;
	public GameObject[] goEnemyHands;
	public GameObject goBackground;
	public GameObject goRedEffect;
	public GameObject goWhiteEffect;
	public GameObject goBlood;
	public GameObject goWindowFlame;

	public TweenScale twsCliff;

	public GameObject goText;

	public GameObject goTapBlock;

	public bool bCountDown = true;

	private UILabel uilCount;

	private GameObject goTimeLimitUI;

	/// <summary>
	/// Holds the seconds left plus one, so the first startCount call shows 0:10.
	/// </summary>
	private int iTmp = 11;

	private Stg_8_19 stgMng;

	private bool bCorrect;

	private int iNo, iRNo, iWNo;

	void Start(){
		stgMng = GameObject.FindGameObjectWithTag("SceneManager").gameObject.GetComponent<Stg_8_19>();

		MyLib.MyMethod.setObj("Production/TimeLimitUI", "Top", ref goTimeLimitUI);

		uilCount     = goTimeLimitUI.transform.Find("Label_Count").gameObject.GetComponent<UILabel>();

		StartCoroutine(sc_AttackEnemy());
		startCount();
	}

	private void startCount(){
		iTmp--;
		// Shows two digits; for example, 7 shows 0:07.
		uilCount.text = "0:" + iTmp.ToString("00");

		// Reschedules itself each second. At zero, it takes the timeout path only if no choice has
		// stopped the countdown.
		if(iTmp > 0){
			Invoke("startCount", 1);
		}else if(iTmp <= 0 && bCountDown){
			PPManager.instance.SetInt("Novel_Pmcliff", 0, true);
			StartCoroutine(sc_NormalFinish());
		}
	}

	IEnumerator sc_NormalFinish(){
		yield return new WaitForSeconds(0.8f);
		twaBlackOverRay.PlayReverse();

		stgMng.gotoGameOver(1.5f);

		yield return new WaitForSeconds(twaBlackOverRay.delay + 3f);
		MyLib.MyMethod.setDestroyObj(gameObject);
	}

	public void stopCountDown_Miss(){
		goTapBlock.SetActive(true);
		PPManager.instance.SetInt("Novel_Pmcliff", 1, true);
		bCountDown  = false;
		// Cancelling the pending invoke stops the timer before it can reach zero.
		CancelInvoke("startCount");
		goWindowFlame.SetActive(false);
		MyLib.MyMethod.setDestroyObj(goTimeLimitUI);

		StartCoroutine(sc_RedEffect());

		goText.SetActive(true);
		goEnemyHandParrent.SetActive(false);

		twpMyHand.enabled = false;

		StartCoroutine(sc_MissFinish());
	}

	IEnumerator sc_MissFinish(){
		yield return new WaitForSeconds(3);
		twaBlackOverRay.PlayReverse();

		stgMng.gotoGameOver(1.5f);

		yield return new WaitForSeconds(twaBlackOverRay.delay + 3f);
		MyLib.MyMethod.setDestroyObj(gameObject);
	}

	public void stopCountDown_Correct(){
		goTapBlock.SetActive(true);
		PPManager.instance.SetInt("Novel_Pmcliff", 2, true);
		bCorrect = true;
		bCountDown  = false;
		CancelInvoke("startCount");
		goWindowFlame.SetActive(false);
		MyLib.MyMethod.setDestroyObj(goTimeLimitUI);

		twsCliff.enabled = false;
		StartCoroutine(sc_WhiteEffect());
		shakeGroundCtrl();

		twpMyHand.enabled = false;
		// This shake runs only because bCountDown was cleared above.
		shakeMyHandCtrl();
		goMyHand.transform.Find("1").gameObject.SetActive(false);
		goMyHand.transform.Find("2").gameObject.SetActive(true);

		goEnemyHandParrent.SetActive(false);
		goRedEffect.GetComponent<UISprite>().enabled = false;

		StartCoroutine(sc_CorrectFinish());
	}

	/// <summary>
	/// Unlike the other two finishes, this path requests no game over.
	/// </summary>
	IEnumerator sc_CorrectFinish(){
		yield return new WaitForSeconds(2);
		twaBlackOverRay.PlayReverse();

					yield return new WaitForSeconds(twaBlackOverRay.delay + 3f);
		MyLib.MyMethod.setDestroyObj(gameObject);
	}


	private IEnumerator sc_AttackEnemy(){
		for(int i = 0; i < goEnemyHands.Length;i++){
			// The check comes before the wait, so once the timer reaches zero the remaining hands
			// are skipped at once.
			if(iTmp > 0){
				yield return new WaitForSeconds(1);
				goEnemyHands[i].SetActive(true);
			}
		}
	}

	public void actRedEffect(){
		StartCoroutine(sc_actRedEffect());
	}

	private IEnumerator sc_actRedEffect(){
		// Flashes red for 0.1 s, but only while the countdown runs.
		if(bCountDown){
			goRedEffect.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			goRedEffect.SetActive(false);
		}
	}

	public void changeHand(){
		StartCoroutine(sc_changeHand());
	}

	private IEnumerator sc_changeHand(){
		yield return new WaitForSeconds(0.2f);
		uisMyHand.spriteName =  "bg_pmcliff_hand2";
		yield return new WaitForSeconds(0.2f);
		uisMyHand.spriteName =  "bg_pmcliff_hand3";
	}

	public void shakeGroundCtrl(){
		if(bCountDown){
			iTween.ShakePosition(goBackground, iTween.Hash("x",0.12f, "y",0.05f, "time",0.7f));
		}
	}

	public void shakeMyHandCtrl(){
		if(!bCountDown){
			iTween.ShakePosition(goMyHand, iTween.Hash("x",0.07f, "y",0.07f, "time",0.5f));
		}
	}

	public void shakeBloodCtrl(){
		iTween.ShakePosition(goBlood, iTween.Hash("x",0.12f, "y",0.05f, "time",0.7f));
	}

	public void bloodEffect(){
		StartCoroutine(sc_BloodEffect());
	}

	private IEnumerator sc_BloodEffect(){
		for(int i = 1;i < 4;i++){
			iNo++;

			yield return new WaitForSeconds(0.1f);
			// Odd counts show the effect and even counts hide it. Because iNo keeps counting
			// across calls, the first call goes on, off, on, and a second call goes off, on, off.
			if(iNo % 2 != 0){
				goRedEffect.SetActive(true);
			}else{
				goRedEffect.SetActive(false);
			}
		}
		goRedEffect.GetComponent<TweenAlpha>().enabled = true;
	}

	IEnumerator sc_RedEffect(){
		// Four steps starting from zero end with the effect hidden: on, off, on, off.
		for(int i = 1;i < 5;i++){
			iRNo++;
			
			yield return new WaitForSeconds(0.1f);
			if(iRNo % 2 != 0){
				goRedEffect.SetActive(true);
			}else{
				goRedEffect.SetActive(false);
			}
		}
	}

	IEnumerator sc_WhiteEffect(){
		for(int i = 1;i < 5;i++){
			iWNo++;
			
			yield return new WaitForSeconds(0.1f);
			if(iWNo % 2 != 0){
				goWhiteEffect.SetActive(true);
			}else{
				goWhiteEffect.SetActive(false);
			}
		}
	}
}
