/*
 * Static helpers the scenes share for prefabs and for the digit strings the save keeps.
 * setInstantiate clones a Resources prefab (or a given object) keeping Unity's "(Clone)" name;
 * setParrent hangs an object under a parent at scale one, keeping its own local position unless
 * one is given; setObj does both under the anchor carrying a tag ("Top", "Middle", "Bottom").
 * setDestroyTag / setOffTag destroy or hide every active object with a tag. StringChangeArray
 * replaces one character of a save string such as "0120" (one digit per stage, still, mission ...),
 * and CheckStrAryData counts how many characters of it equal a digit.
 */
using UnityEngine;

namespace MyLib {
	public class MyMethod : MonoBehaviour {

		#region Instantiate

		// Resources フォルダのプレハブを生成
		public static GameObject setInstantiate( string mPath ) {
			return Instantiate( Resources.Load( mPath ) ) as GameObject;
		}

		// 指定オブジェクトを複製
		public static GameObject setInstantiate( ref GameObject mgoOriginal ) {
			return Instantiate( mgoOriginal ) as GameObject;
		}

		// プレハブを生成してタグで探したアンカーの配下へ
		public static void setObj( string mPath, string mParentTag, ref GameObject mgoObj ) {
			mgoObj = setInstantiate( mPath );
			GameObject goParent = GameObject.FindWithTag( mParentTag );
			setParrent( ref mgoObj, ref goParent );
		}

		#endregion

		#region Transform

		// 親を設定（スケール等倍、位置はプレハブのまま）
		public static void setParrent( ref GameObject mgoObj, ref GameObject mgoParent ) {
			setParrent( ref mgoObj, ref mgoParent, Vector3.one, mgoObj.transform.localPosition );
		}

		// 親を設定（スケール・位置指定）
		public static void setParrent( ref GameObject mgoObj, ref GameObject mgoParent, Vector3 mv3Scale, Vector3 mv3LocalPos ) {
			mgoObj.transform.parent = mgoParent.transform;
			mgoObj.transform.localScale = mv3Scale;
			mgoObj.transform.localPosition = mv3LocalPos;
		}

		public static void setLocalPosition( ref GameObject mgoObj, Vector3 mv3Pos ) {
			mgoObj.transform.localPosition = mv3Pos;
		}

		public static void setLocalScale( ref GameObject mgoObj, Vector3 mv3Scale ) {
			mgoObj.transform.localScale = mv3Scale;
		}

		// 回転（オイラー角） 例: (0,180,0) で左右反転
		public static void setLocalRotate( ref GameObject mgoObj, Vector3 mv3Euler ) {
			mgoObj.transform.localEulerAngles = mv3Euler;
		}

		// NGUIの描画深度（ウィジェット、なければパネル）
		public static void setDepth( ref GameObject mgoObj, int mDepth ) {
			UIWidget widget = mgoObj.GetComponent<UIWidget>();
			if( null != widget ){
				widget.depth = mDepth;
				return;
			}
			UIPanel panel = mgoObj.GetComponent<UIPanel>();
			if( null != panel ){
				panel.depth = mDepth;
			}
		}

		#endregion

		#region Destroy / Active

		// 破棄（nullや破棄済みは飛ばす）
		public static void setDestroyObj( params GameObject[] mgoObjs ) {
			foreach( GameObject go in mgoObjs ){
				if( null != go ){
					Destroy( go );
				}
			}
		}

		// タグの付いたオブジェクトをすべて破棄
		public static void setDestroyTag( string mTag ) {
			setDestroyObj( GameObject.FindGameObjectsWithTag( mTag ) );
		}

		// タグの付いたオブジェクトをすべて非表示
		public static void setOffTag( string mTag ) {
			foreach( GameObject go in GameObject.FindGameObjectsWithTag( mTag ) ){
				go.SetActive( false );
			}
		}

		#endregion

		#region String Array

		// 文字列の mIndex 文字目を mData に置き換える 例: ("0000", 2, '1') → "0010"
		public static void StringChangeArray( ref string mStr, int mIndex, char mData ) {
			char[] ary = mStr.ToCharArray();
			ary[mIndex] = mData;
			mStr = new string( ary );
		}

		// 文字列中の mData の個数 例: ("0122", '2') → 2
		public static int CheckStrAryData( string mStr, char mData ) {
			int iCount = 0;
			foreach( char c in mStr ){
				if( c == mData ){
					iCount++;
				}
			}
			return iCount;
		}

		#endregion
	}
}
