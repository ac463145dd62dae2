/*
 * Shows a FAQ booklet with two screens, a question list under QuestionScroll and an answer screen
 * under AnswerView, and iViewNo records which one is showing (1 list, 2 answer). Call_AnswerView
 * looks up a question and its answer by tag in the QandA CSV and switches to the answer screen.
 * The close button steps back: from an answer it returns to the list, and from the list it reports
 * false through Evcallbacks_Bool and destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;

//========================================================================================
/// <summary>
/// class：QandAView
/// 概要　：よくあるご質問Booklet
/// </summary>
//========================================================================================
public class QandAView : PopUpManager {
	#region Munbers

	//========================================================================================
	#region Var Area

    int iViewNo;

	#endregion

	#region Property
	/// <summary>
	/// Setting true shows the list and hides the answer screen, and false does the reverse, so
	/// exactly one of the two is active.
	/// </summary>
	bool ActiveQuestionScroll { set { transform.Find("QuestionScroll").gameObject.SetActive(value); transform.Find("AnswerView").gameObject.SetActive(!value); } }
	string Label_Answer { set {  transform.Find("AnswerView/Label_Answer").GetComponent<UILabel>().text = value; } }
	string Label_Question { set { transform.Find("AnswerView/Label_Question").GetComponent<UILabel>().text = value; } }
	#endregion

	//========================================================================================
	#region method

	//========================================================================================
	/// <summary>
	/// Functiion：Start()
	/// 概要　　　：UnityStart
	/// </summary>
	//========================================================================================
	protected void Start()
	{
        ClickFlg = true;

		//質問一覧のスクロールケースを表示するメソッドの実行
		//=================================
		Call_QuestionScrollView();
	}

	#endregion

	//========================================================================================
	#region For Button

	//========================================================================================
	/// <summary>
	/// Functiion：Call_AnswerView()
	/// 概要　　　：知りたいことコンテンツを表示
	/// </summary>
	//========================================================================================
	public void Call_AnswerView(string LoadTag)
	{
		// The QandA CSV is reloaded on every call, and the first row whose Tag equals LoadTag is
		// used; that row needs Question and Answer entries, since the Dictionary indexer throws on
		// a missing key.
		iViewNo = 2;

		//タグの質問と回答を表示
		Dictionary<string, string> dict = MyExtensions.LoadCSVToListDictionary("QandA").Find(d => d["Tag"] == LoadTag);
		Label_Question = dict["Question"];
		Label_Answer = dict["Answer"];

		//よくあるご質問一覧画面を非表示、知りたいこと詳細画面を表示
		ActiveQuestionScroll = false;

		//ボタンp音SE再生
		AudioManager.instance._Play ("button");
	}

	//========================================================================================
	/// <summary>
	/// Functiion：Call_QuestionScrollView()
	/// 概要　　　：よくあるご質問一覧画面を表示させるメソッド
	/// </summary>
	//========================================================================================
	public void Call_QuestionScrollView()
	{
		iViewNo = 1;
		//よくあるご質問一覧画面を表示、知りたいこと詳細画面を非表示
		ActiveQuestionScroll = true;
	}

	//========================================================================================
	/// <summary>
	/// Functiion：Btn_Close_Clicked()
	/// 概要　　　：閉じるボタンを押したら親もとのプレハブに応答値bool "false"を渡す
	/// </summary>
	//========================================================================================
	public void Btn_Close_Clicked()
	{
		//キャンセルSE再生
		AudioManager.instance._Play ("cancel");

		switch (iViewNo) 
		{
		case 1:
			// There is no null check here, so Evcallbacks_Bool must be set before the list screen
			// is closed.
			Evcallbacks_Bool (false);
			Destroy (gameObject);

			break;

		case 2:
			Call_QuestionScrollView ();
			break;
		}
	}

	#endregion

	#endregion
}
