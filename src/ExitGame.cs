/*
 * Handles the exit-confirmation dialog: quitting the application, closing the dialog, or opening
 * the more-games page and then closing it.
 */
using UnityEngine;
using DG.Tweening;

public class ExitGame : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	public void Yes ()
	{

		Application.Quit ();
		Debug.Log ("Application.Quit ();");
	}

	public void No ()
	{
		Destroy (gameObject);
	}

	public void ShowMoreGame ()
	{
		MoreGameButton.OpenMoreGames (false, "Exit Game");
		Destroy (gameObject);
	}
}
