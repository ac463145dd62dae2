/*
 * Plays the mission-start intro. Start picks a cat sprite from the stored character level, starts
 * the mission BGM and sets two title tweens to slide in from opposite sides. moveMissionSecond and
 * moveStartSecond begin slow drifts and register the third moves as finish handlers. The third
 * moves push both objects off screen, and the start object's finish then opens the door 0.7 s
 * later. FinishAnimation loads the stage-clear scene after 1.2 s.
 */
using UnityEngine;
using System.Collections;

public class SM_Mission : MainSceneManager
{
	public UISprite uisImgChara;
	public TweenPosition twpMissionObj;
	public TweenPosition twpStartObj;
	public float fMissionYpos;
	public float fStartYpos;
	public GameObject goText;
	public GameObject goDoor;
	public GameObject goWhite_Mission;
	public GameObject goWhite_Start;
	public GameObject goParticleImgChara;
	public GameObject goParticleCenterCircle;
	public TweenAlpha twaText;

	//===============================
	void Start()
	{
		// Defaulting the level to 1 keeps the sprite name valid, for example "neko1_3".
		if (!PPManager.instance.HasKey ("MyRoom_CharaLv"))
			PPManager.instance.SetInt ("MyRoom_CharaLv", 1, true);

		uisImgChara.spriteName = "neko" + PPManager.instance.GetInt ("MyRoom_CharaLv", 0) + "_3";
		uisImgChara.MakePixelPerfect();

		AudioManager.instance._SetData("mission_start", enumSoundType.BGM, false, 1.0f, false);
		AudioManager.instance._Play("mission_start");

		// Move (MissionObj)
		setTweenPos(twpMissionObj, new Vector3(-530f, fMissionYpos, 0f), new Vector3(-100f, fMissionYpos, 0f), 0.15f, 2f);
		// Move (StartObj)
		setTweenPos(twpStartObj, new Vector3(460f, fStartYpos, 0f), new Vector3(-44f, fStartYpos, 0f), 0.15f, 2f);
	}

	public void moveMissionSecond()
	{
		// Drifts from x -100 to -55 over 2 s with no delay.
		setTweenPos(twpMissionObj, new Vector3(-100f, fMissionYpos, 0f), new Vector3(-55f, fMissionYpos, 0f), 2f, 0f);
		// The same tween is reused for every phase. Without clearing, earlier finish handlers
		// would fire again.
		twpMissionObj.RemoveAllDelegateOnFinish();
		EventDelegate.Add(twpMissionObj.onFinished, moveMissionThird);
		reStartTwp(twpMissionObj);
		goWhite_Mission.SetActive(true);
	}
	public void moveStartSecond()
	{
		setTweenPos(twpStartObj, new Vector3(-44f, fStartYpos, 0f), new Vector3(-115f, fStartYpos, 0f), 1.7f, 0f);
		twpStartObj.RemoveAllDelegateOnFinish();
		EventDelegate.Add(twpStartObj.onFinished, moveStartThird);
		reStartTwp(twpStartObj);
		goWhite_Start.SetActive(true);
		// The center-circle particle appears 0.6 s into this phase.
		StartCoroutine(sc_playParticleCircle());
	}

	IEnumerator sc_playParticleCircle()
	{
		yield return new WaitForSeconds(0.6f);
		goParticleCenterCircle.SetActive(true);
	}
	
	public void moveMissionThird()
	{
		setTweenPos(twpMissionObj, new Vector3(-55f, fMissionYpos, 0f), new Vector3(530f, fMissionYpos, 0f), 0.15f, 0f);
		// No finish handler is added, so the mission object's sequence ends here.
		twpMissionObj.RemoveAllDelegateOnFinish();
		reStartTwp(twpMissionObj);
		// Enabling the alpha tween starts the text fade.
		twaText.enabled = true;
	}
	public void moveStartThird()
	{
		setTweenPos(twpStartObj, new Vector3(-115f, fStartYpos, 0f), new Vector3(-460f, fStartYpos, 0f), 0.15f, 0f);
		twpStartObj.RemoveAllDelegateOnFinish();
		EventDelegate.Add(twpStartObj.onFinished, ctrlDoorOpen);
		reStartTwp(twpStartObj);
	}

	/// <summary>
	/// Only sets parameters. reStartTwp must follow to replay the tween with them.
	/// </summary>
	void setTweenPos(TweenPosition twpObj, Vector3 v3SPos, Vector3 v3EPos, float fDuration, float fStartDelay)
	{
		twpObj.from = v3SPos;
		twpObj.to = v3EPos;
		twpObj.duration = fDuration;
		twpObj.delay = fStartDelay;
	}
	
	void reStartTwp(TweenPosition twpObj)
	{
		// Resetting first makes the tween start from its new "from" position even if it has
		// already finished.
		twpObj.ResetToBeginning();
		twpObj.PlayForward();
	}

	public void ctrlTextObj()
	{
		goParticleImgChara.SetActive(true);
		goText.SetActive(true);
	}

	public void ctrlDoorOpen()
	{
		goText.SetActive(false);
		StartCoroutine(sc_ctrlDoorOpen());
	}

	IEnumerator sc_ctrlDoorOpen()
	{
		yield return new WaitForSeconds(0.7f);
		goDoor.SetActive(true);
	}
	
	public void FinishAnimation()
	{
		StartCoroutine(sc_GoNextScene());
	}
	/// <summary>
	/// The 1.2 s wait lets the closing animation play before the scene changes.
	/// </summary>
	IEnumerator sc_GoNextScene()
	{
		yield return new WaitForSeconds(1.2f);
		SceneLoadManager.Instance.LoadScene_StageClear();
	}
}
