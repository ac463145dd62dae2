/*
 * Starts a power gauge and sends question 1 to a handler with an empty body, so presenting an item
 * has no effect here.
 */
using UnityEngine;

public class Stg_7_17: StageBase
{
	public Stg_7_17 ()
	{
	}

	protected override void vir_Start()
	{
		setPowerGauge ();
	}

	protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
	{
		switch (iQuestionNum) 
		{
		case 1:
			setTeijiItem1 (strTargetItem);
			break;
		}
	}

	private void setTeijiItem1(string strTargetItem)
	{

	}
}
