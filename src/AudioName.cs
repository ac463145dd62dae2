/*
 * Holds string constants used as audio names; the class has no behaviour.
 */
using UnityEngine;

public class AudioName : MonoBehaviour {

	public const string Button = "button";
	public const string Cancel = "cancel";
	public const string pin = "pin";
	public const string TicketPopUp = "pera";

}
