/*
 * Filters Renderer results by what their material slots hold, in six passes run in this order:
 * excluded and expected materials, textures read from texturePropertyName, then shaders. A
 * renderer counts as holding something when any one of its slots matches. An except pass removes
 * it on such a match, and an expect pass keeps it only if it matches at least one list entry.
 * Expect lists that are empty are skipped rather than removing everything. Each pass removes
 * entries in place, so a renderer must pass every active pass to stay. MaterialReplace reads the
 * resulting list.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectorRendererCondition: SelectorCondition
{
    public List<Material> exceptMaterials = new List<Material>();
    public List<Material> expectMaterials = new List<Material>();
    public List<Texture> exceptTextures = new List<Texture>();
    public List<Texture> expectTextures = new List<Texture>();
    public List<Shader> exceptShaders = new List<Shader>();
    public List<Shader> expectShaders = new List<Shader>();
    /// <summary>
    /// Texture property read from each material by both texture passes. The default is the standard
    /// main texture slot, and a different name must match a property of the shaders in use.
    /// </summary>
    public string texturePropertyName = "_MainTex";

    public override void Reset()
    {
        base.Reset();
        // The selector is switched to Renderer so each result can be cast as Renderer below.
        targetSelector.targetTypeName = "Renderer";
    }
    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptMaterials.Count; i++)
        {
            // A renderer removed by an earlier pass is not tested by later ones, so the lists
            // combine as AND.
            CullObjectByExceptMaterial(exceptMaterials[i]);
        }
        if (expectMaterials.Count > 0)
        {
            CullObjectByExpectMaterial(expectMaterials);
        }

        for (int i = 0; i < exceptTextures.Count; i++)
        {
            CullObjectByExceptTexture(texturePropertyName, exceptTextures[i]);
        }
        if (expectTextures.Count > 0)
        {
            // Example: a renderer whose only texture on the property is T stays when
            // expectTextures is [T, U], and is removed when it is [U].
            CullObjectByExpectTexture(texturePropertyName, expectTextures);
        }

        for (int i = 0; i < exceptShaders.Count; i++)
        {
            CullObjectByExceptShader(exceptShaders[i]);
        }
        if (expectShaders.Count > 0)
        {
            // Example: a renderer with materials using shaders S1 and S2 stays for expectShaders
            // [S2], but exceptShaders [S1] removes it, even though its other slot uses S2.
            CullObjectByExpectShader(expectShaders);
        }
    }
    void CullObjectByExceptMaterial(Material exceptMaterial)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            if (ContainTargetMaterial(targetRenderer, exceptMaterial))
            {
                targetSelector.results.RemoveAt(i);
                // Stepping i back re-checks the entry that moved into slot i.
                i--;
            }
        }
    }
    void CullObjectByExpectMaterial(List<Material> expectMaterialList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            bool remove = true;
            for (int j = 0; j < expectMaterialList.Count; j++)
            {
                if (ContainTargetMaterial(targetRenderer, expectMaterialList[j]))
                {
                    remove = false;
                    break;
                }
            }
            if (remove)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
    public bool ContainTargetMaterial(Renderer targetRenderer,Material targetMaterial)
    {
        bool flag = false;
        // Empty slots are not skipped here, so a null entry in the material lists matches any
        // renderer that has an empty slot.
        for (int k = 0; k < targetRenderer.sharedMaterials.Length; k++)
        {
            if (targetRenderer.sharedMaterials[k] == targetMaterial)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }
    void CullObjectByExceptTexture(string targetPropertyName,Texture exceptTexture)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            if (ContainTargetTexture(targetRenderer, targetPropertyName, exceptTexture))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
    void CullObjectByExpectTexture(string targetPropertyName, List<Texture> expectTextureList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            bool remove = true;
            for (int j = 0; j < expectTextureList.Count; j++)
            {
                if (ContainTargetTexture(targetRenderer,targetPropertyName, expectTextureList[j]))
                {
                    remove = false;
                    break;
                }
            }
            if (remove)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    public bool ContainTargetTexture(Renderer targetRenderer,string propertyName, Texture targetTexture)
    {
        bool flag = false;
        for (int k = 0; k < targetRenderer.sharedMaterials.Length; k++)
        {
            // Empty slots are skipped, since there is no material to read a texture from.
            if (targetRenderer.sharedMaterials[k] == null)
            {
                continue;
            }
            // A null entry in the texture lists matches any material whose property holds no
            // texture.
            if (targetRenderer.sharedMaterials[k].GetTexture(propertyName) == targetTexture)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }
    void CullObjectByExceptShader(Shader exceptShader)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            if (ContainTargetShader(targetRenderer, exceptShader))
            {
                targetSelector.results.RemoveAt(i);
                // Stepping i back re-checks the entry that moved into slot i.
                i--;
            }
        }
    }
    void CullObjectByExpectShader(List<Shader> expectShaderList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            bool remove = true;
            for (int j = 0; j < expectShaderList.Count; j++)
            {
                if (ContainTargetShader(targetRenderer,expectShaderList[j]))
                {
                    remove = false;
                    break;
                }
            }
            if (remove)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
    public bool ContainTargetShader(Renderer targetRenderer, Shader targetShader)
    {
        bool flag = false;
        for (int k = 0; k < targetRenderer.sharedMaterials.Length; k++)
        {
            if (targetRenderer.sharedMaterials[k] == null)
            {
                continue;
            }
            // Shaders are compared by reference, one material slot at a time.
            if (targetRenderer.sharedMaterials[k].shader== targetShader)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }
}
