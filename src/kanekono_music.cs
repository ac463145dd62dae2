/*
 * Script of the Production/kanekono_text prefab: the song text that runs over the screen in
 * stage 5-23. Start plays the prefab's text animation (strAnimationName); when it has stopped
 * playing, the callback registered with AddEventCallback runs once (Stg_5_23 then removes the
 * prefab and goes on with the talk).
 */
using UnityEngine;
using System.Collections;

public class kanekono_music : AnimationManager
{
	[SerializeField] private string strAnimationName = "kanekono_text";

	IEnumerator Start()
	{
		PlayAnimation(strAnimationName, false, false, true);

		// テキストアニメーションの終了待ち
		while (AnimationisPlaying)
		{
			yield return null;
		}

		if (null != Evcallbacks)
		{
			Evcallbacks();
		}
	}
}
