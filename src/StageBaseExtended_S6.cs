/*
 * Stage logic that lets the player step through a fixed list of background views with the left and
 * right arrows in the search menu. ViewChangeBgIndex points into strViewChangeBgNameList, which
 * the Init methods fill along with the starting index. vir_setBgObj moves the index and loads the
 * matching background, and Setting_ModeAllowEnable shows each arrow only when there is a view on
 * that side. setObjBaseBg maps some background names to the current view before loading the prefab
 * and the place name.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageBaseExtended_S6 : StageBase
{
    /// <summary>
    /// Position in strViewChangeBgNameList; the right arrow lowers it and the left arrow raises it.
    /// </summary>
    protected int ViewChangeBgIndex = 0;

    protected const string strMOVEBG_RIGHT = "right";
    protected const string strMOVEBG_LEFT = "left";

    protected List<string> strViewChangeBgNameList = new List<string>();

    /// <summary>
    /// Only runs vir_setAudio, which is empty here so a derived stage can supply its own audio.
    /// </summary>
    protected override void vir_Start()
    {
        vir_setAudio();
    }
    protected override void vir_setAudio()
    {

    }

    protected void SetFlg_DefaultMenuOpen()
    {
        bSearchMenuLock = true;
        bSearchMenuLockBtnOn = true;
    }

    //リストからアイテム名を削除とオブジェクト削除	
    protected void Item_listStrItemRemove(string mItemName)
    {
        listStrItem.Remove(mItemName);
        // Instantiated objects carry the "(Clone)" suffix, and GameObject.Find returns just one
        // match.
        Destroy(GameObject.Find(mItemName + "(Clone)"));
    }

    protected void SetupChangeViewBtn()
    {
        //ビュー切り替えを左右にボタンがあるので押されるように設定
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = delegate (GameObject sender) { changeViewObj(strMOVEBG_RIGHT); };
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = delegate (GameObject sender) { changeViewObj(strMOVEBG_LEFT); };
    }

    protected void Setting_ModeAllowEnable()
    {
        if (strViewChangeBgNameList != null && 1 < strViewChangeBgNameList.Count)
        {
            // Right shows unless the index is 0, left unless it is the last index; with fewer than
            // two views both are hidden.
            GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(!(0 == ViewChangeBgIndex) ? true : false);
            GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(!(ViewChangeBgIndex == (strViewChangeBgNameList.Count - 1)) ? true : false);
        }
        else
        {
            GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false); ;
            GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 自動でイベント発生していた箇所をビュー切り替えに変更した
    /// </summary>
    protected override void vir_setBgObj(string strRightOrLeft)
    {
        // A single view has nothing to switch to, so the call does nothing.
        if (strViewChangeBgNameList == null || strViewChangeBgNameList.Count == 1)
            return;

        //現在の、背景の名前を取る
        string strBackgroundName = Get_thisBackgroundName;

        for (int i = 0; i < strViewChangeBgNameList.Count; i++)
        {
            // The index moves only when the current background is in the list; otherwise it stays
            // and the view at the current index is loaded again.
            if (0 == strBackgroundName.CompareTo(strViewChangeBgNameList[i]))
            {
                if (0 == strRightOrLeft.CompareTo(strMOVEBG_RIGHT))
                {
                    // The index is clamped to 0 through Count-1, e.g. in the osoto list at index
                    // 1, "right" goes to 0 and loads bg_osoto2, and another "right" stays at 0.
                    ViewChangeBgIndex = (0 < ViewChangeBgIndex) ? --ViewChangeBgIndex : 0;
                }
                else if (0 == strRightOrLeft.CompareTo(strMOVEBG_LEFT))
                {
                    ViewChangeBgIndex = (ViewChangeBgIndex < (strViewChangeBgNameList.Count - 1)) ? ++ViewChangeBgIndex : strViewChangeBgNameList.Count - 1;
                }
            }
        }
        Debug.Log("ViewChangeBgIndex >> " + ViewChangeBgIndex);
        setBg(strViewChangeBgNameList[ViewChangeBgIndex]);

    }

    protected override void vir_MoveViewAfter()
    {
        string strBackgroundName = Get_thisBackgroundName;
        Setting_ModeAllowEnable();
    }

    //メインのコードに置いてあったのを移動
    protected override void setObjBaseBg(string strTarget)
    {
        Debug.Log(MyDebug.LogColor.Yellow("setObjBaseBg strTarget >> " + strTarget));

        strTarget = vir_setObjBaseBg_Setting(strTarget);

        // The row is found by name in column 0, and column 1 gives the place name shown in the
        // label.
        int indexPlaceName = MyLibCSV.CSVMethod._GetIndex_Row(ref this.BackgroundData, strTarget, 0);
        GC_GameManager.UilPlaceNameRabel.text = this.BackgroundData[indexPlaceName, 1];

        setBottomObj("Bg/" + strTarget, ref this.goBackground);
        setObjOpteBg(strTarget);

    }
    protected virtual string vir_setObjBaseBg_Setting(string mTarget)
    {
        string strTarget = mTarget;
        if (strTarget.IsNullOrEmpty()) return strTarget;

        // Any name containing "bg_osoto1_" becomes "bg_osoto" plus the one-based view index, so
        // index 2 gives "bg_osoto3".
        if (0 <= strTarget.IndexOf("bg_osoto1_"))
        {
            strTarget = "bg_osoto" + (ViewChangeBgIndex + 1).ToString("0");
        }

        return strTarget;
    }

    protected virtual void Init_ViewChangeBg_osoto1(int FirstViewIndex)
    {
        // Order matters: index 0 is bg_osoto2, 1 is bg_osoto1 and 2 is bg_osoto3, so
        // FirstViewIndex 1 starts on bg_osoto1 with both arrows shown.
        strViewChangeBgNameList.Clear();
        strViewChangeBgNameList.Add("bg_osoto2");
        strViewChangeBgNameList.Add("bg_osoto1");
        strViewChangeBgNameList.Add("bg_osoto3");

        ViewChangeBgIndex = FirstViewIndex;

        Setting_ModeAllowEnable();
    }

    protected virtual void Init_ViewChangeBg_osotodark(int FirstViewIndex)
    {
        // Two views: starting at 0 shows only the left arrow, and starting at 1 only the right.
        strViewChangeBgNameList.Clear();
        strViewChangeBgNameList.Add("bg_osotodark1");
        strViewChangeBgNameList.Add("bg_osotodark2");

        ViewChangeBgIndex = FirstViewIndex;

        Setting_ModeAllowEnable();
    }

}
