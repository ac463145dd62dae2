/*
 * Counts how often bg_hell2 is shown, and enables the TweenColor on its background child only the
 * first time.
 */
using UnityEngine;

public class SS5 : StageBase {
	int iNo = 0;

	protected override void setObjOpteBg (string strTargetBg) {

		Debug.Log("strTargetBg: "+strTargetBg);
		switch (strTargetBg) {
			case "bg_hell2":
				iNo ++;
				if(iNo==1){
					goBackground.transform.Find("background").gameObject.GetComponent<TweenColor>().enabled=true;
				}
				break;
		}
	}

}
