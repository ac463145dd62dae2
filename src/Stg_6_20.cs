/*
 * Adds a white fade-in effect under GC_GameManager.goTopObj when the talk reaches CustomizeFunc00.
 * When the SA1 talk ends, the effect is destroyed if it still exists.
 */
using UnityEngine;

public class Stg_6_20 : StageBase
{
	/// <summary>
	/// Holds the fade effect between the two talk hooks; it is null until CustomizeFunc00 runs.
	/// </summary>
	GameObject goWhiteFade;
	protected override void vir_Start()
	{

	}
	protected override void vir_NextTalk( string strText ) {
		switch ( strText ) {
		case "CustomizeFunc00" :
			goWhiteFade = MyLib.MyMethod.setInstantiate( "Effect/WhiteFadeIn" );
			MyLib.MyMethod.setParrent( ref goWhiteFade, ref GC_GameManager.goTopObj );
			break;
		}
	}
	protected override void vir_EndTalkOption( string mCommand ) {
		switch ( mCommand ) {
		case "SA1" :
			if ( goWhiteFade ) {
				MyLib.MyMethod.setDestroyObj( goWhiteFade );
			}
			break;
		default :
			break;
		}
	}
}
