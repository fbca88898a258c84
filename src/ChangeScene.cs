/*
 * Records the active scene's name in lastSceneName, then loads another scene after a delay through
 * a new ChangeScene object whose Invoke later calls Change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName;
    string scene;

    public static void StartChange(string scene, float time)
    {
        lastSceneName = SceneManager.GetActiveScene().name;
        ChangeScene change = new GameObject("ChangeScene").AddComponent<ChangeScene>();
        change.scene = scene;
        change.Invoke("Change", time);
    }

    void Change()
    {
        SceneManager.LoadScene(scene);
    }
}
