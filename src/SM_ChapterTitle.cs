/*
 * Shows the chapter number and title at stage start, then waits for a tap to enter the game. The
 * CSV row is chosen by game mode, and the CSV dictionary is cleared once both labels are set.
 * RayBlock blocks input for 1.5 s after Start, and again from the tap until the scene changes.
 */
using UnityEngine;
using System.Collections;
using MyLibCSV;

public class SM_ChapterTitle : MainSceneManager
{
    [SerializeField]
    private CsvManager GC_CsvManager;

    public void SetStageStartText()
    {
        GC_CsvManager.CsvData_Load();

        string csvName;
        if (AppManager.instance.AppGameMode == enumGameMode.MainStory)
        {
            csvName = GlobalData.sPlayingCsvName;
        }
        else if (AppManager.instance.AppGameMode == enumGameMode.SideStory)
        {
            // In side-story mode the try-reading flag selects the fixed row SS0; any mode other
            // than main or side story uses row 0_0.
            csvName = (StageDataManager.instance.bLookTryReading) ? "SS0" : GlobalData.sPlayingShortStoryName;
        }
        else
        {
            csvName = "0_0";
        }

        goMiddleObj.transform.Find("StageStart/Label_ChapterNo").GetComponent<UILabel>().text   = GC_CsvManager.CsvData_Get(0, csvName, 1);
        goMiddleObj.transform.Find("StageStart/Label_ChapterTitle").GetComponent<UILabel>().text    = GC_CsvManager.CsvData_Get(0, csvName, 2);

        GC_CsvManager.CsvData_DictionaryClear();
    }

    void Start()
    {
        RayBlock.instance.RayBlockActive (true);
		SetStageStartText();
        AudioManager.instance._SetData_SE("kaien", 1, false, false);
		AudioManager.instance._SetData_SE("stagestart", 1, false, false);
		AudioManager.instance._Play("stagestart");

        Wait(1.5f, () =>
        {
            setRayActive();
        });
    }

    public void setRayActive()
    {
        RayBlock.instance.RayBlockActive(false);
    }

    public void click_MoveGame()
    {
        RayBlock.instance.RayBlockActive(true);

        AudioManager.instance._Play("kaien");
        // The BGM stop and the scene load both use the kaien sound's length, and the load starts
        // after a further 0.5 s wait.
        float leng = AudioManager.instance.ReturnSoundLength("kaien");
        AudioManager.instance._StopBGM(leng);

        StartCoroutine(PlayGame(leng));
    }

    IEnumerator PlayGame(float mAudioLeng)
    {
        float WaitTime = 0.5f;
        yield return new WaitForSeconds(WaitTime);
        SingletonMB<SceneLoadManager>.Instance.LoadScene_Game(mAudioLeng);
    }
}
