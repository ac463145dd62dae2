/*
 * Turns a text asset under a Resources folder into a two-dimensional string grid and reads cells
 * from it by tag. CSVLoad takes the text either from a given TextAsset or, for a path, through
 * ReadFile_Main and ReadFile_Resources. SplitCsvGrid then cuts the text into rows and fields. The
 * lookup helpers find the row or column whose key cell equals a tag and return one cell from it,
 * optionally turning each '@' into a line break with _TextReplacement. The grid returned by
 * CSVLoad is what callers pass back into the lookups.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;

namespace MyLibCSV
{
    
/// <summary>
/// CSVを利用した時によく使うメソッド群
/// 利用例
/// CSVMethod.CSVLoad(CsvFilePath, FastRetuSkipFlg);
/// </summary>
    public class CSVMethod :MonoBehaviour
    {
#region ExternalFlag

        /// <summary>
        ///  true:Resources.Load()  false:WWW.Load()
        /// </summary>
        private static bool bLoadResources = true;

        #endregion 
        /// <summary>
        /// メインメソッド
        /// </summary>
        /// <param name="CsvFilePath"></param>
        /// <returns></returns>
        public static string LoadTextFromPath(string CsvFilePath)
        {
            // Returns the raw text without building a grid.
            return ReadFile_Main(CsvFilePath);
        }
        
        /// <summary>
        ///  Csvデータをロードして返します
        /// 【最速】
        /// </summary>
        /// <param name="CsvText"></param>
        /// <param name="FastRetuSkipFlg"> 最速用オプション "最初の行をスキップ" </param>
        /// <param name="DebugFlg">デバッグ表示の切り替え</param>
        public static string[,] CSVLoad(TextAsset CsvText,bool FastRetuSkipFlg,bool DebugFlg = false)
        {            
            // The TextAsset's text is split directly; no lookup by path and no unloading happens
            // on this route.
            string[,] TmpGrid = SplitCsvGrid(CsvText.ToString(), FastRetuSkipFlg);
            return TmpGrid;
        }
        
        
        /// <summary>
        ///  Csvデータをロードして返します
        /// 【最速】
        /// </summary>
        /// <param name="CsvFilePath"></param>
        /// <param name="FastRetuSkipFlg"> 最速用オプション "最初の行をスキップ" </param>
        /// <param name="DebugFlg">デバッグ表示の切り替え</param>
        public static string[,] CSVLoad(string CsvFilePath,bool FastRetuSkipFlg,bool DebugFlg = false)
        {
            // CsvFilePath is a Resources path: relative to a Resources folder and without the file
            // extension, as Resources.Load expects.
            string LoadText = ReadFile_Main(CsvFilePath);
            
            string[,] TmpGrid = SplitCsvGrid(LoadText, FastRetuSkipFlg);
            
            return TmpGrid;
        }
        
        

        /// <summary>
        /// AssetBundleLoad
        /// </summary>
        /// <param name="CsvFilePath"></param>
        /// <param name="FastRetuSkipFlg"></param>
        /// <param name="DebugFlg"></param>
        public static string[,] CSVLoad_AssetLoad(string CsvFilePath,bool FastRetuSkipFlg,bool DebugFlg = false)
        {
            string[,] TmpGrid = null;
       
            return TmpGrid;
        }

        #region ReadFile

#region MainMethod

/// <summary>
///  extern ReadFile_Resources    
///  ReadLocalPath's Name Change
/// </summary>
/// <param name="LoadFilePath"></param>
/// <returns></returns>
        private static string ReadFile_Main(string LoadFilePath)
        {
            string LoadText = string.Empty;
            // Every load by path reaches the Resources loader through this one method.
            LoadText = ReadFile_Resources(LoadFilePath);

            return LoadText;
        }
        

#region ReadFile Resources
/// <summary>
/// Resources.Load
/// </summary>
/// <param name="FilePath"></param>
/// <returns></returns>
        private static string ReadFile_Resources(string FilePath)
        {
            // The as-cast gives null if the asset is missing or is not a TextAsset, so the path
            // must name an existing text asset before ToString is called below.
            var InputCSV = Resources.Load(FilePath) as TextAsset;
            
            Debug.Log("山本" + FilePath);
            string LoadText = InputCSV.ToString();
            // The text is already copied into a string, so the reference is dropped and
            // UnloadUnusedAssets can release the asset; that unload runs asynchronously.
            InputCSV = null;
            
            Resources.UnloadUnusedAssets();
            return LoadText;
        }



#endregion
        

#region ReadFile LocalPath

        private const string CUSTOM_FOLDER_PATH = "UnityDebugResources/";
        private const string  CUSTOM_URL_PATH = "CustomURLPath.txt";

/// <summary>
/// 実行ファイルのあるパスを元にCSVへのパスを代入しています。
/// </summary>
/// <param name="FilePath"></param>
/// <returns></returns>
private static string ReadFile_LocalPath(string FilePath)
        {
            var TmpDataPath = GetFolderName(Application.dataPath)+ "/";   
            
            string CSVReadDir = string.Empty;
            string TmpStr = string.Empty;
            
            try
            {
                using(var sr = new StreamReader(TmpDataPath + CUSTOM_URL_PATH ,Encoding.GetEncoding("utf-8")))
                {
                    while((TmpStr = sr.ReadLine()) != null) 
                    {
                        if(System.IO.Directory.Exists(TmpStr))
                        {
                            TmpStr += "/";
                            break;
                        }
                        TmpStr = string.Empty;
                    }
                }
            }
            catch(FileNotFoundException)
            {
                Debug.Log("mCustomURLpath Not FilePath >>" + TmpDataPath +  CUSTOM_URL_PATH);
                TmpStr = string.Empty;
            }
            
            if(string.IsNullOrEmpty(TmpStr) == false)
            {
                FilePath = TmpStr + CUSTOM_FOLDER_PATH + FilePath + ".csv";
            }
            else
            {
                FilePath = TmpDataPath + CUSTOM_FOLDER_PATH + FilePath + ".csv";
            }
            
            try
            {
                using(var sr = new StreamReader(FilePath))
                {
                    CSVReadDir = sr.ReadToEnd();
                }
            }
            catch(FileNotFoundException)
            {
                CSVReadDir = string.Empty;
                Debug.LogError("ReadFile_LocalPath Not FilePath >> " + FilePath);
            }
            catch(System.IO.IsolatedStorage.IsolatedStorageException)
            {
                CSVReadDir = string.Empty;
                Debug.LogError("ReadFile was not found!!"  + FilePath);
            }
            return CSVReadDir;
        }



        /// <summary>
/// 実行ファイルを基準にCSVデータの相対パスを指定
/// </summary>
        static string GetFolderName(string filePath) {
            string[] spritFilePath = filePath.Split('/');
            string folderName = string.Empty;
            
            folderName = filePath.Remove((filePath.Length - spritFilePath[spritFilePath.Length - 1].Length) - 1);   

            
            return folderName;
        }

#endregion

#endregion

#endregion
        /// <summary>
        /// デバック用のコンソール表示
        /// </summary>
        /// <param name="m_fileName"></param>
        /// <param name="m_grid"></param>
        /// 
        [System.Diagnostics.Conditional ("DEVELOPMENT_BUILD")]
        [System.Diagnostics.Conditional ("UNITY_EDITOR")]
        public static void CSVLoad_ConsoleViewDebug(string m_fileName,string[,] m_grid,bool m_DebugFlg)
        {
            // Nothing is printed unless the flag is set; the Conditional attributes also remove
            // every call from builds that define neither symbol.
            if( m_DebugFlg == false)
            {
                return;
            }
            Debug.Log(string.Empty);   
            Debug.Log("************ CSVLoadData_START *************");
            Debug.Log("[[[ fileName : " + m_fileName + " ]]]");

            
            // Dimension 0 is the row and dimension 1 the column, as in the grid from SplitCsvGrid;
            // each cell gets its own log line, and a null cell prints only its index.
            for (var y = 0; y < m_grid.GetLength(0); y++)
            {
                for (var x = 0; x < m_grid.GetLength(1); x++)
                {
                    Debug.Log("grid["+y+"]["+x+"]" + m_grid[y, x]);
                }
            }
            Debug.Log("************ CSVLoadData_END *************");
            Debug.Log(string.Empty);
        }

#region CSV値取得

        /// <summary>
        /// CSV値取得用のテキスト配列を作り出します
        /// </summary>
        private static string[,] SplitCsvGrid(string mTextData,bool mFastRetuSkip)
        {
            // With the skip flag the loop starts at row 1, so row 0 of the result stays all null
            // instead of holding the header, while the other row indexes still match line
            // positions.
            int TmpRetFlg = mFastRetuSkip == true ? 1 : 0;
            char SplitMoji = ',';
            // Splitting on both CR and LF with empty entries removed reads CRLF and LF files alike
            // and drops blank lines. The text needs at least one non-blank line, because the first
            // line is read next.
            string[] TmpArrayTag = mTextData.Split(new char[]{'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
            
            int TmpArrayBaseNum;
                
                //HACK 最初の文字列がタブ文字なら\tをキャラクタ文字として利用「ソースコードにタブ文字を使わない」
                //対応させたいならスペースで区切る
                
            if(TmpArrayTag[0].IndexOf("\t") >= 0)
            {
                // The delimiter is chosen once, from the first line only: a tab anywhere in it
                // makes the whole text tab-separated, otherwise commas are used.
                SplitMoji = '\t';
            }
                
            // The first line's field count fixes the column count. For example, "id,name,text"
            // followed by "1,Hero" gives a 2 by 3 grid in which cell [1,2] stays null; no later
            // line may have more fields than the first, or the write runs past the row.
            TmpArrayBaseNum = TmpArrayTag[0].Split(new char[]{SplitMoji}).Length;
                
            string[,] GridTmp = new string[TmpArrayTag.Length,TmpArrayBaseNum];
                
            for(int i = TmpRetFlg ;i < TmpArrayTag.Length;i++)
            {
                // Fields are split at every delimiter with no quote handling, so a comma inside a
                // quoted value still starts a new cell.
                string[] data_values = TmpArrayTag[i].Split(new char[]{SplitMoji});
                
                for(int v = 0;v < data_values.Length;v++)
                {
                    GridTmp[i,v] = data_values[v];
                }
            }
            return GridTmp;
        }
        

        #region 指定文字を改行にする関数
        public static string _TextReplacement(string stText,string TargetText = "@")
        {
            string DataStr = stText;
            // Null or empty text is returned unchanged; otherwise each TargetText becomes
            // Environment.NewLine, which is CR LF on Windows and LF elsewhere, unlike the single
            // line feed used by MyExtensions.TextReplacement.
            if(string.IsNullOrEmpty(stText) == false)
            {
                DataStr = stText.Replace(TargetText,System.Environment.NewLine);
            }
            return DataStr;
        }

        #endregion

        /// <summary>
        /// CSV値コントロールスクリプト
        /// TextSplit
        /// 指定したキーワードで値を区切る
        /// </summary>
        /// <returns>The split.</returns>
        /// <param name="stText">要素を含んだテキストデータ</param>
        /// <param name="TargetText">文字で要素を区切る</param>
        public static string[] _TextSplit(string stText,char TargetText = '#')
        {
            string[] DataArray = new string[0];

            // Text without the separator comes back as a one-element array holding the text
            // itself: "a#b" gives "a" and "b", "ab" gives "ab", and an empty string gives one
            // empty element.
            if(string.Empty != stText && stText.IndexOf(TargetText) != -1)
            {
                DataArray = stText.Split(TargetText);
            }
            else
            {
                DataArray = new string [1]{stText};
            }
            return DataArray;
        }

#region GridIndex

        /// <summary>
        /// Scans the given column of each row from the top and returns the first row whose cell
        /// compares equal to the tag, or -1. CompareTo is culture-sensitive, and a null cell never
        /// matches because any string compares greater than null, so a skipped header row is passed
        /// over.
        /// </summary>
        public static 
        int _GetIndex_Row(ref string[,] mTargetText,string mSearchText,int mSearchIndex = 0)
        {
            int TagIndex = -1;
            for(int i = 0;i < mTargetText.GetLength(0);i++)
            {
                if(mSearchText.CompareTo(mTargetText[i,mSearchIndex]) == 0)
                {
                    TagIndex = i;
                    break;
                }
            }
            
            return TagIndex;
        }

        /// <summary>
        /// Works like the row search with the axes swapped: it scans the given row across every
        /// column and returns the first matching column index, or -1.
        /// </summary>
        public static 
        int _GetIndex_Column(ref string[,] mTargetText,string mSearchText,int mSearchIndex = 0)
        {
            int TagIndex = -1;
            for(int i = 0;i < mTargetText.GetLength(1);i++)
            {
                if(mSearchText.CompareTo(mTargetText[mSearchIndex,i]) == 0)
                {
                    TagIndex = i;
                    break;
                }
            }
            
            return TagIndex;
        }


#endregion

        
#region Get_CSVData
        
        /// <summary>
        /// CSV値を戻り値とします
        /// 縦列
        /// </summary>
        public static string _GetTextData_Row(ref string[,] mTargetText,string mRowTag, int mColumnNo,int mSearchColumnNo = 0,bool mTextReplace = true)
        {
            // The tag must exist: the -1 index is not checked and makes the grid access below
            // throw.
            int TagIndex = _GetIndex_Row(ref mTargetText,mRowTag,mSearchColumnNo);
            // For example, with rows "id","msg" and "7","Hi@there", the tag "7" in column 0 finds
            // row 1, and column 1 gives "Hi@there". With replacement on, that is returned as Hi, a
            // line break, there.
            string TmpTargetText = mTextReplace == true ? _TextReplacement(mTargetText[TagIndex,mColumnNo],"@") : mTargetText[TagIndex,mColumnNo];
            return TmpTargetText;
        }

        /// <summary>
        /// CSV値を戻り値とします
        /// 横列
/// </summary>
        public static string _GetTextData_Column(ref string[,] mTargetText,string mColumnTag, int mRowNo,int mSearchRowNo = 0,bool mTextReplace = true)
        {
            // The same precondition holds with the axes swapped: the tag is looked up in row
            // mSearchRowNo to pick the column, then mRowNo picks the cell within that column.
            int TagIndex = _GetIndex_Column(ref mTargetText,mColumnTag,mSearchRowNo);
            string TmpTargetText = mTextReplace == true ? _TextReplacement(mTargetText[mRowNo,TagIndex],"@") : mTargetText[mRowNo,TagIndex];
            return TmpTargetText;
        }
        
        #endregion

#endregion

#region Error check
        [System.Diagnostics.Conditional ("DEVELOPMENT_BUILD")]
        [System.Diagnostics.Conditional ("UNITY_EDITOR")]        

        private static void ErrorCheck_SearchIndex(int mLength,int mSearchIndex)
        {
            if(mLength <= mSearchIndex || mSearchIndex < 0)
            {
                Debug.LogError("Missing SearchIndex [ " + mSearchIndex + " ]");
            }
        }

        [System.Diagnostics.Conditional ("DEVELOPMENT_BUILD")]
        [System.Diagnostics.Conditional ("UNITY_EDITOR")]        
        private static void ErrorCheck_SearchTag(int mTagIndex,string mSearchTag)
        {
            if(mTagIndex == -1)
            {
                Debug.LogError("Missing SearchTag [ " + mSearchTag + " ]");
            }
        }
#endregion
    }
}
