/*
 * Shows a panel of heart rows for one or two characters and animates the heart just gained. Call
 * SetAnimation_1, then SetAnimation_2 if needed, then StartAnimation. StartAnimation fades the
 * panel in, and the fade's finish runs PlayHartAnimation, which starts each spawned heart effect.
 * When a heart effect finishes, or at once if there are none, Close runs: it fills the gained
 * hearts, destroys the effects and fades out. NextText then messages goTaget and hides the panel.
 */
using UnityEngine;

public class Am_LoveUP : AnimationManager
{
    public GameObject goTaget;
    public string strFuncName;
    [SerializeField]
    UISprite[] uisHart1;
    [SerializeField]
    UISprite[] uisHart2;
    public GameObject HartAnimation;
    
    private GameObject HartAnimation_Temp1;
    private GameObject HartAnimation_Temp2;
    private TweenAlpha twa;
    int HartCount;
    int SelectHart_1;
    int SelectHart_2;
    string PlayAmName_0 = "LoveUpAm";

    /// <summary>
    /// Sets HartCount to 1, so it must run before SetAnimation_2. Example: MaxHart 5, DefaultHart 2
    /// gives slots 0–1 "adv_hart1", slots 2–4 "adv_hart2" and an effect on slot 2. With mGetItemPt
    /// 3, slot 2 is tinted, since i+1 equals 3.
    /// </summary>
    public void SetAnimation_1(int MaxHart, int DefaultHart,string CharacterName,int mGetItemPt)
    {
        HartCount = 1;
        transform.Find("Hart1/NameLabel").GetComponent<UILabel>().text = CharacterName;

        for (int i = 0; i < uisHart1.Length; i++)
        {
            if (i < MaxHart)
            {
                uisHart1[i].enabled = true;
                uisHart1[i].spriteName = i < DefaultHart ? "adv_hart1" : "adv_hart2";

                // If DefaultHart is at least MaxHart, no effect is spawned and SelectHart_1 keeps
                // its earlier value.
                if (i == DefaultHart)
                {
                    // 増えたハートをアニメーションさせる
                    SelectHart_1 = DefaultHart;
                    HartAnimation_Temp1 = (GameObject)Instantiate(HartAnimation);
                    HartAnimation_Temp1.transform.parent = uisHart1[i].transform;
                    HartAnimation_Temp1.transform.localScale = Vector3.one;
                    HartAnimation_Temp1.transform.localPosition = Vector3.zero;
                }

                // 今回選択したアイテムを所持している場合はそのアイテムの所持数のカラーを反転させます
                if ((i + 1) == mGetItemPt)
                {
                    uisHart1[i].color = GlobalData.GetItemPtColor;
                }
                else
                {
                    uisHart1[i].color = Color.white;
                }
            }
            else
            {
                uisHart1[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Fills row 2 the same way as SetAnimation_1 and switches StartAnimation to the two-row
    /// layout.
    /// </summary>
    public void SetAnimation_2(int MaxHart, int DefaultHart, string CharacterName, int mGetItemPt)
    {
        HartCount = 2;
        transform.Find("Hart2/NameLabel").GetComponent<UILabel>().text = CharacterName;

        for (int i = 0; i < uisHart2.Length; i++)
        {
            if (i < MaxHart)
            {
                uisHart2[i].enabled = true;
                uisHart2[i].spriteName = i < DefaultHart ? "adv_hart1" : "adv_hart2";

                if (i == DefaultHart)
                {
                    // 増えたハートをアニメーションさせる
                    SelectHart_2 = DefaultHart;
                    HartAnimation_Temp2 = (GameObject)Instantiate(HartAnimation);
                    HartAnimation_Temp2.transform.parent = uisHart2[i].transform;
                    HartAnimation_Temp2.transform.localScale = Vector3.one;
                    HartAnimation_Temp2.transform.localPosition = Vector3.zero;
                }
                // 今回選択したアイテムを所持している場合はそのアイテムの所持数のカラーを反転させます
                if ((i + 1) == mGetItemPt)
                {
                    uisHart2[i].color = GlobalData.GetItemPtColor;
                }
                else
                {
                    uisHart2[i].color = Color.white;
                }
            }
            else
            {
                uisHart2[i].enabled = false;
            }
        }

    }
    /// <summary>アニメーションの初期化</summary>
    public void StartAnimation()
    {
        // One row is centred. Two rows are placed 100 units above and below the centre.
        if (HartCount == 1)
        {
            transform.Find("Hart1").transform.localPosition = Vector3.zero;
            transform.Find("Hart2").gameObject.SetActive(false);
        }
        else if (HartCount == 2)
        {
            transform.Find("Hart2").gameObject.SetActive(true);
            transform.Find("Hart1").transform.localPosition = new Vector3(0, 100f, 0);
            transform.Find("Hart2").transform.localPosition = new Vector3(0, -100f, 0);
        }

        gameObject.SetActive(true);

        twa = transform.GetComponent<TweenAlpha>();
        twa.ResetToBeginning();
        twa.from = 0;
        twa.to = 1;
        // The end of the fade-in triggers PlayHartAnimation.
        twa.AddOnFinished(EventDelegate.Set(twa.onFinished, new EventDelegate.Callback(PlayHartAnimation)));
        twa.enabled = true;
        twa.Play();
    }

    public void Close()
    {
        // Marks the gained heart as filled, so the row ends showing the new total. SelectHart_1 is
        // used even when row 1 spawned no effect.
        uisHart1[SelectHart_1].spriteName = "adv_hart1";
        if (HartCount == 2)
            uisHart2[SelectHart_2].spriteName = "adv_hart1";

        if (null != HartAnimation_Temp1)
        {
            Destroy(HartAnimation_Temp1);
            HartAnimation_Temp1 = null;
        }
        if (null != HartAnimation_Temp2)
        {
            Destroy(HartAnimation_Temp2);
            HartAnimation_Temp2 = null;
        }

        twa.ResetToBeginning();
        // Clearing first ensures that only NextText, and not PlayHartAnimation, runs when the
        // fade-out ends.
        twa.onFinished.Clear();
        twa.from = 1;
        twa.to = 0;
        twa.AddOnFinished(EventDelegate.Set(twa.onFinished, new EventDelegate.Callback(NextText)));
        twa.Play();
    }

    public void NextText()
    {
        // Reached only after the fade-out finishes. The panel then deactivates until
        // StartAnimation activates it again.
        Call_SendMessage(goTaget, strFuncName);
        gameObject.SetActive(false);
    }

    private void PlayHartAnimation()
    {
        bool IsPlaying = false;
        
        // The row-1 effect is routed to call Close. The row-2 effect gets that routing only when
        // row 1 has none, so at most one effect routes to Close.
        if (null != HartAnimation_Temp1)
        {
            Am_HartAnimation AmHart = HartAnimation_Temp1.GetComponent<Am_HartAnimation>();
            AmHart.goTaget = this.gameObject;
            AmHart.strFuncName = "Close";
            IsPlaying = true;
            AmHart.LoveUPAnimationStart();
        }

        if (null != HartAnimation_Temp2)
        {
            Am_HartAnimation AmHart = HartAnimation_Temp2.GetComponent<Am_HartAnimation>();
            if (null == HartAnimation_Temp1)
            {
                AmHart.goTaget = this.gameObject;
                AmHart.strFuncName = "Close";
            }
            AmHart.LoveUPAnimationStart();
            IsPlaying = true;
        }

        // アニメーションが無ければ、すぐ呼ぶ
        if (IsPlaying == false)
        {
            Close();
        }
    }
}
