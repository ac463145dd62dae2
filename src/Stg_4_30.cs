/// <summary>
/// Declares a stage whose start hook is empty, adding nothing to StageBase.
/// </summary>
public class Stg_4_30 : StageBase
{

	//コンストラクタ
	public Stg_4_30 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
			
	}
	
}
