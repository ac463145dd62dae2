/*
 * Counts effectDuration down from each enable, then stops the particle system with its children
 * and disables any CFX_Demo_Translate on the object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float d;
	
	
	
	void OnEnable()
	{
		d = effectDuration;
	}
	
	
	// Update is called once per frame
	void Update()
	{
		if (d > 0f) {
			d -= Time.deltaTime;
			if (d <= 0f) {
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translator = gameObject.GetComponent<CFX_Demo_Translate>();
				if(translator != null)
				{
					translator.enabled = false;
				}
			}
		}
	}
}
