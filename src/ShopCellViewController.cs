/*
 * One row of the paid shop. ShopViewController fills its labels (title, detail, price, sale
 * time limit), its icon and type badge, keeps its store id, shows the special-story helper button
 * or the sold-out mark, and calls SetBackground(true) for the highlighted rows (time sale,
 * beginner, special set) and SetBackground(false) for the others.
 */
using UnityEngine;

public class ShopCellViewController : MonoBehaviour
{
	public UILabel oLabel_Title;
	public UILabel oLabel_Detail;
	public UILabel oLabel_Price;
	public UILabel oLabel_Timer;

	public UISprite oSpriteIcon;
	public UISprite oSpriteType;

	public UISprite oButtonHelper;
	public UISprite oButtonSoldOut;

	public GameObject oBackgroundNormal;
	public GameObject oBackgroundSpecial;

	[HideInInspector]
	public string itemID;

	public void SetBackground(bool mSpecial)
	{
		oBackgroundNormal.SetActive(!mSpecial);
		oBackgroundSpecial.SetActive(mSpecial);
	}
}
