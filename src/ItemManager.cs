/*
 * Keeps the items the player has acquired and holds, with their choice flags, and answers lookups
 * against these arrays. setZmItem fills a zoom panel on the SM_Game component of the same
 * GameObject; its texture and text come from the CSV tables loaded in Start. An item entry may
 * also show a detail button and a toggle button that swaps between two textures. In one chapter
 * and stage, the toggle instead opens a lock puzzle, and solving it continues the talk and removes
 * the key item. Awake caches SM_Game, which every panel method relies on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/***
 * アイテム・キャラ管理クラス
 **/
public class ItemManager : ExtendedBehavior
{
	private SM_Game GC_GameManager;


#region アイテムがらみ変数

	#region 今どんなアイテムが選択されてるか
		[HideInInspector]
		public GameObject goZmItem;
	#endregion

	#region これまで取得したアイテム
	[HideInInspector]
	public string[] strArrItemHave;
	#endregion
	
	#region これまで取得したアイテム説明アイコン名
	[HideInInspector]
	public GameObject[] goArrItemIcon;
	[HideInInspector]
	public static Vector3[] v3ArrIconPositions = new Vector3[] {
		new Vector3(-238.5f, -295.0f, 0.0f), new Vector3(-118.7f, -295.0f, 0.0f), new Vector3(1.1f, -295.0f, 0.0f), new Vector3(120.9f, -295.0f, 0.0f), new Vector3(240.7f, -295.0f, 0.0f),
		new Vector3(-238.6f, -398.2f, 0.0f), new Vector3(-118.7f, -398.2f, 0.0f), new Vector3(1.1f, -398.2f, 0.0f), new Vector3(120.9f, -398.2f, 0.0f), new Vector3(240.7f, -398.2f, 0.0f),
		new Vector3(-238.6f, -502.1f, 0.0f), new Vector3(-118.7f, -502.1f, 0.0f), new Vector3(1.1f, -502.1f, 0.0f), new Vector3(120.9f, -502.1f, 0.0f), new Vector3(240.7f, -502.1f, 0.0f)
	};
	#endregion

	#region これまで選んだ選択肢
	[HideInInspector]
	public int[] iArrItemChoice;
	#endregion

	#region 最終的に獲得した通し番号
	/*獲得した順番に並ぶ番号のこと*/
	[HideInInspector]
	public int iItemGetLastNo;
	#endregion


    //アイテム入手情報保持
    [HideInInspector]
    public string[] strArrItemGet = new string[20];



    [HideInInspector]
	public string strNowZmItemName;
	[HideInInspector]
	public string[, ] ItemExplain;
    [HideInInspector]
    public string[,] CharaExplain;

    GameObject goDetailItem;

	public GameObject goPuzzle;
	GameObject goEffect;

	#region フラグ
	public bool bFlg;
	#endregion

	public bool bPuzzleOpen;
#endregion

    void Awake() {
		GC_GameManager = this.gameObject.GetComponent<SM_Game>();

    }



	// Use this for initialization
	void Start () {

		if (UnityEngine.Debug.isDebugBuild == true) {
			// Debug builds overwrite the saved ChallengeChp value with 3 on every start.
			PPManager.instance.SetInt ("ChallengeChp", 3, true);
		}

		// アイテム説明をcvsから取得
		ItemExplain = AppManager.instance.LoadCSV ("ItemExplain",true);
        CharaExplain = AppManager.instance.LoadCSV("CharaExplain",false);
        
    }
	
	#region アイテムチェック系
	/// <summary>
	/// 対象のアイテムを獲得済みかをチェック(入手アイテム確認用)
	/// </summary>
	/// <returns><c>true</c>, if target item get was chked, <c>false</c> otherwise.</returns>
	/// <param name="strItemName">String item name.</param>
	public bool chkTargetItemGet(string strItemName){

		// Linear scan; the first match returns true, and null slots never equal a non-null name.
		for(int index=0;index< strArrItemGet.Length;index++){
			if (strArrItemGet [index] == strItemName) {
				return true;
			}
		}
		return false;

	}


