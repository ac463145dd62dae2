using UnityEngine;
using System.Collections.Generic;

public class ExtendedPrefabScript : ExtendedMonoBehaviour 
{
	/////////////////////////////////////////////////////
	// 継承元のobjectにCSV情報を追加して使用する

	#region CsvName List登録 

	[SerializeField]
	protected string[] CsvNameList ;

	#endregion

	/////////////////////////////////////////////////////
	// Csvデータの保持

	#region CsvData.Get

	private Dictionary<string, string[,]> CsvData = new Dictionary<string, string[,]> ();

	public void OnDestroy()
	{
		CsvData_DictionaryClear ();
		base.OnDestroy ();
	}

	// CsvNameList[mIndex] のCSVの行数を返す
	public int CsvData_GetLengthRow(int mIndex)
	{
		var mCsvName = CsvNameList [mIndex];

		if(CsvData.ContainsKey(mCsvName))
		{
			var mStrTable = CsvData[mCsvName];
			return mStrTable.GetLength(0);
		}

		#if UNITY_EDITOR
		Debug.LogWarning (this + " || MISS [ " + mCsvName + " ]");
		#endif

		return 0;
	}

	// 引数Index = CsvNameListのLengthに対して与える
	public string CsvData_Get(int mIndex, string mSearchTag, int mRetu = 1, bool mTextReplace = true)
	{
		var mStr = GetCsvData(CsvNameList [mIndex], mSearchTag, mRetu, mTextReplace);
		return mStr;
	}

	// 直接検索が可能
	public string CsvData_Get(string mCsvName, string mSearchTag, int mRetu = 1, bool mTextReplace = true)
	{
		var mStr = GetCsvData(mCsvName, mSearchTag, mRetu, mTextReplace);
		return mStr;
	}

	// 引数Index = CsvNameListのLengthに対して与える
	public string CsvData_Get(int mIndex, int mGyou, int mRetu = 1, bool mTextReplace = true)
	{
		var mCsvName = CsvNameList [mIndex];

		if(CsvData.ContainsKey(mCsvName))
		{
			var mStrTable = CsvData[mCsvName];
			return mStrTable[mGyou,mRetu];
		}

		return string.Empty;
	}

	private string GetCsvData(string mCsvName, string mSearchTag, int mRetu, bool mTextReplace)
	{
		if(CsvData.ContainsKey(mCsvName))
		{
			var mStrTable = CsvData[mCsvName];
			return MyLibCSV.CSVMethod._GetTextData_Row(ref mStrTable, mSearchTag, mRetu, 0, mTextReplace);
		}

		#if _DEBUG_MODE_
		#else
		Debug.Log ("ERROR CSV LOAD >> CsvName[ " + mCsvName +  " ] earchTag[ " +  mSearchTag + " ]" );
		#endif

		return string.Empty;
	}

	#endregion 

	/////////////////////////////////////////////////////
	// CsvDataの読み込み

	#region CsvData.Load

	// CsvNameListに登録されているCSV情報をDictionaryに保存
	public void CsvData_Load()
	{
		foreach(var mCsvName in CsvNameList)
		{
			if(!CsvData.ContainsKey(mCsvName) && !string.IsNullOrEmpty(mCsvName))
			{
				var mStrTabel = LoadCSV(mCsvName, true);
				CsvData.Add(mCsvName, mStrTabel);

				Debug.Log ( 
					"SetCsvData >> " + mCsvName
				);
			}
		}
	}

	// Dictionaryに格納しているCsvDataを解放する
	public void CsvData_DictionaryClear()
	{
		CsvData.Clear ();
	}

	#endregion



	/////////////////////////////////////////////////////
	// Csvデータの情報をLabelに割り当てる

	#region CsvData To Label

	public void CsvData_SetLabel(string mFindName, int mIndex, string mSearchTag, int mRetu = 1)
	{
		var mStr = GetCsvData(CsvNameList [mIndex], mSearchTag, mRetu, true);
		TextData_SetLabel (mFindName, mStr);
	}

	public void CsvData_SetLabel(string mFindName, string mCsvName, string mSearchTag, int mRetu = 1)
	{
		var mStr = GetCsvData(mCsvName, mSearchTag, mRetu, true);
		TextData_SetLabel (mFindName, mStr);
	}

	public void CsvData_SetLabel(Transform mTagetTransform, string mFindName, int mIndex, string mSearchTag, int mRetu = 1)
	{
		var mStr = GetCsvData(CsvNameList [mIndex], mSearchTag, mRetu, true);
		TextData_SetLabel (mTagetTransform, mFindName, mStr);
	}

	public void CsvData_SetLabel(Transform mTagetTransform, string mFindName, string mCsvName, string mSearchTag, int mRetu = 1)
	{
		var mStr = GetCsvData(mCsvName, mSearchTag, mRetu, true);
		TextData_SetLabel (mTagetTransform, mFindName, mStr);
	}


	public void Object_Enable(string mFindName, bool mEnable = true)
	{
		this.transform.Find (mFindName).gameObject.SetActive (mEnable);
	}

	public void Object_Enable(Transform mTagetTransform, string mFindName, bool mEnable = true)
	{
		mTagetTransform.Find (mFindName).gameObject.SetActive (mEnable);
	}



	public void TextData_SetLabel(string mFindName, string mText = "")
	{
		this.transform.Find (mFindName).GetComponent<UILabel> ().text = MyLibCSV.CSVMethod._TextReplacement(mText, "@");
	}

	public void TextData_SetLabel(Transform mTagetTransform, string mFindName, string mText = "")
	{
		mTagetTransform.Find (mFindName).GetComponent<UILabel> ().text = MyLibCSV.CSVMethod._TextReplacement(mText, "@");
	}
	#endregion
}
