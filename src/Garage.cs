/*
 * On Start, takes every item record under "Item" and gives each ItemListCtrl the items whose key
 * starts with that list's itemType name. It then listens for ChangeColor and ChangeWheel, which
 * store the sending button's item as the current car's paint or wheel and post
 * FreashPartyBusSurface.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;

public class Garage : MonoBehaviour
{
    public ItemListCtrl[] lists;

    void Start ()
    {
        List<GDEItemData> datas = Main.Sington ().GetAnyData<GDEItemData> ("Item");
        for (int i = 0; i < lists.Length; i++)
        {
            List<GDEItemData> items = new List<GDEItemData> ();
            for (int j = 0; j < datas.Count; j++)
            {
                // Matching is by prefix, so if one type name begins another, an item can land in
                // both lists.
                if (datas [j].Key.StartsWith (lists [i].itemType.ToString ()))
                {
                    items.Add (datas [j]);
                }
            }
            lists [i].CreatList (items);
        }
        NotificationCenter.DefaultCenter.AddObserver (this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver (this, "ChangeWheel");
    }

    void ChangeColor (Notification notification)
    {
        // The sender must be an ItemBuyButton; any other sender makes this cast throw.
        Main.Sington ().GetNowCarData ().nowpaint = ((ItemBuyButton)notification.sender).data;
        NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
    }

    void ChangeWheel (Notification notification)
    {
        Main.Sington ().GetNowCarData ().nowwheel = ((ItemBuyButton)notification.sender).data;
        NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
    }
}
