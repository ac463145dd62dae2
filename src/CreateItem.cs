using UnityEngine;



public class CreateItem : MonoBehaviour {
}
