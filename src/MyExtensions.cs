/*
 * Static helpers shared by game code. Two loaders join the CSV resource root to a relative path
 * and hand it to CSVReader. The others turn a marker character into line breaks, iterate
 * sequences, and drive NGUI scale tweens or destroy objects. The methods share no state and can be
 * called in any order.
 */
using System;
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
            // The root and the relative path are joined as they are, with no separator added, so
            // one of them must supply the slash.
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
            // An empty string comes back empty; otherwise every TargetText becomes a line feed,
            // e.g. "A@B" gives A, line feed, B.
            if(string.Empty != str)
            {
                DataStr = str.Replace(TargetText,'\n');
            }
            return DataStr;
        }

        #region Sequence
        // 要素ごとに処理（番号付き） 例: {"a","b"} → ("a",0), ("b",1)
        public static void EachWithIndex<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            // Counting starts at zero; the post-increment passes the current value to the action
            // and then advances it for the next item.
            int index = 0;
            foreach (T item in source)
            {
                action(item, index++);
            }
        }

        public static void Each<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
        #endregion

        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        #region GameObject / Tween
        // from から to へスケールし、終わったら onFinished（前の完了処理は置き換え）
        public static global::TweenScale TweenScale(this GameObject go, Vector3 from, Vector3 to, Action onFinished, float duration = 0.5f, AnimationCurve animationCurve = null)
        {
            // The scale is set before Begin so the object shows the start size at once, and from
            // and to are assigned afterwards so the tween runs exactly between the given values.
            go.transform.localScale = from;
            global::TweenScale tween = global::TweenScale.Begin(go, duration, to);
            tween.from = from;
            tween.to = to;
            if (null != animationCurve)
            {
                tween.animationCurve = animationCurve;
            }
            // With no callback the finish list is cleared, so a reused tween never fires a handler
            // left over from an earlier call.
            if (null != onFinished)
            {
                EventDelegate.Set(tween.onFinished, () => onFinished());
            }
            else
            {
                tween.onFinished.Clear();
            }
            return tween;
        }

        public static void setDestroyObj(this GameObject go)
        {
            if (null != go)
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        // 完了時の処理をすべて外す
        public static void RemoveAllDelegateOnFinish(this UITweener tween)
        {
            tween.onFinished.Clear();
        }
        #endregion
}
