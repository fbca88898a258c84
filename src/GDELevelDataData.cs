/*
 * Holds one level record (owning scene index, stars earned, unlock flag). Setters write through to
 * GDEDataManager under Key plus a suffix, and LoadFromDict fills the backing fields through
 * GDEDataManager without writing anything back.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDELevelDataData : IGDEData
    {
        public string Key { get; private set; }

        int _belongscene;
        public int belongscene
        {
            get { return _belongscene; }
            set { _belongscene = value; GDEDataManager.SetInt(Key + "_belongscene", value); }
        }

        int _nowStars;
        public int nowStars
        {
            get { return _nowStars; }
            set { _nowStars = value; GDEDataManager.SetInt(Key + "_nowStars", value); }
        }

        bool _isunlcok;
        public bool isunlcok
        {
            get { return _isunlcok; }
            set { _isunlcok = value; GDEDataManager.SetBool(Key + "_isunlcok", value); }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // Key has to be set here before any setter is used, because every storage key is built
            // from it.
            Key = key;
            _belongscene = GDEDataManager.GetInt(key + "_belongscene", dict.Read<int>("belongscene"));
            _nowStars = GDEDataManager.GetInt(key + "_nowStars", dict.Read<int>("nowStars"));
            _isunlcok = GDEDataManager.GetBool(key + "_isunlcok", dict.Read<bool>("isunlcok"));
        }
    }
}
