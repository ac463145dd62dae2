/*
 * Applies a serialized sorting layer name and order to every Renderer on the object. It does this
 * in Awake, and in OnValidate when inspector values change. ExecuteInEditMode lets Awake run in
 * the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
	
	[SortingLayerAttribute]
	[SerializeField] private string layerName = "Default";
	[SerializeField] private int orderInLayer = 0;
	
	private Renderer _renderer;
	
	void Awake() {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
	
	void OnValidate() {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
	
	public string LayerName
	{
		get { return layerName; }
		set 
		{
			layerName = value;
			foreach (Renderer renderer in GetComponents<Renderer>()) {
				renderer.sortingLayerName = layerName;
			}
		}
	}
	public int OrderInLayer
	{
		get { return orderInLayer; }
		set 
		{ 
			orderInLayer = value;
			foreach (Renderer renderer in GetComponents<Renderer>()) {
				renderer.sortingOrder = orderInLayer;
			}
		}
	}
}

class SortingLayerAttribute : PropertyAttribute {
	
}
