using UnityEngine;

public class chkDestroyStartTalk : MonoBehaviour {

	public bool bNonTalk = false;
	// Use this for initialization
	void Start () {
	}
}
