/*
 * Stage logic for the cliff scene. When talk SA1 ends, it switches to battle music, spawns the
 * cliff production and switches the file menu to its item tab. After that, using an item on the
 * background reports either a hit or a miss to the production.
 */
using UnityEngine;

public class Stg_8_19 : StageBase {
	private GameObject goCliff;

	private bg_pmcliff cliffMng;

	protected override void vir_Start(){
		vir_setAudio();
	}

	protected override void vir_setAudio(){
		AudioManager.instance._SetData_BGM ("battle");
		AudioManager.instance._SetData_SE ("bashi");
		AudioManager.instance._SetData_SE ("miss");
	
	}

	public void gotoGameOver(float fTime){
		StartCoroutine(scStartGameOver("2",fTime));
	}

	protected override bool chkSpecialAction(string strTarget){
		switch(strTarget){
		case "background":
			// Spawned objects carry the (Clone) suffix, so this matches the instantiated white
			// umbrella item.
			if(strSelectItemName == "item_umbrellawhite(Clone)"){
				AudioManager.instance._Play("bashi");
				cliffMng.stopCountDown_Correct();
				ctrAdvTalk("TeijiSuccess_item_umbrellawhite", -1);
			}else if(strSelectItemName == string.Empty){
				// With no item selected, the background tap is consumed and nothing happens.
				return true;
			}else if(strSelectItemName != "item_umbrellawhite(Clone)"){
				AudioManager.instance._Play("miss");
				cliffMng.stopCountDown_Miss();
			}

			return true;
		}
		
		return false;
	}	

	protected override void vir_EndTalkOption(string mCommand){
		switch(mCommand){
		case "SA1":
			AudioManager.instance._Stop("zetubou");
			AudioManager.instance._Play("battle");
			MyLib.MyMethod.setObj("Production/bg_pmcliff", "Top", ref goCliff);
			cliffMng = goCliff.GetComponent<bg_pmcliff>();
			
			GC_GameManager.goFileMenu.transform.Find("fileBar/item").gameObject.SetActive(true);
			GC_GameManager.goFileMenu.transform.Find("fileBar/item/on").gameObject.SetActive(true);
			GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.SetActive(false);
			break;
		}
	}
}
