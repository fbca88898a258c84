/*
 * Clones copyobj count times under parent and returns the clones in order. The template is
 * deactivated first, and each clone is named after it plus its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelListMaker : MonoBehaviour
{
    public GameObject copyobj;
    public Transform parent;
    public Vector2 offset;

    public List<GameObject> MakeList(int count)
    {
        copyobj.SetActive(false);
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(copyobj);
            go.name = copyobj.name + i;
            go.transform.SetParent(parent, false);
            // Example: offset (0,-80) puts clone 2 at (0,-160).
            go.transform.localPosition = new Vector3(offset.x * i, offset.y * i, 0);
            go.SetActive(true);
            list.Add(go);
        }
        return list;
    }
}
