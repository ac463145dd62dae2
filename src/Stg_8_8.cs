/*
 * On start, adds item_hellkey if its stored int is 1, otherwise adds item_kirikopuzzle if its int
 * is 1, and otherwise adds nothing.
 */
using UnityEngine;

public class Stg_8_8 : StageBase {
	protected override void vir_Start() {
		if (PPManager.instance.GetInt("item_hellkey", 0) == 1) {
			this.listStrItem.Add("item_hellkey");
		}
		else if (PPManager.instance.GetInt("item_kirikopuzzle", 0) == 1) {
			this.listStrItem.Add("item_kirikopuzzle");
		}
	}
}
