/*
 * Holds one item record (resource, unlock flag, price, paint colour, icon). Each setter keeps the
 * value and writes it to GDEDataManager under Key plus the field's suffix. LoadFromDict sets Key
 * and then reads each field through GDEDataManager with the same suffixed key and the dict's
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    public class GDEItemData : IGDEData
    {
        public string Key { get; private set; }

        string _resouce;
        public string resouce
        {
            get { return _resouce; }
            set { _resouce = value; GDEDataManager.SetString(Key + "_resouce", value); }
        }

        bool _isunlcok;
        public bool isunlcok
        {
            get { return _isunlcok; }
            set { _isunlcok = value; GDEDataManager.SetBool(Key + "_isunlcok", value); }
        }

        int _money;
        public int money
        {
            get { return _money; }
            set { _money = value; GDEDataManager.SetInt(Key + "_money", value); }
        }

        Color _paintcolor;
        public Color paintcolor
        {
            get { return _paintcolor; }
            set { _paintcolor = value; GDEDataManager.SetColor(Key + "_paintcolor", value); }
        }

        string _icon;
        public string icon
        {
            get { return _icon; }
            set { _icon = value; GDEDataManager.SetString(Key + "_icon", value); }
        }

        public void LoadFromDict(string key, Dictionary<string, object> dict)
        {
            // LoadFromDict has to run first, so that the setters build their storage keys from a
            // real Key.
            Key = key;
            _resouce = GDEDataManager.GetString(key + "_resouce", dict.Read<string>("resouce"));
            _isunlcok = GDEDataManager.GetBool(key + "_isunlcok", dict.Read<bool>("isunlcok"));
            _money = GDEDataManager.GetInt(key + "_money", dict.Read<int>("money"));
            // The colour goes through GetColor and SetColor, so it is kept as a Color rather than
            // as a string.
            _paintcolor = GDEDataManager.GetColor(key + "_paintcolor", dict.Read<Color>("paintcolor"));
            _icon = GDEDataManager.GetString(key + "_icon", dict.Read<string>("icon"));
        }
    }
}
