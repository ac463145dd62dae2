/*
 * Runs the New Year login bonus popup. SetBonus reads one row per day, fills a cell under each
 * button sprite, marks past days as claimed and picks today's row for the result icon and
 * sentence. Each row's nonzero ticket, coin and bell values pick one of six layout keys, and that
 * key drives both the cell labels and the placeholders in the result sentence. While the stored
 * claim flag is 1, the Button click grants today's reward once, plays a stamp animation and
 * rebinds close to ShowResultView. Awake must run before SetBonus, because SetBonus reads mText.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShogatsuBonusViewController : ExtendedMonoBehaviour
{
    public Action<bool> OnClose;
    public Action OnUpdateHeader;

    public GameObject oShogatsuBonusCellPrefabsRef;
    public GameObject oMainView;
    public GameObject oResultView;

    public UISprite Result_Icon;

    public UILabel oLabelResultDetail;

    /// <summary>
    /// Set by SetBonus. Rows whose day is below it are shown as claimed, and the row equal to it is
    /// today's reward.
    /// </summary>
    private int currentLoginDay = 0;

    /// <summary>
    /// Parsed rows, each with day, ticketvalue, coinvalue and bellvalue columns; row i is paired
    /// with oListButtonAdsLoginBonus[i].
    /// </summary>
    private List<Dictionary<string, string>> mArrayObject;
    public List<UISprite> oListButtonAdsLoginBonus;

    /// <summary>
    /// Sentence templates loaded in Awake, keyed by the layout strings that ConvertToImageString
    /// returns.
    /// </summary>
    private Dictionary<string, string> mText;

    /// <summary>
    /// Set on the first claim click, so repeated taps during the animation cannot grant the reward
    /// twice.
    /// </summary>
    private bool isGetClick = false;

    void Awake()
    {
        mText = (Dictionary<string, string>)MyExtensions.LoadCSVToDictionary("SpecialBonus");
        SetupSound();
    }

    void SetupSound()
    {
        AudioManager.instance._SetData_SE("pera", 1f, false, false);
        AudioManager.instance._SetData_SE("pin", 1f, false, false);
        AudioManager.instance._SetData_SE("get", 1f, false, false);
        AudioManager.instance._SetData_SE("login", 1f, false, false);
    }

    /// <summary>
    /// Each Update method ignores "0" and any text that does not parse as an int, so an empty cell
    /// grants nothing.
    /// </summary>
    public void UpdateCoin(string value)
    {
        int iValue;
        if (value != "0" && int.TryParse(value, out iValue))
            AppManager.instance.GC_CoinManager.CoinUpdate(iValue);
    }
    public void UpdateTicket(string value)
    {
        int iValue;
        if (value != "0" && int.TryParse(value, out iValue))
            AppManager.instance.GC_TicketManager.AddStockTicket(iValue);
    }
    public void UpdateBell(string value)
    {
        int iValue;
        if (value != "0" && int.TryParse(value, out iValue))
        {
            // Bells are kept as a stored count that is read, added to and written back; for
            // example, 4 stored plus "3" stores 7.
            int currentBell = PPManager.instance.GetInt("MyRoom_HaveItemNo", 0);
            currentBell += iValue;
            PPManager.instance.SetInt("MyRoom_HaveItemNo", currentBell, true);
        }
    }

    public void SetBonus(int iLogInDay)
    {
        currentLoginDay = iLogInDay;

        mArrayObject = CSVReader.ReadFromArray(GlobalData.mShogatsuBonus);
        oMainView.transform.Find("Sprite_BG").gameObject.SetActive(true);

        var currentSpriteIndex = 0;

        // Rows are indexed by button position, so the data needs at least as many rows as there
        // are buttons.
        oListButtonAdsLoginBonus.EachWithIndex((item, index) =>
        {

            var dict = mArrayObject[index];

            var mImageString = ConvertToImageString(dict);

            item.spriteName = mImageString;

            int day = int.Parse(dict["day"]);

            GameObject mCell = NGUITools.AddChild(item.gameObject, oShogatsuBonusCellPrefabsRef);
            
            // Earlier days are stamped as claimed here; today's stamp is shown later, either by
            // the claim animation or by the else branch.
            if (day < currentLoginDay)
            {
                mCell.transform.Find("Sprite_Get").gameObject.SetActive(true);
            }

            if (day == currentLoginDay)
            {
                // If no row matches the login day, currentSpriteIndex stays 0 and the first row's
                // reward is shown and granted.
                currentSpriteIndex = index;
            }

            FillTextToCell(mCell, mImageString, dict);

        });



        var mCurrentDict = mArrayObject[currentSpriteIndex];
        var mCurrentImageString = ConvertToImageString(mCurrentDict);
        this.Result_Icon.GetComponent<UISprite>().spriteName = mCurrentImageString;
        // The result icon gets its own cell, so it shows the same labels as today's cell in the
        // list.
        GameObject mCell2 = NGUITools.AddChild(Result_Icon.gameObject, oShogatsuBonusCellPrefabsRef);
        FillTextToCell(mCell2, mCurrentImageString, mCurrentDict);


        this.oLabelResultDetail.text = ReplaceStringByDayAndReward(MyExtensions.TextReplacement(mText[mCurrentImageString], '@'), mCurrentImageString, mCurrentDict);

        oMainView.GetComponent<TweenScale>().enabled = true;

        AudioManager.instance._Play("pera");

        // Before claiming, close just dismisses the popup with false; after the claim animation
        // this handler is replaced.
        UIEventListener.Get(oMainView.FindChild("Sprite_BG/Button_Close")).onClick = (sender) =>
        {
            gameObject.SetActive(false);
            NGUITools.Destroy(gameObject);

            if (OnClose != null)
                OnClose(false);
        };

        // Only a flag value of 1 allows a claim. The click stores 2, so reopening takes the else
        // branch and shows the completed state.
        if (PPManager.instance.GetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", 0) == 1)
        {

            UIEventListener.Get(oMainView.FindChild("Sprite_BG/Button")).onClick = (sender) =>
            {
                if (isGetClick)
                    return;

                isGetClick = true;

                // With both listeners removed there is no way to close or claim again until the
                // animation rebinds the close button.
                Destroy(oMainView.FindChild("Sprite_BG/Button_Close").transform.GetComponent<UIEventListener>());

                AudioManager.instance._Play("button");

                NGUITools.Destroy(oMainView.FindChild("Sprite_BG/Button").GetComponent<UIEventListener>());
                // The flag is written before the rewards are added, so the claimed state is stored
                // first.
                PPManager.instance.SetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", 2, true);

                oMainView.FindChild("Sprite_BG/Button").SetActive(false);

                this.UpdateTicket(mCurrentDict["ticketvalue"]);
                this.UpdateCoin(mCurrentDict["coinvalue"]);
                this.UpdateBell(mCurrentDict["bellvalue"]);

                // The stamp inside today's cell is raised to depth 7 so it draws above the other
                // cells while it shrinks from 5x scale, and is set back to 5 afterwards.
                var sprite = oListButtonAdsLoginBonus[currentSpriteIndex];
                var childSprite = sprite.transform.Find("ShogatsuBonusCell/Sprite_Get/Sprite").gameObject;
                childSprite.GetComponent<UISprite>().depth = 7;

                // After a 0.5 second delay the stamp's parent is shown and the stamp scales down
                // to normal size, with 0.45 passed as the tween time.
                this.Wait(0.5f, () =>
                {
                    childSprite.transform.parent.gameObject.SetActive(true);
                    childSprite.TweenScale(new Vector3(5f, 5f, 0f), Vector3.one, () =>
                {
                    AudioManager.instance._Play("login");
                    childSprite.GetComponent<UISprite>().depth = 5;
                    // UIEventListener.Get attaches a new listener because the earlier one was
                    // destroyed; from here on, close opens the result view instead of dismissing.
                    UIEventListener.Get(oMainView.FindChild("Sprite_BG/Button_Close")).onClick = (senderOK) =>
                    {
                        this.ShowResultView();
                    };
                    // A copy of the stamp grows to 2x and fades to alpha 0 over 0.5 seconds,
                    // leaving a burst behind the settled stamp.
                    GameObject tempIcon = NGUITools.AddChild(sprite.gameObject, childSprite);
                    tempIcon.GetComponent<UISprite>().MakePixelPerfect();
                    tempIcon.transform.rotation = childSprite.transform.rotation;
                    var scale = TweenScale.Begin(tempIcon, 0.5f, new Vector3(2f, 2f, 2f));
                    var alpha = TweenAlpha.Begin(tempIcon, 0.5f, 0f, 0);
                }, 0.45f);
                });

            };
        }
        else
        {
            // When the flag is not 1, today's stamp is shown at once, Button is hidden and
            // Label_Completed is shown.
            oListButtonAdsLoginBonus[currentSpriteIndex].gameObject.FindChild("ShogatsuBonusCell/Sprite_Get").SetActive(true);
            oMainView.FindChild("Sprite_BG/Button").SetActive(false);
            oMainView.FindChild("Sprite_BG/Label_Completed").SetActive(true);
        }

    }

    private void ShowResultView()
    {
        // This check makes a second tap on close do nothing once the main view is hidden.
        if (oMainView.activeSelf)
        {
            if (OnUpdateHeader != null)
                OnUpdateHeader();
            oMainView.SetActive(false);
            oResultView.SetActive(true);
            var tween = oResultView.GetComponent<TweenScale>();
            tween.enabled = true;
            // The tween is destroyed when it finishes, so the scale-in plays only once.
            tween.AddOnFinished(new EventDelegate.Callback(() =>
            {
                AudioManager.instance._Play("get");
                NGUITools.Destroy(tween);
            }));

            UIEventListener.Get(oResultView.FindChild("Button_Close")).onClick = (senderOK) =>
            {
                AudioManager.instance._Play("cancel");

                gameObject.SetActive(false);
                NGUITools.Destroy(gameObject);

                // true tells the caller that a reward was granted; the other close paths pass
                // false.
                if (OnClose != null)
                    OnClose(true);
            };

        }
    }

    /// <summary>
    /// Writes the day and the reward amounts into a cell's labels. Keys with one reward use the
    /// middle label and keys with two use left and right; any other key leaves the value labels
    /// unchanged.
    /// </summary>
    private void FillTextToCell(GameObject cell, string imagePath, Dictionary<string, string> dict)
    {

        cell.transform.Find("Label_Day").GetComponent<UILabel>().text = dict["day"];

        var labelMiddle = cell.transform.Find("Label").GetComponent<UILabel>();
        var labelLeft = cell.transform.Find("Label_Left").GetComponent<UILabel>();
        var labelRight = cell.transform.Find("Label_Right").GetComponent<UILabel>();

        switch (imagePath)
        {
            case "bornus1":
                {
                    labelMiddle.gameObject.SetActive(true);
                    labelMiddle.text = dict["ticketvalue"];
                }
                break;

            case "bornus2":
                {
                    labelMiddle.gameObject.SetActive(true);
                    labelMiddle.text = dict["coinvalue"];
                }
                break;

            case "bornus3":
                {
                    labelMiddle.gameObject.SetActive(true);
                    labelMiddle.text = dict["bellvalue"];
                }
                break;

            case "bornus4":
                {
                    labelLeft.gameObject.SetActive(true);
                    labelLeft.text = dict["ticketvalue"];
                    labelRight.gameObject.SetActive(true);
                    labelRight.text = dict["coinvalue"];
                }
                break;

            case "bornus5":
                {
                    labelLeft.gameObject.SetActive(true);
                    labelLeft.text = dict["ticketvalue"];
                    labelRight.gameObject.SetActive(true);
                    labelRight.text = dict["bellvalue"];
                }
                break;

            case "bornus6":
                {
                    labelLeft.gameObject.SetActive(true);
                    labelLeft.text = dict["bellvalue"];
                    labelRight.gameObject.SetActive(true);
                    labelRight.text = dict["coinvalue"];
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Fills in the template's placeholders: $ takes the first value and # the second. For example,
    /// bornus5 with bell 5 and ticket 3 turns "$ and #" into "5 and 3". Any other key gives an
    /// empty string.
    /// </summary>
    private string ReplaceStringByDayAndReward(string sentence, string imagePath, Dictionary<string, string> dict)
    {
        switch (imagePath)
        {
            case "bornus1":
                {
                    return sentence.Replace("$", dict["ticketvalue"]);
                }

            case "bornus2":
                {
                    return sentence.Replace("$", dict["coinvalue"]);
                }

            case "bornus3":
                {
                    return sentence.Replace("$", dict["bellvalue"]);
                }

            case "bornus4":
                {
                    return sentence.Replace("$", dict["coinvalue"]).Replace("#", dict["ticketvalue"]);
                }

            case "bornus5":
                {
                    return sentence.Replace("$", dict["bellvalue"]).Replace("#", dict["ticketvalue"]);
                }

            case "bornus6":
                {
                    return sentence.Replace("$", dict["coinvalue"]).Replace("#", dict["bellvalue"]);
                }
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps which of ticket, coin and bell are nonzero to a layout key. For example, ticket "3",
    /// coin "0" and bell "5" set hasTicket and hasBell, so it returns "bornus5". A row with all
    /// three values, or with none, returns an empty string, and the all-three case also logs an
    /// error.
    /// </summary>
    private string ConvertToImageString(Dictionary<string, string> dict)
    {
        var hasCoin = false;
        var hasTicket = false;
        var hasBell = false;

        if (!string.IsNullOrEmpty(dict["ticketvalue"]) && dict["ticketvalue"] != "0")
        {
            hasTicket = true;
        }
        if (!string.IsNullOrEmpty(dict["coinvalue"]) && dict["coinvalue"] != "0")
        {
            hasCoin = true;
        }
        if (!string.IsNullOrEmpty(dict["bellvalue"]) && dict["bellvalue"] != "0")
        {
            hasBell = true;
        }

        if (hasTicket && hasCoin && hasBell)
        {
            Debug.LogError("Wrong Data : " + dict);
        }
        else if (hasTicket && !hasCoin && hasBell)
        {
            return "bornus5";
        }
        else if (hasTicket && hasCoin && !hasBell)
        {
            return "bornus4";
        }
        else if (!hasTicket && hasCoin && hasBell)
        {
            return "bornus6";
        }
        else if (hasTicket && !hasCoin && !hasBell)
        {
            return "bornus1";
        }
        else if (!hasTicket && hasCoin && !hasBell)
        {
            return "bornus2";
        }
        else if (!hasTicket && !hasCoin && hasBell)
        {
            return "bornus3";
        }

        return string.Empty;
    }
}
