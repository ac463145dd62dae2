/*
 * Static helpers configure a BtnMng from code. The public SetBtnTarget overloads all forward to
 * one private version that fills in only what the chosen target mode needs. The SetBtnFunction
 * overloads set the message name, one typed argument and an optional delay. Each helper reads the
 * BtnMng on the passed object, so that component must already be attached. The argument setters go
 * through BtnMng's properties, which also switch its DataType.
 */
using UnityEngine;

namespace MyBtnLib {
public class BtnMethod : MonoBehaviour {

	/// <summary>
	/// Sets the btn target.
	/// </summary>
    #region ButtonTarget

    public static void SetBtnTarget(ref GameObject mgoBtn, MyBtnLib.BtnData.EnumBtnTarget mBtnTarget) {
		SetBtnTarget (ref mgoBtn, mBtnTarget, null, string.Empty);
    }
    public static void SetBtnTarget(ref GameObject mgoBtn, MyBtnLib.BtnData.EnumBtnTarget mBtnTarget, GameObject mgoSelectObj)
    {
		SetBtnTarget (ref mgoBtn, mBtnTarget, mgoSelectObj, string.Empty);
    }

    public static void SetBtnTarget(ref GameObject mgoBtn, MyBtnLib.BtnData.EnumBtnTarget mBtnTarget, string mstFindPath)
    {
		SetBtnTarget (ref mgoBtn, mBtnTarget, null, mstFindPath);
    }

    static void SetBtnTarget(ref GameObject mgoBtn, MyBtnLib.BtnData.EnumBtnTarget mBtnTarget, GameObject mgoSelectObj, string mstFindPath)
    {
        BtnMng tBtnMng = mgoBtn.GetComponent<BtnMng>();

        tBtnMng.BtnTarget = mBtnTarget;

		// SelectObject keeps the given object as the fixed target, and FindObject stores the path
		// while leaving goTarget as it was. BtnMng resolves every other mode itself on each click,
		// so both fields are cleared for those modes.
		switch (mBtnTarget) {
		case MyBtnLib.BtnData.EnumBtnTarget.SelectObject:

			tBtnMng.goTarget = mgoSelectObj;
			break;

		case MyBtnLib.BtnData.EnumBtnTarget.FindObject:

			tBtnMng.stFindPath = mstFindPath;
			break;

		default:
			tBtnMng.goTarget = null;
			tBtnMng.stFindPath = string.Empty;
			break;
		}
		tBtnMng = null;
    }

    #endregion

	/// <summary>
	/// Sets the button function.
	/// </summary>
    #region ButtonFunction

    public static void SetBtnFunction(ref GameObject mgoBtn, string mstrFuncName, int mArgument, float mfWaitTime = 0f)
    {
        BtnMng tBtnMng = mgoBtn.GetComponent<BtnMng>();

        tBtnMng.strFuncName = mstrFuncName;
        // The property setter also sets DataType to Int; the other argument fields keep their old
        // values.
        tBtnMng.Argument_Int = mArgument;

		SetBtnWait (ref tBtnMng, mfWaitTime);
    }
    public static void SetBtnFunction(ref GameObject mgoBtn, string mstrFuncName, float mArgument, float mfWaitTime = 0f)
    {
        BtnMng tBtnMng = mgoBtn.GetComponent<BtnMng>();

        tBtnMng.strFuncName = mstrFuncName;
        tBtnMng.Argument_Float = mArgument;

		SetBtnWait (ref tBtnMng, mfWaitTime);
    }
    public static void SetBtnFunction(ref GameObject mgoBtn, string mstrFuncName, string mArgument, float mfWaitTime = 0f)
    {
        BtnMng tBtnMng = mgoBtn.GetComponent<BtnMng>();

        tBtnMng.strFuncName = mstrFuncName;
        tBtnMng.Argument_String = mArgument;

		SetBtnWait (ref tBtnMng, mfWaitTime);
    }
    public static void SetBtnFunction(ref GameObject mgoBtn, string mstrFuncName, bool mArgument, float mfWaitTime = 0f)
    {
        BtnMng tBtnMng = mgoBtn.GetComponent<BtnMng>();

        tBtnMng.strFuncName = mstrFuncName;
        tBtnMng.Argument_Bool = mArgument;

		SetBtnWait (ref tBtnMng, mfWaitTime);
    }
    public static void SetBtnFunction(ref GameObject mgoBtn, string mstrFuncName, string[] mArgument, float mfWaitTime = 0f)
    {
        BtnMng tBtnMng = mgoBtn.GetComponent<BtnMng>();

        tBtnMng.strFuncName = mstrFuncName;
        tBtnMng.Argument_strArr = mArgument;

		SetBtnWait (ref tBtnMng, mfWaitTime);
    }

	/// <summary>
	/// Sets the btn wait.
	/// </summary>
	/// <param name="mBtnMng">M button mng.</param>
	/// <param name="mfWaitTime">M f wait time.</param>
	private static void SetBtnWait( ref BtnMng mBtnMng, float mfWaitTime ) {
		// Only a positive time turns on the delayed send; zero or a negative value, for example
		// -1, disables it and stores 0.
		if (0 < mfWaitTime) {
			mBtnMng.bWait = true;
			mBtnMng.fWaitSecond = mfWaitTime;
		} else {
			mBtnMng.bWait = false;
			mBtnMng.fWaitSecond = 0;
		}
	}

    #endregion

}

}