	public bool chkTargetItemHave(string strItemName)
	{
		for(int i = 0; i < strArrItemHave.Length; i++)
		{
			if(strArrItemHave[i] == strItemName)
				return true;		
		}
		return false;
	}
	/// <summary>
	/// 対象のアイテムが使用可能かどうかをチェックする
	/// </summary>
	/// <returns><c>true</c> if item was chked; otherwise, <c>false</c>.</returns>
	public bool chkTargetItemUse(string strItemName)
	{
		// Usable means acquired (in strArrItemGet) but not currently in strArrItemHave.
		if (chkTargetItemGet (strItemName) && !chkTargetItemHave(strItemName)) {
			return true;
		};
        return false;
    }


    /// <summary>
    /// Treats iArrItemChoice and strArrItemHave as parallel arrays: the first name match decides,
    /// returning true only when the flag at that same index is 1.
    /// </summary>
    public bool chkTargetItemChoice(string strItemName)
	{
		for(int i = 0; i < iArrItemChoice.Length; i++)
		{
			if(strArrItemHave[i] == strItemName)
			{
				if(iArrItemChoice[i] == 1)
					return true;
				else
					return false;
			}
		}

		return false;
	}
	public bool chkAllItemChoice()
	{
		// True when any choice flag equals 1, whatever item it belongs to.
		for(int i = 0; i < iArrItemChoice.Length; i++)
		{
			if(iArrItemChoice[i] == 1)
				return true;
		}

		return false;
	}

	/// <summary>
	/// アイテムの何番目に入っているかをチェック
	/// </summary>
	/// <returns>The target item number.</returns>
	/// <param name="strItemName">String item name.</param>
	public int chkTargetItemNum(string strItemName)
	{
		// One-based position, so 0 can mean absent; a name at index 2 returns 3.
		for(int i = 0; i < strArrItemHave.Length; i++)
		{
			if(strArrItemHave[i] == strItemName)
				return i + 1;
		}

		return 0;
	}
	#endregion

	public int getItemNo()
	{
		// Finds the first free slot, empty or null, and returns it one-based; for ["a", null] the
		// result is 2, and a full array gives 0.
		for(int iArrCnt = 0; iArrCnt < strArrItemHave.Length; iArrCnt++)
		{
			if(strArrItemHave[iArrCnt] == string.Empty || strArrItemHave[iArrCnt] == null)
				return iArrCnt + 1;
		}

		return 0;
	}



	#region アイテム・キャラクターゲット

