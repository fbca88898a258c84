using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using System.Reflection;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class GameObjectSelector : MonoBehaviour {

    public enum SearchInactiveType
    {
        INCLUDE_INACTIVE,
        EXCLUDE_INACTIVE
    }

    public enum AssetType
    {
        AnimationClip,
        AudioClip,
        AudioMixer,
        Font,
        GUISkin,
        Material,
        Mesh,
        Model,
        PhysicMaterial,
        Prefab,
        Scene,
        Script,
        Shader,
        Sprite,
        Texture
    }

    public string targetTypeName = "Transform";

    public List<Component> results = new List<Component>();

    public bool includeInactive =true;

    public List<Transform> roots = new List<Transform>();

    public void Reset()
    {
        roots.Add(transform);
    }
    [ContextMenu("SearchType")]
    public void SearchType()
    {
        if (roots==null)
        {
            return;
        }
        results.Clear();
        for (int i = 0; i < roots.Count; i++)
        {
            results.AddRange(roots[i].gameObject.GetComponentsInChildren(targetTypeName,includeInactive));
        }
    }

    #region 读取工具为字符串
    public static string GetFilterStr<T>() where T : UnityEngine.Object
    {
        string typeStr = typeof(T).Name;

        string result = string.Empty;

        string tStr = "t:";

        if (Enum.IsDefined(typeof(AssetType), typeStr))
        {
            result = tStr + typeStr;
        }
        else if (typeStr == "MonoBehaviour" || typeStr == "MonoScript")
        {
            result = tStr + AssetType.Script;
        }
        else if (typeStr == "GameObject")
        {
            result = tStr + AssetType.Prefab;
        }
        else
        {
            result = tStr + typeStr;
        }
        return result;
    }
    #endregion
    
}
