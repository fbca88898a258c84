// Stand-in for the Game Data Editor plugin's runtime (no Asset Store plugin here): JSON data from Resources, changes saved in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameDataEditor
{
    public interface IGDEData
    {
        string Key { get; }
        void LoadFromDict(string key, Dictionary<string, object> dict);
    }

    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary;

        public static void Init(string dataFileName)
        {
            DataDictionary = new Dictionary<string, object>();
            string text = Resources.Load<TextAsset>(dataFileName).text;
            foreach (KeyValuePair<string, JObject> pair in JsonConvert.DeserializeObject<Dictionary<string, JObject>>(text))
            {
                DataDictionary.Add(pair.Key, pair.Value.ToObject<Dictionary<string, object>>());
            }
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (KeyValuePair<string, object> pair in DataDictionary)
            {
                if ((string)((Dictionary<string, object>)pair.Value)["_gdeSchema"] == schema)
                    keys.Add(pair.Key);
            }
            return keys.Count > 0;
        }

        public static int GetInt(string key, int defVal) { return PlayerPrefs.GetInt(key, defVal); }
        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }
        public static float GetFloat(string key, float defVal) { return PlayerPrefs.GetFloat(key, defVal); }
        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }
        public static string GetString(string key, string defVal) { return PlayerPrefs.GetString(key, defVal); }
        public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val); }
        public static bool GetBool(string key, bool defVal) { return PlayerPrefs.GetInt(key, defVal ? 1 : 0) == 1; }
        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }

        public static Color GetColor(string key, Color defVal)
        {
            return PlayerPrefs.HasKey(key) ? ParseColor(PlayerPrefs.GetString(key)) : defVal;
        }

        public static void SetColor(string key, Color val)
        {
            PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", val.r, val.g, val.b, val.a));
        }

        static Color ParseColor(string text)
        {
            string[] p = text.Split(',');
            return new Color(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture),
                float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture));
        }

        public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T result) where T : IGDEData, new()
        {
            object dict;
            result = default(T);
            if (!data.TryGetValue(key, out dict))
                return false;
            result = new T();
            result.LoadFromDict(key, (Dictionary<string, object>)dict);
            return true;
        }

        public static T Read<T>(this Dictionary<string, object> data, string field)
        {
            object value;
            if (!data.TryGetValue(field, out value))
                return default(T);
            if (typeof(T) == typeof(Color))
                return (T)(object)ParseColor((string)value);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
