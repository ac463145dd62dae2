/*
 * Destroys a given object or this component's own object, then asks Unity to unload assets that
 * are no longer referenced.
 */
using UnityEngine;

public class DestoryObj : MonoBehaviour {

    public void destoryObj(GameObject t)
    {
        Destroy(t);
        t = null;
        Resources.UnloadUnusedAssets();
    }

    public void SelectDestoryObj() 
    {
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
    }
}
