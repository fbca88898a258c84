/*
 * Parking progress bar, where SetBar writes a value from 0 to 1 into the image's fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour {
	// Use this for initialization
    public Image bar;
	void Start () {
	
	}
	
    public void SetBar(float t)
    {
        bar.fillAmount = t;
    }
}
