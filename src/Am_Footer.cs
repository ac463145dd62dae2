/*
 * Runs the footer's settings menu. WindowOpen shows SettingMenu and its close button, plays the
 * "Footer" animation and turns on RayBlock; WindowClose plays the same animation with the first
 * flag true and turns RayBlock off. ChangeAutoMode shows or hides the auto-mode indicator.
 * MenuOpen records whether the menu is open, and ChangeAutoMode reads it.
 */
using UnityEngine;

public class Am_Footer : AnimationManager
{
    public bool MenuOpen;
    string PlayAmName_0 = "Footer";

    bool MenuButtonEnable = true;

    public bool MenuOpenFlg
    {
        get { return MenuOpen; }
        set { MenuOpen = value; }
    }

    void Awake()
    {
        MenuButtonEnable = true;
        MenuOpen = false;

        // オートモードボタンの演出をOFFに
        transform.Find("AutoModeButton").gameObject.SetActive(false);

    }

    /// <summary>メニューを開く</summary>
    public void WindowOpen()
    {

        AudioManager.instance._Play("button");

        MenuButtonEnable = false;
        MenuOpen = true;
        RayBlock.instance.RayBlockActive(true);

        transform.Find("SettingMenu").gameObject.SetActive(true);
        transform.Find("SettingMenu/bt_Close").gameObject.SetActive(true);
        // SettingMenu is activated before the animation plays. Animation_Init deactivates it again
        // only on the reverse path.
        PlayAnimation(PlayAmName_0, false, false, true);
    }

    /// <summary>メニューを閉じる</summary>
    public void WindowClose()
    {

        AudioManager.instance._Play("cancel");

        MenuButtonEnable = true;
        MenuOpen = false;
        RayBlock.instance.RayBlockActive(false);
        PlayAnimation(PlayAmName_0, true, false, true);
    }
    
    /// <summary>オートモードの演出用ボタン切り替え</summary>
    public void ChangeAutoMode(int mSpeed)
    {
        // オートモードじゃない時はオートボタンの演出を非表示にする
        if (mSpeed == 0)
        {
            // The zero-speed branch does not call RayBlockActive.
            MenuButtonEnable = !MenuOpen;
            transform.Find("AutoModeButton").gameObject.SetActive(false);
        }
        else
        {
            MenuButtonEnable = false;
            RayBlock.instance.RayBlockActive(true);

            PlayAnimation(PlayAmName_0, true, true, true);
            transform.Find("AutoModeButton").gameObject.SetActive(true);

            // Speed 1 shows only "Auto" and speed 2 only "Auto_2". Any other nonzero value shows
            // the container with neither child.
            transform.Find("AutoModeButton/Auto").gameObject.SetActive(1 == mSpeed);
            transform.Find("AutoModeButton/Auto_2").gameObject.SetActive(2 == mSpeed);

        }
    }
    /// <summary>初期化</summary>
    public override void Animation_Init()
    {
        // Only the reverse case hides SettingMenu and releases RayBlock, so the forward (opening)
        // play leaves the menu visible.
        if (PlayReverse)
        {
            transform.Find("SettingMenu").gameObject.SetActive(false);
            RayBlock.instance.RayBlockActive(false);
        }
    }
}
