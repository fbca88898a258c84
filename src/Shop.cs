/*
 * Shop actions: Back goes to the previous scene, through Loading for Garage or through a 2 second
 * ChangeScene transition otherwise, and GetVideoRew adds 10000 to the user's money.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
	// Use this for initialization
    
	void Start () {
        
	}

    public void Back()
    {
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
            return;
        }
        ChangeScene.StartChange(ChangeScene.lastSceneName, 2f);
    }

    public void GetVideoRew()
    {
        Main.Sington().GetUserData().money += 10000;
        MasterAudio.PlaySound("Buy");
    }
    void OnBuy1()
    {

    }
    void OnBuy2()
    {

    }
    void OnBuy3()
    {

    }
    void OnBuy4()
    {

    }
    void OnBuy5()
    {

    }
    void OnBuy6()
    {

    }
}
