/* ==============================================
 * 顔をクロスフェードさせるAnimationController
 * ===============================================
 */

using UnityEngine;

//立ち絵用コントローラー
public class Am_FaceCrossFade : AnimationManager {
	private string PlayAmName = "Am_FaceCrossFade"; //再生するアニメーション名

	#region アニメーション制御
	//パブリック関数
	//アニメーションを1回実施　スキップはしない
	virtual public void StartAnimation(){ //再生コード
		// Skips playback on an empty name; otherwise it makes the same call as InitAnimation_STOP
		// except for the last flag.
		if (string.IsNullOrEmpty(PlayAmName)) return;
		PlayAnimation (PlayAmName,false,false,true);
	}

	//初期化用 再生なし
	virtual public void InitAnimation_STOP(){
		PlayAnimation (PlayAmName,false,false,false);
	}

	//初期化用 全体一度再生 再生スキップなし
	virtual public void InitAnimation_PLAY(){
		PlayAndStopAm (PlayAmName, true);
	}
	
	//再生できてれば再生中スキップする
	public void AnimationSkip(){
		// Acts only while the inherited AnimationisPlaying is true, replaying the clip with the
		// third flag set.
		if (AnimationisPlaying) {
            PlayAnimation (PlayAmName, false, true, true);

        }
	}
	//再生スピードを変更する
	public void AnimationSpeedChange(float mSpeed = 1f){
		// Only stores the value in the inherited DefaultAnimationSpeed.
		DefaultAnimationSpeed = mSpeed;
	}


	#endregion
}
