using UnityEngine;



public class CreateBackground : MonoBehaviour {
}
