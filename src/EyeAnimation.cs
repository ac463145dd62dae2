/* ==============================================
 * 目のまばたきを制御する
 * ===============================================
 */

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Blinks a UISprite by stepping through every atlas sprite matching a name, then back to a default
/// frame, on a random-interval loop.
/// </summary>
public class EyeAnimation : MonoBehaviour {
	protected List < string > stSpriteNames = new List < string >();
    //Reset時に設定される認識されている目のsprite
    private int DefaultEyeIndex = 0;
    /// <summary>
    /// Number of matched eye sprites; Play treats 0 as never rebuilt.
    /// </summary>
    private int iframeIndex = 0;
    private UISprite uisSprite;
    
    //EyeData配列格納時　目のデータがなければ-1
    private bool CheckEyeData {
        // DefaultEyeIndex is -1 after a rebuild with no sprite, atlas or name, or with no matches.
        get { return 0 <= DefaultEyeIndex ? true : false; }
    }
    
    //目を再構築する
    public void RebuildSpriteList(int mDefaultEyeIndex, string mSpriteName, bool mSearchType = true){ //true=前方一致 false=部分一致
        if (uisSprite == null) {
            uisSprite = GetComponent<UISprite> ();
        }
        
        //Resetフレームと認識するIndex番号
        stSpriteNames.Clear ();
        iframeIndex = 0;
        DefaultEyeIndex = mDefaultEyeIndex;
        
        //uisSprite.spriteNameに前方一致か部分一致にて目のスプライト名を取得登録する
		if (uisSprite != null && uisSprite.atlas != null && !string.IsNullOrEmpty (mSpriteName)) {
			List<UISpriteData> _templist = uisSprite.atlas.spriteList;
			if (mSearchType) {
				// True requires the name to start with mSpriteName, false accepts it anywhere;
				// CharacterInstanceManager_2 passes "me" with false.
				for (int i = 0, icnt = _templist.Count; i < icnt; i++) {
					UISpriteData _temp = _templist [i];
					if (_temp.name.StartsWith (mSpriteName)) {
						stSpriteNames.Add (_temp.name);
					}
				}
			} else {
				for (int i = 0, icnt = _templist.Count; i < icnt; i++) {
					UISpriteData _temp = _templist [i];
					if (0 <= _temp.name.IndexOf (mSpriteName)) {
						stSpriteNames.Add (_temp.name);
					}
				}
			}
			// Clamps to the last match: asking for 5 with 3 matches gives 2, and no matches gives
			// -1.
			DefaultEyeIndex = mDefaultEyeIndex < stSpriteNames.Count ? mDefaultEyeIndex : stSpriteNames.Count - 1;
			iframeIndex = stSpriteNames.Count;
			// The sorted order is the blink's frame order, and DefaultEyeIndex is read against
			// this sorted list.
			stSpriteNames.Sort ();
			
			DefaultEye ();
		} else {
			DefaultEyeIndex = -1;
		}
    }
    
    public void Play() {
        if (0 < iframeIndex) {
            // Stopping by name first keeps a second blink loop from starting alongside the first.
            StopCoroutine ("IE_EyeAnimation");
            if (CheckEyeData) {
                uisSprite.enabled = true;
                StartCoroutine ("IE_EyeAnimation");
            } else {
                uisSprite.enabled = false;
            }
        } else {
            Debug.Log ("Don't RebuildSpriteList ");
        }
    }
    
    public void Stop() {
        StopCoroutine ("IE_EyeAnimation");
    }
    
    //UI Default Eye
    public void DefaultEye() {
        if (CheckEyeData) uisSprite.spriteName = stSpriteNames [DefaultEyeIndex];
    }
    
    //UI EyeAnimation＿WiattTime 0.08秒
    private IEnumerator IE_EyeAnimation () {
        // The int overload excludes the maximum, so this wait is 2, 3 or 4 seconds and the last
        // one 1 or 2.
        int X = UnityEngine.Random.Range (2, 5);
        float WaitTime = 0.08f;
        
        DefaultEye ();
        yield return new WaitForSeconds (X);
        
        // Each frame holds 0.08 s; the two blinks are parted by the default frame for 0.13 s.
        for (int i = 0; i < iframeIndex; ) {
            uisSprite.spriteName = stSpriteNames [i];
            yield return new WaitForSeconds (WaitTime); ++i;
        }
        
        DefaultEye ();
        yield return new WaitForSeconds (WaitTime + 0.05f);
        
        for (int i = 0; i < iframeIndex; ) {
            uisSprite.spriteName = stSpriteNames [i];
            yield return new WaitForSeconds (WaitTime);++i;
        }
        
        DefaultEye ();
        X = UnityEngine.Random.Range (1, 3); 
        yield return new WaitForSeconds (X);
        
        // Restarts by name rather than looping, so Stop ends the cycle at any yield.
        IE_LoopCoroutine ();
    }
    
    private void IE_LoopCoroutine () {
        StopCoroutine ("IE_EyeAnimation");
        StartCoroutine ("IE_EyeAnimation");
    }
}
