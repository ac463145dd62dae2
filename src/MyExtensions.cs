using System.Collections.Generic;
using UnityEngine;
using MyLibCSV;
#region [warning 指定ファイルのCS0162を抑制]
#pragma warning disable 162
#endregion
public  static class MyExtensions
{
        
        #region LoadCSVs
        public static List<Dictionary<string,string>> LoadCSVToListDictionary(string mLoadPath)
        {
            string TmpLoadPath = GlobalData.GetCSVResource() + mLoadPath;
            return CSVReader.Read(TmpLoadPath);
        }

        public static Dictionary<string,string> LoadCSVToDictionary(string mLoadPath)
        {
            string TmpLoadPath = GlobalData.GetCSVResource() + mLoadPath;
            return CSVReader.ReadArrayTwoWayHorizontal(TmpLoadPath);
        }
        #endregion
        
        public static string TextReplacement(this string str,char TargetText = '@')
        {
            string DataStr = string.Empty;
            if(string.Empty != str)
            {
                DataStr = str.Replace(TargetText,'\n');
            }
            return DataStr;
        }
}
