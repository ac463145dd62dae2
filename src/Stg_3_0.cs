/*
 * Declares a stage that adds nothing to StageBase.
 */
using UnityEngine;

public class Stg_3_0 : StageBase {
	public Stg_3_0() {
		
	}
}
