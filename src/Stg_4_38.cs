/// <summary>
/// Stage with an empty constructor and start hook; StageBase supplies everything.
/// </summary>
public class Stg_4_38 : StageBase
{

	//コンストラクタ
	public Stg_4_38 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
			
	}
	
}
