/* ==============================================
 * 立ち絵生成クラス
 * 横持ちを前提として作成
 * ===============================================
 */

using UnityEngine;
using System;

/// <summary>
/// Shows a portrait from the inherited CharaData entry, loading body, face and eye atlas through
/// AbdlManager, and crossfades two face layers when only the expression changes.
/// </summary>
public class CharacterInstanceManager_2 : CharacterInstanceManager {
    [SerializeField]
    private Am_FullBodyFade GC_Am_FullBodyFade;
	/// <summary>
	/// Picks the face layer for the next texture; flips after each faded expression change and
	/// resets on a character change.
	/// </summary>
	private bool FadeSwitch = false;  // ★Add 表情差分フェードの計算
	
	private void Reset() {
    }

	protected override void ResetFaceEffect()
	{
		uitFace.mainTexture = null;
		uitFaceEffect.mainTexture = null;
	}

	//ビューキャラクター 立ち絵表示
	public override void ViewCharacter(int mFIndex, bool mAlphaEffect = true, float fAlphaEffectDuration = 0.5f)
	{
		string mFolderPath = stResourcesPath + CharaData [iCharacterDataIndex].stFileName_Folder + "/";
		string mBodyPath = mFolderPath + CharaData [iCharacterDataIndex].stFileName_Body;
		// mFIndex must be a valid index into stFileName_BodyFace.
		string mFacePath = mFolderPath + CharaData [iCharacterDataIndex].stFileName_BodyFace [mFIndex];
		string mEyePath = !String.IsNullOrEmpty(CharaData [iCharacterDataIndex].stFileName_Eye)
			? mFolderPath + CharaData [iCharacterDataIndex].stFileName_Eye : string.Empty;
		
		if(bCharacterChange) {
			FadeSwitch = false;
			ResetChara(true); // ★Add [2016_0928] 表情アニメーションが途中の場合があるので表示をリセットします 全身が表示される不具合
		}
		
		//体
		if(bCharacterChange) {
			uitBody.mainTexture = AbdlManager.Instance.Load_Texture ("chara", mBodyPath);
		}

		
		//表情差分画像切り替えフェード
		if (!bCharacterChange && mAlphaEffect) {
			twaFaceEffect.StopAllCoroutines();  // ★Add 古い場合もあるので停止させます
			twaFace.StopAllCoroutines(); // ★Add 古い場合もあるので停止させます
			
			// The layer taking the new texture sits at depth 84 over the other at 83; with
			// FadeSwitch false, uitFace fades in from 0.7 to 1 over duration/1.5 (0.5 s gives
			// about 0.33 s) while uitFaceEffect fades out from 1 to 0 over the full duration.
			uitFace.depth = !FadeSwitch ? 84 : 83;
			uitFaceEffect.depth = FadeSwitch ? 84 : 83;
			twaFaceEffect.duration = !FadeSwitch ? fAlphaEffectDuration : fAlphaEffectDuration / 1.5f; // ★Fix 1.3～ 1.5確認すると良い 現状1.5
			twaFaceEffect.from = !FadeSwitch ? 1 : 0.7f;
			twaFaceEffect.to = !FadeSwitch ? 0 : 1;

			twaFace.duration = FadeSwitch ? fAlphaEffectDuration : fAlphaEffectDuration / 1.5f; // ★Fix 1.3～ 1.5確認すると良い 現状1.5
			twaFace.from = FadeSwitch ? 1 : 0.7f;
			twaFace.to = FadeSwitch ? 0 : 1;
			
			twaFaceEffect.ResetToBeginning(); // ★Add 正常に再生できてないかもしれないので再生させます
			twaFace.ResetToBeginning(); // ★Add 正常に再生できてないかもしれないので再生させます
		} else {
			// ★Add フォーカスインするときに表情です
			ResetFaceEffect();
			twaFace.from = 1;
			twaFace.to = 0;
			
			twaFace.ResetToBeginning();
		}

		
		if (FadeSwitch) {
			uitFaceEffect.mainTexture = AbdlManager.Instance.Load_Texture ("chara", mFacePath);
		} else {
			uitFace.mainTexture = AbdlManager.Instance.Load_Texture ("chara", mFacePath);
		}
		
		//目
		if(bCharacterChange) {
			uisEye.atlas = AbdlManager.Instance.Load_UIAtlas ("chara", mEyePath);
			EyeAm.RebuildSpriteList (0, "me", false);
			
			//全身アニメーション時はスキップ再生とする。
			if (mAlphaEffect) {
				// With a fade the blink loop stops on the default eye; without one blinking
				// starts.
				EyeAm.Stop();
				EyeAm.DefaultEye();
			} else {
				EyeAm.Play();
			}
		} else {
			// Tweens only play here, once the new face is set, and the flip makes the next change
			// target the other layer.
			if (mAlphaEffect) {
				twaFaceEffect.PlayForward();
				twaFace.PlayForward();
				FadeSwitch = !FadeSwitch;
			}
		}

		Resources.UnloadUnusedAssets();
	}

}
