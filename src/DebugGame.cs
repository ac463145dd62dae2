/*
 * A debug overlay that shows the CSV being played, the current line index and text, the sound
 * names, the app version and a set of end-flag labels. It also copies the current line to the
 * system clipboard, reloads the active scene, opens a stage-select popup and forwards the
 * effect-intensity buttons to ImagEffectManager. Labels are looked up once in InitData, which only
 * View_StageData calls, so the Set_* methods need View_StageData to have run first. Awake
 * deactivates the object, and Instance finds it with FindObjectOfType, which only returns active
 * objects.
 */
using UnityEngine;
using System;
using MyLib;
using MyLibCSV;
using MyLibEncryption;
using UnityEngine.SceneManagement;

public class DebugGame : MonoBehaviour
{
	private UILabel uilDebug_CsvName;

	private UILabel uilDebug_CsvIndex;

	private UILabel uilDebug_BGM;

	private UILabel uilDebug_Voice;

	private UILabel uilDebug_SE;

	private UILabel uilDebugVersion;

	private UILabel uilDebug_CharaRootAB;

	private UILabel uilDebug_CharaRootCD;

	private UILabel uilDebug_c602;

	/// <summary>
	/// Seven end-flag labels, filled at indices 0 to 6 by InitData.
	/// </summary>
	private UILabel[] uilDebug_EndFlg = new UILabel[7];

	private bool InitFlg;

	public bool DebugObjView = true;

	private string stCsvName = string.Empty;

	private string stCsvIndex = string.Empty;

	private string stCsvText = string.Empty;

	private static DebugGame DebugGameInstance = null;

	[SerializeField]
	private GameObject StageSelect_MiniObj;

	/// <summary>
	/// The found object is cached, and OnDisable clears the cache. Because Awake deactivates the
	/// object, this returns null until something activates it again.
	/// </summary>
	public static DebugGame Instance {
		get
        {
			if (DebugGameInstance == null)
			{
				DebugGameInstance = FindObjectOfType(typeof(DebugGame)) as DebugGame;
			}
			return DebugGameInstance;
		}
    }

	private void OnDisable()
	{
		// Clearing the cache makes the next Instance access search the scene again.
		DebugGameInstance = null;
	}

	private void Awake()
	{
		// The overlay starts hidden as soon as it wakes.
		this.gameObject.SetActive(false);
	}

	private void InitData()
	{
		// InitFlg makes the lookup run once, so View_StageData can call this on every use.
		if (this.InitFlg)
        {
			return;
		}
		this.uilDebug_CsvName = base.transform.Find("Debug_CsvName").GetComponent<UILabel>();
		this.uilDebug_CsvIndex = base.transform.Find("Debug_CsvIndex").GetComponent<UILabel>();
		this.uilDebug_Voice = base.transform.Find("Sound/Voice").GetComponent<UILabel>();
		this.uilDebug_BGM = base.transform.Find("Sound/BGM").GetComponent<UILabel>();
		this.uilDebug_SE = base.transform.Find("Sound/SE").GetComponent<UILabel>();
		this.uilDebug_CharaRootAB = base.transform.Find("Root/CharaRootAB").GetComponent<UILabel>();
		this.uilDebug_CharaRootCD = base.transform.Find("Root/CharaRootCD").GetComponent<UILabel>();
		this.uilDebug_c602 = base.transform.Find("Root/c6-02").GetComponent<UILabel>();
		this.uilDebugVersion = base.transform.Find("DebugVersion/LogText").GetComponent<UILabel>();
		this.uilDebug_EndFlg[0] = base.transform.Find("OpenFlg/EndFlg/TrueEndFlg").GetComponent<UILabel>();
		this.uilDebug_EndFlg[1] = base.transform.Find("OpenFlg/EndFlg/c7-04-a1").GetComponent<UILabel>();
		this.uilDebug_EndFlg[2] = base.transform.Find("OpenFlg/EndFlg/c7-04-b1").GetComponent<UILabel>();
		this.uilDebug_EndFlg[3] = base.transform.Find("OpenFlg/EndFlg/c7-04-c1").GetComponent<UILabel>();
		this.uilDebug_EndFlg[4] = base.transform.Find("OpenFlg/EndFlg/c7-04-d1").GetComponent<UILabel>();
		this.uilDebug_EndFlg[5] = base.transform.Find("OpenFlg/EndFlg/c7-04-e1").GetComponent<UILabel>();
		this.uilDebug_EndFlg[6] = base.transform.Find("OpenFlg/EndFlg/c7-04-f1").GetComponent<UILabel>();
		this.ButtonContinuousGame_view(false);
		this.setDebugVersion();
		this.InitFlg = true;
	}

