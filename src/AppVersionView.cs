/*
 * Sets the UILabel on this object, if present, to the version tag followed by Application.version
 * when the component starts.
 */
using UnityEngine;

public class AppVersionView : MonoBehaviour {

	// Label tag
	private const string stViewVersion = "Version ";

	// "Version : 2.0.10″
	public static string AppVersionDebug = "1.0.0";

	// Use this for initialization
	void Start () {
		UILabel tUILabel = transform.GetComponent<UILabel> ();
		if (null != tUILabel) {
			tUILabel.text = stViewVersion + Application.version;
		}
	}
}
