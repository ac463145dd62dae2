/*
 * Drives one row of the music listening room: a tap toggles playback of SoundName through
 * AudioManager, and a coroutine moves a progress slider once a second until the track length has
 * passed. Dragging the slider pauses those updates through sliderPress and restarts playback at
 * the dragged fraction through sliderOnChange. StopBGM is the shared reset path used by the
 * toggle, the end of the coroutine and OnDestroy.
 */
using UnityEngine;
using System.Collections;



public class BGMCellController : ExtendedPrefabScript {


	public string SoundName;

	[SerializeField]
	private UILabel uilTime;
	[SerializeField]
	private GameObject goRhythm;
	[SerializeField]
	private UISprite uisBtnPlay;
	[SerializeField]
	private UISlider uisSliderBer;

	/// <summary>
	/// The running progress coroutine, kept so each new play or stop can halt the previous one
	/// before another starts.
	/// </summary>
	private IEnumerator co;
	private bool bBGMPlayMode;
	private float fBGMlength;		//将来時間表示用
	/// <summary>
	/// False while the slider is being dragged, so the coroutine stops overwriting the user's
	/// position; PlayBGM sets it back to true.
	/// </summary>
	private volatile bool bMoveSliderBer = true;


	void Awake(){
		AudioManager.instance.PlayBGMName = string.Empty;
		bBGMPlayMode = false;
		ChangeTexture (false);
		goRhythm.SetActive(false);
	}
	void OnDestroy(){
		if (bBGMPlayMode) {
			StopBGM (0.5f, true);
		}
		base.OnDestroy ();
	}

	/// <summary>
	/// 再生状態テクスチャに変える
	/// </summary>
	/// <param name="mPlayMode">再生モードかどうか</param>
	public void ChangeTexture(bool mPlayMode){
		uilTime.text = string.Empty;
		uisSliderBer.value = 0f;
		uisSliderBer.thumb.gameObject.SetActive (mPlayMode);
		uisBtnPlay.spriteName = mPlayMode == true ? "gallary_bgm_play1" : "gallary_bgm_play2";
	}
	/// <summary>
	/// mStopEfTimeでルーの停止する。
	/// 初期化処理。
	/// </summary>
	/// <param name="StopEfTime">Stop ef time.</param>
	public void StopBGM(float StopEfTime = 0f, bool OnDestroyFlg = false){
		if (co != null) {
			StopCoroutine(co);
			co = null;
		}
		goRhythm.SetActive(false);
		bBGMPlayMode = false;
		ChangeTexture (bBGMPlayMode);

		// When the cell is destroyed, the shared gallery track is left playing, so the screen's
		// main music is not torn down with the cell.
		if (OnDestroyFlg == false 
			|| SM_Gallery.GalleryMainBGM.CompareTo (this.SoundName) != 0) {
			AudioManager.instance._Destroy (this.SoundName, StopEfTime);
		}
	}


	/// <summary>
	/// BGMの再生。
	/// </summary>
	/// <param name="mCurrentTimer">再生時間</param>
	private void PlayBGM(float mCurrentTimer = 0f){
		if (co != null) {
			StopCoroutine(co);
			co = null;
		}
		goRhythm.SetActive(true);

		AudioManager.instance._PlayBGM (this.SoundName, "no", 0f);
		AudioManager.instance.ChangeSoundLoopFlg (this.SoundName, false);
		AudioManager.instance.ChangeSound_PlayPosition (this.SoundName, fBGMlength * mCurrentTimer);
		bMoveSliderBer = true;
		co = IE_BGMProgress (fBGMlength, mCurrentTimer);

		StartCoroutine(co);
	}


	/// <summary>
	/// Plays the BGM.
	/// </summary>
	public void OnChange(){
		RayBlock.instance.RayBlockActive (true);

		bBGMPlayMode = !bBGMPlayMode;
		ChangeTexture (bBGMPlayMode);
		if (bBGMPlayMode == true) {
			AudioManager.instance._SetData_BGM (this.SoundName, 1f, true, false);
			int mPPkey = PPManager.instance.GetInt ("Gallery.BGM", 0);
			// A stored value of 0 gives a fixed length of 5 seconds; any other value uses the
			// sound's real length.
			fBGMlength = (mPPkey == 0) ? 5f : AudioManager.instance.ReturnSoundLength (this.SoundName);
			PlayBGM ();

			RayBlock.instance.RayBlockActive (false);
		} else {
			StopBGM (0f, false);

			RayBlock.instance.RayBlockActive (false);
		}
	}

	/// <summary>
	/// スライダー移動による再生。
	/// </summary>
	public void sliderOnChange(){
		PlayBGM (uisSliderBer.value);
	}

	public void sliderPress(){
		bMoveSliderBer = false;	//タッチ終了なので止める
	}


	/// <summary>
	/// 再生位置の表記
	/// </summary>
	/// <returns>The B GMP rogress.</returns>
	public IEnumerator IE_BGMProgress(float length, float mCurrentTimer) {
		//再生経過時間を表示
		int minutes = Mathf.FloorToInt(length / 60);
		int seconds = Mathf.FloorToInt(length - minutes * 60);
		string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
		uilTime.text = niceTime;

		float WaitTime = 1f;
		// Slider fraction added per one-second tick. For a 120-second track the step is 1/120 and
		// the label reads 2:00. The loop ends after about 120 ticks, once the fraction passes 1.
		float step = WaitTime / length;

		while(mCurrentTimer <= 1f) {
			if (bMoveSliderBer == true) {
				uisSliderBer.value = mCurrentTimer;
			}
			yield return new WaitForSeconds(WaitTime);
			mCurrentTimer += step;
		}
		StopBGM (0f, false);
	}
}
