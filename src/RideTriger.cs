/*
 * Lets a player inside this trigger get into or out of car. V starts a fade that calls DoRide and
 * C one that calls DoUnRide, each playing the Ride sound. The handlers set
 * VehicleController.isCanUse and post RideCar or UnRideCar with this trigger stored under the
 * RideCar key.
 */
using UnityEngine;
using System.Collections;

public class RideTriger : MonoBehaviour {
    public GameObject car;
    public bool havePeople;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide", 0);
            MasterAudio.PlaySound("Ride");
            
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide", 0);
            MasterAudio.PlaySound("Ride");
        }
    }

    void DoUnRide()
    {
        Hashtable hs = new Hashtable();

        hs.Add("RideCar", this);
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }        
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", hs);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable hs = new Hashtable();
        hs.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", hs);
    }

    void OnTriggerEnter(Collider other)
    {
        // Any collider sets or clears the flag, with no tag filter, so a single exit clears it
        // even if another collider is still inside.
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
