/// <summary>
/// Declares a stage whose only start action is setting up the power gauge.
/// </summary>
public class Stg_4_34 : StageBase
{
	
	//コンストラクタ
	public Stg_4_34 ()
	{
		
	}

	//初期化
	protected override void vir_Start ()
	{
		setPowerGauge ();	
	}
	
}
