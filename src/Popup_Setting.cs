/*
 * Drives a settings popup. Awake finds the three volume sliders and two toggles under mBaseView
 * and loads their values from PPManager. Slider change handlers are attached only after the first
 * opening tween finishes, and each handler pushes its value to AudioManager and saves it. The
 * How-to-Play, Q&A and inquiry buttons hide the base view and add a child popup; closing that
 * popup destroys it and calls ShowPopup to bring the base view back with its tween. The vibration
 * and CM toggles write straight to PPManager.
 */
using System;
using UnityEngine;


public class Popup_Setting : ExtendedBehavior
{
    public GameObject mBaseView;

    public Action<int> CloseCallback = null;

    UISlider mSliderBGM = null;
    UISlider mSliderSE = null;
    UISlider mSliderVoice = null;


    void Awake()
    {
        Init_PopupView();
    }

    private void Init_PopupView()
    {
        // Transform.Find returns null for a missing path, so GetComponent here throws if the
        // prefab hierarchy does not match these paths.
        mSliderBGM = mBaseView.transform.Find("MainView/Table/Cell_BGM/Slider").GetComponent<UISlider>();
        mSliderVoice = mBaseView.transform.Find("MainView/Table/Cell_VOICE/Slider").GetComponent<UISlider>();
        mSliderSE = mBaseView.transform.Find("MainView/Table/Cell_SE/Slider").GetComponent<UISlider>();

        // Missing saved volumes default to 0, so on first launch all three sliders start at zero.
        float fBGMVol = PPManager.instance.GetFloat("Setting.BGMVolume", 0f);
        float fSEVol = PPManager.instance.GetFloat("Setting.SEVolume", 0f);
        float fVoiceVol = PPManager.instance.GetFloat("Setting.VOICEVolume", 0f);

        mSliderBGM.value = fBGMVol;
        mSliderSE.value = fSEVol;
        mSliderVoice.value = fVoiceVol;

        // for mobile anchoring issue we clear the thumb anchor
        UISprite sprtBGMThumb = mSliderBGM.thumb.GetComponent<UISprite>();
        if(sprtBGMThumb.isAnchored)
        {
            sprtBGMThumb.SetAnchor((Transform)null);
        }

        UISprite sprtSEThumb = mSliderSE.thumb.GetComponent<UISprite>();
        if (sprtSEThumb.isAnchored)
        {
            sprtSEThumb.SetAnchor((Transform)null);
        }

        UISprite sprtVoiceThumb = mSliderVoice.thumb.GetComponent<UISprite>();
        if (sprtVoiceThumb.isAnchored)
        {
            sprtVoiceThumb.SetAnchor((Transform)null);
        }

        // Viba & CM
        bool bVibe = PPManager.instance.GetBool("Setting.VibeMode");
        bool bCM = PPManager.instance.GetBool("Setting.AdsCMPlayMode");

        bool bUsedaproduct = PPManager.instance.GetBool("Purchased.Usedaproduct");

        Debug.Log("--- bVibe : " + bVibe + " ---");

        mBaseView.transform.Find("MainView/Table/Cell_Viba/Toggle").GetComponent<UIToggle>().value = bVibe;

        // The CM toggle's collider is enabled only after a purchase, so otherwise NGUI ignores
        // clicks on it and the annotation label is shown instead.
        mBaseView.transform.Find("MainView/Table/Cell_CM/Toggle").GetComponent<BoxCollider>().enabled = bUsedaproduct;
        mBaseView.transform.Find("MainView/Table/Cell_CM/Toggle").GetComponent<UIToggle>().value = bUsedaproduct ? bCM : true; // If not purchase any product - cm must be always switch on
        mBaseView.transform.Find("MainView/Table/Cell_CM/Label_Annotation").gameObject.SetActive(!bUsedaproduct);
    }

    // No Button (Default close button)
    void Btn_No_Clicked()
    {
		AudioManager.instance._Play("button");    
        if (null != CloseCallback)
            CloseCallback(0);
    }

    /// <summary>
    /// Destroys the whole settings object without calling CloseCallback; only Btn_No_Clicked
    /// invokes it, always with 0.
    /// </summary>
    void BtnClose_BaseView_Click()
    {
		AudioManager.instance._Play("button");
        NGUITools.Destroy(gameObject);
    }

    void BtnInquiry_BaseView_Click()
    {
		AudioManager.instance._Play("button");
        ShowInquiryView();
    }

    void BtnHTP_Click()
    {
        AudioManager.instance._Play("button");

        mBaseView.SetActive(false);

        // The child is added at zero scale and its tween is enabled after 0.2 s, and the table is
        // repositioned only when that tween finishes.
        GameObject mHowToPlayView = NGUITools.AddChild(gameObject, "PopUpView/Popup_HowToPlay");
        mHowToPlayView.transform.SetLocalScale(0f, 0f, 0f);
        Wait(0.2f, () =>
        {
            TweenScale tween = mHowToPlayView.GetComponent<TweenScale>();
            tween.enabled = true;

            tween.AddOnFinished(() =>
            {
                mHowToPlayView.GetComponent<HowToPlayViewController>().RepositionTable();
            });
        });

        // Closing the child destroys it and calls ShowPopup without bInit, which replays the base
        // view's tween from the start.
        mHowToPlayView.GetComponent<HowToPlayViewController>().OnClose = () =>
        {
            AudioManager.instance._Play("button");
            NGUITools.Destroy(mHowToPlayView);
            ShowPopup();
        };
    }

