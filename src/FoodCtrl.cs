/*
 * Script of the MyRoom food prefabs (MyRoom/Food/Food1..3). While bDepth is on, the food's draw
 * depth follows its height as the coins' does (lower on the screen draws in front); CharaCtrl
 * turns it off when the cat starts eating and pins the depth just behind the cat. A tap goes
 * through the food's BtnMng to SM_MyRoom.setFoodEat, which calls setTapStart so the same food
 * cannot be queued twice; setTapReset makes it tappable again when the queue is dropped.
 */
using UnityEngine;

public class FoodCtrl : MonoBehaviour
{
	[HideInInspector] public bool bDepth = true;

	UISprite uisObj;
	BoxCollider bcObj;

	void Awake()
	{
		uisObj = gameObject.GetComponent<UISprite>();
		bcObj = gameObject.GetComponent<BoxCollider>();
	}

	void Update()
	{
		if (bDepth)
		{
			uisObj.depth = Mathf.RoundToInt(gameObject.transform.localPosition.y * -1);
		}
	}

	public void setTapStart()
	{
		bcObj.enabled = false;
	}

	public void setTapReset()
	{
		bcObj.enabled = true;
	}
}
