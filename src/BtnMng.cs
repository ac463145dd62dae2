/*
 * Turns OnClick or OnPress messages received by its object into a SendMessage call on a
 * configurable target, passing at most one argument. Call_ButtonEvent resolves the target through
 * setGameObject. It then sends at once, or after fWaitSecond through the scOnClick coroutine, and
 * Call_SendMessage picks the argument by DataType. The bBtnActCommonFlg flag spans that whole
 * path, so a second activation is ignored until the pending send finishes. The typed Argument
 * properties set both the value and DataType, and ResetAllArgumentData uses a DataType to decide
 * which value to keep.
 */
using UnityEngine;
using System.Collections;

public class BtnMng : MonoBehaviour {

    /// <summary>
    /// Selects which incoming message, OnClick or OnPress, triggers the button; the other message
    /// is ignored.
    /// </summary>
    public MyBtnLib.BtnData.EnumBtnType BtnType;

    public bool bWait;
    public float fWaitSecond = 0.5f;


    public MyBtnLib.BtnData.EnumBtnTarget BtnTarget;

    /// <summary>
    /// Used only when BtnTarget is FindObject, as the name or path passed to GameObject.Find.
    /// </summary>
    public string stFindPath;

    /// <summary>
    /// Set by hand only for SelectObject; every other target mode overwrites it on each activation.
    /// </summary>
    public GameObject goTarget;

    public string strFuncName;

    [SerializeField]
    public MyBtnLib.BtnData.EnumBtnDataType DataType;

    [SerializeField]
    int Int_Argument;
    [SerializeField]
    float Float_Argument;
    [SerializeField]
    string String_Argument;
    [SerializeField]
    bool Bool_Argument;

    /// <summary>
    /// True from the start of an activation until its message is sent or the target check fails.
    /// </summary>
    private bool bBtnActCommonFlg;

    [SerializeField]
    string[] strArr_Argument = new string[0];

    #region Property

	/// <summary>
	/// Get_s the type of the data.
	/// </summary>
	/// <value>The type of the get data.</value>
	public MyBtnLib.BtnData.EnumBtnDataType Get_DataType {
        get {
            return this.DataType;
        }
    }

	/// <summary>
	/// Gets or sets the argument int.
	/// </summary>
	/// <value>The argument int.</value>
	public int Argument_Int {
        get {
            return this.Int_Argument;
        }
        set {
            this.Int_Argument = value;
            // Assigning through any Argument property also switches the sent type, so the last
            // property set decides what is passed.
            this.DataType = MyBtnLib.BtnData.EnumBtnDataType.Int;
        }
    }

	/// <summary>
	/// Gets or sets the argument float.
	/// </summary>
	/// <value>The argument float.</value>
	public float Argument_Float {
        get {
            return this.Float_Argument;
        }
        set {
            this.Float_Argument = value;
            this.DataType = MyBtnLib.BtnData.EnumBtnDataType.Float;
        }
    }

	/// <summary>
	/// Gets or sets the argument string.
	/// </summary>
	/// <value>The argument string.</value>
	public string Argument_String {
        get {
            return this.String_Argument;
        }
        set {
            this.String_Argument = value;
            this.DataType = MyBtnLib.BtnData.EnumBtnDataType.String;
        }
    }

	/// <summary>
	/// Gets or sets the argument bool.
	/// </summary>
	/// <value>The argument bool.</value>
	public bool Argument_Bool {
        get {
            return this.Bool_Argument;
        }
        set {
            this.Bool_Argument = value;
            this.DataType = MyBtnLib.BtnData.EnumBtnDataType.Bool;
        }
    }

	/// <summary>
	/// Gets or sets the argument str arr.
	/// </summary>
	/// <value>The argument str arr.</value>
	public string[] Argument_strArr {
        get {
            return this.strArr_Argument;
        }
        set {
            this.strArr_Argument = value;
            this.DataType = MyBtnLib.BtnData.EnumBtnDataType.Array;
        }
    }
    #endregion

    // 指定のデータ以外をリセットする
    public void ResetAllArgumentData(MyBtnLib.BtnData.EnumBtnDataType mSelectBtType)
    {
		// 引数なし or ObjectName から指定
        if (mSelectBtType == MyBtnLib.BtnData.EnumBtnDataType.None || 
            mSelectBtType == MyBtnLib.BtnData.EnumBtnDataType.ObjectName)
        {
            // None and ObjectName keep no stored value, so every argument field returns to its
            // default.
            this.Int_Argument = 0;
            this.Float_Argument = 0;
            this.String_Argument = string.Empty;
            this.Bool_Argument = false;
            this.strArr_Argument = new string[0];
            return;
        }

        if (mSelectBtType != MyBtnLib.BtnData.EnumBtnDataType.Int)
        {
            this.Int_Argument = 0;
        }

        if (mSelectBtType != MyBtnLib.BtnData.EnumBtnDataType.Float)
        {
            this.Float_Argument = 0;
        }

        if (mSelectBtType != MyBtnLib.BtnData.EnumBtnDataType.String)
        {
            this.String_Argument = string.Empty;
        }

        if (mSelectBtType != MyBtnLib.BtnData.EnumBtnDataType.Bool)
        {
            this.Bool_Argument = false;
        }

        if (mSelectBtType != MyBtnLib.BtnData.EnumBtnDataType.Array)
        {
            this.strArr_Argument = new string[0];
        }
    }


