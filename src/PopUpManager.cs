/*
 * The base popup. A TweenScale opens and closes the popup, and ClickFlg gates the buttons.
 * Play_OpenPopupAnimation sets ClickFlg, while reset, the close animation and every button handler
 * clear it, so each opening accepts one button press. Yes reports true to Evcallbacks_Bool and
 * keeps the popup; No and Close report false, remove all callbacks and destroy it. ViewIndexList
 * keeps a stack of viewed indices, with the first index added since the last reset remembered in
 * FastViewIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpManager : ExtendedPrefabScript
{
	protected bool ClickFlg;

	[SerializeField]
	protected GameObject goPopUpBase;

	[SerializeField]
	protected TweenScale TwS_Sprite_Popup;

	[SerializeField]
	protected UISprite uis_BackOverRay;

	/// <summary>
	/// Used as a stack: the last element is the current view.
	/// </summary>
	protected List<int> ViewIndexList = new List<int>();

	protected Transform tfPopUpBase
	{
		get
		{
			return this.goPopUpBase.transform;
		}
	}

	protected int GetViewCount
	{
		get
		{
			return this.ViewIndexList.Count;
		}
	}

	/// <summary>
	/// -1 means no index has been added since the last reset.
	/// </summary>
	protected int FastViewIndex = -1;

	protected int GetFastViewIndex
	{
		get
		{
			return this.FastViewIndex;
		}
	}

	protected void ResetALLViewIndex()
	{
		this.FastViewIndex = -1;
		this.ViewIndexList.Clear();
	}

	protected void AddViewIndex(int mSelectIndex)
	{
		if (this.FastViewIndex == -1)
        {
			this.FastViewIndex = mSelectIndex;
		}
		// A duplicate is moved to the top, so adding 5 to [2,5,7] gives [2,7,5].
		if (this.ViewIndexList.Contains(mSelectIndex))
        {
			this.ViewIndexList.Remove(mSelectIndex);
		}
		this.ViewIndexList.Add(mSelectIndex);
	}

	/// <summary>
	/// With -1 the top entry is removed; with 0 or more the entry at that position is removed, not
	/// the entry with that value. Removing does not change FastViewIndex, and an empty list is left
	/// alone.
	/// </summary>
	protected void ResetViewIndex(int mSelectIndex = -1)
	{
		if (0 >= this.ViewIndexList.Count)
		{
			return;
		}
		int RemoveIndex = 0 <= mSelectIndex ? mSelectIndex : this.ViewIndexList.Count - 1;
		this.ViewIndexList.RemoveAt(RemoveIndex);
	}

	/// <summary>
	/// Returns the top entry, or 0 when the list is empty, so an empty list looks the same as a
	/// stored 0.
	/// </summary>
	protected int GetViewIndex()
	{
		if (0 >= this.ViewIndexList.Count)
		{
			return 0;
		}
		int LoadSelectIndex = this.ViewIndexList.Count - 1;
		return this.ViewIndexList[LoadSelectIndex];
	}

	protected void Awake()
	{
		// The popup starts at zero scale and unclickable until the open animation is played.
		this.Reset_PopupAnimation();
	}

	protected void Start()
	{
	}

	public virtual void DestroyPopup()
	{
		this.Delete_ALLEvcallbacks();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void setDepth(int iDepth)
	{
		this.uis_BackOverRay.depth = iDepth;
	}

	public virtual void Reset_PopupAnimation()
	{
		this.ClickFlg = false;
		if (null != this.TwS_Sprite_Popup)
        {
			this.TwS_Sprite_Popup.enabled = false;
		}
		if (null != this.goPopUpBase)
        {
			this.goPopUpBase.transform.localScale = Vector3.zero;
		}
	}

	public virtual void Play_OpenPopupAnimation()
	{
		if (null == this.TwS_Sprite_Popup)
		{
			// Without a tween, ClickFlg is never set, so none of the buttons respond.
			return;
		}
		this.ClickFlg = true;
		this.TwS_Sprite_Popup.enabled = true;
		// Rewinding before playing restarts the tween from its start even if it was mid-play.
		this.TwS_Sprite_Popup.ResetToBeginning();
		this.TwS_Sprite_Popup.PlayForward();
	}

	public virtual void Play_ClosePopupAnimation()
	{
		if (null == this.TwS_Sprite_Popup)
		{
			return;
		}
		this.ClickFlg = false;
		this.TwS_Sprite_Popup.enabled = true;
		this.TwS_Sprite_Popup.ResetToBeginning();
		this.TwS_Sprite_Popup.PlayReverse();
	}

	protected virtual void Btn_Yes_Click()
	{
		if (!this.ClickFlg)
        {
			return;
		}
		this.ClickFlg = false;
		AudioManager.instance._Play("button");
		if (this.Evcallbacks_Bool != null)
		{
			this.Evcallbacks_Bool(true);
		}
	}

	protected virtual void Btn_No_Click()
	{
		if (!this.ClickFlg)
		{
			return;
		}
		this.ClickFlg = false;
		AudioManager.instance._Play("cancel");
		if (this.Evcallbacks_Bool != null)
		{
			this.Evcallbacks_Bool(false);
		}
		this.DestroyPopup();
	}

	protected virtual void Btn_Close_Click()
	{
		if (!this.ClickFlg)
        {
			return;
		}
		this.ClickFlg = false;
		AudioManager.instance._Play("cancel");
		if (this.Evcallbacks_Bool != null)
		{
			this.Evcallbacks_Bool(false);
		}
		this.DestroyPopup();
	}
}
