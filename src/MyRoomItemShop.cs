/*
 * Runs a shop popup that sells one item type for coins, reading held items and coins from
 * SM_MyRoom and writing purchases back to it. Start fills the labels from the MyRoom CSV, then
 * ctrlShopUI switches between a default view, a quantity picker and a completion view. In the
 * picker, ctrlBuyItemNoBtn steps the quantity and decides from price, coins and the holding limit
 * which of Plus, Minus and Buy are enabled. buyItem deducts the total, adds the items and shows
 * the completion view.
 */
using UnityEngine;
using NCMB;

using MyLibCSV;
using MyBtnLib;
using MyRoomLib;

public class MyRoomItemShop : MonoBehaviour
{
    /// <summary>
    /// Loaded once in setInitLabel and reused by ctrlShopUI, ctrlBuyItemNoBtn and maxHaveUI for
    /// prompt and alert texts, so setInitLabel must run before any of them.
    /// </summary>
    private string[,] sCSVAry;
    private SM_MyRoom gcMyRoom;

    public UILabel uilIndex;
    public UILabel uilItemInfo;
    public UILabel uilItemBuy;
    public UILabel uilItemUse;
    public UILabel uilHave;
    public UILabel uilItemHaveNo;
    public UILabel uilItemBuyNo;
    public UILabel uilItemBuyNoChoice;
    public UILabel uilBuyComp;
    public UILabel uilBtn_Buy;
    public UILabel uilPrice;
    public UILabel uilHaveCoinNo;
    public UILabel uilBuyPriceIndex;
    public UILabel uilUnit;

    public GameObject goUI_Defo;
    public GameObject goUI_Buy;
    public GameObject goUI_BuyComp;
    public GameObject goBtn_Close;
    public GameObject goPayedShopBtn;

    public UISprite uisBtn_Plus;
    public UISprite uisBtn_Minus;

    public BoxCollider bcBtn_Plus;
    public BoxCollider bcBtn_Minus;

    public UISprite uisBtn_Buy;
    public BoxCollider bcBtn_Buy;

    public UISprite uisBtn_PreBuy;
    public BoxCollider bcBtn_PreBuy;

    public UISprite uisBtn_Use;
    public BoxCollider bcBtn_Use;

    /// <summary>
    /// Total cost of the chosen quantity; it is set on entering the picker and on every step, and
    /// buyItem deducts exactly this amount.
    /// </summary>
    private int iBuyPrice;
    /// <summary>
    /// Quantity in the picker, kept between 0 and iMaxHaveItem by ctrlBuyItemNoBtn and reset to 1
    /// whenever view 2 opens.
    /// </summary>
    private int iBuyNo = 1;

    // Use this for initialization
    void Start()
    {
        AudioManager.instance._SetData_SE ("get", 1, false, false);

        gcMyRoom = GameObject.FindWithTag ("SceneManager").GetComponent<SM_MyRoom>();

        setInitLabel ();
        ctrlShopUI (1);
    }

    private void setInitLabel()
    {
        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);

        uilIndex.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemIndex", 1, 0);
        uilItemInfo.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemInfo", 1, 0);
        uilItemBuy.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemBuyBtn", 1, 0);
        uilItemUse.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemUse", 1, 0);
        uilHave.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemHave", 1, 0);   
        uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemBuyNoChoice", 1, 0);
        uilBuyComp.text = CSVMethod._GetTextData_Row (ref sCSVAry, "BuyComp", 1, 0);
        uilBtn_Buy.text = CSVMethod._GetTextData_Row (ref sCSVAry, "Btn_Buy", 1, 0);
        uilBuyPriceIndex.text = CSVMethod._GetTextData_Row (ref sCSVAry, "BuyPriceIndex", 1, 0);
        uilUnit.text = CSVMethod._GetTextData_Row (ref sCSVAry, "Unit", 1, 0);

