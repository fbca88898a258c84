/*
 * On Awake, swaps itself for a copy of replaceObj with the same pose and parent.
 */
using UnityEngine;

public class Replace : MonoBehaviour {

    public GameObject replaceObj;
	void Awake () {
        Debug.Log("xdcfds");
        GameObject go = Instantiate(replaceObj, transform.position, transform.rotation);
        go.transform.parent = transform.parent;
        Destroy(gameObject);
	}
}
