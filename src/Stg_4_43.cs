/// <summary>
/// Stage that only declares an empty constructor; StageBase supplies everything.
/// </summary>
public class Stg_4_43 : StageBase
{

	//コンストラクタ
	public Stg_4_43 ()
	{
		
	}
}
