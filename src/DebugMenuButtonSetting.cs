/*
 * Configures a debug-menu row with a title and up to three buttons, then relays button clicks to
 * goTarget. The click is sent with SendMessage, using strFuncName as the method name and the
 * button index as the argument. Text passes through CSVMethod._TextReplacement with "@" before
 * display.
 */
using UnityEngine;
using MyLibCSV;

public class DebugMenuButtonSetting : MonoBehaviour
{
	public GameObject goTarget;

	public string strFuncName;

	public string TitleText;

	public string[] BtnName = new string[]{
		"Btn1",
		"Btn2",
		"Btn3"
	};

	public void ButtonSetting()
    {
		Debug.Log("ButtonSetting");
		// Without a function name the row is left entirely unconfigured.
		if (string.IsNullOrEmpty(this.strFuncName))
		{
			return;
		}
		base.transform.gameObject.name = this.strFuncName;
		base.transform.Find("Title_Label").GetComponent<UILabel>().text = CSVMethod._TextReplacement(this.TitleText, "@");
		// The loop reads BtnName[0] to [2], so BtnName must hold at least three entries.
		for (int i = 0; i < 3; i++)
		{
			string Btn = "Grid/button" + (i + 1).ToString();
			if (!string.IsNullOrEmpty(this.BtnName[i]))
			{
				base.transform.Find(Btn).gameObject.SetActive(true);
				base.transform.Find(Btn + "/Label").GetComponent<UILabel>().text = CSVMethod._TextReplacement(this.BtnName[i], "@");
			}
            else
            {
				base.transform.Find(Btn).gameObject.SetActive(false);
				// The custom format "Btn0" keeps "Btn" as literal text, so button 2 gets the label
				// "Btn2".
				base.transform.Find(Btn + "/Label").GetComponent<UILabel>().text = (i + 1).ToString("Btn0");
			}
		}
	}

	public void Click_Button(int mIndex)
    {
		if (null == this.goTarget || string.Empty == this.strFuncName)
        {
			return;
		}
		AudioManager.instance._Play("cancel");
		// RequireReceiver makes Unity report an error if goTarget has no method with this name.
		this.goTarget.SendMessage(this.strFuncName, mIndex, SendMessageOptions.RequireReceiver);
	}
}
