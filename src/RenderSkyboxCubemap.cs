/*
 * Renders the camera's view into a cubemap and assigns it to a texture property on each listed
 * material, once from the context menu or every frame when realtime is enabled.
 */
using UnityEngine;

public class RenderSkyboxCubemap : MonoBehaviour 
{
    public bool useRealtimeReflection;
    public Camera renderCamera;    
    public Cubemap cubemap;

    public int textureSize = 128;
    public TextureFormat targetFormat = TextureFormat.RGB24;
    public Material[] targetMaterials;
    /// <summary>
    /// These names pair by index with targetMaterials, so this array must be at least as long.
    /// </summary>
    public string[] targetProprotyNames;


	// Use this for initialization
	void Start () 
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
        if (useRealtimeReflection)
        {
            RenderCubemap();
        }
        
    }

    [ContextMenu("RenderCubemap")]
    void RenderCubemap()
    {
        //在动态改变分辨率的时候，由于运行时依然持有之前的引用，并不会更改
        //添加更改分辨率的方式为，诗人将上一次的给销毁，然后在创建一张新纹理
        if(cubemap!=null && (cubemap.format!=targetFormat || cubemap.width!=textureSize))
        {
            // The reference is dropped rather than resized, so the next check builds a texture
            // with the new settings.
            cubemap = null;
        }
        if(cubemap ==null)
        {
            cubemap = new Cubemap(textureSize, targetFormat, false); 
        }
        // renderCamera must be assigned, because it is used without a null check.
        renderCamera.RenderToCubemap(cubemap);

        for (int i = 0; i < targetMaterials.Length; i++)
        {
            if (targetMaterials[i] != null)
            {
                // Null material slots are skipped, but their property names still keep their
                // index.
                targetMaterials[i].SetTexture(targetProprotyNames[i], cubemap);
            }
        }
    }
}
