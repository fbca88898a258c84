/*
 * Keeps only results whose GameObject has a component named targetComponentName, or, when
 * expectComponent is false, lacks one. Reset makes the selector search Transforms, so every object
 * under the roots is a candidate.
 */
using ExtensityMethodLibrary;
using UnityEngine;

public class SelectorComponentCondition : SelectorCondition
{
    public bool expectComponent;

    public string targetComponentName = "Collider";
    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Transform";
    }
    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        // The library helper runs on the results before each entry's transform is read.
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Transform tmpT = targetSelector.results[i].transform;

            if (CheckComponentWithRequire(tmpT, targetComponentName, expectComponent))
            {
                continue;
            }
            // Stepping i back re-checks the entry that moved into slot i after the removal.
            targetSelector.results.RemoveAt(i);
            i--;
        }
    }

    public bool CheckComponentWithRequire(Transform target, string componentName, bool requireFlag)
    {
        // Example: with "Collider" and requireFlag true, an object with a BoxCollider stays. With
        // requireFlag false, only objects without any Collider stay.
        return (requireFlag && target.GetComponent(componentName) != null) || (!requireFlag && target.GetComponent(componentName) == null);
    }
}
