/*
 * The settings' Q&A booklet (Popup_QandA) as the settings popup drives it: QandAView shows the
 * question list and an answer page; this adds the table reset the settings popup calls once the
 * view has scaled in, and OnClose, called when the booklet is closed from its question list.
 */
using UnityEngine;

public class QAViewController : QandAView
{
	public UITable mTable;

	public System.Action OnClose;

	protected new void Awake()
	{
		base.Awake();
		// 一覧から閉じた時（QandAView は false を返す）
		AddEventCallback((bool mValue) =>
		{
			if (null != OnClose) OnClose();
		}, true);
	}

	public void RepositionTable()
	{
		mTable.Reposition();
		mTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
}
