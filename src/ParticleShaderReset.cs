/*
 * On Awake, looks up the shader named by shaderStr and assigns it to the Renderer's shared
 * material, so every object using that material changes; if Shader.Find finds nothing, only a
 * warning is logged.
 */
using UnityEngine;

public class ParticleShaderReset : MonoBehaviour
{
    #region variables
    [SerializeField] string shaderStr;
    #endregion

    #region methods
    void Awake()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        // シェーダーの置き換えを行う
        Shader shader = Shader.Find(shaderStr);
        if(shader != null)
        {
            ps.GetComponent<Renderer>().sharedMaterial.shader = shader;
        }
        else
        {
            Debug.LogWarning(shaderStr + " シェーダーが見つかりません。");
        }
    }
    #endregion
}