	/// <summary>
	/// Raises the click event.
	/// </summary>
    private void OnClick()
    {
        if (this.BtnType == MyBtnLib.BtnData.EnumBtnType.OnClick)
        {
            this.Call_ButtonEvent();
        }
    }

	/// <summary>
	/// Raises the press event.
	/// </summary>
    private void OnPress(bool isPressed)
    {
        // Fires only on the press-down message, not on release.
        if (this.BtnType == MyBtnLib.BtnData.EnumBtnType.OnPress && isPressed)
        {
            this.Call_ButtonEvent();
        }
    }


    /// <summary>
    /// ボタン押した時の挙動
    /// </summary>
    void Call_ButtonEvent() {
        if (bBtnActCommonFlg)
        {
            return;
        }
        this.bBtnActCommonFlg = true;

        this.setGameObject();

        // With no target or no function name nothing is sent, and the flag is cleared so the next
        // activation can try again.
        if (this.goTarget == null || this.strFuncName == string.Empty)
        {
            this.bBtnActCommonFlg = false;
            return;
        }

        if (this.bWait) {
            // The coroutine is started by name, so renaming scOnClick requires changing this
            // string as well.
            base.StartCoroutine ("scOnClick");
        } else {
            this.Call_SendMessage ();
        }
    }

	/// <summary>
	/// セットチェック
	/// </summary>
    private void setGameObject()
    {
        // 設定値からターゲットとなるオブジェクトを取得
        switch (this.BtnTarget)
        {
            // SelectObject keeps whatever goTarget already holds.
            case MyBtnLib.BtnData.EnumBtnTarget.SelectObject: // 現状と変わらずなので無さ気
                break;
            case MyBtnLib.BtnData.EnumBtnTarget.FindObject:
                this.goTarget = GameObject.Find(this.stFindPath);
                break;
            case MyBtnLib.BtnData.EnumBtnTarget.Parrent:
                // On a root object transform.parent is null, so this line throws.
                this.goTarget = gameObject.transform.parent.gameObject;
                break;
            case MyBtnLib.BtnData.EnumBtnTarget.ThisObject:
                this.goTarget = base.gameObject;
                break;

			// EnumBtnTargetのTag_〜で設定するもの(追加順である事に注意)
            default:
				// Every target after Parrent lands here. FindGameObjectWithTag returns one active
				// object with that tag, or null when none exists, and Call_ButtonEvent then treats
				// null as no target.
				string stTag = MyBtnLib.BtnData.GetCustomWithTag ( this.BtnTarget );
				this.goTarget = GameObject.FindGameObjectWithTag ( stTag );
                break;
        }
    }



    /// <summary>
    /// 指定秒数待つ
    /// </summary>
    /// <returns>The on click.</returns>
    IEnumerator scOnClick()
    {
        yield return new WaitForSeconds(this.fWaitSecond);
        this.Call_SendMessage();
    }


    /// <summary>
    /// Calls the send message.
    /// </summary>
    private void Call_SendMessage()
    {
        // 引数
        switch (this.DataType)
        {
            case MyBtnLib.BtnData.EnumBtnDataType.None:
                // SendMessage with its default options logs an error when no component on the
                // target has a method of that name.
                this.goTarget.SendMessage(strFuncName);
                break;
            case MyBtnLib.BtnData.EnumBtnDataType.Int:
                this.goTarget.SendMessage(strFuncName, this.Int_Argument);
                break;
            case MyBtnLib.BtnData.EnumBtnDataType.Float:
                this.goTarget.SendMessage(strFuncName, this.Float_Argument);
                break;
            case MyBtnLib.BtnData.EnumBtnDataType.String:
                this.goTarget.SendMessage(strFuncName, this.String_Argument);
                break;
            case MyBtnLib.BtnData.EnumBtnDataType.Bool:
                this.goTarget.SendMessage(strFuncName, this.Bool_Argument);
                break;
            case MyBtnLib.BtnData.EnumBtnDataType.Array:
                this.goTarget.SendMessage(strFuncName, this.strArr_Argument);
                break;
            case MyBtnLib.BtnData.EnumBtnDataType.ObjectName:
                // Sends the button's own GameObject name, so one handler can tell buttons apart.
                this.goTarget.SendMessage(strFuncName, base.gameObject.name);
                break;
        }
        // Clearing the flag here, after the send, is what lets the next click through, so a
        // delayed send keeps later clicks blocked for the whole wait.
        this.bBtnActCommonFlg = false;
    }


    /// <summary>
    /// Sends the message debug log.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
    void SendMessageDebugLog() {
    }
}