    void BtnQandA_Click()
    {
        AudioManager.instance._Play("button");

        mBaseView.SetActive(false);

        GameObject mQandAView   = NGUITools.AddChild(gameObject, "PopUpView/Popup_QandA");
        mQandAView.transform.SetLocalScale(0f, 0f, 0f);
        Wait(0.2f, () =>
        {
            TweenScale tween = mQandAView.GetComponent<TweenScale>();
            // Unlike the How-to-Play path, this starts the tween with PlayForward rather than by
            // enabling it.
            tween.PlayForward();
            tween.AddOnFinished(()=>{
                mQandAView.GetComponent<QAViewController>().RepositionTable();
            });
        });

        mQandAView.GetComponent<QAViewController>().OnClose = () =>
        {
            AudioManager.instance._Play("button");
            NGUITools.Destroy(mQandAView);
            ShowPopup();
        };


    }

    public void ShowPopup(bool bInit = false)
    {
        // In both branches RayBlock is switched on and then off again within this call, so it is
        // off once ShowPopup returns.
        RayBlock.instance.SetActive(true);
        mBaseView.SetActive(true);

        if (bInit)
        {
            // Because the handlers are attached only when this tween finishes, setting the slider
            // values in Awake does not run them and so saves nothing.
            mBaseView.GetComponent<TweenScale>().enabled = true;    // show tween
            mBaseView.GetComponent<TweenScale>().AddOnFinished(() =>
            {
                EventDelegate.Add(mSliderBGM.onChange, OnBGMValueChange);
                EventDelegate.Add(mSliderSE.onChange, OnSEValueChange);
                EventDelegate.Add(mSliderVoice.onChange, OnVoiceValueChange);
            });
            RayBlock.instance.SetActive(false);
        }
        else
        {
            TweenScale tween = mBaseView.GetComponent<TweenScale>();
            // Rewinding lets the re-enabled tween play the opening scale again on each return to
            // the base view.
            tween.ResetToBeginning();
            tween.enabled = true;
            RayBlock.instance.SetActive(false);
        }
    }

    private void ShowInquiryView()
    {
        mBaseView.SetActive(false);

        // BackOverRay is hidden while the inquiry popup is open and shown again by that popup's
        // close button.
        GameObject BackOverRay = transform.Find("BackOverRay").gameObject;
        GameObject mPopup_Inquiry = NGUITools.AddChild(gameObject, "PopUpView/Popup_Inquiry");
        BackOverRay.SetActive(false);

        // Assigning onClick with = replaces any handler already on that close button instead of
        // adding to it.
        UIEventListener.Get(mPopup_Inquiry.FindChild("PopUpBase/Button/Btn_Close")).onClick = delegate
        {
            NGUITools.Destroy(mPopup_Inquiry);
            AudioManager.instance._Play("cancel");
            BackOverRay.SetActive(true);
            ShowPopup();
        };
    }

    /// <summary>
    /// スライダー値を入れ替えたとき呼ばれます。
    /// </summary>
    public void OnBGMValueChange()
    {
        float fVol = mSliderBGM.value;
        // The value becomes AudioManager's BGM maximum, is applied to the BGM channel, and is
        // saved under the key Awake reads; the SE and voice handlers below follow the same steps.
        AudioManager.instance.Max_BGM_Volme = fVol;
        AudioManager.instance.SetAudioVolume(enumSoundType.BGM, fVol);
        PPManager.instance.SetFloat("Setting.BGMVolume", fVol, true);
    }

    public void OnSEValueChange()
    {
        float fVol = mSliderSE.value;
        AudioManager.instance.Max_SE_Volme = fVol;
        AudioManager.instance.SetAudioVolume(enumSoundType.SE, fVol);
        PPManager.instance.SetFloat("Setting.SEVolume", fVol, true);
    }

    public void OnVoiceValueChange()
    {
        float fVol = mSliderVoice.value;
        AudioManager.instance.Max_VOICE_Volme = fVol;
        AudioManager.instance.SetAudioVolume(enumSoundType.VOICE, fVol);
        PPManager.instance.SetFloat("Setting.VOICEVolume", fVol, true);
    }

    public void OnSwitchVibaChange() // On Off Vibe
    {
        // UIToggle.current is the toggle that fired the change, so this handler only works when
        // called from a toggle's change event.
        PPManager.instance.SetBool("Setting.VibeMode", UIToggle.current.value);
    }

    public void OnSwitchCMChange(bool isOn)
    {
        PPManager.instance.SetBool("Setting.AdsCMPlayMode", isOn);
    }
}
