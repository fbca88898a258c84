/*
 * Extension helpers for GameObjects and lists: pruning destroyed entries, finding components by
 * type name, setting a layer down a hierarchy and testing a layer against a mask. The methods
 * share no state.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            // Because T is constrained to UnityEngine.Object, == uses Unity's Object equality, so
            // destroyed objects count as null and are removed along with real nulls.
            list.RemoveAll(item => item == null);
        }

        public static Component[] GetComponentsInChildren(this GameObject go, string typeName, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            foreach (Component component in go.GetComponentsInChildren<Component>(includeInactive))
            {
                // Walks up the base types, so a name matches the component's own class or any
                // ancestor; the break keeps one component from being added twice.
                for (System.Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    if (type.Name == typeName)
                    {
                        result.Add(component);
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        public static void SetGameObjectLayer(this GameObject go, int layer, bool includeChildren)
        {
            go.layer = layer;
            if (includeChildren)
            {
                foreach (Transform child in go.transform)
                {
                    child.gameObject.SetGameObjectLayer(layer, true);
                }
            }
        }

        public static bool IsInLayerMask(this GameObject go, LayerMask mask)
        {
            // Example: layer 3 gives bit 8, and a mask of value 12 (bits 4 and 8) contains it, so
            // the result is true.
            return (mask.value & (1 << go.layer)) != 0;
        }
    }
}
