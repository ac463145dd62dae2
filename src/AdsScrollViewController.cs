/*
 * Home's ad scroll view. showAds puts it on the screen with its list scrolled back to the top.
 */
using UnityEngine;

public class AdsScrollViewController : MonoBehaviour
{
	public UIScrollView oScrollView;

	public void showAds()
	{
		gameObject.SetActive(true);
		oScrollView.ResetPosition();
	}
}
