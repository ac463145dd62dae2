/*
 * Drives the shared top header bar. It picks a layout from the active scene name, which shows or
 * hides the ticket, coin and bell counters and the answer, shop and title buttons. It then fills
 * their labels from the ticket and coin managers and a stored bell count. Awake adds a UIPanel
 * outside the Game scene, and Start finds the SceneManager-tagged object before applying the
 * layout and then the counts. Button handlers forward clicks to that scene manager object by
 * SendMessage, and each handler stops early while ButtonClickBlock is set.
 */
using System;
using UnityEngine;

public class Common_header : ExtendedMonoBehaviour {
	
	#region - Singleton -
	
	#endregion
	
	#region - Enum -

	#endregion
	
	#region - SerializeField -
	/// <summary>
	/// These objects are toggled and moved by Setting_HeaderObj. The ticket, coin and bell objects
	/// must hold the child bars and labels that the view-setting methods look up by path.
	/// </summary>
	[SerializeField] private GameObject go_button_header_answer;
	[SerializeField] private GameObject go_header_ticket;
	[SerializeField] private GameObject go_header_coin;
	[SerializeField] private GameObject go_header_bell;
	[SerializeField] private GameObject go_button_header_shop;
	[SerializeField] private GameObject go_button_Title;
	[SerializeField] private GameObject go_Text_PlaceName;
	#endregion
	
	#region - Public & Property -
	/// <summary>
	/// Write-only from outside. While true, click_answer, click_shop and click_MoveTitle return
	/// before playing a sound or doing anything.
	/// </summary>
	private bool pButtonClickBlock = false;
	public bool ButtonClickBlock{
		set{ pButtonClickBlock = value;}
	}
	/// <summary>
	/// Read only by layout 0, where it becomes the header's own active state, so it must be set
	/// before Setting_HeaderObj(0) runs to take effect.
	/// </summary>
	private bool pDefaultHeaderEnable = true;
	public bool DefaultHeaderEnable{
		set{ pDefaultHeaderEnable = value;}
	}
	public bool thisObjectEnable{
		get{ return gameObject.activeSelf;}
		set{ gameObject.SetActive(value); }
	}
	#endregion
	
	#region - Private & Protected -
	/// <summary>
	/// Filled in Start; click_answer and click_shop skip sending when no object tagged SceneManager
	/// was found.
	/// </summary>
	private GameObject goSceneManagerObj = null;
	private UIPanel uipHeder = null;
	#endregion
	
	#region - Function -
	#region - MonoBehaviour -
	/// <summary>
	/// Skipped entirely when SceneLoadManager has no instance. Outside the Game scene a UIPanel is
	/// added and set to the back depth, so ChangeHederPanelDepth can only be used in scenes where
	/// this step ran.
	/// </summary>
	private void Awake ()
	{
		if (null == SceneLoadManager.Instance) {
			return;
		}
		
		if("Game".CompareTo (SceneLoadManager.Instance.GetActiveSceneName) != 0){
			uipHeder = gameObject.AddComponent<UIPanel>();
			ChangeHederPanelDepth(false);
		}
	}
	
	private void Start ()
	{
		goSceneManagerObj = GameObject.FindGameObjectWithTag("SceneManager");
		AutoHeadeSetting();
		RefreshHeaderData();
	}
	#endregion
	
	#region - UI Mothod -
	
