/*
 * One named skin option, holding its candidate prefabs with an equal-chance random pick among them
 * and a spawn density.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemSkinMember
{
    public string skinName;
    public GameObject[] skinList;
    public float density = 1f;

    public GameObject GetNewItem()
    {
        return skinList[UnityEngine.Random.Range(0, skinList.Length)];
    }
}
