/*
 * Base of every scene manager (SM_*). It holds the scene's anchors (UI Root, Top, Middle, Bottom)
 * and hangs prefabs from Resources or from an asset bundle under the one an InstPos names. It opens
 * the shared dialogs: "could not connect, try again" (CheckInternetDialog, in goPopUp_InternetConfirm)
 * and the dialogs that send the player back to the title (ReturnTitleViewController, in
 * goPopUp_Confirm): when the day has changed and when the test period is over.
 * CheckTicket asks the time server for the date, which hands out the day's tickets and login bonus
 * once the ticket payment time is passed (NtpTimeManager). The first check after the title fixes
 * the day of this play; a later one that finds the day moved on opens the day-change dialog, which
 * reloads the title so that the day's bonus is received; otherwise NTPData_NoChangeDay goes on.
 */
using System;
using UnityEngine;
using MyLib;

public class MainSceneManager : ExtendedMonoBehaviour
{
	//シーンのアンカー
	public GameObject goUIRootObj;		// UI Root
	public GameObject goTopObj;			// 上
	public GameObject goMiddleObj;		// 中
	public GameObject goBottomObj;		// 下

	protected GameObject goPopUp_Confirm;			// タイトルに戻る確認（日付変更・テスト期間終了）
	protected GameObject goPopUp_InternetConfirm;	// 通信確認

	const string PopUpPath_CheckInternet = "PopUpView/CheckInternetDialog";
	const string PopUpPath_ReturnTitle = "PopUpView/ReturnTitleDialog";

	#region 生成
	/// <summary>
	/// InstPosのアンカー
	/// </summary>
	GameObject GetInstPosObj(InstPos mCreatePos)
	{
		switch (mCreatePos)
		{
			case InstPos.UIRoot:	return goUIRootObj;
			case InstPos.Top:		return goTopObj;
			case InstPos.Bottom:	return goBottomObj;
			default:				return goMiddleObj;
		}
	}

	/// <summary>
	/// Resourcesのプレハブを生成してアンカーの配下へ（位置はプレハブのまま）
	/// </summary>
	public void InstantiateObj(string mPath, InstPos mCreatePos, ref GameObject mgoObj)
	{
		GameObject goParent = GetInstPosObj(mCreatePos);
		mgoObj = MyMethod.setInstantiate(mPath);
		MyMethod.setParrent(ref mgoObj, ref goParent);
	}

	/// <summary>
	/// Resourcesのプレハブを生成してアンカーの配下の指定位置へ
	/// </summary>
	public void InstantiateObj(string mPath, InstPos mCreatePos, ref GameObject mgoObj, Vector3 mv3LocalPos)
	{
		GameObject goParent = GetInstPosObj(mCreatePos);
		mgoObj = MyMethod.setInstantiate(mPath);
		MyMethod.setParrent(ref mgoObj, ref goParent, Vector3.one, mv3LocalPos);
	}

	/// <summary>
	/// 生成するだけ（参照を持たない演出など）
	/// </summary>
	public void InstantiateObj(string mPath, InstPos mCreatePos)
	{
		GameObject goObj = null;
		InstantiateObj(mPath, mCreatePos, ref goObj);
	}

	/// <summary>
	/// アセットバンドルのプレハブを生成してアンカーの配下の指定位置へ
	/// </summary>
	public void InstantiateObj_AssetBundle(string mAssetbundleName, string mPath, InstPos mCreatePos, ref GameObject mgoObj, Vector3 mv3LocalPos)
	{
		GameObject goParent = GetInstPosObj(mCreatePos);
		GameObject goAsset = AbdlManager.Instance.Load_GameObject(mAssetbundleName, mPath);
		mgoObj = MyMethod.setInstantiate(ref goAsset);
		MyMethod.setParrent(ref mgoObj, ref goParent, Vector3.one, mv3LocalPos);
	}
	#endregion

