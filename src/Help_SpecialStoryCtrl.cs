/*
 * Sets up the special story help popup. Start loads the SpecialStory CSV into the title and main
 * labels, then styles the sample and shop buttons from whether the Stage 8 true route has ended
 * and whether either special purchase key is 1. Button clicks pass an integer on to
 * Evcallbacks_Int.
 */
using System;
using UnityEngine;
using MyLibCSV;

public class Help_SpecialStoryCtrl : ExtendedMonoBehaviour {
	
	#region - Singleton -
	#endregion
	
	#region - Enum -
	#endregion
	
	#region - SerializeField -
	#endregion
	
	#region - Public & Property -
	#endregion
	
	#region - Private & Protected -
	private string[,] sCSVAry;
	public UILabel uilTitle;
	public UILabel uilMain;
	public GameObject goBtnSample;
	public GameObject goBtnShop;
	public GameObject goPurchased;
	public GameObject goAbout;
	/// <summary>
	/// Set by ShopButtonHide. When true, sampleBtnCtrl skips all shop button styling, so the flag
	/// must be set before Start for that to apply.
	/// </summary>
	private bool bShopButtonHide = false;
	#endregion
	
	#region - Function -
	#region - MonoBehaviour -
	void Start () {
	    sCSVAry = AppManager.instance.LoadCSV("SpecialStory", true);
		
		uilTitle.text = CSVMethod._GetTextData_Row(ref sCSVAry, "Help_SpecialStoryIndex", 1, 0, true);
		uilMain.text = CSVMethod._GetTextData_Row(ref sCSVAry, "Help_SpecialStoryMain", 1, 0, true);

    	sampleBtnCtrl();

    }
	#endregion
	
	#region - UI Mothod -
	
	/// <summary>
	/// Passing true hides Btn_shop and moves Btn_sample to x 110; passing false only clears the
	/// flag and does not bring the shop button back.
	/// </summary>
	public void ShopButtonHide(bool mHideFlg){
		bShopButtonHide = mHideFlg;
		
		if(bShopButtonHide){
			transform.Find("PopUpBase/Btn_shop").gameObject.SetActive(false);
			transform.Find("PopUpBase/Btn_sample").localPosition = new Vector3(110f, -88.5f, 0f);

        }
		
	}
	/// <summary>
	/// The sample button has three states. If the route has not ended, it is unclickable at alpha
	/// 130 and goAbout is shown. If the route has ended but nothing is purchased, it is clickable
	/// at full colour and goAbout is hidden. If ended and purchased, the Btn_sample object found by
	/// path is hidden. Unless hidden, the shop button is dimmed with the purchased marker once
	/// bought, and active at full colour otherwise.
	/// </summary>
	private void sampleBtnCtrl()
	{
		bool endFlg = AppManager.instance.CheckEndFlg_Stage8_TrueRoute();
		bool purchased = ( PPManager.instance.GetInt ("Purchased.SpecialStory", 0) == 1 || PPManager.instance.GetInt ("Purchased.SpecialSet", 0) == 1 );
		Color32 unlockColor = new Color32(255,255,255,130);
		Color32 normalColor = new Color32(255,255,255,255);

		if(endFlg){
			if(!purchased){
				goBtnSample.GetComponent<BoxCollider>().enabled = true;
				goBtnSample.GetComponent<UIButtonColor>().defaultColor = normalColor;
				goBtnSample.GetComponent<UISprite>().color = normalColor;

				goAbout.SetActive(false);

            }else{
				transform.Find("PopUpBase/Btn_sample").gameObject.SetActive(false);

            }
		}else{
			goBtnSample.GetComponent<BoxCollider>().enabled = false;
			goBtnSample.GetComponent<UIButtonColor>().defaultColor = unlockColor;
			goBtnSample.GetComponent<UISprite>().color = unlockColor;

			goAbout.SetActive(true);
		}

		if(!bShopButtonHide){
			if(purchased){
				goBtnShop.GetComponent<BoxCollider>().enabled = false;
				goBtnShop.GetComponent<UIButtonColor>().defaultColor = unlockColor;
				goBtnShop.GetComponent<UISprite>().color = unlockColor;
				
				goPurchased.SetActive(true);

			}else{
				goBtnShop.GetComponent<BoxCollider>().enabled = true;
				goBtnShop.GetComponent<UIButtonColor>().defaultColor = normalColor;
				goBtnShop.GetComponent<UISprite>().color = normalColor;
				
				goPurchased.SetActive(false);
            }
		}
	}
	
	#endregion
	
	#region - Button Method -
	protected void Btn_Click(int iflg){
		if(null!=Evcallbacks_Int){
			Evcallbacks_Int(iflg);
		}
	}
	#endregion
	#endregion
}
