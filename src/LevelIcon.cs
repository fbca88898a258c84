/*
 * A level-select button that shows either a level number with its earned stars or a lock. Clicking
 * an unlocked icon stores the level as the user's current level and loads the "ingame" scene
 * through Loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour
{

	public Text levelText;
	public Image lockimage;
	public Image[] stars;
	public Image star;
	public int level;
	public int starCount;
	public bool islock;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetLock ()
	{
		islock = true;
		lockimage.enabled = true;
		// Scaling the star holder to zero hides it without disabling it.
		star.transform.localScale = Vector3.zero;
		levelText.enabled = false;
	}

	public void SetUnLock ()
	{
		islock = false;
		lockimage.enabled = false;
		star.transform.localScale = Vector3.one;
		levelText.enabled = true;
		levelText.text = "" + level;
		// The first starCount stars are white and the rest dark grey. For example, a starCount of
		// 2 with three stars greys only the third.
		for (int i = 0; i < stars.Length; i++) {
			if (i < starCount) {
				stars [i].color = Color.white;
			} else {
				stars [i].color = new Color (0.3f, 0.3f, 0.3f, 1);
			}
		}
	}

	public void OnClick ()
	{
		MasterAudio.PlaySound("Menu_Click01");
		if (!islock) {
			Main.Sington ().GetUserData ().nowlevel = level;
			Loading.LoadScene ("ingame", "Loading");
		}
	}
}
