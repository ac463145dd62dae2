/*
 * Each frame, moves toward goAim's x and y by at most Speed times the frame time.
 */
using UnityEngine;

public class Homing : MonoBehaviour {

	public GameObject goAim;

	public float Speed;

	void Start () {

	}

	void Update () {
		transform.position = Vector2.MoveTowards(transform.position, new Vector2(goAim.transform.position.x,goAim.transform.position.y), Speed * Time.deltaTime);
	}
}
