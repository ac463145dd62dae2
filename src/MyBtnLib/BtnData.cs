/*
 * Defines the enums that configure BtnMng: when a button fires, how its target object is found and
 * which argument it sends. It also maps the tag targets to tag names.
 */
using UnityEngine;

namespace MyBtnLib {
    public class BtnData : MonoBehaviour {

        public const bool VIEW_DEBUG_LOG = false;

		// ボタンの起動時間
        public enum EnumBtnType
        {
            OnClick = 0,
            OnPress
        }

		// 検索対象
        public enum EnumBtnTarget
		{
			SelectObject	=0,			// 指定オブジェクト
			FindObject,					// "/なんちゃら/なんちゃら"のパスで探す
			ThisObject,					// 自身
			Parrent,					// 親

			// 使用者で設定 (AppManager,SceneManager,BgScriptから開始するように定義)
			Tag_AppManager,
			Tag_SceneManager,
			Tag_BgScript,
		}

		// ボタンで渡す引数
        public enum EnumBtnDataType
        {
            None = 0,
            Int,
            Float,
            String,
            Bool,
            Array,
            ObjectName
        }

		/// <summary>
		/// Tag in EnumBtnTarget. (Gets the custom with tag.)
		/// </summary>
		/// <returns>The custom with tag.</returns>
		public static string GetCustomWithTag( EnumBtnTarget mBtnTarget )
		{
			string stRetTag = string.Empty;

			// Targets without a tag case, such as FindObject, fall through and return the empty
			// string.
			switch (mBtnTarget) {

			case EnumBtnTarget.Tag_AppManager:
				stRetTag = "AppManager";
				break;

			case EnumBtnTarget.Tag_SceneManager:
				stRetTag = "SceneManager";
				break;

			case EnumBtnTarget.Tag_BgScript:
				stRetTag = "BgScript";
				break;
			}
			return stRetTag;
		}
    }
}
