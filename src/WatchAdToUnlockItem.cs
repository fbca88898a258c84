/*
 * Builds an unlock box with info and price Text. Buying sends buyMethod to target and closes the
 * box, and closing just destroys it. Watching shows a rewarded video and sends watchMethod only
 * when the Watched callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdToUnlockItem : MonoBehaviour
{
    public GameObject target;
    public string buyMethod;
    public string watchMethod;
    public Text info;
    public Text price;

    public static void AddInfo(GameObject target, string info, string price, string buyMethod, string watchMethod)
    {
        GameObject go = new GameObject("WatchAdToUnlockItem");
        WatchAdToUnlockItem box = go.AddComponent<WatchAdToUnlockItem>();
        box.target = target;
        box.buyMethod = buyMethod;
        box.watchMethod = watchMethod;
        box.info = go.AddComponent<Text>();
        box.info.text = info;
        GameObject priceText = new GameObject("Price");
        priceText.transform.SetParent(go.transform);
        box.price = priceText.AddComponent<Text>();
        box.price.text = price;
    }

    public void OnBuy()
    {
        target.SendMessage(buyMethod);
        Destroy(gameObject);
    }

    public void OnWatch()
    {
        // Watched is passed as the callback, so the box stays open and sends nothing until the
        // video reports back.
        SDKManager.Instance().ShowRewardedVideo(Watched);
    }

    void Watched()
    {
        target.SendMessage(watchMethod);
        Destroy(gameObject);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