	/// <summary>
	/// true gives depth 10 and false gives depth 1; the panel's object is switched off while the
	/// depth changes and back on afterwards.
	/// </summary>
	public void ChangeHederPanelDepth(bool mViewFront){
		uipHeder.gameObject.SetActive(false);
		uipHeder.depth = (mViewFront)?10:1;
		uipHeder.gameObject.SetActive(true);
	}
	public void RefreshHeaderData(){
		TicketViewSetting();
		CoinViewSetting();
		BellViewSetting();
	}
	/// <summary>
	/// Maps the scene name to a layout: Game gives 1, Home gives 4, MyRoom gives 5, and any other
	/// scene gives 0.
	/// </summary>
	public void AutoHeadeSetting(){
		int setType = 0;
		if(SceneLoadManager.Instance.GetActiveSceneName.CompareTo("Game") == 0){
			setType = 1;
		}
		else 	if(SceneLoadManager.Instance.GetActiveSceneName.CompareTo("Home") == 0){
			setType = 4; // 隠しだな、タイトルボタン、ショップボタン
		}
		else 	if(SceneLoadManager.Instance.GetActiveSceneName.CompareTo("MyRoom") == 0){
			setType = 5;
		}
		
		Setting_HeaderObj(setType);
	}
	/// <summary>
	/// Each case sets visibility and local positions for one layout. A value outside 0 to 5 changes
	/// nothing in the switch but still runs the shop badge update below. Only case 0 touches the
	/// header's own active state, and only case 1 decides the answer button from game data.
	/// </summary>
	public void Setting_HeaderObj(int mHeaderType = 0){
		switch(mHeaderType){
		case 0: // Normal_Status
			go_header_ticket.SetActive(true);
			go_header_ticket.transform.localPosition = new Vector3(-155,0,0);
			go_header_coin.transform.localPosition = new Vector3(135,0,0);
			go_header_bell.SetActive(false);
			
			go_button_header_answer.SetActive(false);
			go_button_header_shop.SetActive(true);
			go_button_Title.SetActive(false);
			go_Text_PlaceName.SetActive(false);
			
			thisObjectEnable = pDefaultHeaderEnable;
			
			break;
		case 1: // Start_Status
			go_header_ticket.SetActive(true);
			go_header_ticket.transform.localPosition = new Vector3(-155,0,0);
			go_header_coin.transform.localPosition = new Vector3(135,0,0);
			go_header_bell.SetActive(false);

			CheckEnable_ButtonAnswer();
			go_button_header_shop.SetActive(false);
			go_button_Title.SetActive(false);
			go_Text_PlaceName.SetActive(false);
			break;
			
		case 2: // MyRoom_Status
			go_header_ticket.SetActive(true);
			go_header_ticket.transform.localPosition = new Vector3(-223,0,0);
			go_header_coin.transform.localPosition = new Vector3(70,0,0);
			go_header_bell.SetActive(true);
			
			go_button_header_answer.SetActive(false);
			go_button_header_shop.SetActive(false);
			go_button_Title.SetActive(false);
			go_Text_PlaceName.SetActive(false);
			break;
			
		case 3: // once_StartEvent_Status
			go_header_ticket.SetActive(true);
			go_header_ticket.transform.localPosition = new Vector3(-155,0,0);
			go_header_coin.transform.localPosition = new Vector3(135,0,0);
			go_header_bell.SetActive(false);
			
			go_button_header_answer.SetActive(false);
			go_button_header_shop.SetActive(false);
			go_button_Title.SetActive(false);
			go_Text_PlaceName.SetActive(false);
			break;
		case 4:
			go_header_ticket.SetActive(true);
			go_header_ticket.transform.localPosition = new Vector3(-155,0,0);
			go_header_coin.transform.localPosition = new Vector3(135,0,0);
			go_header_bell.SetActive(false);

			go_button_header_answer.SetActive(false);
			go_button_header_shop.SetActive(true);
			go_button_Title.SetActive(true);
			go_Text_PlaceName.SetActive(false);
			break;

		case 5:
			// The MyRoom layout hides tickets, puts coin at x 15 and bell at x 144, and shows the
			// place name. Case 2 instead shows tickets, puts coin at x 70, and leaves the bell's
			// position as it was.
			go_header_ticket.SetActive(false);
			go_header_ticket.transform.localPosition = new Vector3(-155,0,0);
			go_header_coin.transform.localPosition = new Vector3(15,0,0);
			go_header_bell.SetActive(true);
			go_header_bell.transform.localPosition = new Vector3(144,0,0);


			go_button_header_answer.SetActive(false);
			go_button_header_shop.SetActive(true);
			go_button_Title.SetActive(false);
			go_Text_PlaceName.SetActive(true);
			break;
		}
		
		// The timesale child of the shop button is shown only in layout 4, and there only when at
		// least one limited-time purchase key is still 0. For example, Ticker 0 with Coin 2 shows
		// it, while both at 2 hide it. Other layouts that show the shop button hide the badge.
		if (go_button_header_shop.activeSelf)
		{
			bool mPurchaseFlag = false;
			if (mHeaderType == 4)
			{
			   if (PPManager.instance.GetInt("Purchased.LimitedTimeTicker", 0) == 0 || PPManager.instance.GetInt("Purchased.LimitedTimeCoin", 0) == 0)
			    {
			        mPurchaseFlag = true;
			    }
			    else
			    {
			        mPurchaseFlag = false;
			    }
			}
			go_button_header_shop.transform.Find("home_timesale").gameObject.SetActive(mPurchaseFlag);
		}
	}
	/// <summary>
	/// The answer button appears only in MainStory mode, and then only when StageDataManager allows
	/// it; any other mode hides it.
	/// </summary>
	private void CheckEnable_ButtonAnswer(){
		bool viewButton = false;
		
		if(AppManager.instance.AppGameMode == enumGameMode.MainStory)
		{
			viewButton = StageDataManager.instance.AnswerButtonCheck();
		}
		
		go_button_header_answer.SetActive(viewButton);

	}
	/// <summary>
	/// ticketStock[0] fills the five bars from the left: with 3, bars 1 to 3 use header_ticket_bar1
	/// and bars 4 and 5 use header_ticket_bar2. Elements 1 and 2 are added for the stock label and
	/// formatted with a leading plus, so 4 shows as +4.
	/// </summary>
	private void TicketViewSetting(){
		int[] ticketStock = AppManager.instance.GC_TicketManager.GetTicketQty();
		string[] bar_ImageName = {"ticket_bar_1","ticket_bar_2","ticket_bar_3","ticket_bar_4","ticket_bar_5"};
		for (int idx = 0; idx < bar_ImageName.Length; idx++) {
			go_header_ticket.transform.Find("ticket_barS/"+bar_ImageName[idx]).GetComponent<UISprite>().spriteName = (ticketStock[0]>idx)? "header_ticket_bar1" : "header_ticket_bar2";
		}
		
		go_header_ticket.transform.Find("header_ticket_frame/Label_TicketCount").GetComponent<UILabel>().text = (ticketStock[1]+ ticketStock[2]).ToString("+0");
	}
	private void CoinViewSetting(){
		int CoinCount = AppManager.instance.GC_CoinManager.GetCoinQty();
		go_header_coin.transform.Find("Label_CoinCount").GetComponent<UILabel>().text = CoinCount.ToString();
	}
	private void BellViewSetting(){
		// The bell count comes straight from the MyRoom_HaveItemNo preference (0 when unset) and
		// goes into a child that shares the coin label's name.
		int tpBellCount = PPManager.instance.GetInt("MyRoom_HaveItemNo" ,0);
		go_header_bell.transform.Find("Label_CoinCount").GetComponent<UILabel>().text = tpBellCount.ToString();
	}
	#endregion
	
