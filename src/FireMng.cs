/*
 * Drifts a decoration with its TweenPosition. From and to x are always set equal, so only the
 * inspector's y motion shows. On start, x is randomised and the tween plays once. Each finished
 * pass, through TweenPosSetEvent, picks a new x and a new duration and replays from the beginning.
 */
using UnityEngine;

public class FireMng : MonoBehaviour
{
    private float   FromPositionX;
    private float   FromPositionY;
    private float   ToPositionX;
    private float   ToPositionY;
    public TweenPosition Twp;

    void Awake()
    {
        // The cached from/to values are overwritten before creatNewtweenPosition reads them.
        FromPositionX = Twp.from.x;
        FromPositionY = Twp.from.y;
        ToPositionX = Twp.to.x;
        ToPositionY = Twp.to.y;
    }

	// Use this for initialization
	void Start () {
        FastPostion();
	}

    private void FastPostion()
    {
        // 初回表示のみ座標を指定するための処理
        
        float fRanX = Random.Range(-300, 300);
        Twp.from.x = fRanX;
        Twp.to.x = fRanX;

        creatNewSpeed();

        // 次回からはこのスクリプトで設定した座標移動を設定
        Twp.PlayForward();
    }

    private void creatNewtweenPosition()
    {
        Twp.from.x = FromPositionX;
        Twp.to.x = FromPositionX;
        creatNewSpeed();
        Twp.ResetToBeginning();
        Twp.PlayForward();
    }

    private void creatNewSpeed()
    {
        // The integer overload gives a whole-second duration from 5 to 14.
        float fSpeed = Random.Range(5, 15);
        Twp.duration = fSpeed;
    }

    // このObjのTweenPositionのOnFinished(EventDelegate.Execute)から実際に流用(pane_snowman.prefabのTweenPosition)
    public void TweenPosSetEvent()
    {
        // Called from the tween's finish event; the next x falls in -320..319.
        FromPositionX = Random.Range(-320, 320);
        ToPositionX = FromPositionX;
        creatNewtweenPosition();
    }
}
