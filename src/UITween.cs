using System.Collections.Generic;
using UnityEngine;

public class UITween : MonoBehaviour
{
    /// <summary>
    /// Every UITween joins this static list on Awake and leaves it on destroy, so ShowTween and
    /// HideTween reach all live tweens with a given name.
    /// </summary>
    static List<UITween> tweens = new List<UITween>();
    public string tweenName;
    public bool isTweening;

    void Awake()
    {
        tweens.Add(this);
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    /// <summary>
    /// Showing sets scale to one and hiding sets it to zero; isTweening reflects only the last
    /// call.
    /// </summary>
    public void Show()
    {
        isTweening = true;
        transform.localScale = Vector3.one;
    }

    public void SetHide()
    {
        isTweening = false;
        transform.localScale = Vector3.zero;
    }

    public static void ShowTween(string name)
    {
        // FindAll copies the matches first, so the loop never walks the live list.
        foreach (UITween tween in tweens.FindAll(t => t.tweenName == name))
        {
            tween.Show();
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in tweens.FindAll(t => t.tweenName == name))
        {
            tween.SetHide();
        }
    }
}
