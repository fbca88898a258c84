/*
 * Builds a message box with a Text and a No child that is hidden when onlyYes is set. OnYes and
 * OnNo send the chosen method name to target by SendMessage and then destroy the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject target;
    public string yesMethod;
    public string noMethod;
    public Text info;
    public GameObject noButton;

    public static void AddInfo(GameObject target, string info, string yesMethod, bool onlyYes, string noMethod)
    {
        GameObject go = new GameObject("InfoWindows");
        InfoWindowsCtrl ctrl = go.AddComponent<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.yesMethod = yesMethod;
        ctrl.noMethod = noMethod;
        ctrl.info = go.AddComponent<Text>();
        ctrl.info.text = info;
        ctrl.noButton = new GameObject("No");
        ctrl.noButton.transform.SetParent(go.transform);
        ctrl.noButton.SetActive(!onlyYes);
    }

    public void OnYes()
    {
        target.SendMessage(yesMethod);
        Destroy(gameObject);
    }

    public void OnNo()
    {
        // An empty noMethod means No only closes the box and sends nothing.
        if (noMethod != "")
        {
            target.SendMessage(noMethod);
        }
        Destroy(gameObject);
    }
}
