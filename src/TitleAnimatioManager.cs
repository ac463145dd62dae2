/*
 * Drives a title animation through the AnimationManager base. Starting hooks up a skip panel,
 * plays the named clip, and after 0.6 s calls PlayAndStopAm on it. The overridden hooks show the
 * skip panel at a forward start. At a forward finish they hide it, raise ueAnimationFinish and
 * release RayBlock. Skipping hides the panel, turns RayBlock on and replays the clip with
 * different flags, so the finish hook is what turns RayBlock off again.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Title animatio manager.
/// </summary>
public class TitleAnimatioManager : AnimationManager {

	[SerializeField]
	protected string PlayAmName;

	[SerializeField]
	protected UnityEngine.Events.UnityEvent ueAnimationFinish;

	// スキップ用のパネル
	[SerializeField]
	protected GameObject SkipPanel;

	/// <summary>
	/// Starts the title animation.
	/// </summary>
	public virtual void StartTitleAnimation()
	{
		// アニメーションが無ければ、コリャとばす
		if ( string.IsNullOrEmpty(PlayAmName) ) {
			return;
		}

		AddSkipPanelEvent ();

		StartCoroutine ("IE_StartAnimation");
	}

	public virtual void InitTitleAnimation()
	{
		// アニメーションが無ければ、コリャとばす
		if ( string.IsNullOrEmpty(PlayAmName) ) {
			return;
		}

		PlayAnimation (PlayAmName, false, false, false);
	}

	/// <summary>
	/// Adds the skip panel event.
	/// </summary>
	protected void AddSkipPanelEvent()
	{
		SkipPanel.SetActive (false);

		if (null != SkipPanel) {
			// スキップ用のパネルにリスナーを加える
			UIEventListener.Get (SkipPanel).onClick = (sender) => {
				AnimationSkip ();
			};
		}
	}

	/// <summary>
	/// Starts the animation.
	/// </summary>
	/// <returns>The animation.</returns>
	protected IEnumerator IE_StartAnimation(){

		PlayAnimation ( PlayAmName, false, false, false );

		yield return new UnityEngine.WaitForSeconds (0.6f);

		PlayAndStopAm ( PlayAmName, true );
	}

	public void HideSkipPanel()
	{
		SkipPanel.SetActive (false);
		// Destroying the listener drops the skip click handler; UIEventListener.Get in
		// AddSkipPanelEvent adds a fresh one on the next start.
		Destroy (SkipPanel.GetComponent<UIEventListener> ());
	}

	public void AnimationSkip()
	{
		// まだアニメーション中でスキップパネルが有効中のみ有効
		if ( AnimationisPlaying && SkipPanel.activeSelf )
		{
			Debug.Log ("AnimationSkip");
			HideSkipPanel ();
			RayBlock.instance.RayBlockActive (true);

			PlayAnimation (PlayAmName,false, true,true );
		}
	}

	// アニメーション開始時
	public override void Animation_Init()
	{
		if (! base.PlayReverse) {
			SkipPanel.SetActive (true);
		}
	}

	// アニメーション終了時
	public override void Animation_Finished()
	{
		if ( ! base.PlayReverse )
		{
			HideSkipPanel ();

			if (null != ueAnimationFinish) {
				ueAnimationFinish.Invoke ();
			}

			RayBlock.instance.RayBlockActive (false);
		}
	}

}
