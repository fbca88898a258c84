/*
 * Holds the player record: current car key, level, scene index and money. Each setter writes the
 * new value to GDEDataManager under Key plus a suffix. LoadFromDict sets Key first and then fills
 * the backing fields through GDEDataManager from the suffixed keys and the dict's entries.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEUserDataData : IGDEData
    {
        public string Key { get; private set; }

        string _nowcar;
        public string nowcar
        {
            get { return _nowcar; }
            // The car is kept as a key string rather than as a GDECarData object.
            set { _nowcar = value; GDEDataManager.SetString(Key + "_nowcar", value); }
        }

        int _nowlevel;
        public int nowlevel
        {
            get { return _nowlevel; }
            set { _nowlevel = value; GDEDataManager.SetInt(Key + "_nowlevel", value); }
        }

        int _nowScene;
        public int nowScene
        {
            get { return _nowScene; }
            set { _nowScene = value; GDEDataManager.SetInt(Key + "_nowScene", value); }
        }

        int _money;
        public int money
        {
            get { return _money; }
            set { _money = value; GDEDataManager.SetInt(Key + "_money", value); }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            Key = key;
            _nowcar = GDEDataManager.GetString(key + "_nowcar", dict.Read<string>("nowcar"));
            _nowlevel = GDEDataManager.GetInt(key + "_nowlevel", dict.Read<int>("nowlevel"));
            _nowScene = GDEDataManager.GetInt(key + "_nowScene", dict.Read<int>("nowScene"));
            _money = GDEDataManager.GetInt(key + "_money", dict.Read<int>("money"));
        }
    }
}
