/*
 * Stage 3_15: played wholly from its scenario CSV by StageBase, with no code of its own.
 */
public class Stg_3_15 : StageBase
{
	//コンストラクタ
	public Stg_3_15 ()
	{
		
	}
}
