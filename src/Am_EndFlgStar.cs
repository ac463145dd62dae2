/*
 * Drives the star open and close animations for EndFlg. It blocks input while an animation plays
 * and plays sparkle particles and sound effects. When the animation finishes, it calls
 * EndFlg.AmFinish, which ends the whole effect.
 */
using UnityEngine;

public class Am_EndFlgStar : AnimationManager
{

	[SerializeField]
	private UISprite uisStar;

	[SerializeField]
	private ParticleSystem Particle_Kira;

	[SerializeField]
	private ParticleSystem[] Particle_RingKira;

	[SerializeField]
	private EndFlg GC_EndFlg;

	private string PlayAmName_0 = "EndFlgStar_Main";
	private string PlayAmName_1 = "EndFlgStar_Close";


	/// <summary>
	/// エンドフラグ閉じるモーションの再生
	/// </summary>
	public void Play_StarAnimation_CloseEndFlg()
	{
		RayBlock.instance.RayBlockActive(true);
		// The close animation is the one passed as the finish callback of the star delete
		// animation in EndFlg.
		PlayAnimation(this.PlayAmName_1, false, false, true);
	}

	/// <summary>
	/// エンドフラグ開くモーションの再生
	/// </summary>
	public void Play_StarAnimation_OpenEndFlg()
	{
		RayBlock.instance.RayBlockActive(true);
		PlayAnimation(this.PlayAmName_0, false, false, true);
	}

	public override void Animation_Init ()
	{
		// Reverse playback releases the block at the start and forward playback releases it at the
		// finish, so the block is lifted exactly once either way.
		if (PlayReverse) {
			RayBlock.instance.RayBlockActive (false);
		}

		Particle_Kira.Play ();
	}

	public void Play_Ef()
	{
		// GetPlayNo is the star number 1 to 4, so star 3 plays Particle_RingKira[2];
		// EndFlg.Play_StarAnimation must have set it first.
		Particle_RingKira [GC_EndFlg.GetPlayNo - 1].Play ();
	}

	public override void Animation_Finished ()
	{
		if (!PlayReverse) {
			RayBlock.instance.RayBlockActive (false);
		}

		// Finishing the animation ends the effect, because AmFinish runs the callbacks and
		// destroys the EndFlg object.
		GC_EndFlg.AmFinish ();
	}

	/// <summary>
	/// SEをセットする
	/// </summary>
	public void SetAudioData()
	{
		// Registers both effects before the open animation, so "ehe" and "get" can be played by
		// name.
		AudioManager.instance._SetData_SE(new string[]{"ehe", "get"}, 1.0f);
	}

	/// <summary>
	/// SE ehe を再生する
	/// </summary>
	public void PlaySE_Ehe()
	{
		AudioManager.instance._Play ("ehe");
	}
	/// <summary>
	/// SE 入手へ
	/// </summary>
	public void PlaySE_Get()
	{
		AudioManager.instance._Play ("get");
	}
}
