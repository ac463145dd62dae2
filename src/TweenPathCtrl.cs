using UnityEngine;

public class TweenPathCtrl : MonoBehaviour {

	public float time = 100.0f;
	public string PathName = "Path1";

	// Use this for initialization
	void Start()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"path", iTweenPath.GetPath(PathName), //どのパス
			"time", time, //所要時間
			"easeType", iTween.EaseType.linear, //easing
			"loopType", "loop", //最終地点に行ったらどうするか
			"orienttopath", true // パスの向きに合わせて回転
		));
	}
}
