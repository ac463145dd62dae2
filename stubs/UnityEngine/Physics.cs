// Stand-in for the Unity engine's physics types the game uses: Collider and BoxCollider. There is
// no physics here; a collider holds whether it is on (taps reach only objects whose collider is on,
// see UICamera.Tap) and a box collider its centre and size.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }
	}
}
