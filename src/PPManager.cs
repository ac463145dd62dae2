/*
 * Wraps Unity PlayerPrefs in one persistent instance that is kept across scene loads and reached
 * through the static instance. The Set methods save at once by default, and the Get methods return
 * a default value for a missing key. Several per-slot flags can be kept in one saved string, with
 * one character per slot, which the array helpers count, build, overwrite and read. Booleans are
 * stored as the ints 1 and 0.
 */
using UnityEngine;

public class PPManager: MonoBehaviour
{
	private static PPManager PPManagerInstance = null;
	public static PPManager instance => PPManagerInstance;

	void Awake ()
	{
		// The first PPManager to wake becomes the shared instance and survives scene loads; any
		// later copy destroys its own GameObject, so a scene that holds another copy still leaves
		// only one.
		if (PPManagerInstance != null) 
		{
			//当クラスが既に存在していますが、削除します
			Destroy (gameObject);
			return;
		}
		else
		{
			//当クラスは破壊しないように変更して親オブジェクトになります
			DontDestroyOnLoad (gameObject);
			PPManagerInstance = this;
		}
	}

	//セーブ処理
	public void SAVE()
	{
		PlayerPrefs.Save();
	}
	//全てのデータを削除
	public void DELETE_ALL()
	{
		PlayerPrefs.DeleteAll();
	}

	//個別のデータを削除
	public void DELETE_KEY(string mKeyName)
	{
		PlayerPrefs.DeleteKey(mKeyName);
	}

	//キーが存在しているかチェック
	public bool HasKey(string mKeyName)
	{
		return PlayerPrefs.HasKey(mKeyName);
	}

	public void SetInt(string mKeyName, int mValue, bool mAutoSave = true)
	{
		PlayerPrefs.SetInt(mKeyName, mValue);
		// Pass false to batch several writes and call SAVE once afterwards; until then the values
		// are held in memory only.
		if(mAutoSave) SAVE();
	}

	public void SetFloat(string mKeyName, float mValue, bool mAutoSave = true)
	{
		PlayerPrefs.SetFloat(mKeyName, mValue);
		if(mAutoSave) SAVE();
	}

	public void SetString(string mKeyName, string mValue, bool mAutoSave = true)
	{
		PlayerPrefs.SetString(mKeyName, mValue);
		if(mAutoSave) SAVE();
	}

	public int GetInt(string mKeyName, int mDefaultValue = 0)
	{
		return PlayerPrefs.GetInt(mKeyName, mDefaultValue);
	}
	public float GetFloat(string mKeyName, float mDefaultValue = 0.0f)
	{
		return PlayerPrefs.GetFloat(mKeyName, mDefaultValue);
	}

	public string GetString(string mKeyName, string mDefaultValue = "")
	{
		return PlayerPrefs.GetString(mKeyName, mDefaultValue);
	}

	/* データ計算 */
	/// <summary>
	/// 指定した一文字での文字列配列内の個数チェック
	/// </summary>
	/// <returns>The count.</returns>
	/// <param name="KeyName">Key name.</param>
	/// <param name="cChk">Check char.</param>
	public int checkStrAryData(string KeyName, char cChk)
	{
		// A missing key reads as an empty string and gives 0; for example, a stored "1101" checked
		// for '1' gives 3.
		string work = GetString(KeyName, string.Empty);
		char[] ary = work.ToCharArray();
		int count = 0;
		for (int i = 0; i < ary.Length; i++) {
			if (ary[i] == cChk) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// 文字列の配列データを指定した文字でリピートさせる
	/// </summary>
	/// <param name="RepeatText">Repeat text.</param>
	/// <param name="RepeatCount">Repeat count.</param>
	public void InitStringArray(string KeyName, string RepeatText, int RepeatCount)
	{
		// 文字列で配列化
		string str = new System.Text.StringBuilder ().Insert (0, RepeatText, RepeatCount).ToString ();
		// Insert repeats RepeatText RepeatCount times, so "0" with 4 stores "0000"; a count of 0
		// stores an empty string and a negative count throws.
		SetString (KeyName, str);
	}

	/// <summary>
	/// 文字列配列の指定場所の文字を書き換える。
	/// </summary>
	/// <param name="KeyName">Key name.</param>
	/// <param name="iCharaNo">キャラ.</param>
	public void SetStringArrayPrefs(string KeyName, int iCharaNo, string sNo= "1")
	{
		// 取得
		string work_data = GetString (KeyName, string.Empty);

		// 文字配列化
		char[] ary = work_data.ToCharArray ();
		// Only the first character of sNo is used, and iCharaNo must fall inside the stored string
		// or this throws. For example, "0000" with index 2 and "1" becomes "0010".
		ary [iCharaNo] = sNo [0];

		// 文字列に戻して保存
		string result = new string (ary);
		SetString (KeyName, result);
		SAVE ();
	}

	/// <summary>
	/// 文字列配列からSelectIndexの一文字を抜き取り
	/// </summary>
	/// <returns>The ary data.</returns>
	/// <param name="KeyName">Key name.</param>
	/// <param name="SelectIndex">Select index.</param>
	public string getStringArrayData(string KeyName, int SelectIndex)
	{
		string work_data = GetString (KeyName, string.Empty);
		// Reads one character as a string; an index at or past the stored length throws.
		work_data = work_data.Substring (SelectIndex, 1);
		return work_data;
	}
	//以下ブールフラグの実装

	/**
	   * Boolean値としてPlayerPrefsに値を格納する
	   * @param name 任意のStringのキー名
	   * @param booleanValue Booleanの値
	   */
	public void SetBool(string name, bool booleanValue)
	{
		// Unlike SetInt, this does not call SAVE, so the value is only written to disk by a later
		// save.
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}

	/**
	  * PlayerPrefsに格納されているBoolean値を取得する
	  * @param name 任意のStringのキー名
	  * @return Boolean値
	  */
	public bool GetBool(string name)
	{
		// Only a stored 1 counts as true, so a stored 2 reads as false.
		return instance.GetInt(name, 0) == 1 ? true : false;
	}

	/**
	 * PlayerPrefsに格納されているint値をBoolean値として取得する。
	 * 値が未登録の場合デフォルト値を取得する
	 * @param name 任意のStringのキー名
	 * @param defaultValue デフォルト値
	 * @return Boolean値
	 */ 
	public bool GetBool(string name, bool defaultValue)
	{
		// HasKey separates a missing key, which returns defaultValue, from a stored 0, which
		// returns false.
		if(PlayerPrefs.HasKey(name))
			return GetBool(name);

		return defaultValue;
	}
}
