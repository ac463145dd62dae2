/*
 * Opens and closes the conversation settings menu by playing the "TalkCommon" clip with false or
 * true as its second argument, and switches the auto-advance indicator. MenuOpen and
 * MenuButtonEnable track the menu state. SettingMenu is activated before the opening play, and
 * Animation_Init deactivates it and lowers the ray block when PlayReverse is true.
 */
using UnityEngine;

public class Am_TalkCommon : AnimationManager {

    

    private string PlayAmName_0 = "TalkCommon";

    private bool MenuOpen;
    private bool MenuButtonEnable = true;
    public bool MenuOpenFlg
    {
        get{return MenuOpen;}
        set{MenuOpen = value;}
    }

    void Awake()
    {
        MenuButtonEnable = true;
        MenuOpen = false;
    }

    /// <summary>
    /// メニューが開いて操作を受け付ける
    /// </summary>
    public void WindowOpen()
    {
        AudioManager.instance._Play("button");

        MenuButtonEnable = false;
        MenuOpen = true;
        
        RayBlock.instance.RayBlockActive(true);
        transform.Find("SettingMenu").gameObject.SetActive(true);
        PlayAnimation(PlayAmName_0, false, false);
    }

    /// <summary>
    /// メニュー画面が閉じて表示してない
    /// </summary>
    public void WindowClose()
    {
        AudioManager.instance._Play("cancel");

        MenuButtonEnable = true;
        MenuOpen = false;

        RayBlock.instance.RayBlockActive(true);
        PlayAnimation(PlayAmName_0, true, false);
    }

    /// <summary>
    /// オートモード切り替え
    /// </summary>
    public void ChangeAutoMode(int mSpeed)
    {
        // Speed 0 leaves the indicator alone and re-allows the menu button only while the menu is
        // closed. Speed 1 shows the Auto child and speed 2 shows Auto_2. Any other nonzero speed
        // shows neither child but still plays the clip with true, true.
        if (mSpeed == 0)
        {
            MenuButtonEnable = !MenuOpen;
        }
        else
        {
            MenuButtonEnable = false;

            RayBlock.instance.RayBlockActive(true);
            PlayAnimation(PlayAmName_0, true, true);

            transform.Find("AutoModeButton").gameObject.SetActive(true); 
            transform.Find("AutoModeButton/Auto").gameObject.SetActive(1 == mSpeed);
            transform.Find("AutoModeButton/Auto_2").gameObject.SetActive(2 == mSpeed);

        }
     }

	/// <summary>
	/// 開始処理
	/// </summary>
	public override void Animation_Init()
	{
		if(PlayReverse)
		{
            transform.Find("SettingMenu").gameObject.SetActive(false);
            RayBlock.instance.RayBlockActive(false);
		}
	}
}
