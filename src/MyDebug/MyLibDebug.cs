/*
 * Development logging helpers that share static state on MyLibDebug. Examine times a span through
 * D_time, LogColor turns objects into log text gated by ViewLogFlg, and OutputDebugFile collects
 * lines in ListData and holds the text-file writing steps. Methods marked Conditional are removed
 * at their call sites unless UNITY_EDITOR or DEVELOPMENT_BUILD is defined, so those calls vanish
 * from other builds. Examine.End measures from the most recent Examine.Start, so nested or
 * overlapping timings overwrite each other.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace MyDebug
{
    public static class Examine
    {
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void Start(string mLogText = "Debug")
        {
            Debug.Log(LogColor.Red("Elapsed Starttime[ " + mLogText + " ]"));
            MyLibDebug.D_time = System.DateTime.Now;
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void End(string mLogText = "Debug")
        {
            // A DateTime tick is 100 ns, so dividing the tick difference by 10000 gives
            // milliseconds; for example, 25000 ticks prints 2.5 ms.
            Debug.Log(LogColor.Red("Elapsed Endtime[ " + mLogText + " ] >> " + ((System.DateTime.Now.Ticks - MyLibDebug.D_time.Ticks) / 10000d) + " ms"));
        }
    }

    public static class LogColor
    {
        public static string White(this object t)
        {
            return CustomDebagLog("white", t);
        }

        public static string Red(this object t)
        {
            return CustomDebagLog("red", t);
        }

        public static string Green(this object t)
        {
            return CustomDebagLog("green", t);
        }

        public static string Yellow(this object t)
        {
            return CustomDebagLog("yellow", t);
        }

        public static string Blue(this object t)
        {
            return CustomDebagLog("blue", t);
        }

        public static string Brown(this object t)
        {
            return CustomDebagLog("brown", t);
        }

		/// <summary>
		/// Returns the object's ToString text, or an empty string when ViewLogFlg is false; mObj
		/// must not be null while logging is on, or ToString throws.
		/// </summary>
		private static string CustomDebagLog(string mColor, object mObj) {
			if (!MyLibDebug.ViewLogFlg)
			{
				// 見ないのでカラーコードに渡さない
				return string.Empty;
			}

			return mObj.ToString();
		}


    }

    public static class OutputDebugFile
    {
        [System.Diagnostics.Conditional("DEVELOPMENT_BUILD"), System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void AddLogData(string mSt)
        {
            // Recreates the shared list if it is null before adding.
            if (MyLibDebug.ListData == null)
            {
                MyLibDebug.ListData = new List<string>();
            }
			MyLibDebug.ListData.Add(mSt);
        }

        [System.Diagnostics.Conditional("DEVELOPMENT_BUILD"), System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void ClearLogData()
        {
            if (MyLibDebug.ListData != null)
            {
                MyLibDebug.ListData.Clear();
            }
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        public static void Push_OutputLogData()
        {
            MyLibDebug.ListData.Clear();
        }

        // 複数行出力
        [System.Diagnostics.Conditional("DEVELOPMENT_BUILD"), System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void OutputLogFile(string[] st)
        {
        }

        // 一行出力
        [System.Diagnostics.Conditional("DEVELOPMENT_BUILD"), System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void OutputLogFile(string st)
        {
        }

		[System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
		private static void SetText_DebugLog(string[] TextData)
		{
			if (!MyLibDebug.ViewLogFlg)
			{
				// 見ないのでファイルに出力しない
				return;
			}


			string fileFullPath;

			string fileName = "DebugLog.txt";

			List<string> stLogData = new List<string>();

			// persistentDataPath is a writable per-application folder, so the log file name is
			// appended there.
			fileFullPath = UnityEngine.Application.persistentDataPath + "/" + fileName;

			// 開始証明
			stLogData.Add("====== DebugLog Day&Time[ " + System.DateTime.Now.ToString() + " ] ======");

			foreach (string item in TextData)
			{
				stLogData.Add(item);
			}

			// 切り離し
			stLogData.Add( new string('=', stLogData[0].Length ));
			stLogData.Add(string.Empty);
			stLogData.Add(string.Empty);
		}

        // 共通エクスポート
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        private static void DataExport_Text(string mpath, string[] Data)
        {
            // The append flag is FileOverride: the first export in a session overwrites the file,
            // then the flag becomes true so every later export appends.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(mpath, MyLibDebug.FileOverride, System.Text.Encoding.GetEncoding("UTF-8"));

            if (!MyLibDebug.FileOverride)
            {
                MyLibDebug.FileOverride = true;
            }

            foreach (string stItem in Data)
            {
                sw.WriteLine(stItem);
            }

            sw.Close();
        }
    }
}

public class MyLibDebug : MonoBehaviour {

    /// <summary>
    /// Start time written by Examine.Start and read by Examine.End.
    /// </summary>
    public static DateTime D_time;

	// ここをfalseにすれば delDeb に書かれるログは出力されない
	public static bool ViewLogFlg = true;

    // ファイル上書き判定
    public static bool FileOverride = false;

	/// <summary>
	/// Shared line buffer for OutputDebugFile, which starts as an empty list.
	/// </summary>
	public static List<string> ListData = new List<string>();

}
