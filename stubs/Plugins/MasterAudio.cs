// Stand-in for the Master Audio plugin, a small replacement: sounds play nothing (sound is a device), volumes kept in PlayerPrefs.
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySound (string sType)
    {
    }
}

public static class PersistentAudioSettings
{
    public static float? MixerVolume
    {
        get { return Get("MA_mixerVolume"); }
        set { Set("MA_mixerVolume", value); }
    }

    public static float? MusicVolume
    {
        get { return Get("MA_musicVolume"); }
        set { Set("MA_musicVolume", value); }
    }

    static float? Get (string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return null;
        }
        return PlayerPrefs.GetFloat(key);
    }

    static void Set (string key, float? value)
    {
        if (value.HasValue)
        {
            PlayerPrefs.SetFloat(key, value.Value);
        }
        else
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
