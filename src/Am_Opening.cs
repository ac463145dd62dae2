/*
 * Runs the opening sequence: fills its text labels, plays the "Opening" clip, and hands the screen
 * from a skip panel to a tap panel. On a play where PlayReverse is false, Animation_Init shows the
 * skip panel and Animation_Finished swaps in the tap panel. AnimationSkip replays the clip with
 * true as the third argument, and TapNextScrene sends EndOpening to the object tagged
 * SceneManager.
 */
using UnityEngine;

public class Am_Opening : AnimationManager
{
    [SerializeField]
    private GameObject SkipPanel;
    [SerializeField]
    private GameObject TapPanel;

    private string PlayAmName_0 = "Opening";

    void Awake()
    {
    }

    /// <summary>
    /// テキストの設定
    /// </summary>
    public void SetOpText(string[] Text)
    {
        // Labels are filled in the child order of the Text object, so Text needs at least as many
        // entries as there are children, or the index runs past its end.
        int i = 0;
        foreach (Transform child in transform.Find("Text"))
        {
            child.GetComponent<UILabel>().text = Text[i++];
        }
    }
    
    public void PlayOPAnimation()
    {
        Debug.Log("PlayOPAnimation");

        PlayAnimation(PlayAmName_0, false, false);
    }

    public void DontSkipFlg()
    {
        //全体スキップはしない
        SkipPanel.SetActive(false);
    }

    /// <summary>
    /// アニメーションをスキップする
    /// </summary>
    public void AnimationSkip()
    {
        // The active check means only the first skip tap acts, and no tap acts after DontSkipFlg.
        if (SkipPanel.activeSelf)
        {
            Debug.Log("AnimationSkip");
            
            SkipPanel.SetActive(false);

            RayBlock.instance.RayBlockActive(true);

            PlayAnimation(PlayAmName_0, false, true);
        }
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public override void Animation_Finished()
    {
        if (!PlayReverse)
        {
            SkipPanel.SetActive(false);
            TapPanel.SetActive(true);

            RayBlock.instance.RayBlockActive(false);
        }
    }
    /// <summary>
    /// 開始処理
    /// </summary>
    public override void Animation_Init()
    {
        if (!PlayReverse)
        {
            SkipPanel.SetActive(true);
            TapPanel.SetActive(false);

            RayBlock.instance.RayBlockActive(false);
        }
    }

    /// <summary>
    /// タップで次の画面へ　もうここから戻ってくることはない
    /// </summary>
    public void TapNextScrene()
    {
        TapPanel.SetActive(false);
        RayBlock.instance.RayBlockActive(true);

        AudioManager.instance._Play("pin");

        Debug.Log("TapNextScrene");
        GameObject sceneManager = GameObject.FindGameObjectWithTag("SceneManager");
        sceneManager.SendMessage("EndOpening");
    }
}
