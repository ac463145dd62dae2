/*
 * The host's step from InitApp to Title. Nothing in the game's code leaves InitApp (SM_InitApp is
 * empty): once the managers InitApp holds have run their Start (one frame on), this asks
 * SceneLoadManager for the title, the way every other scene change goes.
 */
using System.Collections;
using UnityEngine;

public class ToTitle : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return null;
		SingletonMB<SceneLoadManager>.Instance.LoadScene_Title();
	}
}
