using UnityEngine;

// Used to make a 3D object render behind of in-front of a widget based on its depth.
public class UISortBehavior : MonoBehaviour {

	public UIWidget widgetInFrontOfMe;

	[System.NonSerialized]
	private Renderer m_renderer;

	void Awake () 
	{
		m_renderer = GetComponent<Renderer>();
	}
	
	void LateUpdate () {
	
		if (widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null) 
		{
			int iEmpty = widgetInFrontOfMe.drawCall.renderQueue-1;
			if (null != m_renderer) 
			{
				foreach (Material m in m_renderer.materials) 
				{
					m.renderQueue = iEmpty;
				}	// end foreach
			} 	// null != m_renderer
		} // end if
	}   // lateUpdate

}
