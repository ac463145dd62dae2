/*
 * Wraps Resources.Load and returns null instead of loading when the path is null or empty or the
 * existence check fails. Check_FilePath returns true for every input as shown, so only the
 * emptiness test can stop a load.
 */
using UnityEngine;

namespace MyLib{
	/// <summary>
	/// My data load.
	/// </summary>
	public class MyDataLoad : MonoBehaviour {
		// リソース フォルダ指定
		public static T ResourcesLoad<T>( string mPath ) where T : UnityEngine.Object {
			if (string.IsNullOrEmpty(mPath) || !Check_ResourcesFilePath(mPath)){ return (T)null; }

			// The as cast returns null rather than throwing when the asset is missing or is not a
			// T.
			return Resources.Load( mPath, typeof( T ) ) as T;
		}
			
		public static UnityEngine.Object ResourcesLoad( string mPath ) {
			if (string.IsNullOrEmpty(mPath) || ! Check_ResourcesFilePath(mPath) ){ return null; }

			return Resources.Load( mPath );
		}


		// リソース フォルダ指定ファイル存在判断
		private static bool Check_ResourcesFilePath( string mResLoadPath ) {
			// 重いので 開発時以外はファイル存在チェックしない
			return Check_FilePath("Assets/Resources/" + mResLoadPath, true);
		}

		// リソース 指定 (Resources フォルダ)
		public static T AssetDatabaseLoad <T> (string mFilePath, string[] mExtension) where T : UnityEngine.Object {
			T	tLoadData = null;
			return tLoadData;
		}

		private static bool Check_AssetFilePath( string mPath ) {
			// 重いので 開発時以外はファイル存在チェックしない
			return Check_FilePath(mPath, false);
		}

		// すべてのパスのファイル存在チェック
		public static bool Check_FilePath( string mFilePath, bool mbResources = false, bool mbViewPass = false ) {
			return true;
		}
	}

}
