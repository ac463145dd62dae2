/*
 * Chapter 5-23 stage. When talk CU1 is set up, it locks search and instantiates an animation
 * prefab under the fade panel's BottomObj. The prefab's finish callback destroys it, resets the
 * bar background and the still, then starts talk CU2.
 */
using UnityEngine;

/*
 * Chapter 5-23
*/
public class Stg_5_23 : StageBase
{
	#region Variable
	private GameObject goMusicText;
    private GameObject goParrent;
	#endregion

	#region Init
	public Stg_5_23 () : base () {}
	
	protected override void vir_Start ()
	{
	}
	#endregion
	
	#region In Talk
    protected override void vir_InitCtrAdvTalk(string strCommand)
	{
        if (strCommand.CompareTo("CU1") == 0)
        {
			//操作ロック
            this.bSearchMenuLock = true;
            goParrent = GameObject.Find("UIPanel_Fade/BottomObj");

            //アニメーションプレハブを生成、parent→BottomObj
            this.goMusicText = MyLib.MyMethod.setInstantiate("Production/kanekono_text");

            //終了時コールバック指定
			this.goMusicText.GetComponent<kanekono_music>().AddEventCallback(animFinish, true);
            // The finish callback is registered before parenting, and animFinish relies on
            // goMusicText still holding this instance when it runs.
            MyLib.MyMethod.setParrent(ref goMusicText, ref goParrent);

        }
	}

	/// <summary>
	/// Runs when the animation reports completion; CU2 starts only after the cleanup steps above
	/// it.
	/// </summary>
	private void animFinish()
	{
        //プレハブを削除
        MyLib.MyMethod.setDestroyObj(this.goMusicText);

		//背景初期化
		setObjBaseBg("bg_bar");

		//リセット
		resetStill();

        //プロデューサー退出後、高杉さんがやってくる会話
        ctrAdvTalk("CU2" ,-1);
    }
	#endregion
}
