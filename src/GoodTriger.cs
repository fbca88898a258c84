/*
 * Counts the objects named good inside this trigger, posting GoodChange on each entry and exit so
 * listeners can read totleGoods.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {
    public int totleGoods;
    public Transform[] goods;
	// Use this for initialization
	void Start () {
        // A root's parent is null, so each good is detached to the scene top level and no longer
        // moves with this hierarchy.
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].parent = transform.root.parent;
        }
	}
	void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name =="good")
        {
            totleGoods--;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods++;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
}
