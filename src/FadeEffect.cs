/*
 * Spawns a temporary object with a black Image that fades in and back out over time seconds,
 * starting after wait seconds. At the darkest point it sends method to target, and the object
 * destroys itself when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeEffect : MonoBehaviour
{
    public float time;
    public float wait;
    public GameObject target;
    public string method;
    Image screen;
    float passed;

    public static void DoFade(float time, GameObject target, string method, float wait)
    {
        FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
        fade.time = time;
        fade.wait = wait;
        fade.target = target;
        fade.method = method;
        fade.Invoke("Send", wait + time * 0.5f);
        Destroy(fade.gameObject, wait + time);
    }

    void Awake()
    {
        screen = gameObject.AddComponent<Image>();
        screen.color = new Color(0, 0, 0, 0);
    }

    void Update()
    {
        passed += Time.deltaTime;
        float t = Mathf.Clamp01((passed - wait) / time);
        // Alpha is 1 - |2t - 1|: 0 at t=0, 1 at t=0.5, when Send fires, and back to 0 at t=1.
        screen.color = new Color(0, 0, 0, 1 - Mathf.Abs(t * 2 - 1));
    }

    void Send()
    {
        target.SendMessage(method);
    }
}
