/*
 * Keeps one input blocker per scene, reached through the static instance; Awake builds it hidden
 * and OnDestroy removes it, so callers may toggle it only while this component is alive.
 */
using UnityEngine;

public class RayBlock : MonoBehaviour
{
    [SerializeField] private GameObject ParentUIRoot = null;
    [SerializeField] private GameObject InstRayBlock = null;
    public static RayBlock instance;
    private GameObject ObjRayBlock;

    private void Awake()
    {
        InstantiateRayBlock(true);
    }

    private void OnDestroy()
    {
        InstantiateRayBlock(false);
    }

    private void InstantiateRayBlock(bool view)
    {
        if (view)
        {
            instance = this;
            // Built from InstRayBlock and placed under ParentUIRoot through the MyLib helpers,
            // then hidden so the scene starts touchable.
            ObjRayBlock = MyLib.MyMethod.setInstantiate(ref InstRayBlock);
            MyLib.MyMethod.setParrent(ref ObjRayBlock, ref ParentUIRoot);
            RayBlockActive(false);
        }
        else
        {
            instance = null;
            if (null != ObjRayBlock)
            {
                Destroy(ObjRayBlock);
                ObjRayBlock = null;
            }
        }
    }

    public void RayBlockActive(bool view)
    {
        ObjRayBlock.SetActive(view);
    }
	
	public void SetActive(bool view){
		ObjRayBlock.SetActive(view);
	}

	public bool RayBlockActive()
	{
		// Reports the blocker's own active flag, ignoring whether its parent is active.
		return ObjRayBlock.activeSelf;
	}
}
