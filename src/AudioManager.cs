/*
 * アプリ全体のサウンド管理。シーンをまたいで残る一つのインスタンス（instance）が、名前で登録した
 * サウンドを鳴らす。_SetData / _SetData_SE / _SetData_BGM でサウンドごとに子オブジェクトと
 * AudioSource を作り、クリップは AbdlManager（サウンドのアセットバンドル）か Resources の Sound/ から
 * 読む。音量は 登録時の音量 × 種類ごとの最大音量（Max_BGM_Volme ほか）× フェードで決まり、
 * Set_PlayVoiceChangeVolume を入れておくとボイスが鳴っている間 BGM を指定の割合まで下げる。
 * float のフェード時間を取るものは、その秒数で音量を上げ下げしてから止める。
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays sounds by name through one AudioManager that survives scene loads. Each registered name
/// gets its own child GameObject and AudioSource, kept in mDictSound, and the play, stop and
/// destroy calls look sounds up there. Every change to a sound's registered volume, its type's
/// maximum, its fade fraction or the voice ducking goes through ApplyVolume, which sets the product
/// of these as the source's volume. Each fade runs as a coroutine stored on its sound, so a later
/// play or stop on that sound cancels it first. Update watches whether a voice is playing and
/// re-applies BGM volumes when that changes, so ducking only happens after
/// Set_PlayVoiceChangeVolume(true).
/// </summary>
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake only; it stays null until some AudioManager has woken.
	/// </summary>
	static AudioManager AudioManagerInstance = null;

	/// <summary>
	/// AudioManagerのインスタンス
	/// </summary>
	public static AudioManager instance {
		get {
			return AudioManagerInstance;
		}
	}

	/// <summary>
	/// サウンドのアセットバンドル名と、その中・Resources内のパス
	/// </summary>
	const string SOUND_BUNDLE = "sound";
	const string SOUND_PATH = "Sound/";

	/// <summary>
	/// 登録した1サウンドのデータ
	/// </summary>
	class SoundData
	{
		public string strName;
		public enumSoundType eType;
		public GameObject goSound;
		public AudioSource GC_AudioSource;
		public float fVolume = 1f;		// 登録時の音量
		public float fFade = 1f;		// フェードの割合
		public bool bDontDestroy;		// アプリ全体で使用する（_ALLSoundDestroy で消さない）
		public IEnumerator coFade;
	}
	Dictionary<string, SoundData> mDictSound = new Dictionary<string, SoundData>();

	// 種類ごとの最大音量（設定画面の値）
	public float Max_BGM_Volme = 1f;
	public float Max_SE_Volme = 1f;
	public float Max_VOICE_Volme = 1f;

	/// <summary>
	/// _PlayBGM で鳴らしているBGM名（止めたら空）
	/// </summary>
	public string PlayBGMName = string.Empty;

	// ボイス再生中にBGMを下げるか、その割合
	bool bPlayVoiceChangeVolume = false;
	float fPlayVoiceChangeVolume = 1f;
	bool bVoiceDucking = false;


	void Awake()
	{
		// A later copy, such as one placed in a scene loaded again, destroys itself, so instance
		// keeps pointing at the first object and the sounds registered on it.
		if( AudioManagerInstance != null ) {
			Destroy( this.gameObject );
		}else{
			DontDestroyOnLoad( this.gameObject );
			AudioManagerInstance = this;
		}
	}

	void Update()
	{
		// ボイスの鳴り始め・鳴り終わりでBGMの音量を切り替える
		bool bDuck = bPlayVoiceChangeVolume && mDictSound.Values.Any(d => d.eType == enumSoundType.VOICE && d.GC_AudioSource.isPlaying);
		// Volumes are re-applied only when ducking switches on or off. For example, with ducking
		// at 0.5, a BGM registered at 1 and Max_BGM_Volme at 0.8 drops from 0.8 to 0.4 while a
		// voice plays and returns to 0.8 when it ends.
		if (bDuck != bVoiceDucking) {
			bVoiceDucking = bDuck;
			foreach (SoundData data in mDictSound.Values) {
				if (data.eType == enumSoundType.BGM) ApplyVolume(data);
			}
		}
	}

	//====================================================================
	// 登録
	//====================================================================

	/// <summary>
	/// サウンドを登録する（登録済みなら設定だけ変える）
	/// </summary>
	public void _SetData(string strName, enumSoundType eType, bool bLoop = false, float fVolume = 1f, bool bDontDestroy = false)
	{
		if (string.IsNullOrEmpty(strName)) {
			return;
		}
		SoundData data;
		// A name already registered keeps its AudioSource and clip, and only its type, volume and
		// loop are updated. The clip is loaded only at first registration.
		if (!mDictSound.TryGetValue(strName, out data)) {
			data = new SoundData();
			data.strName = strName;
			data.goSound = new GameObject(strName);
			data.goSound.transform.SetParent(transform, false);
			data.GC_AudioSource = data.goSound.AddComponent<AudioSource>();
			data.GC_AudioSource.playOnAwake = false;
			data.GC_AudioSource.clip = LoadClip(strName);
			mDictSound.Add(strName, data);
		}
		data.eType = eType;
		data.fVolume = fVolume;
		// With |=, once a sound is marked to survive _ALLSoundDestroy, a later registration
		// passing false does not clear the mark.
		data.bDontDestroy |= bDontDestroy;
		data.GC_AudioSource.loop = bLoop;
		ApplyVolume(data);
	}

	public void _SetData_SE(string strName, float fVolume = 1f, bool bLoop = false, bool bDontDestroy = false)
	{
		_SetData(strName, enumSoundType.SE, bLoop, fVolume, bDontDestroy);
	}

	public void _SetData_SE(string[] strNames, float fVolume = 1f, bool bLoop = false, bool bDontDestroy = false)
	{
		foreach (string strName in strNames) {
			_SetData_SE(strName, fVolume, bLoop, bDontDestroy);
		}
	}

	public void _SetData_BGM(string strName, float fVolume = 1f, bool bLoop = true, bool bDontDestroy = false)
	{
		_SetData(strName, enumSoundType.BGM, bLoop, fVolume, bDontDestroy);
	}

	/// <summary>
	/// クリップを読む：サウンドのアセットバンドルがあればそこから、なければ Resources から（素材が無ければ空のクリップ）
	/// </summary>
	AudioClip LoadClip(string strName)
	{
		AudioClip clip = null;
		AbdlManager abdl = AbdlManager.Instance;
		if (abdl != null) {
			string[] strBundles = abdl.GetAllAssetBundleName();
			// The bundle is tried when ResourcesLoad is set or "sound" is among the bundle names.
			// A null result falls through to Resources, and if that also fails, the source is left
			// with a null clip.
			if (abdl.ResourcesLoad || (strBundles != null && Array.IndexOf(strBundles, SOUND_BUNDLE) >= 0)) {
				clip = abdl.Load_AudioClip(SOUND_BUNDLE, SOUND_PATH + strName);
			}
		}
		if (clip == null) {
			clip = Resources.Load<AudioClip>(SOUND_PATH + strName);
		}
		return clip;
	}

	//====================================================================
	// 再生
	//====================================================================

	/// <summary>
	/// 登録済みのサウンドを鳴らす（fFadeTime 秒でフェードイン）
	/// </summary>
	public void _Play(string strName, float fFadeTime = 0f)
	{
		SoundData data = GetData(strName);
		if (data == null) {
			Debug.Log("AudioManager._Play: " + strName + " は未登録");
			return;
		}
		Play(data, fFadeTime);
	}

	/// <summary>
	/// 登録済みなら鳴らす。鳴らしたかを返す
	/// </summary>
	public bool _Play_Check(string strName, float fFadeTime = 0f)
	{
		SoundData data = GetData(strName);
		if (data == null) {
			return false;
		}
		Play(data, fFadeTime);
		return true;
	}

	/// <summary>
	/// BGMを鳴らす。未登録ならBGM（ループ）として読む。同じBGMが鳴っていればそのまま。
	/// strStopBGM に名前があればそのBGMを止める（"no" は無し）
	/// </summary>
	public void _PlayBGM(string strName, string strStopBGM = "no", float fFadeTime = 0f)
	{
		// A stop name equal to the name being played is skipped, so the BGM about to play is not
		// faded out.
		if (!string.IsNullOrEmpty(strStopBGM) && strStopBGM != "no" && strStopBGM != strName) {
			_Stop(strStopBGM, fFadeTime);
		}
		if (string.IsNullOrEmpty(strName)) {
			return;
		}
		SoundData data = GetData(strName);
		// The same BGM already playing is left alone rather than restarted. A registered sound
		// that is not the current PlayBGMName is played again from the start.
		if (data != null && strName == PlayBGMName && data.GC_AudioSource.isPlaying) {
			return;
		}
		// An unregistered BGM is registered with the defaults: volume 1 and looping.
		if (data == null) {
			_SetData_BGM(strName);
			data = GetData(strName);
		}
		PlayBGMName = strName;
		Play(data, fFadeTime);
	}

	/// <summary>
	/// ボイスを鳴らす。未登録ならボイスとして読み、鳴っている他のボイスは止める
	/// </summary>
	public void _PlayVoice(string strName, float fFadeTime = 0f)
	{
		if (string.IsNullOrEmpty(strName)) {
			return;
		}
		if (GetData(strName) == null) {
			_SetData(strName, enumSoundType.VOICE);
		}
		// Other voices are cut at once, whatever fFadeTime is, so only one voice plays at a time.
		foreach (SoundData voice in mDictSound.Values.Where(d => d.eType == enumSoundType.VOICE && d.strName != strName).ToList()) {
			Stop(voice, 0f, false);
		}
		Play(GetData(strName), fFadeTime);
	}

	void Play(SoundData data, float fFadeTime)
	{
		// Cancelling first keeps a running fade-out from stopping or destroying the sound after it
		// has been played again.
		StopFade(data);
		// A fade-in starts from silence. For example, with fFadeTime 2, fFade reaches about 0.5
		// after one second and 1 after two.
		data.fFade = (fFadeTime > 0f) ? 0f : 1f;
		ApplyVolume(data);
		data.GC_AudioSource.Play();
		if (fFadeTime > 0f) {
			StartFade(data, 1f, fFadeTime, false, false);
		}
	}

	//====================================================================
	// 停止・破棄
	//====================================================================

	/// <summary>
	/// サウンドを止める（fFadeTime 秒でフェードアウト）
	/// </summary>
	public void _Stop(string strName, float fFadeTime = 0f)
	{
		SoundData data = GetData(strName);
		if (data != null) {
			Stop(data, fFadeTime, false);
		}
	}

	/// <summary>
	/// 指定した種類のサウンドを全部止める
	/// </summary>
	public void _Stop(enumSoundType eType, float fFadeTime = 0f)
	{
		foreach (SoundData data in mDictSound.Values.Where(d => d.eType == eType).ToList()) {
			Stop(data, fFadeTime, false);
		}
		if (eType == enumSoundType.BGM) {
			PlayBGMName = string.Empty;
		}
	}

	/// <summary>
	/// 鳴っているBGMを止める
	/// </summary>
	public void _StopBGM(float fFadeTime = 0f)
	{
		_Stop(enumSoundType.BGM, fFadeTime);
	}

	/// <summary>
	/// サウンドを止めて登録を消す
	/// </summary>
	public void _Destroy(string strName, float fFadeTime = 0f)
	{
		SoundData data = GetData(strName);
		if (data == null) {
			return;
		}
		// The entry is removed before the stop, so the name can be registered again at once while
		// the old object is still fading out and waiting to be destroyed.
		mDictSound.Remove(strName);
		if (strName == PlayBGMName) {
			PlayBGMName = string.Empty;
		}
		// With a fade, the GameObject is destroyed only when IE_Fade ends. Without one, Stop
		// destroys it at once.
		Stop(data, fFadeTime, true);
	}

	/// <summary>
	/// 全サウンドを止める（bBGMStop が false ならBGMは残す）
	/// </summary>
	public void _ALLSoundStop(bool bBGMStop = true)
	{
		foreach (SoundData data in mDictSound.Values.ToList()) {
			if (!bBGMStop && data.eType == enumSoundType.BGM) continue;
			Stop(data, 0f, false);
		}
		if (bBGMStop) {
			PlayBGMName = string.Empty;
		}
	}

	/// <summary>
	/// アプリ全体で使うもの以外の全サウンドを消す（bBGMDestroy が false ならBGMは残す）
	/// </summary>
	public void _ALLSoundDestroy(bool bBGMDestroy = true)
	{
		foreach (SoundData data in mDictSound.Values.ToList()) {
			if (data.bDontDestroy) continue;
			if (!bBGMDestroy && data.eType == enumSoundType.BGM) continue;
			// _Destroy removes entries from mDictSound, which is why the loop runs over a ToList
			// copy. Sounds are destroyed here without a fade.
			_Destroy(data.strName);
		}
	}

	void Stop(SoundData data, float fFadeTime, bool bDestroy)
	{
		StopFade(data);
		// Only a playing sound fades. A silent one is stopped, and destroyed if asked, at once.
		if (fFadeTime > 0f && data.GC_AudioSource.isPlaying) {
			StartFade(data, 0f, fFadeTime, true, bDestroy);
			return;
		}
		data.GC_AudioSource.Stop();
		if (bDestroy) {
			Destroy(data.goSound);
		}
	}

	//====================================================================
	// 音量・フェード
	//====================================================================

	/// <summary>
	/// 種類ごとの最大音量を変えて、鳴っているものにも当てる
	/// </summary>
	public void SetAudioVolume(enumSoundType eType, float fVolume)
	{
		// A type other than these three changes no maximum, but its sounds still get ApplyVolume
		// below.
		switch (eType) {
		case enumSoundType.BGM: Max_BGM_Volme = fVolume; break;
		case enumSoundType.SE: Max_SE_Volme = fVolume; break;
		case enumSoundType.VOICE: Max_VOICE_Volme = fVolume; break;
		}
		foreach (SoundData data in mDictSound.Values.Where(d => d.eType == eType)) {
			ApplyVolume(data);
		}
	}

	/// <summary>
	/// ボイス再生中にBGMを fVolume の割合まで下げるか
	/// </summary>
	public void Set_PlayVoiceChangeVolume(bool bFlg, float fVolume = 0.5f)
	{
		bPlayVoiceChangeVolume = bFlg;
		fPlayVoiceChangeVolume = fVolume;
		// Resetting ducking brings BGM back to full volume now. If ducking is on and a voice is
		// playing, the next Update turns ducking on again.
		bVoiceDucking = false;
		foreach (SoundData data in mDictSound.Values.Where(d => d.eType == enumSoundType.BGM)) {
			ApplyVolume(data);
		}
	}

	float MaxVolume(enumSoundType eType)
	{
		switch (eType) {
		case enumSoundType.BGM: return Max_BGM_Volme;
		case enumSoundType.VOICE: return Max_VOICE_Volme;
		// Any type besides BGM and VOICE uses the SE maximum.
		default: return Max_SE_Volme;
		}
	}

	void ApplyVolume(SoundData data)
	{
		// Ducking lowers only BGM. SE and voice are unaffected.
		float fDuck = (data.eType == enumSoundType.BGM && bVoiceDucking) ? fPlayVoiceChangeVolume : 1f;
		data.GC_AudioSource.volume = data.fVolume * MaxVolume(data.eType) * data.fFade * fDuck;
	}

	void StartFade(SoundData data, float fTo, float fTime, bool bStopEnd, bool bDestroyEnd)
	{
		// The fade starts from the current fFade, so a fade-out begun in the middle of a fade-in
		// continues down from the level already reached.
		data.coFade = IE_Fade(data, data.fFade, fTo, fTime, bStopEnd, bDestroyEnd);
		StartCoroutine(data.coFade);
	}

	void StopFade(SoundData data)
	{
		if (data.coFade != null) {
			StopCoroutine(data.coFade);
			data.coFade = null;
		}
	}

	IEnumerator IE_Fade(SoundData data, float fFrom, float fTo, float fTime, bool bStopEnd, bool bDestroyEnd)
	{
		float fTimer = 0f;
		// Each step waits one frame before moving. Mathf.Lerp clamps its factor to 1, so the last
		// step lands exactly on fTo even when fTimer passes fTime. Callers only start fades with
		// fTime above zero.
		while (fTimer < fTime) {
			yield return null;
			fTimer += Time.deltaTime;
			data.fFade = Mathf.Lerp(fFrom, fTo, fTimer / fTime);
			ApplyVolume(data);
		}
		// coFade is cleared before the stop so that a later StopFade does not try to stop a
		// coroutine that has already finished.
		data.coFade = null;
		if (bStopEnd) {
			data.GC_AudioSource.Stop();
		}
		if (bDestroyEnd) {
			Destroy(data.goSound);
		}
	}

	//====================================================================
	// 再生中のサウンドの変更・問い合わせ
	//====================================================================

	public void ChangeSound_PlayPosition(string strName, float fTime)
	{
		SoundData data = GetData(strName);
		if (data != null) {
			data.GC_AudioSource.time = fTime;
		}
	}

	public void ChangeSoundLoopFlg(string strName, bool bLoop)
	{
		SoundData data = GetData(strName);
		if (data != null) {
			data.GC_AudioSource.loop = bLoop;
		}
	}

	public void ChangeSoundPitch(string strName, float fPitch)
	{
		SoundData data = GetData(strName);
		if (data != null) {
			data.GC_AudioSource.pitch = fPitch;
		}
	}

	/// <summary>
	/// サウンドの長さ（秒）。未登録・クリップ無しは0
	/// </summary>
	public float ReturnSoundLength(string strName)
	{
		SoundData data = GetData(strName);
		if (data == null || data.GC_AudioSource.clip == null) {
			return 0f;
		}
		// This is the clip's own length. Pitch set with ChangeSoundPitch is not counted.
		return data.GC_AudioSource.clip.length;
	}

	/// <summary>
	/// 登録済みか
	/// </summary>
	public bool ReturnSoundDataCheck(string strName)
	{
		return GetData(strName) != null;
	}

	SoundData GetData(string strName)
	{
		SoundData data;
		// A null or empty name returns null before the dictionary lookup, which would throw on a
		// null key.
		if (string.IsNullOrEmpty(strName) || !mDictSound.TryGetValue(strName, out data)) {
			return null;
		}
		return data;
	}
}
