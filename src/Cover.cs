/*
 * Runs the cover menu: shows it, sets the music and sound toggles from the stored volumes, opens
 * and closes the settings panel, and moves to the help or game scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour {
	public Toggle music;
	public Toggle sound;

	bool isSettingOpen;
	// Use this for initialization
	void Start () {
		UITween.ShowTween("Cover");

		// A stored volume of 0 turns the matching toggle off; any other value leaves the toggle as
		// set in the scene.
		if (PersistentAudioSettings.MixerVolume==0)
		{
			sound.isOn=false;
		}
		if (PersistentAudioSettings.MusicVolume==0)
		{
			music.isOn=false;
		}

		Main.Sington();
	}

	public void OnSound(bool ison){
		if (ison) {
			PersistentAudioSettings.MixerVolume =1;
		} else {
			PersistentAudioSettings.MixerVolume=0;
		}
	}

	public void OnMusic(bool ison){
		if (ison) {
			PersistentAudioSettings.MusicVolume =1;
		} else {
			PersistentAudioSettings.MusicVolume=0;
		}
	}

	public void OnSetting(){
		if (!isSettingOpen) {
							isSettingOpen = true;
							UITween.ShowTween ("Setting");
					} else {
							isSettingOpen = false;
							UITween.HideTween ("Setting");
					}
	}

	public void OnCloseSetting(){
		isSettingOpen = false;
		UITween.HideTween ("Setting");
	}

	public void OnHelp(){
		ChangeScene.StartChange("Help",2);
	}

	public void OnPlayer(){
		// While the flag is missing or 1, the flag is cleared and ingame loads; after that, Garage
		// loads instead.
		if (PlayerPrefs.GetInt ("IsFirstEnterGame", 1) == 1) {
			PlayerPrefs.SetInt ("IsFirstEnterGame", 0);
			Loading.LoadScene("ingame","Loading");
				} else {
			Loading.LoadScene ("Garage", "Loading");

				}
	}
}
