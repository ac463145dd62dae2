/*
 * Transit scene: on Start it asks the SceneLoadManager singleton to load whatever scene was
 * registered as next. Awake does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SM_Load : MonoBehaviour {

	//--------------------------------------------------------------------
	void Awake()
	{
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		//シーンの登録を呼び出してシーン変更
		SingletonMB<SceneLoadManager>.Instance.LoadScene_NextScene();
	}
}
