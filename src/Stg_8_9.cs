/*
 * On start, shows two station overlays, then adds item_hellkey if its stored int is 1, or else
 * item_kirikopuzzle if that int is 1.
 */
using UnityEngine;

public class Stg_8_9 : StageBase {
	protected override void vir_Start() {
		setBgObj("bg_station_bussinessman", true);
		setBgObj("bg_station_atori", true);
		if (PPManager.instance.GetInt("item_hellkey", 0) == 1) {
			this.listStrItem.Add("item_hellkey");
		} else if (PPManager.instance.GetInt("item_kirikopuzzle", 0) == 1) {
			this.listStrItem.Add("item_kirikopuzzle");
		}
	}
}
