/*
 * Keeps one wheel model as this object's child, loaded from Resources/Wheel by the item's resouce
 * name, and replaces it only when the name changes.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBusWheelChanger : MonoBehaviour {
    public GDEItemData wheelData;
    public GameObject currentWheel;
    public GameObject wheelPrefab;




    public void UpdateWheel(GDEItemData data)
    {
        wheelData = data;
        
        // Each spawned wheel is renamed to its prefab name, and that is what lets this check skip
        // a reload.
        if (currentWheel!=null && currentWheel.name == wheelData.resouce)
        {
            return;
        }
        wheelPrefab = Resources.Load<GameObject>("Wheel/"+ wheelData.resouce);

        if (wheelPrefab!=null)
        {
            if (currentWheel == null)
            {
                // Before any wheel is tracked, the first child is treated as the placeholder and
                // removed.
                if (transform.childCount > 0)
                {
                    Destroy(transform.GetChild(0).gameObject);
                }
            }
            else
            {
                Destroy(currentWheel);
            }


            currentWheel = Instantiate(wheelPrefab, transform.position, transform.rotation);
            currentWheel.transform.parent = transform;
            currentWheel.transform.localScale = wheelPrefab.transform.localScale;
            currentWheel.name = wheelPrefab.name;
        }
    }
}
