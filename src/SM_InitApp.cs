/*
 * Boot scene manager whose coroutine Start lets a frame pass before asking SceneLoadManager for
 * the title scene.
 */
using System.Collections;
using UnityEngine;
using MyLib;

public class SM_InitApp : MainSceneManager {

	//--------------------------------------------------------------------
	/// <summary>
	/// 常駐マネージャーのStartを待って（1フレーム後）タイトルへ
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		SingletonMB<SceneLoadManager>.Instance.LoadScene_Title();
	}
}
