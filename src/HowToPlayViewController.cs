/*
 * Builds a help list from the HowToPlay table on Awake: rows with an empty Detail become section
 * headers, and the other rows become tappable cells. Tapping a cell fills the detail page with
 * that row and switches views. Closing from the detail page returns to the list; closing from the
 * list calls OnClose.
 */
using System.Collections.Generic;
using UnityEngine;

using MyLibCSV;

public class HowToPlayViewController : MonoBehaviour {

	public GameObject mMainView;
	public GameObject mDetailView;

	public GameObject CellPrefabRef;
	public GameObject SectionPrefabRef;
	public GameObject Label_DetailPrefabRef;

	public UITable mTabel;
	public UITable mTableDetail;

	private List <Dictionary <string, string>> mCSVData;
	
	public System.Action OnClose;

	void Awake()
	{	
		mCSVData = MyExtensions.LoadCSVToListDictionary("HowToPlay");
		foreach(var dict in mCSVData)
		{
			if(dict["Detail"] == string.Empty )
			{
				var mChile = NGUITools.AddChild (this.mTabel.gameObject, SectionPrefabRef);
				mChile.transform.Find("Label").GetComponent<UILabel>().text = dict["Title"];
			}else{
				SetupCell(dict);
			}
		}
	}



	void SetupCell(Dictionary <string, string> dict)
	{
		GameObject cell = NGUITools.AddChild(this.mTabel.gameObject, CellPrefabRef);
		cell.transform.Find("Label").GetComponent<UILabel>().text = dict["Title"];

		UIEventListener.Get (cell).onClick += (sender) =>{
			// 詳細ページのレイアウトを作る
			this.mDetailView.FindChild("Label_Title").GetComponent<UILabel>().text = dict["Title"];
			// Old detail labels are removed first, so each page shows only the tapped row's text.
			while(this.mTableDetail.transform.childCount > 0)
			{
				NGUITools.Destroy(this.mTableDetail.transform.GetChild(0).gameObject);
			}
			GameObject detail = NGUITools.AddChild(this.mTableDetail.gameObject, Label_DetailPrefabRef);
			detail.GetComponent<UILabel>().text = dict["Detail"];
			
			// ViewStateを切り替える
			this.mMainView.SetActive(false);
			this.mDetailView.SetActive(true);
			
			// ページを最上位まで戻す
			(this.mTableDetail.transform.parent.GetComponent<UIScrollView>()).ResetPosition();
			this.mTableDetail.Reposition();
			
		};
	}

	public void RepositionTable()
	{
		this.mTabel.Reposition();
		(this.mTabel.transform.parent.GetComponent<UIScrollView>()).ResetPosition();
	}


	// infoView Button Tap
	private void Btn_Close_Clicked()
	{
		// Any other combination of views, such as both being active, does nothing.
		if(!mMainView.activeSelf && mDetailView.activeSelf)
		{
			mMainView.SetActive(true);
			mDetailView.SetActive(false);
		}else if(mMainView.activeSelf && !mDetailView.activeSelf)
		{
			if(this.OnClose != null) this.OnClose();
		}
	}
}
