/*
 * Changes scenes in two hops. LoadScene records the target and the current scene, decides whether
 * sound should carry over, and spawns a black fade panel. After the wait it loads the "Load"
 * scene, and LoadScene_NextScene then loads the recorded target. While a change is pending, the
 * coroutine field and target name block other requests. For a small set of scene pairs, the BGM
 * and sounds are kept through the change instead of being stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;


public class SceneLoadManager : SingletonMB<SceneLoadManager>
{
	private const float DEFAULT_MOVE_WAIT = 0.5f;

	/// <summary>
	/// Set by LoadScene and read, then reset, by LoadScene_NextScene, so it spans the two hops of
	/// one scene change.
	/// </summary>
	private bool bSoundNextScenePlayFLg = false;		// ロード先でSEを再生するかチェック


	//==============================================================================
	// 各シーンをロードするメソッド
	//==============================================================================
	private volatile IEnumerator 	IESceneLoad = null;
	/// <summary>
	/// Non-empty from LoadScene until LoadScene_NextScene clears it, and it names the scene the
	/// Load scene will open.
	/// </summary>
	private volatile string 		strNextLoadScene = string.Empty;										// 次のロードシーン
	private const string 			SceneName_Load						="Load";

	public const string 			SceneName_InitApp					="InitApp";
	public const string 			SceneName_OP						="OP";
	public const string 			SceneName_Title						="Title";
	public const string 			SceneName_Home						="Home";
	public const string 			SceneName_MyRoom					="MyRoom";
	public const string 			SceneName_Game						="Game";
	public const string 			SceneName_ChapterTitle				="ChapterTitle";
	public const string 			SceneName_LoadForGame				="LoadForGame";
	public const string 			SceneName_StageSelect				="StageSelect";
	public const string 			SceneName_EndCredits				="EndCredits";
	public const string 			SceneName_Gallery					="Gallery";
	public const string 			SceneName_SpecialStory				="SpecialStory";
	public const string 			SceneName_Mission					="Mission";
	public const string 			SceneName_TrueEnd					="TrueEnd";
	public const string 			SceneName_GameOver					="GameOver";
	public const string 			SceneName_GameOver2					="GameOver2";
	public const string 			SceneName_AnotherEnd				="AnotherEnd";




	private string 					strBeforeScene = string.Empty;

	public string 		GetActiveSceneName
	{
		get{
			return SceneManager.GetActiveScene().name;
		}
	}
	public string GetBeforeSceneName
	{
		get{
			return strBeforeScene;
		}
	}

	//ロード画面が用意されました
	public void LoadScene_NextScene()
	{


		/// <summary>
		/// サウンドの遷移チェック
		/// </summary>
		if(!bSoundNextScenePlayFLg){					// ロード先のシーンが、SEを再生する場所でない場合
			// Sounds are only destroyed when the pair was not listed in SoundNextScenePlayCheck,
			// so carried-over BGM survives the Load scene.
			AudioManager.instance._ALLSoundDestroy ();				// 全去りして良し
		}
		bSoundNextScenePlayFLg = false;


		// 次呼び出すシーン
		if( !string.IsNullOrEmpty( strNextLoadScene) )
		{
			// The else branch loads build index 1 and returns early without clearing IESceneLoad.
			SceneManager.LoadScene( strNextLoadScene);
		}
		else
		{
			// ない時は、Load が出るが、消しているので安心だ・・・
			SceneManager.LoadScene( 1);
			return;
		}

		// Clearing both fields after the real load lets the next LoadScene request pass the
		// guards.
		IESceneLoad = null;
		strNextLoadScene = string.Empty;
	}
	//	設定はこちら
	public void LoadScene_InitApp(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_InitApp, mWaitTime);
	}
	public void LoadScene_Title(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_Title, mWaitTime);
	}
	public void LoadScene_OP(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_OP, mWaitTime);
	}

	public void LoadScene_Home(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_Home, mWaitTime);
	}
	public void LoadScene_MyRoom(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_MyRoom, mWaitTime);
	}
	public void LoadScene_Game(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_Game, mWaitTime);
	}


	public void LoadScene_ChapterTitle(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_ChapterTitle, mWaitTime);
	}
	public void LoadScene_StageClear(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_LoadForGame, mWaitTime);
	}
	public void LoadScene_StageSelect(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_StageSelect, mWaitTime);
	}
	public void LoadScene_EndCredits(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_EndCredits, mWaitTime);
	}
	public void LoadScene_Gallery(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_Gallery, mWaitTime);
	}
	public void LoadScene_SpecialStory(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_SpecialStory, mWaitTime);
	}

	public void LoadScene_Mission(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_Mission, mWaitTime);
	}
	public void LoadScene_TrueEnd(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_TrueEnd, mWaitTime);
	}
	public void LoadScene_GameOver(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_GameOver, mWaitTime);
	}
	public void LoadScene_GameOver2(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_GameOver2, mWaitTime);
	}
	public void LoadScene_AnotherEnd(float mWaitTime = DEFAULT_MOVE_WAIT )
	{
		LoadScene(SceneName_AnotherEnd, mWaitTime);
	}

	/// <summary>
	/// The 1.5 default applies only to RefreshThisScene, because the public wrappers all pass 0.5.
	/// </summary>
	private void LoadScene( string LoadSceneName, float mWaitTime = 1.5f )
	{
		// A repeat request for the scene already pending is dropped.
		if( !string.IsNullOrEmpty(strNextLoadScene) )
		{
			// すでに指定シーンだったらリターン
			if( LoadSceneName.CompareTo( strNextLoadScene ) == 0 )
			{
				return;
			}
		}
		// Any other request made during a pending change is also dropped, until
		// LoadScene_NextScene clears the coroutine.
		if( IESceneLoad != null)
		{
			// すでに動いているコルーチンが存在したら何もしない
			return;
		}

		// Both names must be set before SoundNextScenePlayCheck, which compares them.
		strNextLoadScene = LoadSceneName;
		strBeforeScene = GetActiveSceneName;




		/// <summary>
		/// サウンドの遷移チェック
		/// </summary>
		bSoundNextScenePlayFLg = SoundNextScenePlayCheck();		// ロード先でサウンドの 再生などを担ってる場合、生き残らせます
		// The BGM fades out over 0.5 seconds, whatever the fade time is.
		if(  !bSoundNextScenePlayFLg ){		// ロード先で再生する！ではない場合、BGMをとめます・・・
			AudioManager.instance._StopBGM(0.5f);
		}

		// 黒幕を召喚
		GameObject go_FadeOutPanel = MyLib.MyMethod.setInstantiate("Effect/BlackFadeOut_Panel");
		// Requires a "UI Root" object in the current scene so the panel can sit under NGUI's root.
		GameObject go_parent = GameObject.Find("UI Root").gameObject;
		MyLib.MyMethod.setParrent( ref go_FadeOutPanel, ref go_parent);
		// The alpha tween runs as long as the coroutine waits, so the screen is fully black when
		// the Load scene replaces it.
		go_FadeOutPanel.transform.Find("Fade").gameObject.GetComponent<TweenAlpha>().duration = mWaitTime;
		go_FadeOutPanel = null;
		IESceneLoad = IE_SceneLoad( mWaitTime);
		StartCoroutine( IESceneLoad);
	}

	protected IEnumerator IE_SceneLoad(float mWaitTime)
	{
		yield return new WaitForSeconds(mWaitTime);
		SceneLoad();
	}
	private void SceneLoad()
	{
		// Only the Load scene is opened here; the real target follows in LoadScene_NextScene.
		SceneManager.LoadScene(SceneName_Load);
	}
	//リフレッシュ
	public void RefreshThisScene()
	{

		// Reloading the current scene passes the usual guards, so it is ignored if that same scene
		// is already pending.
		LoadScene( GetActiveSceneName, 1.5f );
	}




	/// <summary>
	/// The pairs are directional and compare the scene left with the scene targeted. For example,
	/// Home to StageSelect returns true and keeps the BGM, while Home to Game returns false and
	/// stops it.
	/// </summary>
	bool SoundNextScenePlayCheck()
	{
		/// <summary>
		/// 今いるステージ名がHomeスタートだったら	
		/// </summary>
		if (strBeforeScene.CompareTo (SceneName_Home) == 0) {

			/// <summary>
			/// Homeから飛んでいく場所チェック(ステージセレ)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_StageSelect) == 0) {
				return true;
			}
			/// <summary>
			/// Homeから飛んでいく場所チェック(特別ストーリー)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_SpecialStory) == 0) {
				return true;
			}
			/// <summary>
			/// Homeから飛んでいく場所チェック(タイトル)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_Title) == 0) {
				return true;
			}

		} else if (strBeforeScene.CompareTo (SceneName_StageSelect) == 0) {

			/// <summary>
			/// ステージセレからの飛んでいく場所チェック(Home)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_Home) == 0) {
				return true;
			}

		} else if (strBeforeScene.CompareTo (SceneName_SpecialStory) == 0) {

			/// <summary>
			/// 特別ストーリーからの飛んでいく場所チェック(Home)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_Home) == 0) {
				return true;
			}

		} else if (strBeforeScene.CompareTo (SceneName_Title) == 0) {

			/// <summary>
			/// Titleから飛んでいく場所チェック(Home)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_Home) == 0) {
				return true;
			}

		}else if (strBeforeScene.CompareTo (SceneName_OP) == 0) {

			/// <summary>
			/// OPから飛んでいく場所チェック(ChapterTitle)
			/// </summary>
			if (strNextLoadScene.CompareTo (SceneName_ChapterTitle) == 0) {
				return true;
			}

		}





		// Every pair not listed above stops the BGM and clears all sounds.
		return false;
	}
}
