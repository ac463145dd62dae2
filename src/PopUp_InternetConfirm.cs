/*
 * "Please connect to the internet" notice shown by the shop when a purchase fails for want of a
 * connection. ShowDialog scales its panel (Texture) in; the close button (PopUp_Confirm's) calls
 * OnClose and destroys it.
 */
using UnityEngine;

public class PopUp_InternetConfirm : PopUp_Confirm
{
	public void ShowDialog()
	{
		Transform p = transform.Find("Texture");
		p.gameObject.SetActive(true);
		p.GetComponent<TweenScale>().enabled = true;
	}
}