        uilItemHaveNo.text = gcMyRoom.getPPHaveItem().ToString();
        uilHaveCoinNo.text = gcMyRoom.getPPHaveCoin().ToString();
        uilItemBuyNo.text = iBuyNo.ToString ();
    }

    /// <summary>
    /// Selects a view: 1 default, 2 quantity picker, 3 purchase done; any other value changes
    /// nothing. Each case shows exactly one of the three panels.
    /// </summary>
    private void ctrlShopUI(int i)
    {
        switch (i) {
        case 1:
        AudioManager.instance._Play ("button");

            goUI_Defo.SetActive (true);
            goUI_Buy.SetActive (false);
            goUI_BuyComp.SetActive (false);
            goPayedShopBtn.SetActive (false);

            BtnMethod.SetBtnTarget (ref goBtn_Close, BtnData.EnumBtnTarget.Tag_SceneManager);
            BtnMethod.SetBtnFunction (ref goBtn_Close, "ctrlPopUpItem", false, 0);

            if (gcMyRoom.getPPHaveItem () == 0) { //---保持数0個
                MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Use, bcBtn_Use);
            }

            // Runs last so that a full inventory overrides any buttons enabled earlier in this
            // case.
            maxHaveUI ();

            break;

        case 2: //---初回アイテム購入画面
        AudioManager.instance._Play ("button");

            goUI_Defo.SetActive (false);
            goUI_Buy.SetActive (true);
            goUI_BuyComp.SetActive (false);
            goPayedShopBtn.SetActive (true);

            // In the picker the close button targets the parent and calls ctrlShopUI with 1, so
            // closing only returns to the default view instead of closing the whole popup.
            BtnMethod.SetBtnTarget (ref goBtn_Close, BtnData.EnumBtnTarget.Parrent);
            BtnMethod.SetBtnFunction (ref goBtn_Close, "ctrlShopUI", 1, 0);

            // The picker always restarts at 1 item at the unit price, with Minus off at that
            // quantity.
            iBuyNo = 1;
            iBuyPrice = gcMyRoom.iItemPrice;
            uilItemBuyNo.text = iBuyNo.ToString ();
            uilPrice.text = (iBuyNo * gcMyRoom.iItemPrice).ToString();

            MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Minus, bcBtn_Minus);
            MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Plus, bcBtn_Plus);
            MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Buy, bcBtn_Buy);
            MyRoomMethod.ctrlOnOffLabelColor (true, uilBtn_Buy);

            uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemBuyNoChoice", 1, 0);

            // If even one item is unaffordable, e.g. price 100 with 80 coins, Buy and Plus are
            // disabled and the coin shortage alert is shown in yellow.
            if (gcMyRoom.getPPHaveCoin () < gcMyRoom.iItemPrice) { //---所持コインが1個分の値段未満
                MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Buy, bcBtn_Buy);
                MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Plus, bcBtn_Plus);
                MyRoomMethod.ctrlOnOffLabelColor (false, uilBtn_Buy);

                uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "Alert_LackCoin", 1, 0);
                uilItemBuyNoChoice.color = new Color32 (232, 234, 48, 255);
            }

            maxHaveUI ();

            break;

        case 3: //---初回購入後
            goUI_Defo.SetActive (false);
            goUI_Buy.SetActive (false);
            goUI_BuyComp.SetActive (true);
            goPayedShopBtn.SetActive (false);

            BtnMethod.SetBtnTarget (ref goBtn_Close, BtnData.EnumBtnTarget.Tag_SceneManager);
            BtnMethod.SetBtnFunction (ref goBtn_Close, "ctrlPopUpItem", false, 0);

            break;
        }
    }
        
    /// <summary>
    /// Closes the item popup through the scene manager before asking it to open the special story
    /// shop with 1.
    /// </summary>
    private void popupShop()
    {
        gcMyRoom.ctrlPopUpItem (false);
        gcMyRoom.popupSpecialStoryShop (1);
    }

    /// <summary>
    /// "Plus" and "Minus" step the quantity; any other name leaves it unchanged but still
    /// re-evaluates the buttons. The result is clamped, priced, checked against coins first and
    /// only then against the holding limit.
    /// </summary>
    private void ctrlBuyItemNoBtn(string strBtnName)
    {
        switch (strBtnName) {
        case "Plus":
        AudioManager.instance._Play ("button");
            iBuyNo++;
            break;

        case "Minus":
        AudioManager.instance._Play ("button");
            iBuyNo--;
            break;


        }

        // Floor at 0; at 0 the affordable branch disables Buy and Minus and leaves only Plus
        // usable.
        if (iBuyNo <= 0) {
            iBuyNo = 0;
        }

        // Caps the quantity alone at the limit; the held count is taken into account in the checks
        // below.
        if (iBuyNo >= gcMyRoom.iMaxHaveItem) { //---最大所持数固定
            iBuyNo = gcMyRoom.iMaxHaveItem;
        }

        uilItemBuyNo.text = iBuyNo.ToString();

        // e.g. 3 items at 50 coins each gives 150.
        iBuyPrice = iBuyNo * gcMyRoom.iItemPrice;
        uilPrice.text = iBuyPrice.ToString();

        // Example with limit 10, 7 held, 500 coins and 50 each: quantity 3 makes 10 in total and
        // falls to the final else with Buy on, while quantity 4 makes 11, enters the limit branch
        // and disables Buy.
        if (iBuyPrice <= gcMyRoom.getPPHaveCoin()) {
            if (iBuyNo <= 0) {
                MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Buy, bcBtn_Buy);
                MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Plus, bcBtn_Plus);
                MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Minus, bcBtn_Minus);
                MyRoomMethod.ctrlOnOffLabelColor (false, uilBtn_Buy);

                uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemBuyNoChoice", 1, 0);
                uilItemBuyNoChoice.color = new Color32 (255, 255, 255, 255);
            } else if (iBuyNo + gcMyRoom.getPPHaveItem () > gcMyRoom.iMaxHaveItem || iBuyNo == gcMyRoom.iMaxHaveItem) { //---所持数と購入数が満数以上
                // Equality is only possible here when the quantity equals the limit and nothing is
                // held, so buying the full limit stays allowed.
                if (iBuyNo + gcMyRoom.getPPHaveItem () == gcMyRoom.iMaxHaveItem) {
                    MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Buy, bcBtn_Buy);
                    MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Plus, bcBtn_Plus);
                    MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Minus, bcBtn_Minus);
                    MyRoomMethod.ctrlOnOffLabelColor (true, uilBtn_Buy);
                } else {
                    MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Buy, bcBtn_Buy);
                    MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Plus, bcBtn_Plus);
                    MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Minus, bcBtn_Minus);
                    MyRoomMethod.ctrlOnOffLabelColor (false, uilBtn_Buy);
                }

                uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "Alert_MaxNoOver", 1, 0);
                uilItemBuyNoChoice.color = new Color32 (232, 234, 48, 255);
            } else { //---コイン問題なし
                MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Buy, bcBtn_Buy);
                MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Plus, bcBtn_Plus);

                if (iBuyNo == 1) {
                    MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Minus, bcBtn_Minus);
                } else {
                    MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Minus, bcBtn_Minus);
                }
                
                MyRoomMethod.ctrlOnOffLabelColor (true, uilBtn_Buy);

                uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "ItemBuyNoChoice", 1, 0);
                uilItemBuyNoChoice.color = new Color32 (255, 255, 255, 255);
            }
        } else { //---所持コインが商品の値段以下
            MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Buy, bcBtn_Buy);
            MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Plus, bcBtn_Plus);
            MyRoomMethod.ctrlOnOffSpriteAndCol (true, uisBtn_Minus, bcBtn_Minus);
            MyRoomMethod.ctrlOnOffLabelColor (false, uilBtn_Buy);

            uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "Alert_LackCoin", 1, 0);
            uilItemBuyNoChoice.color = new Color32 (232, 234, 48, 255);

            if (iBuyNo == 1) {
                MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Minus, bcBtn_Minus);
            }
        }
    }

    /// <summary>
    /// Coins are deducted and the coin label and scene money text refreshed from SM_MyRoom first,
    /// then the items are added and the done view is shown.
    /// </summary>
    private void buyItem()
    { //---購入
        AudioManager.instance._Play ("get");

        Debug.Log ("へらす枚数: " + iBuyPrice);
        gcMyRoom.setPPHaveCoinUpdate (-iBuyPrice);
        //---ここにコイン値段を反映
        uilHaveCoinNo.text = gcMyRoom.getPPHaveCoin().ToString ();

        gcMyRoom.updateMoneytext ();

        iBuyPrice = 0;

        gcMyRoom.setPPHaveItemUpdate (iBuyNo);
        uilItemHaveNo.text = gcMyRoom.getPPHaveItem().ToString ();

        ctrlShopUI (3);
    }

    /// <summary>
    /// Closes the popup before asking the scene manager to use an item.
    /// </summary>
    private void itemUse()
    { //--- 使用
        gcMyRoom.ctrlPopUpItem (false);
        gcMyRoom.useItem ();
    }

    /// <summary>
    /// Acts only when the held count equals iMaxHaveItem: then Buy, Plus and Minus are all disabled
    /// and the limit alert replaces the prompt; otherwise nothing changes.
    /// </summary>
    private void maxHaveUI()
    { //--- 最大所持数
        if (gcMyRoom.getPPHaveItem () == gcMyRoom.iMaxHaveItem) {
            MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Buy, bcBtn_Buy);
            MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Plus, bcBtn_Plus);
            MyRoomMethod.ctrlOnOffSpriteAndCol (false, uisBtn_Minus, bcBtn_Minus);
            MyRoomMethod.ctrlOnOffLabelColor (false, uilBtn_Buy);

            uilItemBuyNoChoice.text = CSVMethod._GetTextData_Row (ref sCSVAry, "Alert_MaxNoOver", 1, 0);
        }
    }
}
