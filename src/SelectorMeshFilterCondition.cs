/*
 * Filters MeshFilter results in four passes, each removing entries in place: excluded meshes,
 * expected meshes, excluded words in the shared mesh's name, and expected words in it. The expect
 * passes run only when their list has entries. A result must pass every active pass to stay. Names
 * are matched as case-sensitive substrings of the mesh asset's name, not the GameObject's.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;

public class SelectorMeshFilterCondition : SelectorCondition
{

    public List<Mesh> exceptMeshs = new List<Mesh>();
    public List<Mesh> expectMeshs = new List<Mesh>();

    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();
    public override void Reset()
    {
        base.Reset();
        // The selector is switched to MeshFilter so each result can be cast as MeshFilter below.
        targetSelector.targetTypeName = "MeshFilter";
    }
    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptMeshs.Count; i++)
        {
            // Meshes are compared by reference, so a different mesh asset with the same name does
            // not match.
            CullObjectByExceptMesh(exceptMeshs[i]);
        }
        if (expectMeshs.Count > 0)
        {
            CullObjectByExpectMesh(expectMeshs);
        }

        for (int i = 0; i < selfExceptWords.Count; i++)
        {
            // Example: mesh names "Wheel_L", "Wheel_R" and "Body" with except word "_L" and expect
            // word "Wheel" leave only "Wheel_R".
            CullObjectByExceptSelfName(selfExceptWords[i]);
        }
        if (selfExpectWords.Count > 0)
        {
            CullObjectByExpectSelfName(selfExpectWords);
        }
    }

    void CullObjectByExceptMesh(Mesh exceptMesh)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter tmpMeshFilter = targetSelector.results[i] as MeshFilter;
            if (tmpMeshFilter.sharedMesh == exceptMesh)
            {
                targetSelector.results.RemoveAt(i);
                // Stepping i back re-checks the entry that moved into slot i.
                i--;
            }
        }
    }
    void CullObjectByExpectMesh(List<Mesh> expectMeshList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter tmpMeshFilter = targetSelector.results[i] as MeshFilter;
            bool remove = true;
            for (int j = 0; j < expectMeshList.Count; j++)
            {
                if (tmpMeshFilter.sharedMesh == expectMeshList[j])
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

    void CullObjectByExceptSelfName(string exceptWord)
    {
        // Empty words are ignored, because every string contains the empty string and such a word
        // would remove everything.
        if (!string.IsNullOrEmpty(exceptWord))
        {
            for (int i = 0; i < targetSelector.results.Count; i++)
            {
                MeshFilter tmpMeshFilter = targetSelector.results[i] as MeshFilter;
                if (tmpMeshFilter.sharedMesh.name.Contains(exceptWord))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    void CullObjectByExpectSelfName(List<string> expectWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter tmpMeshFilter = targetSelector.results[i] as MeshFilter;

            bool remove = true;
            for (int j = 0; j < expectWords.Count; j++)
            {
                // Unlike the except pass, empty words are not filtered out here, so an empty
                // expected word matches every name and keeps all results.
                if (tmpMeshFilter.sharedMesh.name.Contains(expectWords[j]))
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
}
