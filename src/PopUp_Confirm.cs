/*
 * Shows a named child under Texture and starts its parent's scale tween; on close it runs OnClose
 * and then destroys the popup.
 */
using System;
using UnityEngine;

public class PopUp_Confirm : MonoBehaviour
{
	public System.Action OnClose;
	
	public void ShowDialog(string name)
	{
		var p = transform.Find("Texture/" + name);
		if(p==null) return;
		p.gameObject.SetActive(true);
		p.parent.GetComponent<TweenScale>().enabled = true;
	}
	
	private void Btn_Close_Click()
	{
		if (null != OnClose) OnClose();
		NGUITools.Destroy(gameObject);
	}
}