	public void SceneReload()
	{
		if (Application.isPlaying)
		{
			AudioManager.instance._Play("button");
			AudioManager.instance._StopBGM(0.5f);
			Debug.Log("ReloadActiveScene >> " + SceneManager.GetActiveScene().name);
			// Reloads the active scene by loading it again by name, after a 0.5 second BGM stop is
			// started.
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}

	public void OpenStageSelect()
	{
		if (Application.isPlaying) {
            AudioManager.instance._Play("button");
            GameObject gameObject = MyMethod.setInstantiate(ref StageSelect_MiniObj);
            // The new popup is placed under the object named "UI Root" and given unit scale.
            gameObject.transform.parent = GameObject.Find("UI Root").transform;
            gameObject.transform.localPosition = Vector3.one;
            gameObject.transform.localScale = Vector3.one;
            gameObject = null;
            return;
        }
	}

	/// <summary>
	/// Reads and writes the operating system copy buffer through GUIUtility.
	/// </summary>
	public static string clipBoard
    {
		
		get
		{
			return GUIUtility.systemCopyBuffer;
		}
		set
		{
			GUIUtility.systemCopyBuffer = value;
		}
	}

    private void Set_Clipboard_String(string data)
    {
        clipBoard = data;

    }

	public void CopyCsvData() {
		AudioManager.instance._Play("button");
		// Joins the CSV name from View_StageData and the index and text from Set_CsvData into one
		// line. Any part that was never set stays an empty string.
		string strData = "[CsvName: " + this.stCsvName + " 行番号: " + this.stCsvIndex + "] セリフ【 " + this.stCsvText + " 】";
		Set_Clipboard_String(strData);
	}

	public void Set_CsvData(int mIndex, string mText)
	{
		// The index is kept as a string so it can be displayed and copied as is.
		this.stCsvIndex = mIndex.ToString();
		this.stCsvText = mText;
		this.uilDebug_CsvIndex.text = "行番号:" + this.stCsvIndex;
	}

	public void Set_VoiceName(string mText)
	{
		this.uilDebug_Voice.text = "Voice:" + mText;
	}

	public void Set_BGMName(string mText)
	{
		this.uilDebug_BGM.text = "BGM:" + mText;
	}

	public void Set_SEName(string mText)
	{
		this.uilDebug_SE.text = "SE:" + mText;
	}

	/// <summary>
	/// Because of the Conditional attributes, calls to this method are compiled out unless
	/// UNITY_EDITOR or DEVELOPMENT_BUILD is defined.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	[System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
	public void View_StageData()
	{
		this.InitData();
		// The CSV name comes from GlobalData each time, so the label follows whatever is playing
		// when this is called.
		this.stCsvName = GlobalData.sPlayingCsvName;
		this.uilDebug_CsvName.text = "CSV:" + this.stCsvName;
	}

	public void EndFlgView()
    {
		AudioManager.instance._Play("button");
		GameObject gameObject = base.transform.Find("OpenFlg").gameObject;
		// Toggles the "OpenFlg" panel, so each call flips between shown and hidden.
		gameObject.SetActive(!gameObject.activeSelf);
	}

	public void btn_ContinuousGame_Click() {
	}

	private void ButtonContinuousGame_view(bool mSundPlay = true) {
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	[System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
	public void ErrorLog(string mstLog) {
		// The prefix is added only to non-empty text, so passing null or an empty string clears
		// the label.
		if (!string.IsNullOrEmpty(mstLog)) {
			mstLog = "ERROR : " + mstLog;
			}
		base.transform.Find("ErrorLog/LogText").GetComponent<UILabel>().text = mstLog;
		// Error text is drawn in opaque red.
		base.transform.Find("ErrorLog/LogText").GetComponent<UILabel>().color = new Color32((byte)255, (byte)0, (byte)0, (byte)255);
	}

	private void setDebugVersion() {
		// Shows the version on a separate line under the "PlayVersion;" heading.
		this.uilDebugVersion.text = "PlayVersion;" + System.Environment.NewLine + Application.version;
	}

	public void addValue()
    {
		// ImagEffectManager.Instance is null when no manager is enabled, in which case this call
		// throws.
		ImagEffectManager.Instance.addValue();
	}

	public void mainasuValue()
    {
		ImagEffectManager.Instance.mainasuValue();
	}

	public void ichiValue()
    {
		ImagEffectManager.Instance.ichiValue();
	}
}
