/*
 * Shows a two-mission gift dialog whose per-mission state is a saved digit string under
 * "Common.PresentMission", with one character per entry of stMissionTagList: '0' not started, '1'
 * started, '2' rewarded. ViewDialog loads the text table, copies the saved string into
 * stPPMissonData and builds the confirm list. Pressing a mission's button switches to the
 * check-and-get panel. There Btn_MissionChallenge opens the social destination and marks the
 * mission '1', and Btn_MissionComplete grants a ticket and marks it '2'. Each change is written to
 * saved prefs and to the local copy, so the two stay in step.
 */
using UnityEngine;

using MyLib;

public class PresentView : DialogViewManager {

    private const string stLoadCsvName = "Present";
    private const float TicketAm_Duration = 0.7f;

    /// <summary>
    /// Index of the mission shown on the check-and-get panel, used both for stMissionTagList and
    /// for stPPMissonData. Setting_CheckConfirm sets it and the button handlers read it, so they
    /// always act on the mission opened last (0 before any).
    /// </summary>
    private int stOpenTagIndex;
    /// <summary>
    /// True while the confirm list is shown. Only the CheckAndGet_Active setter maintains it, and
    /// Btn_No_Clicked uses it to choose between returning to the list and closing.
    /// </summary>
    private bool bViewConfirmInfo;
    private string stOpenTagName = string.Empty;
    private string stPPMissonData = string.Empty;

    /// <summary>
    /// Position in this array is the character position in the saved mission string, and
    /// MissionList and MissionCompleteGetItem switch on the same index.
    /// </summary>
    private string[] stMissionTagList = { "Item01", "Item02" };

    public PresentView() { }


    // --- ダイアログ表示 ----------------------------------------------------------------
    public void ViewDialog()
    {
        LoadCSVData(stLoadCsvName);
        // The saved string must hold at least one character per tag, because SetConfirmInfoData
        // indexes it by tag position.
        stPPMissonData = PPManager.instance.GetString("Common.PresentMission", string.Empty);
        View_ConfirmInfo();

        Play_PopupAnimation();
    }

    // ① Confirm Info --------------------
    private void View_ConfirmInfo()
    {
        // Hiding check-and-get also shows the confirm list and sets bViewConfirmInfo to true, so
        // the list is visible even when the loop opens nothing.
        CheckAndGet_Active = false; // foreach内でどちらのViewもしない場合があるので、オブジェクト化が遅れているようだ
        foreach (string stConfirmInfoTag in stMissionTagList)
        {
            SetConfirmInfoData(stConfirmInfoTag);
        }
        // Re-enables the close button, which Btn_No_Clicked disables on each press.
        ClickFlg = true;
    }

    // 0:0:開放前 -> 0:0:未達成ボタン
    // 0:1:開放済 -> 1:1:達成ボタン
    // 0:2:達成済 -> 2:0:達成済ボタン
    private int MissionTagListIndex(string mTag)
    {
        for (int nCnt = 0; nCnt < stMissionTagList.Length; nCnt++)
        {
            // Ordinal match on the tag name; the method returns -1 when the tag is not in the
            // list.
            if (stMissionTagList[nCnt].CompareTo(mTag) == 0)
            {
                return nCnt;
            }
        }
        return -1;
    }
    public void SetConfirmInfoData(string mTag)
    {
        string stButtonLabel = GetText(mTag, 1);
        bool bCompFlg = false;
        // A mission already at '1' is paid out while the list is built. The panel opens for that
        // tag and Btn_MissionComplete runs, so a mission started earlier pays the next time the
        // dialog opens.
        if (stPPMissonData[MissionTagListIndex(mTag)].CompareTo('1') == 0)
        {   // 到達前
            Setting_CheckConfirm(mTag);
            Btn_MissionComplete();
            bCompFlg = true;
        }
        else if (stPPMissonData[MissionTagListIndex(mTag)].CompareTo('2') == 0)
        {   // 完了後
            bCompFlg = true;
        }
        // Both '1' and '2' leave the button greyed out; only '0' keeps it clickable.
        ConfirmInfo_ButtonLabel_Comp(mTag, bCompFlg);
        ConfirmInfo_ButtonLabel(mTag, stButtonLabel);
    }
    private void ConfirmInfo_ButtonLabel_Comp(string ObjName, bool CompFlg)
    {
        // A completed mission gets a grey tint (160) on sprite and label, a disabled collider so
        // it cannot be pressed, and its completion icon shown; an open mission gets white and no
        // icon.
        Color32 clColor = (CompFlg == true) ? new Color32(160, 160, 160, 255) : new Color32(255, 255, 255, 255);
        transform.Find("Sprite_Popup/ConfirmInfo/" + ObjName + "/Btn_Yes").GetComponent<UISprite>().color = clColor;
        transform.Find("Sprite_Popup/ConfirmInfo/" + ObjName + "/Btn_Yes").GetComponent<BoxCollider>().enabled = !CompFlg;
        transform.Find("Sprite_Popup/ConfirmInfo/" + ObjName + "/Btn_Yes/ButtonLabel").GetComponent<UILabel>().color = clColor;
        transform.Find("Sprite_Popup/ConfirmInfo/" + ObjName + "/CompIcon").gameObject.SetActive(CompFlg);
    }
    private void ConfirmInfo_ButtonLabel(string ObjName, string stValue)
    {
        transform.Find("Sprite_Popup/ConfirmInfo/" + ObjName + "/Btn_Yes/ButtonLabel").GetComponent<UILabel>().text = stValue;
    }

