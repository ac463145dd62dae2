/*
 * A debug stage-select popup that scrolls its list to the stage last played and puts that stage's
 * name into the title's "%S" placeholder. The stage name is read from PPManager under
 * "Playing.CsvName".
 */
using UnityEngine;

public class DebugPopUp_StageSelect : PopUpManager
{
	public SelectUIScrollview GC_SelectUIScrollview;

	private void Start()
	{
	}

	public void MoveTargetStage(string mMoveStage)
	{
		if (string.IsNullOrEmpty(mMoveStage))
		{
			// An empty argument falls back to the stored last-played CSV name.
			mMoveStage = PPManager.instance.GetString("Playing.CsvName", string.Empty);
		}
		if (!string.IsNullOrEmpty(mMoveStage) && null != this.GC_SelectUIScrollview)
		{
			// The child name is the stage prefixed with "Stg_", so "5_38" targets "Stg_5_38".
			this.GC_SelectUIScrollview.SelectObjView("Stg_" + mMoveStage);
		}
	}

	public void ViewDialog()
	{
		this.MoveTargetStage(string.Empty);
		string MoveStage = PPManager.instance.GetString("Playing.CsvName", string.Empty);
		// When nothing is stored, the title shows "無し" instead.
		MoveStage = (string.IsNullOrEmpty(MoveStage) ? "無し" : MoveStage);
		UILabel UL_confirm_Title = base.transform.Find("PopUpBase/Label/confirm_Title").GetComponent<UILabel>();
		// The label text itself is rewritten, so "%S" is consumed by the first call and later
		// calls find nothing to replace.
		UL_confirm_Title.text = UL_confirm_Title.text.Replace("%S", MoveStage);
		this.Play_OpenPopupAnimation();
	}

	protected override void Btn_Close_Click()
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
