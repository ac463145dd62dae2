/*
 * Runs one stage with two views, bg_waitroom2 and bg_waitroom1, which the left and right arrows
 * switch between, and a chain of puzzles whose progress is kept in this class's bool and counter
 * fields. Overrides of StageBase hooks carry the flow: chkSpecialAction intercepts taps and item
 * use, vir_setBgZmOpt rebuilds each zoom view from those flags when it opens, vir_EndTalkOption
 * and vir_NextTalk react to talk commands, and setItemGousei combines items. Items already in
 * listStrGetItem are kept hidden when a zoom view is rebuilt. The dango and picture-frame puzzles
 * record taps into digit strings and check them one position at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class Stg_8_7 : StageBase {

	#region Declare valiable
	/// <summary>
	/// Typewriter input UI, instantiated from "Production/typewriter" under goBottomObj_UI; set
	/// back to null whenever it is destroyed.
	/// </summary>
	GameObject goTypeWriter;
	/// <summary>
	/// bScChairMove is set only after the chair tween has finished, and setObjOpteBg reads it to
	/// reposition the chair; bDownBox changes which hint talk the box gives; bAnimationStart is
	/// raised by the hell key animation and consumed in destroyZmItemOpt.
	/// </summary>
	bool bAnimationStart, bDownBox, bScChairMove;
	/// <summary>
	/// Number of diary taps in the current zoom session; vir_ResetBgZmOpt puts it back to 0, so the
	/// diary reopens at page 1.
	/// </summary>
	int diaryCount;
	/// <summary>
	/// Set when the third diary page is shown, so that leaving the zoom starts the diary talk once.
	/// </summary>
	bool bLastPage;
	/// <summary>
	/// Chooses whether view bg_waitroom1 shows bg_waitroom1_zmbox or bg_waitroom1_zmbox2, and gates
	/// the first box talk in chkSpecialAction.
	/// </summary>
	bool bZmBoxFirstTalk;
	/// <summary>
	/// Both flags must be true before SA2_bg_waitroom2_zmlist starts; the two taps can happen in
	/// either order.
	/// </summary>
	bool bTapJyugyouin,bTapNekoAsiura;	//タップ済みかどうか

	/// <summary>
	/// The first tap on the typewriter falls through to base handling; every later tap opens the
	/// input UI directly.
	/// </summary>
	bool bTapTypeWriter;	//タイプライターチェック
	/// <summary>
	/// Keeps bg_waitroom1_zmjikkenndai visible across view rebuilds once the typewriter key has
	/// been used.
	/// </summary>
	bool bActiveJikkendai;	//実験台表示
	bool bFire;				//火つけたかどうか
	bool bBeaker1;			//実験台にビーカーおいたかどうか

	bool bZmbox2;

	bool bNumberGimmik;		//引き出しの数字ゴシゴシon,off
	bool bNumberBoxGimmik;	//箱の数字ゴシゴシ

	bool bDoolGimmik;	//ネコ人形のギミック

	/// <summary>
	/// 1-based count of dango taps in the current attempt; it also selects which answer position is
	/// checked.
	/// </summary>
	int iCounter;			//団子カウンター
	bool bDangoGimikkOpen;	//団子ギミック
	/// <summary>
	/// Set by chkTypeAns on a correct ID and pass; the typewriter zoom then shows its opened state
	/// and ignores taps.
	/// </summary>
	bool bPassIDOK;

	/// <summary>
	/// 1-based count of frame taps in the current attempt, used the same way as iCounter.
	/// </summary>
	int iCounterPic;		//額縁ででたランダム回数
	bool bPicGimmkOpen;
	/// <summary>
	/// A zoom object held apart from goBgZm, created by CustomizeFunc01 and destroyed by the
	/// SA2_bg_waitroom2_zmlist command.
	/// </summary>
	GameObject goStillBgZm;	//瓦礫の本

	/// <summary>
	/// vir_setBgObj and vir_MoveViewAfter compare the background name against these two, after
	/// stripping "(Clone)".
	/// </summary>
	string strViewChangeBgName1 = "bg_waitroom2";
	string strViewChangeBgName2 = "bg_waitroom1";
	#endregion

	#region First Action
	/// <summary>
	/// When the PPManager key item_kirikopuzzle is 1, item_kirikopuzzle is added to the inventory
	/// and item_hellkey is listed as not yet taken; vir_ctrlGetItem later moves it to the taken
	/// list.
	/// </summary>
	protected override void vir_Start() {
		//Viewを左右で切り替えるイベントを登録
		SetupChangeViewBtn();
		//アイテムを移動を許可する
		bMoveInPossible = true;

		//瓦礫ギミックを開放したときの処理
		if(PPManager.instance.GetInt("item_kirikopuzzle",0) == 1){
			listStrItem.Add("item_kirikopuzzle");

			listStrNonGetItemSave.Add("item_hellkey");
		}
	}

	protected override void vir_setAudio(){
		// Registers sound effects used by this stage's animations and gimmicks.
		AudioManager.instance._SetData_SE("kati",1f);
		AudioManager.instance._SetData_SE("keyopen",1f);
		AudioManager.instance._SetData_SE("katan",1f);
		AudioManager.instance._SetData_SE("gasyan",1f);
		AudioManager.instance._SetData_SE("pera",1f);
		AudioManager.instance._SetData_SE("keylock",1f);
		AudioManager.instance._SetData_SE("hikidashi",1f);
		AudioManager.instance._SetData_SE("puzzlebreak",1f);
	}
	#endregion
	
	#region ViewChange action
	protected override void setObjOpteBg (string strTargetBg)
	{
		switch(strTargetBg){
		case "bg_waitroom2":
			// In bg_waitroom2 only the right arrow is shown, and in bg_waitroom1 only the left
			// one, matching the two directions vir_setBgObj accepts.
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
			// The item_kirikopuzzle key also swaps in a memo background for each view.
			if(PPManager.instance.GetInt("item_kirikopuzzle",0) == 1){
				setBackground("item_kirikomemo_b");
			}
			setBgObj("bg_waitroom2_zmkabinn",true);
			setBgObj("bg_waitroom2_zmclock",true);
			setBgObj("bg_waitroom2_zmjyuubako",true);
			setBgObj("bg_waitroom2_zmbluedish",true);
			setBgObj("bg_waitroom2_zmhandmirror",true);
			setBgObj("bg_waitroom2_zmbutterfly",true);
			setBgObj("bg_waitroom2_zmlist",true);
			setBgObj("bg_waitroom2_zmdaiza",true);
			setBgObj("bg_waitroom2_zmhaizara",true);
			setBgObj("tap_bg_waitroom2_elevator",true);
			setBgObj("bg_waitroom2_zmtypewriter",true);
			break;
		case "bg_waitroom1":
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
			// The floor hotspot appears only while GC_ItemManager.bPuzzleOpen is true;
			// vir_setSameBg repeats this when the same background is set again.
			if(GC_ItemManager.bPuzzleOpen){
				setBgObj("bg_waitroom1_zmyukasita",true);
			}
			if(PPManager.instance.GetInt("item_kirikopuzzle",0) == 1){
				setBackground("item_kirikomemo_a");
				setBgObj("bg_waitroom1_zmpicture",true);
			}
			setBgObj("bg_waitroom1_zmchessboard",true);
			setBgObj("bg_waitroom1_zmbookshelft",true);
			setBgObj("bg_waitroom1_zmchessclock",true);
			setBgObj("bg_waitroom1_zmtag",true);
			setBgObj("bg_waitroom1_zmwinebottle",true);
			setBgObj("bg_waitroom1_zmblackdish",true);
			setBgObj("bg_waitroom1_zmshelt",true);
			setBgObj("tap_bg_waitroom1_door",true);
			setBgObj("bg_waitroom1_chair",true);
			// Places the chair at x -143.81 once scChairMove has run, so the moved chair is shown
			// without replaying the tween.
			if(bScChairMove){
				goBackground.transform.Find("bg_waitroom1_chair").transform.localPosition = new Vector3(-143.81f,0,0);
			}
			if(bActiveJikkendai){
				setBgObj("bg_waitroom1_zmjikkenndai",true);
			}
			// Before the first box talk the closed box hotspot is shown; after it,
			// bg_waitroom1_zmbox2 is shown instead.
			if(!bZmBoxFirstTalk){
				setBgObj("bg_waitroom1_zmbox",true);
			}else{
				setBgObj("bg_waitroom1_zmbox2",true);
			}
			break;
		}
	}

	//Viewを左右で切り替えるイベント
	void SetupChangeViewBtn ()
	{
		{
			// Each arrow hands only a direction to changeViewObj; which background that leads to
			// is decided in vir_setBgObj.
			UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick =
				(GameObject sender) => {
					changeViewObj("right");
				};
		}
		{
			UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick =
				(GameObject sender) => {
					changeViewObj("left");
				};
		}
	}

	//非同期で呼ばれるのでここに処理を入れてはならない。ファイル数が変わっていない場合呼ばれない。
	protected override void vir_setBgObj (string strRightOrLeft)
	{
		// Going right from bg_waitroom2 leads to bg_waitroom1, and going left from bg_waitroom1
		// leads back; any other direction or background does nothing.
		string name = goBackground.name.Replace("(Clone)", string.Empty);
		if(name == strViewChangeBgName1){
			if(strRightOrLeft == "right"){
				setBg(strViewChangeBgName2);	//No1へ行く
			}
		}else if(name == strViewChangeBgName2){
			if(strRightOrLeft == "left"){
				setBg(strViewChangeBgName1);	//No2へ行く
			}
		}
	}

	//画像の切り替えが終わったときに呼ばれる
	protected override void vir_MoveViewAfter (){
		// Sets the same arrow visibility as setObjOpteBg, once the switch animation has ended.
		string name = goBackground.name.Replace("(Clone)", string.Empty);
		if(name == strViewChangeBgName1){
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
		}else if(name == strViewChangeBgName2){
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
		}
	}
	#endregion

	#region HashTable action
	protected override void vir_EndTalkOption(string mCommand)	//会話終了時の動的命令
	{
		// The case labels are talk commands; several of them are started earlier in this class
		// through ctrAdvTalk.
		switch(mCommand){
		// Both talks share this case, so whichever of the two taps comes last starts the joint
		// talk, with the search menu locked.
		case "SA_bg_waitroom2_zmlist":
		case "SA_bg_waitroom1_zmshelf_nekodollashi":
			if(bTapJyugyouin && bTapNekoAsiura){
				bSearchMenuLock = true;
				ctrAdvTalk("SA2_bg_waitroom2_zmlist",-1);
			}
			break;
		// Hides the left arrow and discards the current zoom, then calls resetBgZm with an empty
		// name.
		case "SA1":
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
			GameObject.Destroy(goBgZm);
			goBgZm = null;
			resetBgZm(string.Empty);
			break;
		// Marks the box as lowered and, after a 0.5 s lag, swaps the room's box sprite and opens
		// the box zoom.
		case "SA2_tap_bg_waitroom1_bookshelf":
			bDownBox = true;
			StartCoroutine("scTimeLagBgZm");
			break;
		case "SA_bg_waitroom2_zmtypewriter":
			goTypeWriter = MyLib.MyMethod.setInstantiate ("Production/typewriter");
			MyLib.MyMethod.setParrent (ref goTypeWriter, ref GC_GameManager.goBottomObj_UI);
			break;
		case "SA2_bg_waitroom2_zmlist":
			// Removes the still zoom created by CustomizeFunc01 once the joint talk is over.
			GameObject.Destroy(goStillBgZm);
			goStillBgZm = null;
			break;
		case "SA4":
			// Locks the search menu for the hell key animation, which ends by starting SA12; SA12
			// itself does nothing here.
			bSearchMenuLock = true;
			StartCoroutine("scHellKeyAnimation");
			break;
		case "SA12":
			break;
		case "SA_item_hutougoumemo":
			StartCoroutine("scTimeLagBgZm2");
			break;
		}
	}

	//ヘルキーゲットのアニメーション
	IEnumerator scHellKeyAnimation(){
		TapNG();
		// destroyZmItemOpt sees this flag and reopens the footer Search menu.
		bAnimationStart = true;
		AudioManager.instance._Play("puzzlebreak");
		goBgZm.transform.Find("bg_waitroom1_zmyukasita_puzzle2").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		goBgZm.transform.Find("bg_waitroom1_zmyukasita_puzzle3").gameObject.SetActive(true);
		setEffect("f");
		yield return new WaitForSeconds(0.5f);
		goBgZm.transform.Find("bg_waitroom1_zmyukasita_puzzle4").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		goBgZm.transform.Find("bg_waitroom1_zmyukasita").gameObject.SetActive(false);
		goBgZm.transform.Find("bg_waitroom1_zmyukasita3").gameObject.SetActive(true);
		goBgZm.transform.Find("item_hellkey").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		bCloseNonText = true;
		ctrAdvTalk("SA12",-1);
	}

	//本棚のギミック後のBG差し替え
	IEnumerator scTimeLagBgZm () {
		TapNG();
		yield return new WaitForSeconds(0.5f);
		goBackground.transform.Find("bg_waitroom1_zmbox").gameObject.SetActive(false);
		goBackground.transform.Find("bg_waitroom1_zmbox2").gameObject.SetActive(true);
		TapOK();
		setBgZm("bg_waitroom1_zmbox");
	}

	//時計のギミック後のBG差し替え
	IEnumerator scTimeLagBgZm2 () {
		TapNG();
		yield return new WaitForSeconds(0.5f);
		setBgZm("bg_waitroom1_zmchessclock");
		TapOK();
	}

	//椅子の回転ギミック
	IEnumerator scChairMove(){
		TapNG();
		AudioManager.instance._Play("gasyan");
		goBackground.transform.Find("bg_waitroom1_chair").gameObject.GetComponent<TweenPosition> ().enabled = true;
		yield return new WaitForSeconds(1f);
		TapOK();
		bScChairMove = true;
		ctrAdvTalk("SA_bg_waitroom1_chair",-1);
	}

	protected override bool chkSpecialAction(string strTargetName){	//trueの場合はreturn	strTargetNameは動作を起こしたオブジェクトの名前
		// A case that only sets a flag breaks out and returns false, so the base still handles the
		// tap normally.
		switch(strTargetName){
		case "bg_waitroom1_zmjikkenndai_beaker1":
			return true;

		// Once the frame puzzle is solved, taps on the frame are swallowed.
		case "bg_waitroom1_zmpicture":
			if(bPicGimmkOpen){
				return true;
			}
			break;
		case "item_kirikomemo_b":
			ctrAdvTalk("SA2_item_kirikomemo_b",-1);
			return true;
		case "item_kirikomemo_a":
			ctrAdvTalk("SA2_item_kirikomemo_a",-1);
			return true;

		case "bg_waitroom2_zmdaiza":
			if(strSelectItemName == "item_crestwax(Clone)"){
				goBgZm.transform.Find("bg_waitroom2_zmdaiza_crestwax").gameObject.SetActive(true);
				ctrAdvTalk("SA2_bg_waitroom2_zmdaiza",-1);
				return true;
			}
			break;
		// The order matters: item_beaker2 must be placed first (bBeaker1), and then item_match2
		// lights the fire; using item_match2 before that only gives a hint talk.
		case "bg_waitroom1_zmjikkenndai":
			if(strSelectItemName == "item_beaker2(Clone)"){
				bBeaker1 = true;
				goBgZm.transform.Find("bg_waitroom1_zmjikkenndai_beaker1").gameObject.SetActive(true);
				GameObject.Destroy(goSelectItem);
				goSelectItem = null;
				listStrItem.Remove("item_beaker2");
				GC_GameManager.bItemSelect = false;
				ctrAdvTalk("SE13",-1);
				return true;
			}
			if(strSelectItemName == "item_match2(Clone)" && bBeaker1){
				AudioManager.instance._Play("get");
				setEffect("f");
				bFire = true;
				goBgZm.transform.Find("bg_waitroom1_zmjikkenndai_hi").gameObject.SetActive(true);
				StartCoroutine("scBeakerGimmik");
				listStrItem.Remove("item_match2");
				return true;
			}
			if(strSelectItemName == "item_match2(Clone)" && !bBeaker1){
				ctrAdvTalk("SE_bg_waitroom1_zmjikkenndai2",-1);
				return true;
			}
			break;
		case "item_match":
			ctrAdvTalk("SA2_item_match",-1);
			return true;
		// Always swallows the tap; only item_typewriterkey unlocks the experiment table, and
		// bActiveJikkendai keeps it shown on later rebuilds.
		case "bg_waitroom1_zmbookshelft_kagiana":
			if(strSelectItemName == "item_typewriterkey(Clone)"){
				ctrAdvTalk("SA2_bg_waitroom1_zmbookshelf_kagiana",-1);
				setBgObj("bg_waitroom1_zmjikkenndai",true);
				listStrItem.Remove("item_typewriterkey");
				GC_GameManager.bItemSelect = false;
				bActiveJikkendai = true;
			}
			return true;

		case "bg_waitroom2_zmtypewriter":
			// Solved typewriter: taps ignored. Second and later taps: the input UI opens at once.
			// First tap: the flag is set and the tap falls through.
			if(bPassIDOK){
				return true;
			}
			if(bTapTypeWriter){
				goTypeWriter = MyLib.MyMethod.setInstantiate ("Production/typewriter");
				MyLib.MyMethod.setParrent (ref goTypeWriter, ref GC_GameManager.goBottomObj_UI);
				return true;
			}
			bTapTypeWriter = true;
			break;
		case "bg_waitroom2_zmlist":
			bTapJyugyouin = true;
			break;
		case "bg_waitroom1_zmshelf_nekodollashi":
			bTapNekoAsiura = true;
			break;

		// The room's second box hotspot opens the box zoom once the box is solved, or after the
		// chair has moved and the first box talk has been given.
		case "bg_waitroom1_zmbox2":
			if(bNumberBoxGimmik){
				setBgZm("bg_waitroom1_zmbox");
				return true;
			}
			if(bScChairMove && bZmBoxFirstTalk){
				setBgZm("bg_waitroom1_zmbox");
				return true;
			}
			break;
		case "bg_waitroom1_zmbox":	//ネコ周りギミック
			// Solved box: shows it opened and shows item_kanagata unless it was already taken.
			// Otherwise the first tap after the chair moves gives the first talk, and later taps
			// give a hint that depends on bDownBox.
			if(bNumberBoxGimmik){
				AudioManager.instance._Play("katan");
				goBgZm.transform.Find("bg_waitroom1_zmbox2").gameObject.SetActive(true);
				if(!listStrGetItem.Contains("item_kanagata")){
					goBgZm.transform.Find("item_kanagata").gameObject.SetActive(true);
				}
				return true;
			}
			if(bScChairMove && !bZmBoxFirstTalk){
				ctrAdvTalk("SA2_tap_bg_waitroom1_bookshelf",-1);
				bZmBoxFirstTalk = true;
				return true;
			}
			if(bDownBox){
				ctrAdvTalk("SE_bg_waitroom1_zmbox",-1);
				return true;
			}else{
				ctrAdvTalk("SE3_bg_waitroom1_zmbox",-1);
				return true;
			}
		case "bg_waitroom1_chair":
			if(bScChairMove){
				return true;
			}
			StartCoroutine("scChairMove");
			return true;
		case "bg_waitroom1_zmshelt_hikidashi":
			// The drawer sound plays only when the open drawer is not yet visible, so repeated
			// taps stay silent; the tap is swallowed either way.
			if(bNumberGimmik){
				if(!goBgZm.transform.Find("bg_waitroom1_zmshelt_hikidashi2").gameObject.activeSelf){
					AudioManager.instance._Play("hikidashi");
				}
				goBgZm.transform.Find("bg_waitroom1_zmshelt_hikidashi2").gameObject.SetActive(true);
				goBgZm.transform.Find("bg_waitroom1_zmshelt_hikidashi/Number").gameObject.SetActive(false);
				if(!listStrGetItem.Contains("item_beaker")){
					goBgZm.transform.Find("item_beaker").gameObject.SetActive(true);
				}
				return true;

			}
			return true;

		case "bg_waitroom1_zmchessclock2":
			return true;
		case "bg_waitroom1_zmbookshelft_diary":
			// Tap 1 opens the diary, taps 2 and 3 swap the page sprite, and tap 3 also sets
			// bLastPage; further taps are ignored.
			diaryCount++;
			if(diaryCount == 1){
				AudioManager.instance._Play("pera");
				goBgZm.transform.Find("bg_waitroom1_zmbookshelft_diary_open").gameObject.SetActive(true);
				goBgZm.transform.Find("bg_waitroom1_zmbookshelft_diary_detail").gameObject.SetActive(true);
				return true;
			}else if(diaryCount == 2){
				AudioManager.instance._Play("pera");
				goBgZm.transform.Find("bg_waitroom1_zmbookshelft_diary_detail").gameObject.GetComponent<UISprite>().spriteName = "bg_waitroom1_zmbookshelf_diary_2";
				return true;
			}else if(diaryCount == 3){
				AudioManager.instance._Play("pera");
				goBgZm.transform.Find("bg_waitroom1_zmbookshelft_diary_detail").gameObject.GetComponent<UISprite>().spriteName = "bg_waitroom1_zmbookshelf_diary_3";
				bLastPage = true;
				return true;
			}else if(diaryCount > 3){
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Fades the placed beaker and the new item_beaker3 through their TweenAlpha components, then
	/// gives the talk after 1 s.
	/// </summary>
	IEnumerator scBeakerGimmik () {
		TapNG();
		goBgZm.transform.Find("bg_waitroom1_zmjikkenndai_beaker1").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		goBgZm.transform.Find("item_beaker3").gameObject.SetActive(true);
		goBgZm.transform.Find("item_beaker3").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		yield return new WaitForSeconds(1f);
		ctrAdvTalk("SE10",-1);
	}

	protected override void vir_ResetBgZmOpt (){
		// Leaving the zoom after reaching the last diary page starts the diary talk once.
		if(bLastPage){
			bLastPage = false;
			ctrAdvTalk("SA_bg_waitroom1_zmbookshelf_diary",-1);
		}
		// Resetting these counters means a half-entered dango or frame sequence starts over each
		// time a zoom is closed.
		diaryCount = 0;
		iCounter = 0;
		iCounterPic = 0;
	}

	protected override void vir_setBgZmOpt (string strZoomName){
		// Runs for each newly built zoom view and restores solved states from the flags, since the
		// new instance starts unsolved.
		switch(strZoomName){
		case "bg_waitroom1_zmyukasita":
			if(listStrGetItem.Contains("item_hellkey")){
				goBgZm.transform.Find("bg_waitroom1_zmyukasita3").gameObject.SetActive(true);
			}
			break;

		case "bg_waitroom1_zmpicture":	//額縁フレーム
			if(bPicGimmkOpen){
				if(!listStrGetItem.Contains("item_syoukeimoji")){
					goBgZm.transform.Find("item_syoukeimoji").gameObject.SetActive(true);
				}
				goBgZm.transform.Find("bg_waitroom1_zmpicture_flame").gameObject.SetActive(false);
			}
			break;
		case "bg_waitroom1_zmjikkenndai":
			if(bFire){
				goBgZm.transform.Find("bg_waitroom1_zmjikkenndai_hi").gameObject.SetActive(true);
			}
			// Example: with bBeaker1 true, bFire false and item_beaker3 not taken, the placed
			// beaker is shown. item_match is shown only when neither earlier branch applies and
			// the match has not been taken.
			if(!listStrGetItem.Contains("item_beaker3") && bBeaker1 && bFire){
				goBgZm.transform.Find("item_beaker3").gameObject.SetActive(true);
			}else if(!listStrGetItem.Contains("item_beaker3") && bBeaker1 && !bFire){
				goBgZm.transform.Find("bg_waitroom1_zmjikkenndai_beaker1").gameObject.SetActive(true);
			}else if(!listStrGetItem.Contains("item_match")){
				goBgZm.transform.Find("item_match").gameObject.SetActive(true);
			}
			break;
		case "bg_waitroom2_zmtypewriter":
			if(bPassIDOK){
				goBgZm.transform.Find("bg_waitroom2_zmtypewriter2").gameObject.SetActive(true);
				if(!listStrGetItem.Contains("item_typewriterkey")){
					goBgZm.transform.Find("item_typewriterkey").gameObject.SetActive(true);
				}
			}
			break;
		case "bg_waitroom1_zmshelt":
			if(bDoolGimmik){
				goBgZm.transform.Find("bg_waitroom1_zmshelt2").gameObject.SetActive(true);
				goBgZm.transform.Find("bg_waitroom1_zmshelf_nekodollashi").gameObject.SetActive(true);
				goBgZm.transform.Find("bg_waitroom1_zmshelt_butterflykey").gameObject.SetActive(false);
				return;
			}
			break;
		case "bg_waitroom1_zmshelt_butterflykey":
			// While unsolved, success is handled by the callback; after a 1 s wait it reopens the
			// shelf zoom, enables the opened children by hand (bDoolGimmik is still false at that
			// moment), and only then sets the flag.
			var ht1 = goBgZm.FindChild("bg_waitroom1_zmshelt_butterflykey").GetComponent<BoxLockController>();
			if(bDoolGimmik){
				goBgZm.transform.Find("bg_waitroom1_zmshelt2").gameObject.SetActive(true);
				goBgZm.transform.Find("bg_waitroom1_zmshelf_nekodollashi").gameObject.SetActive(true);
				goBgZm.transform.Find("bg_waitroom1_zmshelt_butterflykey").gameObject.SetActive(false);
				return;
			}
			ht1.OnSuccessfull = () => {
				TapNG();
				setEffect("f");
				AudioManager.instance._Play("keyopen");
				Wait(1f, () => {
					resetBgZm();
					setBgZm("bg_waitroom1_zmshelt");
					goBgZm.transform.Find("bg_waitroom1_zmshelt2").gameObject.SetActive(true);
					goBgZm.transform.Find("bg_waitroom1_zmshelf_nekodollashi").gameObject.SetActive(true);
					goBgZm.transform.Find("bg_waitroom1_zmshelt_butterflykey").gameObject.SetActive(false);
					bDoolGimmik = true;
					TapOK();
				});
			};
			break;
		case "bg_waitroom1_zmbox":
			var ht2 = goBgZm.FindChild ("bg_waitroom1_zmbox").GetComponent<BoxLockController>();
			// A solved box is shown open through SetBoxIsOpen, and no success callback is
			// registered.
			if(bNumberBoxGimmik){
				ht2.SetBoxIsOpen();
				return;
			}
			ht2.OnSuccessfull = () => {
				TapNG();
				setEffect("f");
				AudioManager.instance._Play("keyopen");
				Wait(1f, () => {
					goBgZm.transform.Find("bg_waitroom1_zmbox2").gameObject.SetActive(true);
					// item_kanagata is shown here without a check, because it cannot have been
					// taken before this first opening.
					goBgZm.transform.Find("item_kanagata").gameObject.SetActive(true);
					bNumberBoxGimmik = true;
					TapOK();
				});
			};
			break;

		case "bg_waitroom1_zmchessclock":
			// Repeats the final state of scOpenDangoGimikk, hiding items that were already taken.
			if(bDangoGimikkOpen){
				goBgZm.transform.Find("sakura").gameObject.SetActive(false);
				goBgZm.transform.Find("itigo").gameObject.SetActive(false);
				goBgZm.transform.Find("dango").gameObject.SetActive(false);
				goBgZm.transform.Find("bg_waitroom1_zmchessclock2").gameObject.SetActive(true);
				if(!listStrGetItem.Contains("item_glowingwax")){
					goBgZm.transform.Find("item_glowingwax").gameObject.SetActive(true);
				}
				if(!listStrGetItem.Contains("item_hutougoumemo")){
					goBgZm.transform.Find("item_hutougoumemo").gameObject.SetActive(true);
				}
			}
			break;
		case "bg_waitroom1_zmshelt_hikidashi":
			// Same pattern as the box: a solved drawer opens through SetBoxIsOpen, and an unsolved
			// one gets a callback that opens it and shows item_beaker.
			var ht = goBgZm.FindChild ("bg_waitroom1_zmshelt_hikidashi").GetComponent<BoxLockController>();
			if(bNumberGimmik){
				ht.SetBoxIsOpen();
				return;
			}
			ht.OnSuccessfull = () => {
				TapNG();
				setEffect("f");
				AudioManager.instance._Play("keylock");
				Wait(1f, () => {
					goBgZm.transform.Find("bg_waitroom1_zmshelt_hikidashi2").gameObject.SetActive(true);
					goBgZm.transform.Find("item_beaker").gameObject.SetActive(true);
					AudioManager.instance._Play("hikidashi");
					goBgZm.transform.Find("bg_waitroom1_zmshelt_hikidashi/Number").gameObject.SetActive(false);
					bNumberGimmik = true;
					TapOK();
				});
			};
			break;
		}
	}
	#endregion

	#region origin method
	/// <summary>
	/// Eight-digit input record for the dango puzzle, set back to all zeros on a wrong tap.
	/// </summary>
	string strDangoGimikkAns = "00000000";		//団子ギミックの入力状態
	public string strPicGimmikAns = "000000";	//額縁ギミックの入力状態

	/// <summary>
	/// Advances the tap count, waits for the dango bounce, records digit 1, 2 or 3 for sakura,
	/// itigo or dango at position iCounter, then checks it.
	/// </summary>
	IEnumerator ctrlDangoGimikk(string strDangoName){
		iCounter ++;
		AudioManager.instance._Play("kati");
		yield return StartCoroutine("scTapDango",strDangoName);
		switch(strDangoName){
		case "sakura":
			strDangoGimikkAns = setStatusChage (strDangoGimikkAns, iCounter,"1", 8);
			break;
		case "itigo":
			strDangoGimikkAns = setStatusChage (strDangoGimikkAns, iCounter,"2", 8);
			break;
		case "dango":
			strDangoGimikkAns = setStatusChage (strDangoGimikkAns, iCounter,"3", 8);
			break;
		}
		// chkDangoGimmikAns runs first and clears the attempt on a mismatch; the puzzle opens only
		// when the whole string also equals the answer.
		if(chkDangoGimmikAns() && strDangoGimikkAns == "13132213"){
			StartCoroutine("scOpenDangoGimikk");
		}
	}

	bool chkDangoGimmikAns(){
		// Checks only the newest position. Example: the second tap gives iCounter 2, so index 1 is
		// compared, and the answer there is '3'. A mismatch discards the whole attempt, so the
		// next tap counts as position 1.
		int iGimmicNo = iCounter-1;
		string strAns = "13132213";
		//正解かチェック
		if(strDangoGimikkAns.Substring(iGimmicNo,1) == strAns.Substring(iGimmicNo,1)){	//一文字ずつ照合する
			return true;
		}else{
			strDangoGimikkAns = "00000000";
			iCounter = 0;
			return false;
		}
	}

	bool chkPicGimmikAns () {
		// Same scheme for the frame. Example: the fourth tap compares index 3, where "122314" has
		// '3'.
		int iGimmicNo = iCounterPic-1;
		string strAns = "122314";
		if(strPicGimmikAns.Substring(iGimmicNo,1) == strAns.Substring(iGimmicNo,1)){	//一文字ずつ照合する
			return true;
		}else{
			strPicGimmikAns = "000000";
			iCounterPic = 0;
			return false;
		}
	}

	IEnumerator scOpenDangoGimikk(){
		TapNG();
		setEffect("f");
		// The flag is set before the 1 s wait, so a zoom rebuilt during the wait already restores
		// the opened state.
		bDangoGimikkOpen = true;
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(1.0f);
		goBgZm.transform.Find("sakura").gameObject.SetActive(false);
		goBgZm.transform.Find("itigo").gameObject.SetActive(false);
		goBgZm.transform.Find("dango").gameObject.SetActive(false);
		goBgZm.transform.Find("bg_waitroom1_zmchessclock2").gameObject.SetActive(true);
		goBgZm.transform.Find("item_glowingwax").gameObject.SetActive(true);
		goBgZm.transform.Find("item_hutougoumemo").gameObject.SetActive(true);
		TapOK();
	}

	IEnumerator scTapDango(string strDangoName){
		TapNG();
		// Rewinding the tween before enabling it makes the bounce replay on every tap.
		goBgZm.transform.Find(strDangoName).gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		goBgZm.transform.Find(strDangoName).gameObject.GetComponent<TweenPosition> ().enabled = true;
		yield return new WaitForSeconds(0.5f);
		TapOK();
	}

	/// <summary>
	/// Every path destroys the typewriter UI. Only the exact texts "1028" and "CAT" succeed, and a
	/// null label text counts as wrong.
	/// </summary>
	void chkTypeAns () {
		if(goTypeWriter.transform.Find("ID/Input/Label").gameObject.GetComponent<UILabel>().text == null || goTypeWriter.transform.Find("pass/Input/Label").gameObject.GetComponent<UILabel>().text == null){
			GameObject.Destroy(goTypeWriter);
			goTypeWriter = null;
			ctrAdvTalk ("SE12",-1);
			return;
		}
		string strId = goTypeWriter.transform.Find ("ID/Input/Label").gameObject.GetComponent<UILabel> ().text;
		string strPass = goTypeWriter.transform.Find ("pass/Input/Label").gameObject.GetComponent<UILabel> ().text;
		if(strId == "1028" && strPass == "CAT"){
			GameObject.Destroy(goTypeWriter);
			goTypeWriter = null;
			bPassIDOK = true;
			StartCoroutine("scTypeGimmikOpen");
		}else{
			GameObject.Destroy(goTypeWriter);
			goTypeWriter = null;
			ctrAdvTalk ("SE12",-1);
		}
	}

	IEnumerator scTypeGimmikOpen () {
		TapNG();
		setEffect("f");
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(1);
		goBgZm.transform.Find("bg_waitroom2_zmtypewriter2").gameObject.SetActive(true);
		goBgZm.transform.Find("item_typewriterkey").gameObject.SetActive(true);
		ctrAdvTalk ("SE9",-1);
		TapOK();
	}

	protected override void setItemGousei () {
		// The result texture name has no "(Clone)", while strSelectItemName does, so each pair is
		// checked in both orders.
		string strResult = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name.ToString();
		if(strResult == "item_kanagata" && strSelectItemName == "item_beaker3(Clone)"
			|| strResult == "item_beaker3" && strSelectItemName == "item_kanagata(Clone)"){
			ctrAdvTalk("SA11",-1);
			listStrItem.Remove("item_kanagata");
			listStrItem.Remove("item_beaker3");
			resetBgZm();
			bCloseNonText = true;
		}else if(strResult == "item_match" && strSelectItemName == string.Empty){
			AudioManager.instance._Play("matti");
			listStrItem.Remove("item_match");
			resetBgZm();
			ctrlGetItem("item_match2");
			bCloseNonText = true;
		}else if(strResult == "item_beaker" && strSelectItemName == "item_glowingwax(Clone)"
			|| strResult == "item_glowingwax" && strSelectItemName == "item_beaker(Clone)"){
			AudioManager.instance._Play("get");
			listStrItem.Remove("item_beaker");
			listStrItem.Remove("item_glowingwax");
			resetBgZm();
			ctrlGetItem("item_beaker2");
			bCloseNonText = true;
		}
	}

	protected override void destroyZmItemOpt () {
		// Reopens the footer Search menu after the hell key animation has run.
		if(bAnimationStart){
			openFooterMenu(new string[]{"Search",string.Empty});
			bAnimationStart = false;
		}
		if(GC_ItemManager.goPuzzle == null){
			return;
		}
		// An active puzzle is destroyed and bFlg cleared; an inactive one is only destroyed.
		if(GC_ItemManager.goPuzzle.activeSelf){
			GameObject.Destroy(GC_ItemManager.goPuzzle);
			GC_ItemManager.goPuzzle = null;
			GC_ItemManager.bFlg = false;
		}
		if(GC_ItemManager.goPuzzle != null){
			GameObject.Destroy(GC_ItemManager.goPuzzle);
			GC_ItemManager.goPuzzle = null;
		}
	}

	/// <summary>
	/// Clicking a different item while zoomed discards any open puzzle object.
	/// </summary>
	protected override void vir_isZmSecondClickDiffItem (string strTargetItem)
	{
		if(GC_ItemManager.goPuzzle != null){
			GameObject.Destroy(GC_ItemManager.goPuzzle);
			GC_ItemManager.goPuzzle = null;
			GC_ItemManager.bFlg = false;
		}
	}

	/// <summary>
	/// Each frame tap records digit "1" to "4" at position iCounterPic and then checks it as the
	/// dango puzzle does.
	/// </summary>
	IEnumerator setPicGimmk (string strTargetNum) {
		AudioManager.instance._Play("katan");
		iCounterPic ++;
		yield return StartCoroutine("scFlameYureru");
		switch(strTargetNum){
		case "1":
			strPicGimmikAns = setStatusChage (strPicGimmikAns, iCounterPic,"1", 6);
			break;
		case "2":
			strPicGimmikAns = setStatusChage (strPicGimmikAns, iCounterPic,"2", 6);
			break;
		case "3":
			strPicGimmikAns = setStatusChage (strPicGimmikAns, iCounterPic,"3", 6);
			break;
		case "4":
			strPicGimmikAns = setStatusChage (strPicGimmikAns, iCounterPic,"4", 6);
			break;
		}
		if(chkPicGimmikAns() && strPicGimmikAns == "122314"){
			StartCoroutine("scOpenPicGimikk");
		}
	}

	IEnumerator scFlameYureru () {
		TapNG();
		goBgZm.transform.Find("bg_waitroom1_zmpicture_flame").gameObject.GetComponent<TweenRotation>().ResetToBeginning();
		goBgZm.transform.Find("bg_waitroom1_zmpicture_flame").gameObject.GetComponent<TweenRotation>().enabled = true;
		// Taps are blocked for the 0.7 s the frame rotation tween is given.
		yield return new WaitForSeconds(0.7f);
		TapOK();
	}

	/// <summary>
	/// Sets the solved flag, then after 1 s shows item_syoukeimoji and hides the frame, in the same
	/// state vir_setBgZmOpt restores.
	/// </summary>
	IEnumerator scOpenPicGimikk () {
		TapNG();
		setEffect("f");
		bPicGimmkOpen = true;
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(1);
		goBgZm.transform.Find("item_syoukeimoji").gameObject.SetActive(true);
		goBgZm.transform.Find("bg_waitroom1_zmpicture_flame").gameObject.SetActive(false);
		ctrAdvTalk("SE2",-1);
	}

	protected override bool vir_ctrlGetItem (string strTargetItem)
	{
		// Taking the hell key moves it from the not-taken save list to the taken one and discards
		// the zoom; false is returned for every item.
		if (strTargetItem == "item_hellkey") {
			listStrGetItemSave.Add ("item_hellkey");
			listStrNonGetItemSave.Remove ("item_hellkey");
			GameObject.Destroy (goBgZm);
			goBgZm = null;
			return false;
		} else {
			return false;
		}
	}

	protected override void vir_NextTalk (string strTargetCommand)
	{
		// These commands build zoom views partway through a talk with the close button hidden;
		// CustomizeFunc03 needs the floor zoom built by CustomizeFunc02.
		switch (strTargetCommand) {
		case "CustomizeFunc00":
			setMiddleObj ("ZoomBg/bg_waitroom2_zmdaiza",ref goBgZm);
			goBgZm.transform.Find ("close").gameObject.SetActive (false);
			break;
		case "CustomizeFunc01":
			setMiddleObj("ZoomBg/bg_waitroom2_zmlist2",ref goStillBgZm);
			goStillBgZm.transform.Find ("close").gameObject.SetActive (false);
			break;
		case "CustomizeFunc02":
			setMiddleObj("ZoomBg/bg_waitroom1_zmyukasita",ref goBgZm);
			goBgZm.transform.Find ("close").gameObject.SetActive (false);
			break;
		case "CustomizeFunc03":
			goBgZm.transform.Find ("bg_waitroom1_zmyukasita_puzzle").gameObject.SetActive(true);
			break;
		}
	}

	void closeType () {
		// Closes the typewriter UI without checking input and plays the cancel sound.
		AudioManager.instance._Play("cancel");
		GameObject.Destroy(goTypeWriter);
		goTypeWriter = null;
	}

	protected override void vir_setSameBg (string strTarget)
	{
		// Brings back the floor hotspot when bg_waitroom1 is set again while the puzzle is open.
		if(strTarget == "bg_waitroom1" && GC_ItemManager.bPuzzleOpen){
			setBgObj("bg_waitroom1_zmyukasita",true);
		}
	}
	#endregion
}
