/*
 * Turns CSV text into lists of string dictionaries keyed by the header row, or into a key/value
 * dictionary built from the first two columns. ReadFromArray and ReadArrayTwoWayHorizontal work on
 * a 2D array, and the latter gets that array from CSVMethod.CSVLoad. The two Read overloads split
 * raw text themselves with the shared regexes and give the same result for the same text. One
 * loads its text through CSVMethod.LoadTextFromPath, the other takes a TextAsset.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using UnityEngine;

using MyLibCSV;
/// <summary>
/// CSV に定義されている形式化したデータ作成
/// 例
/// 	違った場合の見分け方は不明 (TextAsset, 文字列)
/// 
/// 例)ReadArrayOneWayHorizontal
/// TextAssetData[ 行 ] [ 列 ]
/// 
/// 例)ReadArrayTwoWayHorizontal
/// TextAssetData[ key ,val ]
/// 
/// 例)Read
/// TextAssetData[0] ....
/// </summary>
public class CSVReader
{
    /// <summary>
    /// Splits on a comma only when an even number of quotes follows it, which means outside quoted
    /// fields, or on any run of tabs.
    /// </summary>
    static string SPLIT_RE = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))|\t+";
    /// <summary>
    /// Accepts CRLF, LFCR, LF or CR line breaks; the two-character forms are listed first so they
    /// are not split twice.
    /// </summary>
    static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
    static char[] TRIM_CHARS = { '\"' };

	/// <summary>
	/// CSVにあるデータ→一方的な横にあるものから取得を配列化
	/// 例:
	/// TextAssetData[ 行 ] [ 列 ]
	/// </summary>
	/// <returns>The array one way horizontal.</returns>
	/// <param name="dict">Array data.</param>
	public static List<Dictionary<string, string>> ReadFromArray(string[,] dict)
    {
        List<Dictionary<string, string>> TextAssetData = new List<Dictionary<string, string>>();

        // csvのキー要素をキー配列にセットする
        string[] keys = new string[dict.GetLength(1)];
        for (int key = 0; key < keys.Length; key++)
        {
            // Row 0 supplies the keys. For example, {{"id","name"},{"1","a"}} yields one
            // dictionary {id:1, name:a}, and a repeated header keeps the later column's value.
            keys[key] = dict.GetValue(0, key).ToString();
        }

        // csvの配列のキーと値を登録
        for (int c = 1; c < dict.GetLength(0); c++)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();

            for (int w = 0; w < dict.GetLength(1); w++)
            {
                // キーと値を登録
                string key = keys[w];
                string val = dict.GetValue(c, w).ToString();

                row[key] = val;

            }
            // 要素を追加
            TextAssetData.Add(row);
        }

        return TextAssetData;
    }

	/// <summary>
	/// CSVにあるデータ→二方向配列 ※てきとー
	/// 例:
	/// TextAssetData[ key ,val ]
	/// </summary>
	public static Dictionary<string, string> ReadArrayTwoWayHorizontal(string text)
    {
        Dictionary<string, string> TextAssetData = new Dictionary<string, string>();

		// 配列化
		string[,] mArrData=	CSVMethod.CSVLoad (text,false,false);

		// データの中身ごとに参照
		for (int i = 1; i < mArrData.GetLength(0); i++)
        {
			// Row 0 is skipped as a header; column 0 is the key and column 1 the value, and later
			// duplicate keys overwrite earlier ones.
			string key = mArrData.GetValue(i,0).ToString();
			string val = mArrData.GetValue(i,1).ToString();
			TextAssetData [key] = val;
        }
        return TextAssetData;

    }

	/// <summary>
	/// CSVにあるデータの名前要素から取り込んで加工する
	/// 例:
	/// TextAssetData[0] ....
	/// </summary>
	public static List<Dictionary<string, string>> Read(string file)
    {
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>> ();

		// データを読み込む
		string data = CSVMethod.LoadTextFromPath( file );

        // 一行ずつ抜く
        string[] lines = System.Text.RegularExpressions.Regex.Split(data, LINE_SPLIT_RE);

		// 空の場合
		if (lines.Length <= 1) {
			return list;
		}

        // ヘッダーを解析してフィールド名を登録しておく
        string[] header = System.Text.RegularExpressions.Regex.Split(lines[0], SPLIT_RE);

        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = System.Text.RegularExpressions.Regex.Split(lines[i], SPLIT_RE);
            // Lines whose first field is empty, such as a trailing blank line, are skipped.
            if (values.Length == 0 || values[0] == "")
            {
                continue;
            }

            Dictionary<string, string> entry = new Dictionary<string, string>();
            // Fields beyond the header count are dropped, and a short row simply lacks the later
            // keys.
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {

                string value = values[j];
                // Strips surrounding quotes and removes every backslash before TextReplacement
                // runs.
                value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", "");

				string stValue = value.TextReplacement ('@');
				entry[header[j]] = stValue;
            }
            list.Add(entry);
        }

        return list;

    }

	/// <summary>
	/// CSVにあるデータ→要素キーから取得
	/// 例:
	/// TextAssetData[0] ....
	/// </summary>
	/// <returns>The read.</returns>
	public static List<Dictionary<string, string>> Read(TextAsset textAsset)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>> ();

		// データを読み込む
		string[] lines = System.Text.RegularExpressions.Regex.Split(textAsset.text, LINE_SPLIT_RE);

		// 空の場合
		if (lines.Length <= 1) {
			return list;
		}

		// ヘッダーを解析してフィールド名を登録しておく
		string[] header = System.Text.RegularExpressions.Regex.Split(lines[0], SPLIT_RE);

		for (int i = 1; i < lines.Length; i++)
		{
			string[] values = System.Text.RegularExpressions.Regex.Split(lines[i], SPLIT_RE);
			if (values.Length == 0 || values[0] == "")
			{
				continue;
			}

			Dictionary<string, string> entry = new Dictionary<string, string>();
			for (int j = 0; j < header.Length && j < values.Length; j++)
			{

				string value = values[j];
				// Same quote stripping and backslash removal as the path-based overload, so both
				// overloads produce identical entries.
				value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", "");

				string stValue = value.TextReplacement ('@');
				entry[header[j]] = stValue;
			}
			list.Add(entry);
		}

		return list;

	}


}
