/*
 * Displays gallery stills. Ordinary stills load textures into the inherited image widgets, while
 * names on the exception list instantiate an animated prefab under ExStillPanel instead.
 * StillManager_Active plays the fade tweens or closes the viewer, and closeStill clears textures,
 * destroys any animated still and re-arms the zoom-button reset.
 */
using UnityEngine;

public class StillManager_Gallery : StillManager
{
	[SerializeField] private TweenAlpha twaUI;
	[SerializeField] private TweenAlpha twaStillBass;
	private GameObject	ExStill;
	/// <summary>
	/// While true, the next ordinary still resets the zoom buttons to zoom-in; closeStill sets it
	/// back to true.
	/// </summary>
	private bool StillInitSetting = true;

	/// 表示設定
	public void StillManager_Active( bool mEnable )
	{
		twaUI.ResetToBeginning();
		twaStillBass.ResetToBeginning();
		if (mEnable) {
			twaUI.PlayForward();
			twaStillBass.PlayForward();
		}
		else {
			closeStill();
		}
		// The tweens are reset before activation so each opening fades in from the start.
		this.gameObject.SetActive(mEnable);
	}
	
	/// 静止画を開く
	public void OpenStill( string mBaseImg, string mImg2 = "" ){
		if (string.IsNullOrEmpty(mBaseImg)) { return; }

		// Exact matches map "op" to 0, "still02" to 1 and "still14" to 2; any other name gives -1.
		int	exType = ExceptionStillCheck(mBaseImg);

		if (0 > (exType)) {												// 静止画
			if (StillInitSetting) {
				this.transform.Find("UI/BtnZoomIn").gameObject.SetActive(true);	// ✚
				this.transform.Find("UI/BtnZoomOut").gameObject.SetActive(false);	// ー
				StillInitSetting = false;
			}
			uitImg1Bass.mainTexture = LoadStillImage(mBaseImg);
			if (!string.IsNullOrEmpty(mImg2)) {
				uitImg2.mainTexture = LoadStillImage(mImg2);
			}
			else {
				uitImg2.mainTexture = null;
			}
			uitImg3.mainTexture = null;
			return;
		}
		else {																// 特殊描画
			this.transform.Find("UI/BtnZoomIn").gameObject.SetActive(false);	// ✚
			this.transform.Find("UI/BtnZoomOut").gameObject.SetActive(false);	// ー

			// Destroys the previous animated still before the new one is created.
			closeStill();
			switch (exType) {
			case 0: break;
			case 1:
				ExStill = MyLib.MyMethod.setInstantiate("Production/still02_anime");
				this.transform.Find("ExStillPanel/ExStillObj").transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 2:
				ExStill = MyLib.MyMethod.setInstantiate("Production/still14_anime");
				// The still14 animation sits 210 units lower in the panel.
				this.transform.Find("ExStillPanel/ExStillObj").transform.localPosition = new Vector3(0, -210, 0);
				break;
			}

			// After parenting, scale and position are reset so the prefab fits the panel's holder.
			ExStill.transform.parent		= this.transform.Find("ExStillPanel/ExStillObj");
			ExStill.transform.localScale	= Vector3.one;
			ExStill.transform.localPosition = Vector3.zero;
		}
	}

	public void closeStill() {
		StillInitSetting = true;
		uitImg1Bass.mainTexture = null;
		uitImg2.mainTexture		= null;
		uitImg3.mainTexture		= null;

		if (null != ExStill) {
			Destroy(ExStill);
			ExStill = null;
		}
	}

	private int ExceptionStillCheck(string mStillName)
	{
		string[] exList	= {
		"op",																// OP
		"still02",															// 特殊描画
		"still14"															// 特殊描画
		};
		for (int i = 0; i < exList.Length; i++) {
			if (0 == exList[i].CompareTo(mStillName)) {
				return i;
			}
		}
		return -1;
	}
}
