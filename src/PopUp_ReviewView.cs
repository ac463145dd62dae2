/*
 * Shows a review-request dialog whose text and buttons depend on the mode, and records accepted
 * requests. ViewDialog fills the labels and shows the buttons for the mode. Btn_Yes_Click plays a
 * sound, raises the stored "Common.Review" count, sets a pause flag, opens the device review page
 * and reports true without closing the popup. When the app resumes with that flag set,
 * OnApplicationPause clears it and switches the dialog to the thank-you text. The No and Close
 * buttons report false and destroy the popup.
 */
using UnityEngine;

public class PopUp_ReviewView : PopUpManager
{
	//---------------
	bool bNowReviewPause=false;


	//----------------------------------
	public void ViewDialog(int mMode)
	{
		CsvData_Load();
		
		// Mode 4 is the final variant. It uses the second main text and shows Button_2 and the
		// close button instead of Button_1.
		bool bFinMode = (mMode == 4);
		
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Review_Title"	  , 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info" , 0, (!bFinMode)?"Review_Main_1":"Review_Main_2"	  , 1);
		
		Object_Enable("PopUpBase/Button_1", !bFinMode);
		Object_Enable("PopUpBase/Button_2",  bFinMode);
		Object_Enable("PopUpBase/Btn_Close",  bFinMode);
		Play_OpenPopupAnimation();
	}


	public void setThakYouLabel()
	{
		Object_Enable("PopUpBase/Button_1", false);
		Object_Enable("PopUpBase/Button_2", false);
		Object_Enable("PopUpBase/Btn_Close", true);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info" , 0, "Review_ThankYou", 1);
	}

	//----------------------------------
	override protected void Btn_Yes_Click()
	{
		AudioManager.instance._Play("button");
		// Only a resume that follows this click switches the dialog to the thank-you text.
		bNowReviewPause = true;

		// 書いた回数 追加
		int mCount = PPManager.instance.GetInt ("Common.Review", 0);
		// Pre-increment stores the count plus one, so a stored 1 becomes 2.
		PPManager.instance.SetInt ("Common.Review", ++mCount, true);

		// デバイスレビューダイアログへ
		SocialManager.Instance.call_ReviewURL();

		// Callback Event
		if (Evcallbacks_Bool != null) Evcallbacks_Bool(true);
	}

	virtual protected void Btn_No_Click()
	{
		AudioManager.instance._Play("cancel");

		// Callback Event
		if (Evcallbacks_Bool != null) Evcallbacks_Bool(false);
		// PopUp Destroy
		DestroyPopup();
	}

	override protected void Btn_Close_Click()
	{
		AudioManager.instance._Play("cancel");
		// Callback Event
		if (Evcallbacks_Bool != null) Evcallbacks_Bool(false);
		// PopUp Destroy
		DestroyPopup();
	}


	//--------------------
	void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus is false when the app resumes, not when it pauses.
		if (pauseStatus == false && bNowReviewPause)
		{// home from - restore
			bNowReviewPause = false;
			setThakYouLabel();
		}
	}

}
