/*
 * Help screen that plays the "Help" tween when enabled and changes to the Cover or SceneSelect
 * scene.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour
{

	void OnEnable ()
	{
		UITween.ShowTween ("Help");
	}
	
	public void OnBack ()
	{
		ChangeScene.StartChange ("Cover", 2);
	}

	public void OnPlay ()
	{
		ChangeScene.StartChange ("SceneSelect", 2);
	}
}
