/*
 * Script of the Production/still14_anime prefab, the moving picture of still 14. Start plays the
 * prefab's animation (strAnimationName); when it has stopped playing, OnFinish runs once if one was
 * set (stage 7-30 goes on with its talk; the gallery sets none).
 */
using UnityEngine;
using System.Collections;

public class still14_anime : AnimationManager
{
	[SerializeField] private string strAnimationName = "still14_anime";

	public System.Action OnFinish;

	IEnumerator Start()
	{
		PlayAnimation(strAnimationName, false, false, true);

		// アニメーションの終了待ち
		while (AnimationisPlaying)
		{
			yield return null;
		}

		if (null != OnFinish)
		{
			OnFinish();
		}
	}
}
