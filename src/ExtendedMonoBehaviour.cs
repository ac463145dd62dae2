/*
 * Base behaviour that gives subclasses four replaceable callback slots, a language-aware CSV
 * loader and Unity Analytics reporting around video ads. Callbacks are set through
 * AddEventCallback, invoked by the subclass, and all cleared in OnDestroy before the _OnDestroy
 * hook runs. The ad helpers bracket a video ad: setUnityABeforMovie records where the ad was
 * shown, and setUnityAnalyticsAfterMovie reports that it finished.
 */
using System.Collections.Generic;
using UnityEngine;
using MyLib;
using System;




public class ExtendedMonoBehaviour : ExtendedBehavior
{
	public delegate void EventCallback();
	public delegate void EventCallback_Bool( bool mValue );
	public delegate void EventCallback_Int( int mValue );
	public delegate void EventCallback_String( string mValue );

	[HideInInspector]
	public EventCallback Evcallbacks = () => { };
	[HideInInspector]
	public EventCallback_Bool Evcallbacks_Bool = (bool A_0) => { };
	[HideInInspector]
	public EventCallback_Int Evcallbacks_Int = (int A_0) => { };
	[HideInInspector]
	public EventCallback_String Evcallbacks_String = (string A_0) => { };
	
	public void Delete_Evcallbacks()
	{
		// Removing a delegate's whole invocation list from itself leaves null, so this clears
		// every subscriber at once.
		Evcallbacks = Delegate.RemoveAll( Evcallbacks, Evcallbacks ) as EventCallback;
	}
	
	public void Delete_Evcallbacks_Bool()
	{
		Evcallbacks_Bool = Delegate.RemoveAll( Evcallbacks_Bool, Evcallbacks_Bool ) as EventCallback_Bool;
	}
	
	public void Delete_Evcallbacks_Int()
	{
		Evcallbacks_Int = Delegate.RemoveAll( Evcallbacks_Int, Evcallbacks_Int ) as EventCallback_Int;
	}
	
	public void Delete_Evcallbacks_String()
	{
		Evcallbacks_String = Delegate.RemoveAll( Evcallbacks_String, Evcallbacks_String ) as EventCallback_String;
	}
	
	public void Delete_ALLEvcallbacks()
	{
		Delete_Evcallbacks();
		Delete_Evcallbacks_Bool();
		Delete_Evcallbacks_Int();
		Delete_Evcallbacks_String();
	}
	
	public void AddEventCallback( EventCallback callback, bool DeleteOldEvent = true )
	{
		// With DeleteOldEvent true the new callback replaces all earlier ones; with false it is
		// appended, and all of them run in the order added.
		if ( DeleteOldEvent ) Delete_Evcallbacks();
		Evcallbacks += callback;
	}
	
	public void AddEventCallback( EventCallback_Bool callback, bool DeleteOldEvent = true )
	{
		if ( DeleteOldEvent ) Delete_Evcallbacks_Bool();
		Evcallbacks_Bool += callback;
	}
	
	public void AddEventCallback( EventCallback_Int callback, bool DeleteOldEvent = true )
	{
		if ( DeleteOldEvent ) Delete_Evcallbacks_Int();
		Evcallbacks_Int += callback;
	}
	
	public void AddEventCallback( EventCallback_String callback, bool DeleteOldEvent = true )
	{
		if ( DeleteOldEvent ) Delete_Evcallbacks_String();
		Evcallbacks_String += callback;
	}
	
	// MonoBehaviourの OnDestroy からのコールバック
	protected void OnDestroy()
	{
		// このクラス内で行線したいイベントがある場合はここに追記する。
		
		// 個別クラス内でも行いたいOnDestroy処理があるかもしれないのでそのため
		Delete_ALLEvcallbacks();
		// Subclass cleanup belongs in _OnDestroy; by the time it runs, every callback slot is
		// already null.
		_OnDestroy();	
		
	}

	// 個別クラスで必要なら上書きする
	protected virtual void _OnDestroy()
	{
	}

	/// <summary>
	/// CSVを読み込む
	/// </summary>
	/// <param name="mLoadPath">CSVファイルパスを指定</param>
	/// <param name="bSkipRetu">一行目を飛ばすならtrue</param>
	/// <returns></returns>
	public string[,] LoadCSV(string mLoadPath, bool bSkipRetu = true)
	{
        string path = "Csv/";
        // Picks a language folder; for example, English with "Item.csv" gives "Csv/Eng/Item.csv",
        // and any other language falls through to "Csv/Item.csv".
        switch (GlobalData.AppLanguage)
        {
            case enumLanguage.Japanese:  //  日本語   
                path += "JP/";
                break;
            case enumLanguage.English:   //  英語   
                path += "Eng/";
                break;
            case enumLanguage.ChineseTraditional: //    中国語   
                path += "CNH/";
                break;
            default:
                break;
        }
        path += mLoadPath;
        string[,] returnCsv = MyLibCSV.CSVMethod.CSVLoad(path, bSkipRetu, false);
		return returnCsv;
	}
    /// <summary>
    /// UnityAnalyticsにデータを送る
    /// </summary>
    /// <param name="mstrMainTarget"></param>
    /// <param name="mstrSubTarget"></param>
    /// <param name="iData"></param>
    public void SetUnityAnalytics(string mstrMainTarget, string mstrSubTarget = "", int iData = 1)
    {
        try
        {
            // An empty sub target sends the bare event name; otherwise the event carries one
            // parameter named after the sub target, with iData as its value. Exceptions are only
            // logged, so a failed report never reaches the caller.
            if (string.IsNullOrEmpty(mstrSubTarget))
            {//サブターゲットがない場合はみそささない
                UnityEngine.Analytics.Analytics.CustomEvent(mstrMainTarget);
                return;
            }
            UnityEngine.Analytics.Analytics.CustomEvent(mstrMainTarget, new Dictionary<string, object>
            {
                { mstrSubTarget,iData },
            });
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log("Error: SetUnityAnalytics >> " + e);
        }
    }
    /// <summary>
    /// アクティベーションの初回だけかまして後は送る
    /// </summary>
    /// <param name="mstrMainTarget"></param>
    /// <param name="mstrSubTarget"></param>
    /// <param name="iData"></param>
    public void setUnityAnalyticsAfterMovie(string mstrMainTarget, string mstrSubTarget = "", int iData = 1)
    {
        // The HotelMovieAd signal is sent only while the saved flag is 0, and the flag is then
        // stored as 1, so it goes out once until that pref is reset.
        if (PPManager.instance.GetInt("Ntp.iLoginFlagForUnityAnalytics", 0) == 0)
        {//ホテルで広告を見たて合図
            string strMainActionTarget = "HotelMovieAd";
            SetUnityAnalytics(strMainActionTarget, "OnceDayMovieShow");
            PPManager.instance.SetInt("Ntp.iLoginFlagForUnityAnalytics", 1, true);
        }
        // The sub target always gains the ShowFinished suffix, so even an empty one yields a
        // parameter; for example, "Shop" becomes "ShopShowFinished".
        SetUnityAnalytics(mstrMainTarget, mstrSubTarget + "ShowFinished", iData);
    }

    public void setUnityABeforMovie(string mstrMainTarget, string mstrSubTarget = "", int iData = 1)
    {
        // The location is stored before sending, so it stays readable in GlobalData after the ad
        // finishes.
        SingletonMB<GlobalData>.Instance.strMovieAdLocation = mstrSubTarget;//広告位置の記憶
        SetUnityAnalytics(mstrMainTarget, mstrSubTarget, iData);
    }



}
