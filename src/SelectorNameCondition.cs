/*
 * Filters results by GameObject names, ignoring case. The parent-word pass keeps only results
 * whose parent's name contains one of parentKeyWords. The except pass then removes names
 * containing any selfExceptWords entry, and the expect pass keeps only names containing one of
 * selfExpectWords. Reset only links the selector and leaves its search type as it was.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectorNameCondition : SelectorCondition
{
    public List<string> parentKeyWords = new List<string>();
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();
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
        if (parentKeyWords.Count > 0)
        {
            // Example: parent words ["wheel"] keep a child of "FrontWheel" and remove a child of
            // "Body".
            CullObjectByParentName(parentKeyWords);
        }
        for (int i = 0; i < selfExceptWords.Count; i++)
        {
            CullObjectByExceptSelfName(selfExceptWords[i]);
        }
        if (selfExpectWords.Count > 0)
        {
            CullObjectByExpectSelfName(selfExpectWords);
        }
    }
    void CullObjectByExceptSelfName(string exceptWord)
    {
        if (!string.IsNullOrEmpty(exceptWord))
        {
            for (int i = 0; i < targetSelector.results.Count; i++)
            {
                // Both sides are upper-cased, so except word "arm" removes an object named
                // "LeftARM".
                if (targetSelector.results[i].name.ToUpper().Contains(exceptWord.ToUpper()))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    void CullObjectByParentName(List<string> parentWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            // Results without a parent, such as scene roots, are never removed by this pass.
            if (targetSelector.results[i].transform.parent != null)
            {
                bool remove = true;
                for (int j = 0; j < parentWords.Count; j++)
                {
                    if (targetSelector.results[i].transform.parent.name.ToUpper().Contains(parentWords[j].ToUpper()))
                    {
                        remove = false;
                        break;
                    }
                }
                if (remove)
                {
                    targetSelector.results.RemoveAt(i);
                    // Stepping i back re-checks the entry that moved into slot i.
                    i--;
                }
            }
        }
    }
    void CullObjectByExpectSelfName(List<string> expectWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            bool remove = true;
            for (int j = 0; j < expectWords.Count; j++)
            {
                // An empty expected word matches every name, so it keeps all results.
                if (targetSelector.results[i].name.ToUpper().Contains(expectWords[j].ToUpper()))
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
