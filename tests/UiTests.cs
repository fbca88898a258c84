/*
 * Checks small UI components one at a time. Each test resets the host, builds bare objects
 * carrying the component, and feeds frames, pointer releases or mouse presses. It then reads time
 * scale, colours, text, tween flags or the widget stack. Observer counts SetAllUnchoosed
 * notifications, and AdButton pauses time before releasing a fresh remove-ad button, so a test can
 * see whether the release resumes it.
 */
using eeGames.Widget;
using EngineStandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    public class Observer : MonoBehaviour
    {
        public int calls;

        void SetAllUnchoosed()
        {
            calls++;
        }
    }

    public UiTests()
    {
        Host.Reset();
    }

    static T Make<T>() where T : Component
    {
        return new GameObject().AddComponent<T>();
    }

    static Observer Observe()
    {
        Observer observer = Make<Observer>();
        NotificationCenter.DefaultCenter.AddObserver(observer, "SetAllUnchoosed");
        return observer;
    }

    /// <summary>
    /// One frame starts the button before time is paused through TimeManager, and the release
    /// afterwards decides whether time comes back.
    /// </summary>
    static RemoveAdButton AdButton()
    {
        RemoveAdButton button = Make<Image>().gameObject.AddComponent<RemoveAdButton>();
        Host.Frame();
        TimeManager.scale = 0;
        button.OnPointerUp(new PointerEventData(null));
        return button;
    }

    /// <summary>
    /// Sums the RGB differences and ignores alpha; the actual colour is printed on failure.
    /// </summary>
    static void Near(Color expected, Color actual)
    {
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.05f, actual.ToString());
    }

    [Fact]
    public void RemoveAdButtonResumesTimeAndPushesTheShop()
    {
        Observer observer = Observe();
        RemoveAdButton button = AdButton();
        Assert.Equal(Color.white, button.GetComponent<Image>().color);
        Assert.Equal(1f, Time.timeScale);
        // Outside the game scene the release puts the shop panel on top of the widget stack and
        // posts SetAllUnchoosed once.
        Assert.Equal(WidgetName.ShopPanel, WidgetManager.Instance.stack.Peek());
        Assert.Equal(1, observer.calls);
    }

    [Fact]
    public void RemoveAdButtonInGameMovesTheShopAndIsGreyAndDeadWhenAdsAreOff()
    {
        Host.RegisterScene("ingame2", () => Make<UITween>().tweenName = "Shopmove");
        SceneManager.LoadScene("ingame2");
        Observer observer = Observe();
        AdButton();
        // In a scene holding a Shopmove tween, the release starts that tween instead and posts no
        // notification.
        Assert.True(Object.FindObjectOfType<UITween>().isTweening);
        Assert.Equal(0, observer.calls);

        // With the interstitial flag off, the next button turns grey and its release leaves time
        // paused.
        SDKManager.Instance().isAdmobInterstitialOpen = false;
        RemoveAdButton button = AdButton();
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), button.GetComponent<Image>().color);
        Assert.Equal(0f, Time.timeScale);
        Assert.Single(WidgetManager.Instance.stack);
    }

    [Fact]
    public void TipPausesAndAClickAfterOneSecondClosesIt()
    {
        Tip tip = Make<Tip>();
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Host.PressMouse(0);
        // A click straight after opening leaves the tip in place. Only after 60 more frames does a
        // click destroy it and restore normal time.
        Host.Frame();
        Assert.True(tip != null);
        Host.Frames(60);
        Host.PressMouse(0);
        Host.Frame();
        Assert.True(tip == null);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ChangeTextCyclesTheStringsWithAFade()
    {
        string[] strs = { "a", "b", "c" };
        Text text = Make<Text>();
        text.gameObject.AddComponent<ChangeText>().strs = strs;
        // Eleven frames in, the text sits mid-fade; 30 frames later it is opaque, and 90 frames
        // after that the next string shows. Each string therefore lasts 120 frames, and four
        // rounds cover the wrap from the last string back to the first.
        Host.Frames(11);
        for (int k = 0; k < 4; k++)
        {
            int i = System.Array.IndexOf(strs, text.text);
            Assert.InRange(text.color.a, 0.1f, 0.9f);
            Host.Frames(30);
            Assert.Equal(1f, text.color.a);
            Host.Frames(90);
            Assert.Equal(strs[(i + 1) % 3], text.text);
        }
    }

    static Material Painted<T>() where T : Component
    {
        MeshRenderer renderer = Make<MeshRenderer>();
        renderer.material = new Material(Shader.Find("Standard")) { color = Color.blue };
        renderer.gameObject.AddComponent<T>();
        return renderer.material;
    }

    [Fact]
    public void ColourLoopsChangeMaterialAndLightColours()
    {
        Material door = Painted<ColorDoor>(), pai = Painted<Pai>();
        Light light = Make<Light>();
        light.gameObject.AddComponent<LightChange>();
        // Checks fixed points of each loop in cumulative frames: the light is red at 30, blue at
        // 90 and green at 120. The door is half green at 36 and again at 90, and the Pai material
        // is grey at 48 and blue at 96.
        Host.Frames(30);
        Near(Color.red, light.color);
        Host.Frames(6);
        Near(Color.green * 0.5f, door.color);
        Host.Frames(12);
        Near(Color.white * 0.5f, pai.color);
        Host.Frames(42);
        Near(Color.green * 0.5f, door.color);
        Near(Color.blue, light.color);
        Host.Frames(6);
        Near(Color.blue, pai.color);
        Host.Frames(24);
        Near(Color.green, light.color);
    }

    [Fact]
    public void ImageSlotFillsTowardTheValue()
    {
        ImageSlot slot = Make<ImageSlot>();
        slot.head = "Fuel ";
        slot.trail = "L";
        slot.text = Make<Text>();
        slot.currentImage = Make<Image>();
        slot.targetMaxImage = Make<Image>();
        slot.colorChangeImage = Make<Image>();
        slot.warningImage = Make<Image>();
        slot.normalColor = Color.green;
        slot.warningColor = Color.red;
        slot.rotationPointer = new GameObject().transform;
        slot.targetRotationPointerEndRotation = new Vector3(0, 0, 90);
        slot.warningFillValue = new Vector2(0.4f, 0.6f);
        slot.maxDelataSpeed = 1;
        UITween up = Make<UITween>(), down = Make<UITween>();
        slot.upFillTweening = new[] { up };
        slot.downFillTweening = new[] { down };
        // Init(200, 150) sets targetMaxImage to 150/200 = 0.75 and shows 0 over 150 between head
        // and trail.
        slot.Init(200, 150);
        Assert.Equal(0.75f, slot.targetMaxImage.fillAmount);
        Assert.Equal("Fuel 0/150L", slot.text.text);

        // FreshInfo(100) aims the fill at 100/200 = 0.5 and updates the text at once. With
        // maxDelataSpeed 1 the fill gains 0.25 in 15 frames and reaches 0.5 within 35, while the
        // up tween runs.
        slot.FreshInfo(100);
        Host.Frames(15);
        Assert.Equal(0.25f, slot.currentImage.fillAmount, 3);
        Assert.Equal("Fuel 100/150L", slot.text.text);
        Assert.True(up.isTweening);
        Assert.False(down.isTweening);
        // At 0.25 the fill is below the 0.4 to 0.6 warning band and the warning image is hidden;
        // at 0.5 it is shown.
        Assert.Equal(Vector3.zero, slot.warningImage.rectTransform.localScale);
        Host.Frames(20);
        Assert.Equal(0.5f, slot.currentImage.fillAmount);
        Assert.False(up.isTweening);
        Assert.Equal(Vector3.one, slot.warningImage.rectTransform.localScale);
        // At half fill the colour is halfway from green to red, and the pointer has turned half of
        // 90, which is 45 degrees.
        Near(new Color(0.5f, 0.5f, 0), slot.colorChangeImage.color);
        Assert.Equal(45f, slot.rotationPointer.localEulerAngles.z, 3);

        // Falling to 0 runs the down tween instead, and the fill reaches 0 within the 41 frames
        // that follow.
        slot.FreshInfo(0);
        Host.Frame();
        Assert.True(down.isTweening);
        Host.Frames(40);
        Assert.Equal(0f, slot.currentImage.fillAmount);
        Assert.False(down.isTweening);
        Assert.Equal(Vector3.zero, slot.warningImage.rectTransform.localScale);
    }

    [Fact]
    public void PagePointMakesADotPerPageAndMarksTheChosenOne()
    {
        PageSelect select = Make<PageSelect>();
        select.maxPage = 3;
        select.nowPage = 1;
        PagePoint1 page = Make<PagePoint1>();
        page.selector = select;
        page.xDistance = 20;
        page.choosePoint = new Sprite();
        page.noChoosePoint = new Sprite();
        Host.Frames(3);
        Assert.Empty(page.points);
        // No points exist after 3 frames, but 9 frames in there is one child per page.
        Host.Frames(6);
        Assert.Equal(3, page.transform.childCount);
        select.maxPage = 4;
        // Calling Creat after raising maxPage to 4 leaves exactly 4 points and 4 children, not the
        // earlier 3 plus 4.
        page.Creat();
        Host.Frame();
        Assert.Equal((4, 4), (page.points.Count, page.transform.childCount));
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i * 20f, page.points[i].rectTransform.anchoredPosition.x);
            // Dots sit 20 apart on x, and only the dot at index 1, matching nowPage, gets the
            // chosen sprite.
            Assert.Same(i == 1 ? page.choosePoint : page.noChoosePoint, page.points[i].sprite);
        }
    }
}
