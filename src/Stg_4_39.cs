/// <summary>
/// Stage with an empty constructor and start hook; StageBase supplies everything.
/// </summary>
public class Stg_4_39 : StageBase
{

	//コンストラクタ
	public Stg_4_39 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
			
	}
	
}
