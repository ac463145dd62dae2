/*
 * Plays the BGM matching the active scene name, GameOver or GameOver2, and plays nothing for any
 * other name. It shows the tap object after 5.5 seconds and returns to the home scene when tapped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SM_GameOver : MainSceneManager
{
    public GameObject goTap;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "GameOver")
        {
            AudioManager.instance._SetData("gameover", enumSoundType.BGM, false);
            AudioManager.instance._Play("gameover");
        }
        else if (SceneManager.GetActiveScene().name == "GameOver2")
        {
            AudioManager.instance._SetData("gameover2", enumSoundType.BGM, false);
            AudioManager.instance._Play("gameover2");
        }

        StartCoroutine(sc_screenBtn());

    }

    IEnumerator sc_screenBtn()
    {
        yield return new WaitForSeconds(5.5f);
        
        goTap.SetActive(true);
    }

    public void SceneLoad_MyPage()
    {
		AudioManager.instance._Play("button");
        SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
    }
}