	/// <summary>
	/// アイテム、キャラの説明文表示
	/// </summary>
	public void setZmItem(string strZmItemName)
    {
		// bZmItemSelect blocks reopening the panel until other code clears the flag.
		if (GC_GameManager.bZmItemSelect) {
			return;
		}
		GC_GameManager.bZmItemSelect = true;

		if (GC_GameManager.goSearchMenu.transform.Find ("allow").gameObject.activeSelf) {
			GC_GameManager.goSearchMenu.transform.Find ("allow").gameObject.SetActive (false);
		}
		// Instantiated objects carry a "(Clone)" suffix, which would break the texture and CSV key
		// matches.
		strZmItemName = strZmItemName.Replace ("(Clone)", string.Empty);
		//背景,ＯＫ
		GC_GameManager.goItemBack.SetActive (true);
		GC_GameManager.goOverRay.SetActive (true);
		//デプス
		if (GC_GameManager.bZmBgSelect || GC_GameManager.goCharacterPosition.transform.Find ("FullBody").gameObject.activeSelf) {
			GC_GameManager.goOverRay.GetComponent<UISprite> ().depth = 90;
		}

		// Stored before "icon_" is stripped, so strNowZmItemName keeps the prefix.
		strNowZmItemName = strZmItemName;

		// "item" is tested first, so a name containing both words takes the item branch; a name
		// with neither leaves only the background and overlay shown.
		if (strZmItemName.Contains ( "item")) {
			strZmItemName = strZmItemName.Replace ("icon_", string.Empty);
			GC_GameManager.goItemBack.transform.Find ("item").gameObject.SetActive(true);

			Texture SetTexture = AbdlManager.Instance.Load_Texture ("zmitem", ("ZmItem/" + strZmItemName));
			GC_GameManager.goItemBack.transform.Find ("Texture").gameObject.GetComponent<UITexture> ().mainTexture = SetTexture;

			// Row index of the entry whose column 0 equals the item name; its columns 1 to 4
			// supply every label below.
			int iZmItemNumber = MyLibCSV.CSVMethod._GetIndex_Row (ref ItemExplain, strZmItemName, 0);

			// In the CSV text, '@' marks a line break.
			GC_GameManager.goItemBack.transform.Find("item/itemExplainLabel").gameObject.GetComponent<UILabel>().text = ItemExplain[iZmItemNumber, 2].Replace('@', '\n');
            GC_GameManager.goItemBack.transform.Find("item/itemNameLabel").gameObject.GetComponent<UILabel>().text = ItemExplain[iZmItemNumber, 1].Replace('@', '\n');

            chkItemDetailText(ItemExplain[iZmItemNumber, 3].Replace('@', '\n'));
			chkItemChangeText(ItemExplain[iZmItemNumber, 4].Replace('@', '\n'));
		}else if(strZmItemName.Contains("chara")){
			strZmItemName = strZmItemName.Replace ("icon_", string.Empty);
			GC_GameManager.goItemBack.transform.Find ("chara").gameObject.SetActive(true);

			Texture SetTexture = AbdlManager.Instance.Load_Texture ("zmchara", ("ZmChara/" + strZmItemName));
			GC_GameManager.goItemBack.transform.Find ("Texture").gameObject.GetComponent<UITexture> ().mainTexture = SetTexture;

            // Character text varies per stage: the row key is chapter and stage joined by '_',
            // e.g. "8_7", and row 1 of the matched column supplies the display name.
            string strBaseCharaNumber = GlobalData.iChallengeChapter.ToString() + "_" + GlobalData.iChallengeStgNum.ToString();
            int iZmCharaNumberX = MyLibCSV.CSVMethod._GetIndex_Column(ref CharaExplain, strZmItemName, 0);
            int iZmCharaNumberY = MyLibCSV.CSVMethod._GetIndex_Row(ref CharaExplain, strBaseCharaNumber, 0);
            GC_GameManager.goItemBack.transform.Find("chara/charaExplainLabel").gameObject.GetComponent<UILabel>().text = CharaExplain[iZmCharaNumberY, iZmCharaNumberX].Replace('@', '\n');
            GC_GameManager.goItemBack.transform.Find("chara/charaNameLabel").gameObject.GetComponent<UILabel>().text = CharaExplain[1, iZmCharaNumberX].Replace('@', '\n');
        }
		
    }

	private void chkItemDetailText(string strTargetText){
		// An empty text hides the detail button; otherwise onClick is replaced, not added to, so a
		// press shows only the latest item's text.
		if (strTargetText == string.Empty) {

			GC_GameManager.goItemBack.transform.Find ("detail").gameObject.SetActive (false);

		} else {
			
			GC_GameManager.goItemBack.transform.Find ("detail").gameObject.SetActive (true);


		UIEventListener.Get (GC_GameManager.goItemBack.transform.Find ("detail").gameObject).onClick = delegate {
			setItemDetailText (strTargetText);
		};
		}
	}


	private void chkItemChangeText(string strBaseItemBoth){
		if (strBaseItemBoth == string.Empty) {

			GC_GameManager.goItemBack.transform.Find ("kirikae").gameObject.SetActive (false);

		} else {

            GC_GameManager.goItemBack.transform.Find("kirikae").gameObject.SetActive (true);

			// The toggle text is a pair "first-after"; index 0 is the default texture and index 1
			// the alternate.
			string[] strFirstItem = strBaseItemBoth.Split ('-');

			UIEventListener.Get (GC_GameManager.goItemBack.transform.Find ("kirikae").gameObject).onClick = delegate {
                // Only in chapter 8 stage 7, with the saved item_kirikopuzzle flag at 1, does the
                // button open the lock puzzle instead of swapping textures.
                if (GlobalData.iChallengeChapter == 8 && GlobalData.iChallengeStgNum == 7 && PPManager.instance.GetInt("item_kirikopuzzle", 0) == 1)
                {
                    setItemChangeTexturePuzzle(strFirstItem[0], strFirstItem[1]);
                }
                else
                {
                    setItemChangeTexture(strFirstItem[0], strFirstItem[1]);
                }
			};
		}
	}


