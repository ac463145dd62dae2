/*
 * Builds a scrollable list with one cell per distinct StageTag in the StageAnswer CSV. Clicking a
 * cell passes its tag to CallBack, and the close button calls CloseCallBack.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PopUp_PleaseDeleteWhenRelease : MonoBehaviour {

    public GameObject   oCell = null;
    public GameObject   oTable = null;

    public System.Action<string> CallBack = null;
    public System.Action CloseCallBack      = null;
	// Use this for initialization
	void Start () {

        HashSet<string> array = new HashSet<string>();
        MyExtensions.LoadCSVToListDictionary("StageAnswer").ForEach(item => 
        {
            array.Add(item["StageTag"]);
        });

        // remove duplicated item
        array.ToList ().Each(item => 
        {
            SetupCell(item);
        });

        // These run after every cell is added: the table lays out its new children, and the scroll
        // view returns to its start.
        oTable.GetComponent<UITable>().Reposition();
        oTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

    private void SetupCell(string item)
    {
        GameObject newItem = NGUITools.AddChild(oTable, oCell);
        newItem.SetActive(true);
        newItem.FindChild("Label").GetComponent<UILabel>().text = item;
        // Each handler captures its own item, so every cell reports its own tag.
        UIEventListener.Get(newItem).onClick += delegate(GameObject sender) 
        {
            CallBack(item);
        };
    }

    void Btn_Close_Click()
    {
        CloseCallBack();
    }
}
