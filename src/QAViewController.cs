/*
 * The settings' Q&A booklet (Popup_QandA) as the settings popup drives it: QandAView shows the
 * question list and an answer page; this builds the list from the QandA table on Awake (a cell per
 * row, whose tap shows that row on the answer page), and adds the table reset the settings popup
 * calls once the view has scaled in, and OnClose, called when the booklet is closed from its question list.
 */
using UnityEngine;

public class QAViewController : QandAView
{
	public UITable mTable;
	public GameObject CellPrefabRef;

	public System.Action OnClose;

	protected new void Awake()
	{
		base.Awake();
		// 一覧から閉じた時（QandAView は false を返す）
		AddEventCallback((bool mValue) =>
		{
			if (null != OnClose) OnClose();
		}, true);

		// 質問一覧：タップでその質問の回答ページへ
		foreach (var dict in MyExtensions.LoadCSVToListDictionary("QandA"))
		{
			GameObject cell = NGUITools.AddChild(mTable.gameObject, CellPrefabRef);
			cell.transform.Find("Label").GetComponent<UILabel>().text = dict["Question"];
			UIEventListener.Get(cell).onClick += (sender) => Call_AnswerView(dict["Tag"]);
		}
	}

	public void RepositionTable()
	{
		mTable.Reposition();
		mTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
}
