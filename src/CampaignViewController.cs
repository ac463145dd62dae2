/*
 * Shows a one-off special bonus pop-up. It reads the bonus rows from global data and always
 * displays the first row's prize icon, amount labels and filled-in description. Tickets, coins and
 * bells are granted only when the player taps the get button while a stored flag equals 1, and
 * claiming sets that flag to 2. A claim then swaps the main view for the result view and raises
 * OnUpdateHeader. Either close button hides and destroys the whole object and passes to OnClose
 * whether the prize was claimed (true) or not (false).
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class CampaignViewController : ExtendedMonoBehaviour
{
  public Action<bool>							OnClose;
  public Action									OnUpdateHeader;

	public GameObject							oShogatsuBonusCellPrefabsRef;
	public GameObject 						oMainView;
	public GameObject 						oResultView;

  public UISprite               Result_Icon;
  public UILabel                oLabelResultDetail;

	private int 									currentLoginDay;
	private List<Dictionary<string,string>> 		mArrayObject;
  private Dictionary<string, string> mText;
  /// <summary>
  /// Set on the first tap of the get button and never reset, so a second tap that arrives before
  /// the listener is removed cannot grant the prize again.
  /// </summary>
  private bool                  isGetClick;


  private void Awake()
  {
    // Maps image keys such as "bornus1" to description templates; SetBonus looks them up by
    // ConvertToImageString's result.
    mText = MyExtensions.LoadCSVToDictionary("SpecialBonus");

    SetupSound();
  }

  /// <summary>
  /// Registers the effects by name with AudioManager so the later _Play calls can find them.
  /// </summary>
  private void SetupSound()
  {
    AudioManager.instance._SetData_SE("pera", 1.0f, false, false);
    AudioManager.instance._SetData_SE("pin", 1.0f, false, false);
    AudioManager.instance._SetData_SE("get", 1.0f, false, false);
    AudioManager.instance._SetData_SE("login", 1.0f, false, false);
  }

	/// <summary>
	/// The "0" check and TryParse skip zero, empty and non-numeric values, so a blank reward column
	/// grants nothing; "150" calls CoinUpdate(150).
	/// </summary>
	public void UpdateCoin( string value)
	{
		int tempValueInt; 
    if( "0" != value && int.TryParse(value, out tempValueInt))
    { 
      AppManager.instance.GC_CoinManager.CoinUpdate(tempValueInt);
    }

	}

	/// <summary>
	/// Parses the value the same way as UpdateCoin and adds the count to the stock through the
	/// ticket manager.
	/// </summary>
	public void UpdateTicket( string value )
	{
		int tempValueInt; 
    if( "0" != value && int.TryParse(value, out tempValueInt))
    { 
      AppManager.instance.GC_TicketManager.AddStockTicket(tempValueInt);
    }
	}

	/// <summary>
	/// Bells are held in player prefs, so this is a read-modify-write: a stored 3 plus "2" saves 5.
	/// </summary>
	public void UpdateBell( string value )
	{
		int tempValueInt; 
		if("0" != value && int.TryParse( value, out tempValueInt))
		{
      // 保存されているベルの数にベルアイテムで取れるベルの数を足して保存
      int haveNumberOfBell = PPManager.instance.GetInt("MyRoom_HaveItemNo", 0);
      haveNumberOfBell += tempValueInt;
      PPManager.instance.SetInt("MyRoom_HaveItemNo", haveNumberOfBell, true);
		}

	}


	/// <summary>
	/// Must run after Awake, because it reads mText; the day argument is only stored.
	/// </summary>
	public void SetBonus( int iLogInDay)
	{
		currentLoginDay 	= iLogInDay;
		mArrayObject 		= CSVReader.ReadFromArray(GlobalData.mShogatsuBonus);


    oMainView.transform.Find("Sprite_BG").gameObject.SetActive(true);


    // Row 0 is always the one displayed and granted, so mShogatsuBonus needs at least one data
    // row.
    int currentSpriteIndex = 0;
    Dictionary<string, string> tempDict = mArrayObject[currentSpriteIndex];

    string tempImage 						= ConvertToImageString(tempDict);

    Dictionary<string,string> mCurrentDict 	= mArrayObject[currentSpriteIndex];

    string tempImagePath 					= ConvertToImageString(mCurrentDict);
    Result_Icon.GetComponent<UISprite>().spriteName = tempImagePath;
    // The cell prefab is parented under the result icon so the amount labels sit on top of it.
    GameObject tempDataObject 				= NGUITools.AddChild(Result_Icon.gameObject, oShogatsuBonusCellPrefabsRef);

    FillTextToCell(tempDataObject, tempImagePath, mCurrentDict);
    // The template is looked up under the same image key as the icon, then its placeholders are
    // filled with this row's amounts.
    oLabelResultDetail.text               = ReplaceStringByDayAndReward( (mText[tempImagePath]).TextReplacement('@'), tempImagePath, mCurrentDict);


		// Enabling the TweenScale starts the main view's pop-in animation.
		oMainView.GetComponent<TweenScale>().enabled = true;
    AudioManager.instance._Play("pera");


		// Closing from the main view discards the pop-up without granting anything and reports
		// false.
		UIEventListener.Get( oMainView.FindChild("Sprite_BG/Button_Close") ).onClick = delegate { 
			gameObject.SetActive(false);
			NGUITools.Destroy(gameObject);

      if (OnClose != null)
      {
        OnClose(false);
      }
		};

    //ボタンを押されたかどうか保持するPlayerPrefから
    //trueかfalseを確認
    if (PPManager.instance.GetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", 0) == 1)
    {
      // PPから取得したBoolがTrueの時だけ、ボタンを表示する
      oMainView.FindChild("Sprite_BG/Button").SetActive(true);
      oMainView.FindChild("Sprite_BG/Button_NoTap").SetActive(false);
      // Flag value 1 means the prize is still available; once claimed it becomes 2, so the next
      // open takes the else branch and shows Button_NoTap instead.
      UIEventListener.Get(oMainView.FindChild("Sprite_BG/Button")).onClick = (sender) =>
      {

        if (isGetClick) return;
        isGetClick = true;
        // The listener is removed and the button hidden so the grant cannot fire a second time.
        Destroy(oMainView.FindChild("Sprite_BG/Button").transform.GetComponent<UIEventListener>());
        oMainView.FindChild("Sprite_BG/Button").SetActive(false);

        UpdateTicket(mCurrentDict["ticketvalue"]);
        UpdateCoin(mCurrentDict["coinvalue"]);
        UpdateBell(mCurrentDict["bellvalue"]);
        // The flag is saved only after all three grants, so the claim is recorded together with
        // the rewards.
        PPManager.instance.SetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", 2, true);
        AudioManager.instance._Play("button");
        ShowResultView();

      };
    }
    else
    {
      oMainView.FindChild("Sprite_BG/Button").SetActive(false);
      oMainView.FindChild("Sprite_BG/Button_NoTap").SetActive(true);
    }
	}
	
  /// <summary>
  /// The activeSelf check makes this run once, because after the first call the main view is
  /// inactive. OnUpdateHeader fires before the swap so the header can show the new totals.
  /// </summary>
  private void ShowResultView()
  {
    if (oMainView.activeSelf)
    {
      if (OnUpdateHeader != null)
      {
        OnUpdateHeader();
      }

      oMainView.SetActive(false);
      oResultView.SetActive(true);
      TweenScale tween              = oResultView.GetComponent<TweenScale>();
      tween.enabled                 = true;
      
      // Plays the get sound once the pop-in ends and removes the tween so it cannot replay.
      tween.AddOnFinished(() =>
      {
        AudioManager.instance._Play("get");
        NGUITools.Destroy(tween);
      } );

      // Closing from the result view reports true, meaning the prize was claimed.
      UIEventListener.Get(oResultView.FindChild("Button_Close")).onClick = (senderOK) =>
      {
        AudioManager.instance._Play("cancel");
        gameObject.SetActive(false);
        NGUITools.Destroy(gameObject);
        if (OnClose != null)
        {
          OnClose(true);
        }
      };
    }
  }

  /// <summary>
  /// Sets the day label, then enables only the labels this reward mix needs. One amount goes in the
  /// center label for bornus1–3, and two go in the left and right labels for bornus4–6. Any other
  /// key leaves every amount label untouched.
  /// </summary>
  private void FillTextToCell(GameObject cell, string imagePath, Dictionary<string, string> dict)
  {
    cell.transform.Find("Label_Day").GetComponent<UILabel>().text = dict["day"];

    UILabel centerLabel             = cell.transform.Find("Label").GetComponent<UILabel>();
    UILabel leftLabel               = cell.transform.Find("Label_Left").GetComponent<UILabel>();
    UILabel rightLabel              = cell.transform.Find("Label_Right").GetComponent<UILabel>();

    switch( imagePath)
    {
      case "bornus1":
        // ticket
        centerLabel.gameObject.SetActive(true);
        centerLabel.text            = dict["ticketvalue"];
        break;
      case "bornus2":
        // coin
        centerLabel.gameObject.SetActive(true);
        centerLabel.text            = dict["coinvalue"];
        break;
      case "bornus3":
        // bell
        centerLabel.gameObject.SetActive(true);
        centerLabel.text            = dict["bellvalue"];
        break;
      case "bornus4":
        // ticket, coin
        leftLabel.gameObject.SetActive(true);
        leftLabel.text              = dict["ticketvalue"];
        rightLabel.gameObject.SetActive(true);
        rightLabel.text             = dict["coinvalue"];
        break;
      case "bornus5":
        // ticket, bell
        leftLabel.gameObject.SetActive(true);
        leftLabel.text              = dict["ticketvalue"];
        rightLabel.gameObject.SetActive(true);
        rightLabel.text             = dict["bellvalue"];
        break;
      case "bornus6":
        // bell, coin
        leftLabel.gameObject.SetActive(true);
        leftLabel.text              = dict["bellvalue"];
        rightLabel.gameObject.SetActive(true);
        rightLabel.text             = dict["coinvalue"];
        break;
      default:
        return;
    } 
    
  }

  /// <summary>
  /// Fills "$" and "#" by key. For two-reward keys the text order can differ from the cell: bornus4
  /// puts coins in "$" and tickets in "#". Example: "# tickets, $ coins" with ticket 2 and coin 100
  /// gives "2 tickets, 100 coins". Any other key gives an empty string.
  /// </summary>
  private string ReplaceStringByDayAndReward( string sentence, string imagePath, Dictionary<string, string> dict)
  {
    switch( imagePath)
    {
      case "bornus1":
        return sentence.Replace("$", dict["ticketvalue"]);
      case "bornus2":
        return sentence.Replace("$", dict["coinvalue"]);
      case "bornus3":
        return sentence.Replace("$", dict["bellvalue"]);
      case "bornus4":
        return sentence.Replace("$", dict["coinvalue"])
          .Replace("#", dict["ticketvalue"]);
      case "bornus5":
        return sentence.Replace("$", dict["bellvalue"])
          .Replace("#", dict["ticketvalue"]);
      case "bornus6":
        return sentence.Replace("$", dict["coinvalue"])
          .Replace("#", dict["bellvalue"]);
    }
    return string.Empty;
  }

	/// <summary>
	/// Each flag becomes true when its value is non-empty and not "0". Ticket only maps to bornus1,
	/// coin only to 2, bell only to 3, ticket+coin to 4, ticket+bell to 5 and bell+coin to 6.
	/// Example: ticket "3", coin "0", bell "" gives bornus1. Three set flags log an error, and both
	/// that case and no set flag return an empty string.
	/// </summary>
	private string ConvertToImageString(Dictionary<string,string> dict)
	{
    bool tempIsCoinValueZero = false;
    bool tempIsTicketValueZero = false;
    bool tempIsBellValueZero = false;

    if (!string.IsNullOrEmpty(dict["ticketvalue"]) && dict["ticketvalue"] != "0"){
		  tempIsTicketValueZero = true;
		}
		if (!string.IsNullOrEmpty(dict["coinvalue"]) && dict["coinvalue"]!= "0"){
			tempIsCoinValueZero = true;
		}
		if (!string.IsNullOrEmpty(dict["bellvalue"]) && dict["bellvalue"] != "0")
		{
			tempIsBellValueZero = true;
		}
		if (tempIsTicketValueZero && tempIsCoinValueZero && tempIsBellValueZero)
	  {
		  Debug.LogError("Wrong Data : " + dict);
		}else 
	  {
		  if (tempIsTicketValueZero && !tempIsCoinValueZero && tempIsBellValueZero) return "bornus5";
			else if (tempIsTicketValueZero && tempIsCoinValueZero && !tempIsBellValueZero) return "bornus4";
			else if (!tempIsTicketValueZero && tempIsCoinValueZero && tempIsBellValueZero) return "bornus6";

			else if (tempIsTicketValueZero && !tempIsCoinValueZero && !tempIsBellValueZero) return "bornus1";
			else if (!tempIsTicketValueZero && tempIsCoinValueZero && !tempIsBellValueZero) return "bornus2";
			else if (!tempIsTicketValueZero && !tempIsCoinValueZero && tempIsBellValueZero) return "bornus3";
		}
		return string.Empty;
	}

}
