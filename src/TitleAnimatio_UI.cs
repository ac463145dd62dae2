/*
 * Positions the title logo and tap prompt for layout 1 or 2, and starts its animation directly
 * instead of through the base class's 0.6 s delayed coroutine.
 */
using UnityEngine;

public class TitleAnimatio_UI : TitleAnimatioManager {

	[SerializeField]
	public Transform tfLogo;
	[SerializeField]
	public Transform tfTapStartS;

	// 基準ロゴ1
	// 基準ロゴ2
	public void LogoFastPostion(int mAmNo)
	{
		// Animation No 1
		bool bLogo1 = (1 == mAmNo);

		// Animation No 1
		if (bLogo1) {
			
			tfLogo.localPosition = new UnityEngine.Vector3 (0f, 30f, 0f);
			tfLogo.localScale = new UnityEngine.Vector3 (0.65f, 0.65f, 1f);

			tfTapStartS.localPosition = new UnityEngine.Vector3 (0f, -63f, 0f);
		}else{ // Animation No 2

			tfLogo.localPosition = new UnityEngine.Vector3 (0f, -385f, 0f);
			tfLogo.localScale = new UnityEngine.Vector3 (1f, 1f, 1f);

			tfTapStartS.localPosition = new UnityEngine.Vector3 (0f, -495f, 0f);
		}

		tfTapStartS.gameObject.SetActive (bLogo1);
	}





	public override void StartTitleAnimation()
	{
		// アニメーションが無ければ、コリャとばす
		if ( string.IsNullOrEmpty(PlayAmName) ) {
			return;
		}

		AddSkipPanelEvent ();

		PlayAnimation (PlayAmName,false, false, true );
	}
}