	#region - Button Method -
	/// <summary>
	/// Any exception thrown while sending is caught and only logged.
	/// </summary>
	public void click_answer(){
		if(pButtonClickBlock)return;
		Debug.Log("[Debug] "+GetType().FullName +" : "+System.Reflection.MethodBase.GetCurrentMethod().Name);
		AudioManager.instance._Play("button");
		if(null != goSceneManagerObj){

			try {
				goSceneManagerObj.SendMessage("CreatePopUp_Answer");
			} catch (Exception) {
				Debug.Log("Don't Get Method CreatePopUp_Answer");
			}
		}
	}

	/// <summary>
	/// Ignored in the Game scene even when the button is visible; elsewhere it asks the scene
	/// manager to open the paid shop with argument 0.
	/// </summary>
	public void click_shop()
	{
	    if (pButtonClickBlock)
	        return;

	    if (SceneLoadManager.Instance.GetActiveSceneName.CompareTo("Game") == 0)
	        return;
        Debug.Log("[Debug] " + GetType().FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        AudioManager.instance._Play("button");
        if (null != goSceneManagerObj){
			try {
				goSceneManagerObj.SendMessage("CreatePaidShop", 0, SendMessageOptions.RequireReceiver);
			} catch (Exception) {
				Debug.Log("Don't Get Method CreatePaidShop");
			}
		}
	}
	
	/// <summary>
	/// Unlike the other handlers, this one needs no scene manager object and writes no debug log.
	/// </summary>
	public void click_MoveTitle()
	{
	    if (pButtonClickBlock)
	        return;
        AudioManager.instance._Play("button");
        SceneLoadManager.Instance.LoadScene_Title(0.5f);
	}
	#endregion
	
	#region - UserFunction -
	#endregion
	#endregion
}