    // ② Check And Get --------------------
    public void Btn_CheckConfirm(string mTag)
    {
        AudioManager.instance._Play("button");
        Setting_CheckConfirm(mTag);
    }

    private void Setting_CheckConfirm(string mTag)
    {
        // Remembers the open mission, because the later button handlers take no tag argument.
        stOpenTagIndex = MissionTagListIndex(mTag);
        stOpenTagName = mTag;
        string stButtonLabel = GetText(mTag, 1);

        CheckAndGet_Active = true;
        CheckAndGet_Btn_Yes_Label = stButtonLabel;
        CheckAndGet_confirm_Info_Label = GetText(mTag, 2);
        CheckAndGet_Btn_Yes_Active = true;
    }

    // 0:0:開放前の場合は何もしない
    // 0:1:開放済 -> 0:2:達成済
    public void Btn_MissionComplete()
    {
        // Only a started mission ('1') pays out; at '0' or '2' nothing happens. Repeated calls
        // from OnApplicationPause or SetConfirmInfoData therefore grant one ticket at most.
        if (stPPMissonData[stOpenTagIndex].CompareTo('1') == 0)
        {
            // The saved prefs change before the local copy and before the ticket is added.
            PPManager.instance.SetStringArrayPrefs("Common.PresentMission", stOpenTagIndex, "2");
            MyMethod.StringChangeArray(ref stPPMissonData, stOpenTagIndex, '2');
            MissionCompleteGetItem();
            // After payout the panel shows the tag's third text and hides the Yes button.
            CheckAndGet_confirm_Info_Label = GetText(stOpenTagName, 3);
            CheckAndGet_Btn_Yes_Active = false;
            if (Evcallbacks != null)
            {    // Itembox表示の場合,コールバックをコールして、リロードを実施
                Evcallbacks(false);
            }
            AudioManager.instance._Play("pin");
        }
    }

    // 0:0:開放前 -> 0:1:開放済
    public void Btn_MissionChallenge()
    {
        // A first press at '0' marks the mission started and opens its destination, a press at '1'
        // completes it, and at '2' nothing happens.
        if (stPPMissonData[stOpenTagIndex].CompareTo('0') == 0)
        {
            AudioManager.instance._Play("button");
            PPManager.instance.SetStringArrayPrefs("Common.PresentMission", stOpenTagIndex, "1");
            MyMethod.StringChangeArray(ref stPPMissonData, stOpenTagIndex, '1');
            MissionList();
        }
        else if (stPPMissonData[stOpenTagIndex].CompareTo('1') == 0)
        {
            Btn_MissionComplete();
        }
    }

    public void MissionList()
    {
        // Index 0 opens the official Twitter page and 1 calls the default SNS share; any other
        // index does nothing.
        switch (stOpenTagIndex)
        {
            case 0:
                SocialManager.Instance.OpenURL_OfficialTwitter();
                break;
            case 1:
                SocialManager.Instance.call_SNS_Default();
                break;
        }
    }

    // -------------------- Check And Get
    private string CheckAndGet_confirm_Info_Label { set { transform.Find("Sprite_Popup/CheckAndGet/confirm_Info").GetComponent<UILabel>().text = value; } }
    private string CheckAndGet_Btn_Yes_Label { set { transform.Find("Sprite_Popup/CheckAndGet/Btn_Yes/ButtonLabel").GetComponent<UILabel>().text = value; } }

    private bool CheckAndGet_Active
    {
        set
        {
            // The single switch between the two panels: true shows check-and-get, hides the list
            // and clears bViewConfirmInfo; false does the reverse.
            bViewConfirmInfo = !value;
            transform.Find("Sprite_Popup/ConfirmInfo").gameObject.SetActive(!value);
            transform.Find("Sprite_Popup/CheckAndGet").gameObject.SetActive(value);
        }
    }

    private bool CheckAndGet_Btn_Yes_Active { set { transform.Find("Sprite_Popup/CheckAndGet/Btn_Yes").gameObject.SetActive(value); } }


    // -------------------- Mission Complete
    public void MissionCompleteGetItem()
    {
        // Each mission adds one stock ticket; an index outside 0–1 grants nothing.
        switch (stOpenTagIndex)
        {
            case 0:
                AppManager.instance.GC_TicketManager.AddStockTicket(1);
                break;
            case 1:
                AppManager.instance.GC_TicketManager.AddStockTicket(1);
                break;
        }
    }

    // アプリで使用しない場合、画面外への移動と処理不可のため、アプリ起動したなら一度状態を見ておこう
    void OnApplicationPause(bool pauseStatus)
    {
        // On resume (pauseStatus false) this tries to complete the open mission, so returning from
        // the social destination pays out once the state is '1'.
        if (pauseStatus) Debug.Log("applicationWillResignActive or onPause");
        else Btn_MissionComplete();
    }

    // --- 閉じる ----------------------------------------------------------------
    protected override void Btn_No_Clicked()
    {
        // ClickFlg blocks repeated taps; only View_ConfirmInfo sets it back to true.
        if (!ClickFlg) return;
        ClickFlg = false;
        AudioManager.instance._Play("cancel");
        // From the check-and-get panel, Back returns to the list; from the list it notifies the
        // owner and destroys the dialog.
        if (bViewConfirmInfo == false)
        {
            View_ConfirmInfo();
        }
        else
        {
            if (Evcallbacks != null) Evcallbacks(false);
            Destroy(gameObject);
        }
    }

    private void Start() { ViewDialog(); }
}
