/// <summary>
/// Declares a stage that adds only an empty constructor to StageBase.
/// </summary>
public class Stg_4_7 : StageBase
{
	//コンストラクタ
	public Stg_4_7 ()
	{
		
	}
}
