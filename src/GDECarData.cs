/*
 * Holds one car record. Each property setter keeps the value and also writes it to GDEDataManager
 * under Key plus a suffix such as _speed. LoadFromDict sets Key and reads every field through
 * GDEDataManager, passing that same suffixed key and the dict's entry. The paint and wheel are
 * stored only as item keys and are resolved back into GDEItemData objects on load.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData : IGDEData
    {
        public string Key { get; private set; }

        GDEItemData _nowpaint;
        public GDEItemData nowpaint
        {
            get { return _nowpaint; }
            // Only the item's Key is stored, not its fields; assigning null throws, because
            // value.Key is read.
            set { _nowpaint = value; GDEDataManager.SetString(Key + "_nowpaint", value.Key); }
        }

        GDEItemData _nowwheel;
        public GDEItemData nowwheel
        {
            get { return _nowwheel; }
            set { _nowwheel = value; GDEDataManager.SetString(Key + "_nowwheel", value.Key); }
        }

        float _handl;
        public float handl
        {
            get { return _handl; }
            set { _handl = value; GDEDataManager.SetFloat(Key + "_handl", value); }
        }

        float _handlAdd;
        public float handlAdd
        {
            get { return _handlAdd; }
            set { _handlAdd = value; GDEDataManager.SetFloat(Key + "_handlAdd", value); }
        }

        float _speed;
        public float speed
        {
            get { return _speed; }
            set { _speed = value; GDEDataManager.SetFloat(Key + "_speed", value); }
        }

        float _speedAdd;
        public float speedAdd
        {
            get { return _speedAdd; }
            set { _speedAdd = value; GDEDataManager.SetFloat(Key + "_speedAdd", value); }
        }

        int _nowLevel;
        public int nowLevel
        {
            get { return _nowLevel; }
            set { _nowLevel = value; GDEDataManager.SetInt(Key + "_nowLevel", value); }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // Key must be set before any setter runs: with Key still null, the setters would write
            // under bare suffixes such as _speed.
            Key = key;
            // The stored paint key is looked up in DataDictionary, and the out parameter fills
            // _nowpaint directly, so loading writes nothing back.
            GDEDataManager.DataDictionary.TryGetCustom(GDEDataManager.GetString(key + "_nowpaint", dict.Read<string>("nowpaint")), out _nowpaint);
            GDEDataManager.DataDictionary.TryGetCustom(GDEDataManager.GetString(key + "_nowwheel", dict.Read<string>("nowwheel")), out _nowwheel);
            // Loading assigns the backing fields, not the properties, so it never calls the Set
            // methods.
            _handl = GDEDataManager.GetFloat(key + "_handl", dict.Read<float>("handl"));
            _handlAdd = GDEDataManager.GetFloat(key + "_handlAdd", dict.Read<float>("handlAdd"));
            _speed = GDEDataManager.GetFloat(key + "_speed", dict.Read<float>("speed"));
            _speedAdd = GDEDataManager.GetFloat(key + "_speedAdd", dict.Read<float>("speedAdd"));
            _nowLevel = GDEDataManager.GetInt(key + "_nowLevel", dict.Read<int>("nowLevel"));
        }
    }
}
