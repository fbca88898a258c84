/*
 * Keeps one persistent instance that stops the screen from sleeping while the app has focus and
 * restores the system timeout on pause, focus loss and quit. Each direction can be turned off by
 * its own serialized flag.
 */
using UnityEngine;

public class ScreenSleepManager : MonoBehaviour
{
    static ScreenSleepManager _instance = null;

    [UnityEngine.SerializeField]
    bool disableScreenSleepWhenFocuson = true;
    [UnityEngine.SerializeField]
    bool enableScreenSlepWhenQuit = true;

    public ScreenSleepManager()
    { }

    void Reset() 
    {
        // Reset runs when the component is added or reset in the editor, so the object is named
        // after the type.
        gameObject.name = typeof(ScreenSleepManager).ToString();
    }

    void Start()
    {
        if(_instance !=null)
        {
            // Later copies, for example from reloading a scene that contains one, remove their
            // whole GameObject.
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Pausing returns to the system setting and resuming disables sleep again; the focus handler
    /// below does the same for focus changes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            SetScreenSleepWithSystemSetting();
        }
        else
        {
            SetScreenNeverSleep();
        }

        Debug.Log("OnApplicationPause : "+pauseStatus+" Sleep Time Out "+Screen.sleepTimeout);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if(focusStatus)
        {
            SetScreenNeverSleep();
        }
        else
        {
            SetScreenSleepWithSystemSetting();
        }

        Debug.Log("OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout);
    }

    void OnApplicationQuit()
    {
        SetScreenSleepWithSystemSetting();
        Debug.Log("OnApplicationQuit :  Sleep Time Out " + Screen.sleepTimeout);
    }

    public void SetScreenNeverSleep()
    {
        if(disableScreenSleepWhenFocuson)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    /// <summary>
    /// This flag gates every restore, including the pause and focus-loss cases, not only quit.
    /// </summary>
    public void SetScreenSleepWithSystemSetting()
    {
        if (enableScreenSlepWhenQuit)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
