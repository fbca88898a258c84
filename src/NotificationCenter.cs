/*
 * Broadcasts by name. Components register for a name, and PostNotification wraps the sender, the
 * name and optional data in a Notification. It then SendMessages that to each registered
 * component, calling a method of the same name. DefaultCenter is the shared instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        // Duplicates are not checked, so an observer added twice receives each post twice.
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        // Destroyed observers compare equal to null through Unity's Object equality and are pruned
        // before delivery.
        observers[name].RemoveAll(o => o == null);
        Notification notification = new Notification(sender, name, data);
        // Iterates over a copy, so handlers may register observers during delivery; with
        // DontRequireReceiver, observers lacking the method are skipped silently.
        foreach (Component observer in observers[name].ToArray())
        {
            observer.SendMessage(name, notification, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class Notification
{
    public Component sender;
    public string name;
    public Hashtable data;

    public Notification(Component sender, string name, Hashtable data)
    {
        this.sender = sender;
        this.name = name;
        this.data = data;
    }
}
