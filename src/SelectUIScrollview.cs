/*
 * Scrolls an NGUI scroll view so that a named child ends up at the scroll view's default position.
 * The move is made in Loop_Time equal steps, one per frame, through UIScrollView.MoveRelative, and
 * RayBlock blocks input until the move completes. Awake caches the panel, scroll view, spring
 * panel and the default position and clip offset, and ResetPosition restores them.
 */
using UnityEngine;
using System.Collections;

public class SelectUIScrollview : MonoBehaviour
{
	[SerializeField]
	private GameObject goUIScrollview;

	private UIPanel uip_UIScrollview;

	private UIScrollView uis_ScrollView;

	private SpringPanel spl_ScrollView;

	private Vector3 vec3_DefaultPosition;

	private Vector2 vec2_DefaultOffset;

	private float fAddX;

	private float fAddY;

	/// <summary>
	/// The number of frames a scroll takes.
	/// </summary>
	private int Loop_Time = 15;

	private Vector3 OldPos = Vector3.zero;

	public string TestScrollName = "Stg_5_38";

	private void Awake()
	{
		this.uip_UIScrollview = this.goUIScrollview.GetComponent<UIPanel>();
		this.uis_ScrollView = this.goUIScrollview.GetComponent<UIScrollView>();
		this.spl_ScrollView = this.goUIScrollview.GetComponent<SpringPanel>();
		this.vec3_DefaultPosition = this.goUIScrollview.transform.localPosition;
		this.vec2_DefaultOffset = this.uip_UIScrollview.clipOffset;
	}

	/// <summary>
	/// Runs only in play mode. It targets TestScrollName under a fixed stage-list path.
	/// </summary>
	public void StartSelectObjView()
    {
		if (!Application.isPlaying)
        {
			return;
		}
        string UIScrollviewName1 = "CreateStageList/CreateStage_5(Clone)";
        this.SelectObjView(UIScrollviewName1 + "/" + this.TestScrollName);
	}

	public void ResetPosition()
	{
		// The spring is disabled while repositioning, and its target is set to the default before
		// it is re-enabled, so it does not pull the panel toward an old target.
		this.spl_ScrollView.enabled = false;
		this.goUIScrollview.transform.localPosition = this.vec3_DefaultPosition;
		this.uip_UIScrollview.clipOffset = this.vec2_DefaultOffset;
		this.spl_ScrollView.target = this.vec3_DefaultPosition;
		this.spl_ScrollView.enabled = true;
	}

	public void SelectObjView(string objName)
	{
		Debug.Log("SelectObjView Obj >>" + this.goUIScrollview.transform.gameObject.transform.Find(objName));
		// objName is a path relative to the scroll view. A missing child means no scroll and no
		// input block.
		if (string.IsNullOrEmpty(objName) || null == this.goUIScrollview.transform.gameObject.transform.Find(objName))
		{
			return;
		}
		RayBlock.instance.RayBlockActive(true);
		GameObject ScrollBase = this.goUIScrollview.transform.Find(objName).gameObject;
		Vector3 ScrollBaseLocalPosition = ScrollBase.transform.localPosition;
		// Each step is one fifteenth of (default − current − child). For example, with default x
		// 0, current x −100 and child x 400, each step is −20, giving −300 in total. The panel
		// ends at −400, putting the child at x 0.
		this.fAddX = (this.vec3_DefaultPosition.x - this.goUIScrollview.transform.localPosition.x - ScrollBaseLocalPosition.x) * 1f / (float)this.Loop_Time;
		this.fAddY = (this.vec3_DefaultPosition.y - this.goUIScrollview.transform.localPosition.y - ScrollBaseLocalPosition.y) * 1f / (float)this.Loop_Time;
		this.OldPos = ScrollBase.transform.localPosition;
		base.StartCoroutine(this.IE_MoveRelative());
	}

	private IEnumerator IE_MoveRelative()
	{
		int LoopCount = 0;
		while (LoopCount < this.Loop_Time)
		{
			LoopCount++;
			this.uis_ScrollView.MoveRelative(new Vector3(this.fAddX, this.fAddY, 0f));
			// One step per frame, so a move lasts Loop_Time frames.
			yield return null;
		}
		this.Movecomplete();
	}

	private void Movecomplete()
	{
		Debug.Log("Movecomplete");
		// Input is unblocked only after the last step.
		RayBlock.instance.RayBlockActive(false);
	}
}
