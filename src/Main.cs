/*
 * Wraps the GameDataEditor store, initialized from gde_data on Awake, and offers lookups by
 * schema, level number, current car and user record. Sington hands out one instance on a
 * persistent GameObject named Main. Update opens an ExitGame prompt with an interstitial ad when
 * Escape is pressed outside the Loading and ingame scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using GameDataEditor;


public class Main : MonoBehaviour {
    public int nowLevel = 1;
    public int nowCoins;
    static Main mainSington;
    void Awake()
    {
        GDEDataManager.Init("gde_data");
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> values;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out values);
        return values;
    }

    /// <summary>
    /// Returns one entry per key in schema key order, and T must be a GDE data class with a
    /// parameterless constructor.
    /// </summary>
    public List<T> GetAnyData<T>(string name) where T:IGDEData,new()
    {
        List<T> datas = new List<T>();
        List<string> keys = Sington().GetKeysBySchema(name);
        for (int i = 0; i < keys.Count; i++)
        {
            T data;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            datas.Add(data);
        }
        return datas;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        GDELevelDataData getData;
        // Level keys are "level" plus the number, so levelIndex 3 reads level3.
        GDEDataManager.DataDictionary.TryGetCustom("level" + levelIndex, out getData);
        return getData;
    }

    public GDECarData GetNowCarData()
    {
        GDECarData getData;
        // The current car is found by the key stored in the user record's nowcar field.
        GDEDataManager.DataDictionary.TryGetCustom(GetUserData().nowcar, out getData);
        return getData;
    }


    public GDEUserDataData GetUserData()
    {
        GDEUserDataData getData;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out getData);
        return getData;
    }

	void Update () {
       
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "Loading" ||
                Application.loadedLevelName == "ingame")
                return;
            // The name check stops repeated Escape presses from opening a second prompt, and the
            // rename is needed because Instantiate appends (Clone).
            if (GameObject.Find("ExitGame")==null)
            {
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
                GameObject go = Instantiate(Resources.Load("ExitGame")) as GameObject;
                go.name = "ExitGame";
            }
        }
    }

    /// <summary>
    /// The instance is created and stored on the first call, and AddComponent runs Awake at once,
    /// so the data store is initialized before the caller uses it.
    /// </summary>
    public static Main Sington()
    {
        if (mainSington != null)
        {

            return mainSington;
        }
        else
        {
            GameObject go = new GameObject();
            go.name = "Main";
            DontDestroyOnLoad(go);
            mainSington = go.AddComponent<Main>();
            return mainSington;
        }
    }
}
