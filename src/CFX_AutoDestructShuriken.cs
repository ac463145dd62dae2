/*
 * Polls every half second after enable; once the system and its children are no longer alive, the
 * object is deactivated if OnlyDeactivate is set and destroyed otherwise.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}


	IEnumerator CheckIfAlive ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);


			if(!this.GetComponent<ParticleSystem>().IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
				{
					GameObject.Destroy(this.gameObject);
				}
				break;
			}
		}
	}
}
