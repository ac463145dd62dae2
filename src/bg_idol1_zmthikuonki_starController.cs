/*
 * Star-shaped button puzzle. Each of the six buttons plays a click and fades its first child's
 * TweenAlpha, while mCurrentCount tracks how far a fixed press order has got. The order is mObj2,
 * mObj4, mObj1, mObj6, then mObj2 again, which calls OnSuccessful; any other press resets the
 * count to 0.
 */
using UnityEngine;
using System;

public class bg_idol1_zmthikuonki_starController : MonoBehaviour {
	public GameObject mObj1;
	public GameObject mObj2;
	public GameObject mObj3;
	public GameObject mObj4;
	public GameObject mObj5;
	public GameObject mObj6;
	public Action OnSuccessful;

	private const string mCorrectString = "24162";
	private int mCurrentCount;

	void Start () 
	{
		AudioManager.instance._SetData_SE("kati",1f);

		UIEventListener.Get(mObj1).onClick = delegate(GameObject sender) 
		{
			ShowEffect(sender);
			if(mCurrentCount == 2)
			{
				mCurrentCount ++;
			}
			else
			{
				// A wrong press resets to 0 rather than 1, so pressing mObj2 at count 2 does not
				// restart the sequence.
				mCurrentCount =0;
			}

		};
		UIEventListener.Get(mObj2).onClick = delegate(GameObject sender) 
		{
			ShowEffect(sender);
			if(mCurrentCount == 0)
			{
				mCurrentCount ++;
			}
			else if(mCurrentCount == 4 && OnSuccessful != null)
			{
				OnSuccessful();
			}
			else
			{
				mCurrentCount =0;
			}

		};
		UIEventListener.Get(mObj3).onClick = delegate(GameObject sender) 
		{
			ShowEffect(sender);
			mCurrentCount =0;

		};
		UIEventListener.Get(mObj4).onClick = delegate(GameObject sender) 
		{
			ShowEffect(sender);
			if(mCurrentCount == 1)
			{
				mCurrentCount ++;
			}
			else
			{
				mCurrentCount =0;
			}
		};
		UIEventListener.Get(mObj5).onClick = delegate(GameObject sender) 
		{
			ShowEffect(sender);
			mCurrentCount =0;
		};
		UIEventListener.Get(mObj6).onClick = delegate(GameObject sender) 
		{
			ShowEffect(sender);
			if(mCurrentCount == 3)
			{
				mCurrentCount ++;
			}
			else
			{
				mCurrentCount =0;
			}
		};
	}
	void ShowEffect(GameObject sender)
	{
		AudioManager.instance._Play("kati");
		// Expects the button's first child to carry a TweenAlpha.
		sender.transform.GetChild(0).GetComponent<TweenAlpha>().PlayForward();
	}
}
