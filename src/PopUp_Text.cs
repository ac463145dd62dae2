/*
 * Shows a generic text popup whose buttons stay hidden until ActiveButton enables one by its child
 * path and binds a callback. SetButtonPostion and ButtonCustomLabel adjust a button's position and
 * label, and SetPanelDepth raises the panel above others.
 */
using UnityEngine;

public class PopUp_Text : MonoBehaviour {

	public GameObject mBaseView;

	public UILabel oLabelText;
	public UILabel oLabelTitle;

	public void ShowPopup(string title, string text)
	{
		mBaseView.SetActive (true);
		mBaseView.transform.SetLocalScale (0.0f, 0.0f, 0.0f);

		TweenScale tween = mBaseView.GetComponent<TweenScale> ();
		tween.ResetToBeginning ();
		tween.PlayForward ();

		// Both strings pass through _TextReplacement with "@" before display.
		oLabelText.text = MyLibCSV.CSVMethod._TextReplacement(text, "@");
		oLabelTitle.text = MyLibCSV.CSVMethod._TextReplacement(title, "@");
	}

	public void ActiveButton(ButtonType type, System.Action mCallback)
	{
		string path = string.Empty;

		switch (type)
		{
		case ButtonType.Button_Close:
			path = "Buttons/Btn_Close";
			break;
		case ButtonType.Button_Customize:
			path = "Buttons/Btn_Customize";
			break;
		case ButtonType.Button_No:
			path = "Buttons/Btn_No";
			break;
		case ButtonType.Button_Yes:
			path = "Buttons/Btn_Yes";
			break;
		}

		// An enum value missing from the switch leaves the path empty, so the call does nothing.
		if (path.IsNullOrEmpty())
		{
			return;
		}
		GameObject button = mBaseView.FindChild (path);
		button.SetActive (true);

		// Assigning onClick replaces any callback bound earlier to the same button.
		UIEventListener.Get(button).onClick = (go)=>
		{
			mCallback();
		};

	}

	public void ButtonCustomLabel(string text)
	{
		mBaseView.FindChild ("Buttons/Btn_Customize/Label").GetComponent<UILabel>().text = text;
	}

	public void SetPanelDepth(int depth)
	{
		// A higher UIPanel depth makes NGUI draw this panel over lower ones.
		transform.GetComponent<UIPanel> ().depth = depth;
	}

	public void SetButtonPostion(ButtonType type, Vector3 mVc3)
	{
		string path = string.Empty;

		switch (type)
		{
		case ButtonType.Button_Close:
			path = "Buttons/Btn_Close";
			break;
		case ButtonType.Button_Customize:
			path = "Buttons/Btn_Customize";
			break;
		case ButtonType.Button_No:
			path = "Buttons/Btn_No";
			break;
		case ButtonType.Button_Yes:
			path = "Buttons/Btn_Yes";
			break;
		}

		if (path.IsNullOrEmpty())
		{
			return;
		}
		GameObject button = mBaseView.FindChild (path);
		button.transform.localPosition = mVc3;
	}

	public enum ButtonType
	{
		Button_Close,
		Button_Yes,
		Button_No,
		Button_Customize
	}
}