	#region ダイアログ
	/// <summary>
	/// 通信できなかったダイアログ。OKでmCallback（再試行など、nullなら閉じるだけ）
	/// </summary>
	public void ShowPopupCheckInternet(Action mCallback)
	{
		InstantiateObj(PopUpPath_CheckInternet, InstPos.UIRoot, ref goPopUp_InternetConfirm);
		CheckInternetDialog GC_Dialog = goPopUp_InternetConfirm.GetComponent<CheckInternetDialog>();
		GC_Dialog.AddEventCallback(() =>
		{
			// ダイアログは自分で消える
			goPopUp_InternetConfirm = null;
			if (null != mCallback)
			{
				mCallback();
			}
		});
		GC_Dialog.ViewDialog();
	}

	/// <summary>
	/// テスト期間終了ダイアログ。閉じたらmCallback（タイトルへ戻すなど）
	/// </summary>
	public void ShowPopupCheckTestPeriod(Action mCallback)
	{
		InstantiateObj(PopUpPath_ReturnTitle, InstPos.UIRoot, ref goPopUp_Confirm);
		ReturnTitleViewController GC_Dialog = goPopUp_Confirm.GetComponent<ReturnTitleViewController>();
		GC_Dialog.AddEventCallback((bool mbClick) =>
		{
			// 期間は終わっているのでどちらを押しても先へは進めない
			MyMethod.setDestroyObj(goPopUp_Confirm);
			goPopUp_Confirm = null;
			if (null != mCallback)
			{
				mCallback();
			}
		});
		GC_Dialog.ViewDialog();
	}

	/// <summary>
	/// タイトルへ（日付を取り直す）
	/// </summary>
	public void Call_MoveSceneTitle()
	{
		GlobalData.stSessionTicketPayDate = string.Empty;
		SingletonMB<SceneLoadManager>.Instance.LoadScene_Title(0.5f);
	}
	#endregion

	#region 日付変更
	/// <summary>
	/// チケット/ログインボーナスの確認
	/// 時刻サーバーに日付を問い合わせる（日付を跨いでいればその日のチケットが配られる）
	/// </summary>
	public void CheckTicket()
	{
		HotelTimeManager.instance.SyncDate(NTPDataComplete_CheckTicket);
	}

	/// <summary>
	/// CheckTicketの日付取得後
	/// </summary>
	void NTPDataComplete_CheckTicket()
	{
		if (OpenChangeDayDialog())
		{
			NTPData_NoChangeDay();
			return;
		}
		if (true == HotelTimeManager.instance.GetDataComplete)
		{
			Instantiate_ChangeDayDialog();
			return;
		}
		ShowPopupCheckInternet(CheckTicket);
	}

	/// <summary>
	/// 日付を取得したあと、このまま進めるか（日付変更ダイアログを開かなくてよいか）
	/// 起動（タイトル）後に初めて確かめた支払い日時から変わっていなければtrue
	/// </summary>
	public bool OpenChangeDayDialog()
	{
		if (false == HotelTimeManager.instance.GetDataComplete)
		{
			return false;
		}

		string strTicketPayDate = PPManager.instance.GetString("Ntp.iTicketPayData", string.Empty);
		if (string.IsNullOrEmpty(GlobalData.stSessionTicketPayDate))
		{
			// この起動の日付として覚える
			GlobalData.stSessionTicketPayDate = strTicketPayDate;
			return true;
		}
		return (0 == GlobalData.stSessionTicketPayDate.CompareTo(strTicketPayDate));
	}

	/// <summary>
	/// 日付変更ダイアログ（閉じたらタイトルへ戻ってその日のボーナスを受け取る）
	/// </summary>
	public void Instantiate_ChangeDayDialog()
	{
		InstantiateObj(PopUpPath_ReturnTitle, InstPos.UIRoot, ref goPopUp_Confirm);
		ReturnTitleViewController GC_Dialog = goPopUp_Confirm.GetComponent<ReturnTitleViewController>();
		GC_Dialog.AddEventCallback((bool mbClick) =>
		{
			Call_MoveSceneTitle();
		});
		GC_Dialog.ViewDialog();
	}

	/// <summary>
	/// 日付が変わっていなかった時の処理（シーンごとに上書き）
	/// </summary>
	protected virtual void NTPData_NoChangeDay()
	{
	}
	#endregion
}
