/*
 * Shows the daily login or campaign calendar. SetupView picks the matching table and fills one
 * button sprite per day with its prize icon and amounts, marking earlier days as collected. It
 * grants the current day's tickets, coins and bells at once. The panel then scales in and a stamp
 * lands on today's cell. Only after that is its OK button wired to swap to the result view and
 * raise OnUpdateHeader. The result's OK button, wired in Awake, destroys the object and calls
 * OnClose. On day 2 an Adjust event is sent while a stored flag is still 0.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.adjust.sdk;

public class LoginViewController : ExtendedBehavior
{
	public Action									OnClose;
  public Action									OnUpdateHeader;

	public GameObject							oLoginBonusCellPrefabsRef;
	public GameObject 						oMainView;
	public GameObject 						oResultView;
	/// <summary>
	/// Compared with each row's day column: earlier days get the collected mark, and the equal day
	/// is the one granted and stamped.
	/// </summary>
	private int 									currentLoginDay;
  /// <summary>
  /// One sprite per calendar day; a sprite's list index is also its row index in mArrayObject, so
  /// the table needs at least as many rows as the list has sprites.
  /// </summary>
  public List<UISprite>         oListButtonLoginBonus;
  public List<UISprite>         oListButtonCampaign;
	private List<Dictionary<string,string>> 		mArrayObject;

  public UISprite               Result_Icon;
  public UILabel                oLabelResultDetail;

  /// <summary>
  /// Holds title texts under Text1–Text4 and description templates under loginbornus1–6.
  /// </summary>
  private Dictionary<string, string> mText;


  private void Awake()
  {
    mText = MyExtensions.LoadCSVToDictionary("LoginBonus");

    // Wired once here, so the result view can always be closed however it was reached.
    UIEventListener.Get(transform.Find ("Result/Button_OK").gameObject).onClick += delegate {
			AudioManager.instance._Play("cancel");
			gameObject.SetActive(false);
			NGUITools.Destroy(gameObject);
			
			if (OnClose != null)
			{
				OnClose ();
			}
		};

    SetupSound();

  }

  private void SetupSound()
  {
    AudioManager.instance._SetData_SE("pera", 1.0f, false, false);
    AudioManager.instance._SetData_SE("pin", 1.0f, false, false);
    AudioManager.instance._SetData_SE("get", 1.0f, false, false);
    AudioManager.instance._SetData_SE("login", 1.0f, false, false);
  }

	/// <summary>
	/// Zero, empty and non-numeric values are ignored; "150" adds 150 coins.
	/// </summary>
	private void UpdateCoin( string value)
	{
		int tempValueInt; 
    if( "0" != value && int.TryParse(value, out tempValueInt))
    { 
      AppManager.instance.GC_CoinManager.CoinUpdate(tempValueInt);
    }

	}

	/// <summary>
	/// Uses the same parsing rules as UpdateCoin and adds the count to the ticket stock.
	/// </summary>
	private void UpdateTicket( string value )
	{
		int tempValueInt; 
    if( "0" != value && int.TryParse(value, out tempValueInt))
    { 
      AppManager.instance.GC_TicketManager.AddStockTicket(tempValueInt);
    }
	}

	/// <summary>
	/// Read-modify-write of the stored bell count: a stored 3 plus "2" saves 5.
	/// </summary>
	private void UpdateBell( string value )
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
	/// Entry point, to be called after Awake has loaded mText.
	/// </summary>
	public void SetupView( int iLogInDay, bool isCampaign )
	{
		currentLoginDay 	= iLogInDay;

    // Sends the event only on day 2 and only while the pref is 0; setting it to 1 stops a repeat
    // on later opens.
    if (iLogInDay == 2 && PlayerPrefs.GetInt("iLogInDaySendAdjust") == 0)
    {
      AdjustEvent LoginBonus = new AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
      Adjust.trackEvent(LoginBonus);
      PlayerPrefs.SetInt("iLogInDaySendAdjust", 1);
    }

    string[,] tempLogInArray;

    if (isCampaign)
    {
      tempLogInArray = GlobalData.mCampaignData;
    }
    else
    {
      tempLogInArray = GlobalData.mLoginData;
    }

		// Both tables are parsed into rows read by the column names day, ticketvalue, coinvalue
		// and bellvalue.
		mArrayObject 		= CSVReader.ReadFromArray(tempLogInArray);

    if (isCampaign)
    {
      SetupCampaignView();
    }
    else
    {
      SetupLoginBonusView();
    }



  }

  // キャンペーン情報
  private void SetupCampaignView()
  {

    oMainView.FindChild("Sprite_BG_Campaign").SetActive(true);

    oMainView.FindChild("Sprite_BG_Campaign/Label_Title").GetComponent<UILabel>().text = mText["Text1"];
    oResultView.FindChild("Sprite_BG/Container/Label_Title").GetComponent<UILabel>().text = mText["Text4"];

    // Stays 0 if no row's day equals currentLoginDay, so in that case the first day is granted and
    // stamped.
    int currentSpriteIndex = 0;

    oListButtonCampaign.EachWithIndex((item, index) =>
    {
      Dictionary<string, string> dict = mArrayObject[index];
      string imagePath = ConvertToImageString(dict);
      item.spriteName = imagePath;
      // int.Parse throws on a non-numeric day value.
      int day = int.Parse(dict["day"]);

      GameObject tempDataObject = NGUITools.AddChild(item.gameObject, oLoginBonusCellPrefabsRef);
      if (day < currentLoginDay)
      {
        tempDataObject.transform.Find("Sprite_Get").gameObject.SetActive(true);
      }

      if (day == currentLoginDay)
      {
        currentSpriteIndex = index;
      }

      FillTextToCell(tempDataObject, imagePath, dict);

    });


    Dictionary<string, string> mCurrentDict     = mArrayObject[currentSpriteIndex];

    // Rewards are granted here, before any animation or tap, so closing the pop-up early still
    // keeps them.
    UpdateTicket(mCurrentDict["ticketvalue"]);
    UpdateCoin(mCurrentDict["coinvalue"]);
    UpdateBell(mCurrentDict["bellvalue"]);

    string tempImagePath                        = ConvertToImageString(mCurrentDict);
    Result_Icon.GetComponent<UISprite>().spriteName = tempImagePath;
    GameObject tempDataObject=NGUITools.AddChild(Result_Icon.gameObject, oLoginBonusCellPrefabsRef);
    FillTextToCell(tempDataObject, tempImagePath, mCurrentDict);
    oLabelResultDetail.text                     = ReplaceStringByDayAndReward( (mText[tempImagePath]).TextReplacement('@'), tempImagePath, mCurrentDict);

    
    GameObject view                = oMainView.FindChild("Sprite_BG_Campaign");
    // Starting at zero scale lets the tween grow the panel from nothing; the stamp waits for it to
    // finish.
    view.transform.localScale      = Vector3.zero;

    TweenScale tween               = view.GetComponent<TweenScale>();
    tween.enabled                  = true;
    AudioManager.instance._Play("pera");


    tween.AddOnFinished(() => 
    {
      UISprite sprite               = oListButtonCampaign[currentSpriteIndex];
      // Today's collected mark is still hidden, because only earlier days were activated; its
      // parent is shown just before the stamp animates.
      GameObject childSprite        = sprite.transform.Find("LoginBonusCell/Sprite_Get/Sprite").gameObject;
      // Depth 7 draws the stamp above neighbouring cells while it is enlarged; it drops back to 5
      // after landing.
      childSprite.GetComponent<UISprite>().depth      = 7;
      
      Wait(0.5f, () =>
      {
        childSprite.transform.parent.gameObject.SetActive(true);
        // The stamp shrinks from five times its size to normal, and the callback runs once it has
        // landed.
        childSprite.TweenScale(new Vector3(5, 5, 0), Vector3.one, () =>
        {
          AudioManager.instance._Play("login");
          childSprite.GetComponent<UISprite>().depth    = 5;

          // OK is wired only after the stamp lands, so the result view cannot open mid-animation.
          UIEventListener.Get(view.FindChild("Button_OK")).onClick = (sender) => { ShowResultView(); };
          
          // A copy of the stamp grows to twice its size and fades to alpha 0 over 0.5 seconds as a
          // burst, while the original stays on the cell.
          GameObject newChildSprite     = NGUITools.AddChild(sprite.gameObject, childSprite);
          newChildSprite.GetComponent<UISprite>().MakePixelPerfect();
          newChildSprite.transform.rotation = childSprite.transform.rotation;
          TweenScale tweenScale         = TweenScale.Begin(newChildSprite, 0.5f, new Vector3(2, 2, 2));
          TweenAlpha tweenAlpha         = TweenAlpha.Begin(newChildSprite, 0.5f, 0, 0);
        }, 0.45f, null);
      });
    });

  }

  // ログインボーナス情報
  private void SetupLoginBonusView()
  {

    oMainView.FindChild("Sprite_BG_Login").SetActive(true);

    oMainView.FindChild("Sprite_BG_Login/Label_Title").GetComponent<UILabel>().text = mText["Text2"];
    oResultView.FindChild("Sprite_BG/Container/Label_Title").GetComponent<UILabel>().text = mText["Text3"];


    // Stays 0 if no row's day equals currentLoginDay, so the first day is used in that case.
    int currentSpriteIndex = 0;

    oListButtonLoginBonus.EachWithIndex((item, index) =>
    {
      Dictionary<string, string> dict = mArrayObject[index];
      string imagePath = ConvertToImageString(dict);
      item.spriteName = imagePath;
      int day = int.Parse(dict["day"]);

      GameObject tempDataObject = NGUITools.AddChild(item.gameObject, oLoginBonusCellPrefabsRef);
      if( day < currentLoginDay)
      {
        tempDataObject.transform.Find("Sprite_Get").gameObject.SetActive(true);
      }

      if (day == currentLoginDay){
        currentSpriteIndex = index;
      }

      FillTextToCell(tempDataObject, imagePath, dict);

    });


    Dictionary<string,string> mCurrentDict = mArrayObject[currentSpriteIndex];

    // As in the campaign view, the grant happens before the animation and does not depend on any
    // tap.
    UpdateTicket(mCurrentDict["ticketvalue"]);
    UpdateCoin(mCurrentDict["coinvalue"]);
    UpdateBell(mCurrentDict["bellvalue"]);

    string tempImagePath                        = ConvertToImageString( mCurrentDict);
    Result_Icon.GetComponent<UISprite>().spriteName = tempImagePath;
    GameObject tempDataObject                   = NGUITools.AddChild(Result_Icon.gameObject, oLoginBonusCellPrefabsRef);
    FillTextToCell(tempDataObject, tempImagePath, mCurrentDict);
    oLabelResultDetail.text                     = ReplaceStringByDayAndReward( (mText[tempImagePath]).TextReplacement('@'), tempImagePath, mCurrentDict);


    GameObject view                             = oMainView.FindChild("Sprite_BG_Login");
    view.transform.localScale                   = Vector3.zero;

    TweenScale tween                            = view.GetComponent<TweenScale>();
    tween.enabled                               = true;
    AudioManager.instance._Play ("pera");

    tween.AddOnFinished(() =>
    {
      // This variant removes the panel tween when it finishes so it cannot replay; the campaign
      // variant keeps it.
      NGUITools.Destroy(tween);

      UISprite sprite               = oListButtonLoginBonus[currentSpriteIndex];
      GameObject childSprite        = sprite.transform.Find("LoginBonusCell/Sprite_Get/Sprite").gameObject;
      childSprite.GetComponent<UISprite>().depth = 7;

      Wait(0.5f, () =>
      {
        childSprite.transform.parent.gameObject.SetActive(true);
        childSprite.TweenScale(new Vector3(5, 5, 0), Vector3.one, () =>
        {
          // The login calendar plays "pin" on landing, while the campaign calendar plays "login".
          AudioManager.instance._Play("pin");
          childSprite.GetComponent<UISprite>().depth            = 5;

          UIEventListener.Get(view.FindChild ("Button_OK")).onClick = (sender) => { ShowResultView(); };

          GameObject newChildSprite = NGUITools.AddChild(sprite.gameObject, childSprite);
          newChildSprite.GetComponent<UISprite>().MakePixelPerfect();
          newChildSprite.transform.rotation                         = childSprite.transform.rotation;
          TweenScale tweenScale     = TweenScale.Begin(newChildSprite, 0.5f, new Vector3(2, 2, 2));
          TweenAlpha tweenAlpha     = TweenAlpha.Begin(newChildSprite, 0.5f, 0, 0);
        }, 0.45f, null);
      });
    });
  }


  /// <summary>
  /// OnUpdateHeader fires on every call, but the swap happens only while the main view is active,
  /// so repeated taps only refresh the header.
  /// </summary>
  private void ShowResultView()
  {
    if (OnUpdateHeader != null)
    {
      OnUpdateHeader();
    }

    if (oMainView.activeSelf)
    {
      oMainView.SetActive(false);
      oResultView.SetActive(true);
      TweenScale tween        = oResultView.GetComponent<TweenScale>();
      tween.enabled = true;

      tween.AddOnFinished(() =>
      {
        AudioManager.instance._Play("get");
        NGUITools.Destroy(tween);
      });
    }
  }

	/// <summary>
	/// Sets the day label and enables the center label for loginbornus1–3, or the left and right
	/// labels for 4–6. An empty or unknown key leaves the amount labels as the prefab has them.
	/// </summary>
	void FillTextToCell( GameObject cell, string imagePath, Dictionary<string,string> dict )
	{
		cell.transform.Find("Label_Day").GetComponent<UILabel>().text = dict["day"];

		UILabel tempLeftLabel = cell.transform.Find("Label").GetComponent<UILabel>();
		UILabel leftLabel = cell.transform.Find("Label_Left").GetComponent<UILabel>();
		UILabel rightLabel = cell.transform.Find("Label_Right").GetComponent<UILabel>();

		if( imagePath == "loginbornus1")
		{
			tempLeftLabel.gameObject.SetActive(true);
			tempLeftLabel.text = dict["ticketvalue"];
		}else if( imagePath == "loginbornus2")
		{
			tempLeftLabel.gameObject.SetActive(true);
			tempLeftLabel.text = dict["coinvalue"];
		}else if(imagePath == "loginbornus3")
    {
			tempLeftLabel.gameObject.SetActive(true);
			tempLeftLabel.text = dict["bellvalue"];
		}else if( imagePath == "loginbornus4")
		{
			leftLabel.gameObject.SetActive(true);
			leftLabel.text 	= dict["ticketvalue"];
			rightLabel.gameObject.SetActive(true);
			rightLabel.text 	= dict["coinvalue"];
		}else if( imagePath == "loginbornus5")
    {
			leftLabel.gameObject.SetActive(true);
			leftLabel.text = dict["ticketvalue"];
			rightLabel.gameObject.SetActive(true);
			rightLabel.text 	= dict["bellvalue"];
		}else if( imagePath == "loginbornus6")
		{
			leftLabel.gameObject.SetActive(true);
			leftLabel.text = dict["bellvalue"];
			rightLabel.gameObject.SetActive(true);
			rightLabel.text 	= dict["coinvalue"];
		}

  }

  /// <summary>
  /// "%" becomes the day in every case. loginbornus5 fills "#" with bells and "$" with tickets,
  /// while 4 and 6 put coins in "$". Example: "Day %: $ coins" with day "3" and coin "100" gives
  /// "Day 3: 100 coins".
  /// </summary>
  string ReplaceStringByDayAndReward(string sentence, string imagePath, Dictionary<string, string> dict)
  {
    switch (imagePath)
    {
      case "loginbornus1":
        return sentence.Replace("%", dict["day"])
          .Replace("$", dict["ticketvalue"]);
      case "loginbornus2":
        return sentence.Replace("%", dict["day"])
          .Replace("$", dict["coinvalue"]);
      case "loginbornus3":
        return sentence.Replace("%", dict["day"])
          .Replace("$", dict["bellvalue"]);
      case "loginbornus4":
        return sentence.Replace("%", dict["day"])
          .Replace("$",dict["coinvalue"])
          .Replace("#",dict["ticketvalue"]);
      case "loginbornus5":
        return sentence.Replace("%", dict["day"])
          .Replace("#",dict["bellvalue"])
          .Replace("$",dict["ticketvalue"]);
      case "loginbornus6":
        return sentence.Replace("%", dict["day"])
          .Replace("$",dict["coinvalue"])
          .Replace("#",dict["bellvalue"]); 
    }
    return string.Empty;
  }

  /// <summary>
  /// Each flag is true when its value is non-empty and not "0". Single rewards map to loginbornus1
  /// (ticket), 2 (coin) and 3 (bell); pairs map to 4 (ticket+coin), 5 (ticket+bell) and 6
  /// (bell+coin). All three set logs an error, and that case and none set both return an empty
  /// string.
  /// </summary>
  string ConvertToImageString(Dictionary<string,string> dict)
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
		  if (tempIsTicketValueZero && !tempIsCoinValueZero && tempIsBellValueZero) return "loginbornus5";
			else if (tempIsTicketValueZero && tempIsCoinValueZero && !tempIsBellValueZero) return "loginbornus4";
			else if (!tempIsTicketValueZero && tempIsCoinValueZero && tempIsBellValueZero) return "loginbornus6";

			else if (tempIsTicketValueZero && !tempIsCoinValueZero && !tempIsBellValueZero) return "loginbornus1";
			else if (!tempIsTicketValueZero && tempIsCoinValueZero && !tempIsBellValueZero) return "loginbornus2";
			else if (!tempIsTicketValueZero && !tempIsCoinValueZero && tempIsBellValueZero) return "loginbornus3";
		}
		return string.Empty;
	}

					
}
