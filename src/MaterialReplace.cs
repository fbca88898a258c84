/*
 * Swaps materials on the renderers that the sibling SelectorRendererCondition's selector has
 * collected. Each oldMaterials[j] in a renderer's material slots becomes newMaterials[j], paired
 * by index. The results must be gathered first, for example with Cull Result With Research on the
 * condition.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SelectorRendererCondition))]
public class MaterialReplace : MonoBehaviour {

    public SelectorRendererCondition selector;

    public List<Material> oldMaterials = new List<Material>();
    public List<Material> newMaterials = new List<Material>();

    private void Reset()
    {
        selector = gameObject.GetComponent<SelectorRendererCondition>();
    }
    // Use this for initialization
    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    [ContextMenu("Replace")]
    public void Replace()
    {
        // Every entry is treated as a Renderer, so the selector should be searching for Renderer
        // components.
        List<Component> tmpResults = selector.targetSelector.results;
        for (int i = 0; i < tmpResults.Count; i++)
        {
            Renderer tmpRender = tmpResults[i] as Renderer;
            // Unity returns a copy of the array here, so the edits below only take effect once the
            // array is assigned back.
            Material[] tmpMatArray = tmpRender.sharedMaterials;

            for (int j = 0; j < oldMaterials.Count; j++)
            {
                // Pairs are applied in list order, so a later pair sees earlier swaps: A→B
                // followed by B→C leaves a slot that held A as C. newMaterials needs at least as
                // many entries as oldMaterials.
                ReplaceMaterial(ref tmpMatArray, oldMaterials[j], newMaterials[j]);
            }

            tmpRender.sharedMaterials = tmpMatArray;
        }
    }
    public void ReplaceMaterial(ref Material[] array ,Material oldMaterial,Material newMaterial)
    {
        // Every slot that equals oldMaterial is replaced, not only the first one.
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i]==oldMaterial)
            {
                array[i] = newMaterial;
            }
        }
    }
}
