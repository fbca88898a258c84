/*
 * Opens the shop panel on pointer release, but is greyed out at start and does nothing while
 * SDKManager reports isAdmobInterstitialOpen as false.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RemoveAdButton : MonoBehaviour, IPointerUpHandler
{

    // Use this for initialization
    void Start()
    {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (SDKManager.Instance().isAdmobInterstitialOpen)
        {
            // TimeManager.scale is set to 1 before the shop opens; in scenes whose name contains
            // ingame the panel plays the Shopmove tween, and elsewhere SetAllUnchoosed is posted
            // instead.
            TimeManager.scale = 1;
            if (Application.loadedLevelName.Contains("ingame"))
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanel, true, false, false, false);
                UITween.ShowTween("Shopmove");
            }
            else
            {
                WidgetManager.Instance.Push(WidgetName.ShopPanel, true, false, false, false);
                NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
            }


        }
    }


}
