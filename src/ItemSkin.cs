/*
 * Swaps this placeholder for a random model from one skin entry of the prefab at
 * Resources/Skin/<type>, or removes it depending on that entry's density; in Garage it applies
 * SceneChanger.index at start.
 */
using UnityEngine;

public class ItemSkin : MonoBehaviour {
    public static ItemSkin loadSkinItem;
    public ItemSkinMember[] skinList;
    public string type = "Tree";
	// Use this for initialization
	void Start () {
        if (Application.loadedLevelName == "Garage")
        {
            ChangeSkin(SceneChanger.index);
        }
	}

    public void ChangeSkin(int index)
    {
        loadSkinItem = Resources.Load<GameObject>("Skin/"+ type).GetComponent<ItemSkin>();
        // Density is a keep chance: with density 0.3, a roll above 0.3 (about 70% of the time)
        // destroys the placeholder and spawns nothing.
        if (Random.Range(0f, 1f) > loadSkinItem.skinList[index].density)
        {
            Destroy(gameObject);
            return;
        }
        GameObject go = Instantiate(loadSkinItem.skinList[index].GetNewItem(), transform.position, transform.rotation);
        go.transform.parent = transform.parent;
        go.transform.localScale = transform.localScale;
        Destroy(gameObject);        
    }
}