	/// <summary>
	/// アイテム詳細切り替え
	/// </summary>
	public void setItemDetailText(string strTargetText)
	{

		AudioManager.instance._Play("zoom");

		// The detail popup is created under the bottom UI layer, and its close button destroys it
		// through closeItemDetail.
		goDetailItem = MyLib.MyMethod.setInstantiate("Common/detailItem");
		MyLib.MyMethod.setParrent(ref goDetailItem, ref GC_GameManager.goBottomObj_UI);

		goDetailItem.transform.Find("detail").gameObject.GetComponent<UILabel>().text = strTargetText;

		UIEventListener.Get (goDetailItem.transform.Find ("batu").gameObject).onClick = delegate {
			closeItemDetail ();
		};
	}


	/// <summary>
	/// アイテム画像表示切り替え
	/// </summary>
	private void setItemChangeTexture(string strFiistItem, string strAfterItem)
	{
		AudioManager.instance._Play("button");

		UITexture TargetTexture = GC_GameManager.goItemBack.transform.Find ("Texture").gameObject.GetComponent<UITexture> ();

		// Any texture other than the first one switches back to the first, so repeated presses
		// alternate between the pair.
		if(TargetTexture.mainTexture.name == strFiistItem)
			TargetTexture.mainTexture = AbdlManager.Instance.Load_Texture ("zmitem", ("ZmItem/" + strAfterItem));
		else
			TargetTexture.mainTexture = AbdlManager.Instance.Load_Texture ("zmitem", ("ZmItem/" + strFiistItem));
	}

    private void setItemChangeTexturePuzzle(string strFiistItem, string strAfterItem)
    {
        AudioManager.instance._Play("button");

        UITexture TargetTexture = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>();

        StageBase StageBase = GameObject.Find("SceneManager").GetComponent<StageBase>();

        // bFlg alternates the button: the first press creates the puzzle, and the next destroys it
        // and restores the first texture.
        if (!bFlg)
        {
            goPuzzle = MyLib.MyMethod.setInstantiate("Production/item_puzzleGimmk");
            MyLib.MyMethod.setParrent(ref goPuzzle, ref GC_GameManager.goBottomObj_UI);
            // An active background zoom is reset before the puzzle appears.
            if(GC_GameManager.bZmBgSelect)
            {
                StageBase.resetBgZm(string.Empty);
            }

            // During a talk the puzzle's Mask child is switched on.
            if (StageBase.bTalkingFlg == true)
            {
                goPuzzle.transform.Find("item_puzzleGimmk/Mask").gameObject.SetActive(true);
            }
            bFlg = true;


            BoxLockController boxCtrl = goPuzzle.FindChild("item_puzzleGimmk").GetComponent<BoxLockController>();
            // On success the key sound plays, bPuzzleOpen is set and a flash appears on the middle
            // UI layer. One second later the puzzle is destroyed, talk "SA4" starts and the key
            // item leaves the stage's item list; bFlg stays true.
            boxCtrl.OnSuccessfull = () =>
            {
                AudioManager.instance._Play("keyopen");
                bPuzzleOpen = true;
                goEffect = MyLib.MyMethod.setInstantiate("Effect/FlashOne");
                MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
                this.Wait(1f, () => {
                    UnityEngine.Object.Destroy(goPuzzle);
                    goPuzzle = null;
                    StageBase.ctrAdvTalk("SA4", -1);
                    StageBase.listStrItem.Remove("item_kirikopuzzle");//アイテムからキリコの鍵を外す
                });
                
            };

        }

        else if (bFlg) {
			UnityEngine.Object.Destroy (goPuzzle);
			goPuzzle = null;
			TargetTexture.mainTexture = AbdlManager.Instance.Load_Texture ("zmitem", ("ZmItem/" + strFiistItem));
			bFlg = false;
		}



    }



	/// <summary>
	/// 拡大したアイテム詳細クローズ
	/// </summary>
	public void closeItemDetail()
	{
		AudioManager.instance._Play("cancel");
		// Destroys only the popup referenced by goDetailItem, then drops the reference.
		UnityEngine.Object.Destroy (goDetailItem);
		goDetailItem = null;
	}





	#endregion
}
