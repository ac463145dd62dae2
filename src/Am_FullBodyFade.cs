/* ==============================================
 * 全身をフェードさせるAnimationController
 * サブジェクトの表示非表示を行い，任意のタイムラインで任意のサブジェクトを1回再生させる
 * 主にアニメーション側で実装する
 * また，スキップ処理や，アニメースピードの途中変更も行える
 * ===============================================
 */

using UnityEngine;

//立ち絵用コントローラー
public class Am_FullBodyFade : AnimationManager {
	/// <summary>
	/// Clip name handed to every inherited playback call in this class.
	/// </summary>
	private string PlayAmName = "Am_FullBodyFade"; //再生するアニメーション名

	#region アニメーション制御
	//パブリック関数
	//アニメーションを1回実施　スキップはしない
	virtual public void StartAnimation(){ //再生コード
		if (string.IsNullOrEmpty(PlayAmName)) return;
		PlayAnimation (PlayAmName,false,false,true);
	}

	//初期化用 再生なし
	virtual public void InitAnimation_STOP(){
		// Same call as StartAnimation but with the last flag false, and without the empty-name
		// check.
		PlayAnimation (PlayAmName,false,false,false);
	}

	//初期化用 全体一度再生 再生スキップなし
	virtual public void InitAnimation_PLAY(){
		PlayAndStopAm (PlayAmName, true);
	}
	
	//再生できてれば再生中スキップする
	public void AnimationSkip(){
		// Does nothing unless AnimationisPlaying reports a clip in progress.
		if (AnimationisPlaying) {
            PlayAnimation (PlayAmName, false, true, true);
        }
	}
	//再生スピードを変更する
	public void AnimationSpeedChange(float mSpeed = 1f){
		// Defaults to 1f; the value is only stored in the inherited field.
		DefaultAnimationSpeed = mSpeed;
	}


	#endregion
}
