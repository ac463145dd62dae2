/*
 * Sets the shared material of every child particle system to render queue 3000 plus a layer
 * offset, so layer 2 gives queue 3002. Reset returns the offset to 0.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour 
{
	const int DefaultrenderQueue = 3000;

	[HideInInspector]
	public int p_RenderQueue;

	void Reset()
	{
		set_Layer(0);
	}
	
	public void set_Layer(int int_Layer)
	{
		p_RenderQueue = int_Layer;

		ParticleSystem[] gosAry = transform.gameObject.GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem mps in gosAry)
		{
			mps.GetComponent<Renderer>().sharedMaterial.renderQueue = DefaultrenderQueue + int_Layer;
			Debug.Log("material.renderQueue=" + mps.GetComponent<Renderer>().sharedMaterial.renderQueue);
		}
	}
}
