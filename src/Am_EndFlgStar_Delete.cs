/*
 * Plays the star delete animation for a single frame. It blocks input during playback and plays
 * the "starlost" sound effect. When the animation finishes, it runs the callback it was given
 * once.
 */
using UnityEngine;

public class Am_EndFlgStar_Delete : AnimationManager
{
	private string PlayAmName_0 = "EndFlgStar_Delete";

	public void Play_StarAnimation(EventCallback mFinishedEv)
	{
		RayBlock.instance.RayBlockActive(true);
		// The callback is stored until Animation_Finished; EndFlg passes the close animation here.
		AddEventCallback(mFinishedEv, true);
		PlayAnimation(this.PlayAmName_0, false, false, true);
	}

	public override void Animation_Init ()
	{
		if (PlayReverse) {
			RayBlock.instance.RayBlockActive (false);
		}
	}
	public override void Animation_Finished ()
	{
		if (!PlayReverse) {
			RayBlock.instance.RayBlockActive (false);
		}


		// The stored callback runs only after the input block has been handled for this direction.
		if( Evcallbacks != null)
		{
			Evcallbacks();
		}


		// Clearing the list stops a later replay from firing the same callback again.
		Delete_ALLEvcallbacks();
	}

	/// <summary>
	/// 星が消える時のSEをセットする
	/// </summary>
	public void SetAudioData()
	{
		AudioManager.instance._SetData_SE(new string[]{"starlost"}, 1.0f);
	}
	/// <summary>
	/// SE starlost を再生する
	/// </summary>
	public void PlaySE_Starlost()
	{
		AudioManager.instance._Play ("starlost");
	}
}
