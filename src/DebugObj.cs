/*
 * Deactivates its own GameObject in Awake, whatever DebugObjView is set to.
 */
using UnityEngine;

public class DebugObj : MonoBehaviour {

	// 開発者のみの閲覧フラグ
	public bool DebugObjView = true;

	void Awake(){

		gameObject.SetActive (false);
	}
}
