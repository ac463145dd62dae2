/*
 * Sets each chapter icon's look from the saved "EarlyClearing.ChapterComp" string, one character
 * per icon in order. '3' shows the cleared mark, '1' pulses the icon by tweening alpha to 0.3 over
 * 0.7 seconds, and '2' tints it grey (150). Every other character only hides the mark.
 */
using UnityEngine;



public class EarlyClearIconList : ExtendedPrefabScript
{
    [SerializeField] private GameObject[] EarlyCleaIcon;

    // 初期化
    void Start()
    {
        string strEarlyClearingComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
        // The loop length comes from the saved string, so the string must not be longer than the
        // EarlyCleaIcon array.
        for (int nCnt = 0; nCnt < strEarlyClearingComp.Length; nCnt++)
        {
            // 攻略許可登場のマークを表示
            EarlyCleaIcon[nCnt].transform.Find("earlycrear_crear").gameObject.SetActive((strEarlyClearingComp[nCnt].CompareTo('3') == 0) ? true : false);

            // 攻略許可画面表示中の場合は点滅
            if (strEarlyClearingComp[nCnt].CompareTo('1') == 0)
            {
                // クリア済み演出
                TweenAlpha twAlh_Thanks = EarlyCleaIcon[nCnt].transform.GetComponent<TweenAlpha>();
                // Resetting before playing makes each pulse start from the tween's from value.
                twAlh_Thanks.ResetToBeginning();
                twAlh_Thanks.duration = 0.70f;
                twAlh_Thanks.to = 0.30f;
                twAlh_Thanks.PlayForward();
            }

            if (strEarlyClearingComp[nCnt].CompareTo('2') == 0)
            {
                EarlyCleaIcon[nCnt].transform.GetComponent<UISprite>().color = new Color32(150, 150, 150, 255);
            }
        }
    }
}
