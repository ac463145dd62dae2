using UnityEngine;

public class TitleAnimatio_2 : TitleAnimatioManager {
	// Use this for initialization
	void Start () {
	
	}
}
