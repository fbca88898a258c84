using UnityEngine;

public class FixToTarget : MonoBehaviour {
    public Transform target;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Runs in LateUpdate so it copies the target's pose after this frame's Update has moved
        // it.
        transform.position = target.position;
        transform.forward = target.forward;
	}
}
