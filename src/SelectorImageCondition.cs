/*
 * Filters Image results by sprite. It first removes every image whose sprite is in exceptSprites.
 * Then, only if expectSprites has entries, it keeps just the images whose sprite is in that list.
 * Example: sprites [A, B, C] with except [A] and expect [B] leave [B].
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectorImageCondition : SelectorCondition
{

    public List<Sprite> exceptSprites = new List<Sprite>();
    public List<Sprite> expectSprites = new List<Sprite>();

    public override void Reset()
    {
        base.Reset();
        // The selector is switched to Image so each result can be cast as Image below.
        targetSelector.targetTypeName = "Image";
    }
    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptSprites.Count; i++)
        {
            // Each excluded sprite takes its own full pass over the results. A null entry removes
            // the images that have no sprite.
            CullObjectByExceptSprite(exceptSprites[i]);
        }
        if (expectSprites.Count > 0)
        {
            // An empty expect list is skipped, which means no whitelist rather than removing
            // everything.
            CullObjectByExpectSprite(expectSprites);
        }
    }

    void CullObjectByExceptSprite(Sprite exceptSprite)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Image tmpImage = targetSelector.results[i] as Image;
            if (tmpImage.sprite == exceptSprite)
            {
                targetSelector.results.RemoveAt(i);
                // Stepping i back re-checks the entry that moved into slot i.
                i--;
            }
        }
    }
    void CullObjectByExpectSprite(List<Sprite> expectSpriteList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Image tmpImage = targetSelector.results[i] as Image;
            bool remove = true;
            for (int j = 0; j < expectSpriteList.Count; j++)
            {
                if (tmpImage.sprite == expectSpriteList[j])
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
