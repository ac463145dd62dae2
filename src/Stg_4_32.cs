/// <summary>
/// Stage that sets up the power gauge on start and judges question 1 notebook presentations by
/// playing a success or a wrong talk; other question numbers do nothing.
/// </summary>
public class Stg_4_32 : StageBase
{

	//コンストラクタ
	public Stg_4_32 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
		setPowerGauge ();		
	}
	
	//手帳選択肢
	protected override void vir_setTeijiItem(string strTargetItem , int iQuestionNum)
	{
		//問１
		if(iQuestionNum == 1){
			setTeijiItem1(strTargetItem);
		
		//問２
		}else{
			
		}
	}
	
	private void setTeijiItem1(string strTargetItem)
	{
		// For example, "TeijiSuccess" + "_" + "item_babyPhoto" gives the first case.
		string strKey = strFileTeijiCommond+"_"+strTargetItem;
		
		switch(strKey)
		{
		case "TeijiSuccess_item_babyPhoto":
			closeFooterMenu(new string[]{"File",string.Empty});
			ctrAdvTalk("TeijiSuccess_item_babyPhoto");
			break;
		
		case "TeijiSuccess_item_kyokoletter":
			closeFooterMenu(new string[]{"File",string.Empty});
			ctrAdvTalk("TeijiSuccess_item_kyokoletter");
			break;
			
		// Any other key, including one whose prefix is not TeijiSuccess, closes the File menu and
		// plays TeijiWrong.
		default:
			closeFooterMenu(new string[]{"File",string.Empty});
			ctrAdvTalk("TeijiWrong");
			break;
		}		
	}
}
