/*
 * Waits 1.2 seconds after start, then Update loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using SimpleSpreadsheet;
using UnityEngine.SceneManagement;

//최 처음 로딩하는 데이터들을 여기서 커스텀해주세요
public class InitScene : MonoBehaviour {
	private volatile bool LoadDataFinished = false;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.2f);

        LoadDataFinished = true;
    }

    void Update()
    {
        if (LoadDataFinished)
        {
            // Clearing the flag first stops the load from repeating on later frames.
            LoadDataFinished = false;

            NextScene();
        }
    }

    void NextScene()
    {
        SceneManager.LoadScene(1);
    }

}
