/*
 * On Start, launches the UI and footer intro animations together and wires one skip panel to skip
 * both. AddSkipPanelEvent deactivates the panel and sets its NGUI onClick to call AnimationSkip on
 * each manager. The panel is shown only after both animations have started, and HideSkipPanel
 * hides it and removes its UIEventListener.
 */
using UnityEngine;

public class HomeAnimationController : MonoBehaviour
{
    public HomeAnimatio_UI GC_HomeAnimatio_UI;
    public HomeAnimatio_Footer GC_HomeAnimatio_Footer;

    /// <summary>
    /// スキップパネル
    /// </summary>
    [SerializeField]
    protected GameObject SkipPanel;
    

    void Start()
    {
        AnimatioSettingAndPlay();
    }

    /// <summary>
    /// アニメーションのセットアップと再生
    /// </summary>
    private void AnimatioSettingAndPlay()
    {
        AddSkipPanelEvent();
        GC_HomeAnimatio_UI.StartAnimation();
        GC_HomeAnimatio_Footer.StartAnimation();
        SkipPanel.SetActive(true);
    }

    /// <summary>
    /// スキップパネルにイベントを追加
    /// </summary>
    protected void AddSkipPanelEvent()
    {
        //スキップパネル追加前に非アクティブに切り替える
        SkipPanel.SetActive(false);
        if (null != SkipPanel)
        {
            // Assigning onClick, rather than adding to it, replaces any earlier handler, so
            // repeated setup leaves a single handler.
            UIEventListener.Get(SkipPanel).onClick = delegate(GameObject sender){
                GC_HomeAnimatio_UI.AnimationSkip();
                GC_HomeAnimatio_Footer.AnimationSkip();
                
            };
        }
    }

    /// <summary>
    /// スキップパネルを非表示にしてイベントを削除
    /// </summary>
    public void HideSkipPanel()
    {
        SkipPanel.SetActive(false);
        if (null != SkipPanel.GetComponent<UIEventListener>())
        {
            Destroy(SkipPanel.GetComponent<UIEventListener>());
        }
    }
}
