/*
 * Inspector fields naming a character's folder, body, eye and face files.
 */
using UnityEngine;

public class CharacterData : MonoBehaviour {
    public string stFileName_Folder;
    public string stFileName_Body;
    public string stFileName_Eye;
    public string[] stFileName_BodyFace;
}
