// Stand-in for Unity's standard-asset image effects (UnityStandardAssets.ImageEffects): camera
// components that would blur, tint sepia or darken the screen edges. Nothing is drawn; each is a
// plain component that keeps its values and its enabled state.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
		public float blurSize;
	}

	public class SepiaTone : MonoBehaviour { }

	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity;
	}
}
