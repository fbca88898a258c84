/*
 * Builds the level-select screen from the LevelData entries whose belongscene matches the user's
 * nowScene. It asks maker for one icon per matching key, then sets each icon's level number, star
 * count and lock state. Back returns to Garage through the Loading scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {

    public LevelListMaker maker;
    public SelectType1 pageSelect;
    void Start()
    {
        // Matching keys keep the order from GetKeysBySchema, and icon i is filled from
        // realKeys[i].
        List<string> realKeys = new List<string>();
        List<string> datakeys = Main.Sington().GetKeysBySchema("LevelData");
        foreach (string key in datakeys)
        {
            GDELevelDataData data;
            GDEDataManager.DataDictionary.TryGetCustom(key, out data);
            if (data.belongscene == Main.Sington().GetUserData().nowScene)
            {
                realKeys.Add(key);
            }            
        }
        List<GameObject> levelIcons = maker.MakeList(realKeys.Count);
        for (int i = 0; i < levelIcons.Count; i++)
        {
            GDELevelDataData data;
            GDEDataManager.DataDictionary.TryGetCustom(realKeys[i], out data);
            // The level number is the key with its first five characters removed, so level12 gives
            // 12, and a key not shaped like that makes int.Parse throw.
            levelIcons[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            levelIcons[i].GetComponent<LevelIcon>().starCount = data.nowStars;
            if (!data.isunlcok)
            {
                levelIcons[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                levelIcons[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }
    }

    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
