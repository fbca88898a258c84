/*
 * Filters results by tag and layer. Excluded tags are removed first, then, if expectTags has
 * entries, only results matching one of them stay. After that the layer masks apply: exceptLayers
 * removes objects on its layers and expectLayers keeps only objects on its layers. A mask with no
 * layers set turns its pass off.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;

public class SelectorTagAndLayerCondition : SelectorCondition
{
    public List<string> exceptTags = new List<string>();
    public List<string> expectTags = new List<string>();
    public LayerMask exceptLayers;
    public LayerMask expectLayers;
    public override void Reset()
    {
        base.Reset();
    }
    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptTags.Count; i++)
        {
            CullObjectByExceptTag(exceptTags[i]);
        }
        if (expectTags.Count > 0)
        {
            CullObjectByExpectTag(expectTags);
        }
        // A mask value of 0 means no layers are selected, so the pass is skipped instead of
        // matching nothing.
        if (exceptLayers.value != 0)
        {
            CullObjectByExceptLayer(exceptLayers);
        }
        if (expectLayers.value != 0)
        {
            // Example: expectLayers holding only layer 8 keeps just the objects on layer 8.
            CullObjectByExpectLayer(expectLayers);
        }
    }
    void CullObjectByExceptTag(string exceptTag)
    {
        // Empty tags are ignored, since every tag contains the empty string.
        if (!string.IsNullOrEmpty(exceptTag))
        {
            for (int i = 0; i < targetSelector.results.Count; i++)
            {
                // Tags match as case-sensitive substrings, so except tag "Enemy" also removes
                // objects tagged "EnemyBoss".
                if (targetSelector.results[i].tag.Contains(exceptTag))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    void CullObjectByExpectTag(List<string> expectTags)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            bool remove = true;
            for (int j = 0; j < expectTags.Count; j++)
            {
                // An empty expected tag matches every object, so it keeps all results.
                if (targetSelector.results[i].tag.Contains(expectTags[j]))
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

    void CullObjectByExceptLayer(LayerMask exceptLayer)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            // Layer membership is checked with the library's IsInLayerMask extension on the
            // result's GameObject.
            if (targetSelector.results[i].gameObject.IsInLayerMask(exceptLayer))
            {
                targetSelector.results.RemoveAt(i);
                // Stepping i back re-checks the entry that moved into slot i.
                i--;
            }
        }
    }
    void CullObjectByExpectLayer(LayerMask expectLayer)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            if (!targetSelector.results[i].gameObject.IsInLayerMask(expectLayer))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
}
