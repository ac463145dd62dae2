/*
 * Shows a yes/no quit-confirmation popup whose title and info text are read from the "DialogView"
 * CSV through GetText, with the attention label cleared. Both buttons check ClickFlg and clear it
 * before acting, so further clicks are ignored until it is set again. Yes plays the button sound
 * and reports true to Evcallbacks; No plays the cancel sound, reports false and destroys the
 * dialog.
 */
using UnityEngine;

public class AppQuitDialog : DialogViewManager
{
	private const string stLoadCsvName = "DialogView";

	private string confirm_Title
    {
		set
		{
			base.transform.Find("Sprite_Popup/confirmData/confirm_Title").GetComponent<UILabel>().text = value;
		}
	}

	private string confirm_Info
	{
		set
		{
			base.transform.Find("Sprite_Popup/confirmData/confirm_Info").GetComponent<UILabel>().text = value;
		}
	}

	private string TextAttention
	{
		set
		{
			base.transform.Find("Sprite_Popup/Attention").GetComponent<UILabel>().text = value;
		}
	}

	private bool ActiveconfirmData
	{
		set
		{
			base.transform.Find("Sprite_Popup/confirmData").gameObject.SetActive(value);
		}
	}

	public void ViewDialog()
    {
		// The CSV must be loaded first, because the GetText calls below look their keys up in it.
		this.LoadCSVData("DialogView");
		this.confirm_Title = this.GetText("confirm_Title", 1);
		this.confirm_Info = this.GetText("confirm_Info_03", 1);
		this.TextAttention = string.Empty;
		this.Play_PopupAnimation();
	}

	protected override void Btn_Yes_Clicked()
	{
		if (!this.ClickFlg)
        {
            return;
        }
        this.ClickFlg = false;

        AudioManager.instance._Play("button");
        if (this.Evcallbacks != null)
        {
            this.Evcallbacks(true);
        }
	}

	protected override void Btn_No_Clicked()
	{
		if (!this.ClickFlg)
		{
			return;
		}
		this.ClickFlg = false;
		AudioManager.instance._Play("cancel");
        if (this.Evcallbacks != null)
        {
            this.Evcallbacks(false);
        }
        // Only the No path destroys the dialog here; after Yes the object stays until something
        // else removes it.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
