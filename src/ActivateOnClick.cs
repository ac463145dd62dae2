/*
 * On an NGUI click, sets this object active or inactive according to state.
 */
using UnityEngine;

public class ActivateOnClick : MonoBehaviour {

	public bool state = true;

	void OnClick () {
		NGUITools.SetActive(gameObject, state);
	}
}
