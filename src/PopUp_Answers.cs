/*
 * Walkthrough popup of the stage being played (the header's answer button). ShowPopup lists the
 * stage's StageAnswer rows in their order, one cell per row showing its Title and Answer columns.
 * Seeing answers is what the answer/movie-skip purchase buys off: without Purchased.SeeAnswer a
 * movie ad plays first and the list opens once it has been watched (a failed ad closes the popup
 * unseen); with the purchase the list opens at once. Close destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUp_Answers : PopUpManager
{
	public GameObject oCell;
	public UITable oTable;

	public void ShowPopup(List<Dictionary<string, string>> mAnswerList)
	{
		foreach (Dictionary<string, string> row in mAnswerList)
		{
			SetupCell(row);
		}
		oTable.Reposition();
		oTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();

		// 購入済みなら動画なしで表示
		if (PPManager.instance.GetInt("Purchased.SeeAnswer", 0) != 0)
		{
			OpenAnswers();
			return;
		}
		ShowMovieAds();
	}

	private void SetupCell(Dictionary<string, string> mRow)
	{
		GameObject cell = NGUITools.AddChild(oTable.gameObject, oCell);
		cell.SetActive(true);
		cell.transform.Find("Label_Title").GetComponent<UILabel>().text = mRow["Title"].TextReplacement();
		cell.transform.Find("Label_Answer").GetComponent<UILabel>().text = mRow["Answer"].TextReplacement();
	}

	private void OpenAnswers()
	{
		Play_OpenPopupAnimation();
	}

	private void ShowMovieAds()
	{
		setUnityABeforMovie("HotelMovieAd", "AnswerMovie", 1);
		TelvovoAdsManagerController.Instance.MovieAdsCallBack = (status) =>
		{
			switch (status)
			{
				case TelvovoAdsManagerController.MovieAdsStatus.Finished:	//広告終了時
					setUnityAnalyticsAfterMovie("HotelMovieAd", SingletonMB<GlobalData>.Instance.strMovieAdLocation, 1);
					OpenAnswers();
					break;
				case TelvovoAdsManagerController.MovieAdsStatus.Failed:		//失敗
					DestroyPopup();
					break;
			}
		};
		TelvovoAdsManagerController.Instance.PlayMovieAds();
	}
}
