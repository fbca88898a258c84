/*
 * Builds a small garage scene with a bus and two item lists, then buys paint and wheels through
 * the row buttons and the unlock window, checking coins, unlock flags and what the bus shows. The
 * constructor loads Main's data, registers the wheel2 model as a loadable asset, and runs one
 * frame so the lists are filled before any test clicks a row. WatchAdToUnlockItem and InfoWindows
 * are looked up by name with GameObject.Find once a click has opened them.
 */
using EngineStandIn;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    ItemListCtrl paints, wheels;
    PartyBus bus;
    PartyBusWheelChanger changer;
    GameObject oldWheel;

    public GarageTests()
    {
        Host.Reset();
        Main.Sington();
        Host.RegisterAsset("Wheel/wheel2", new GameObject("wheel2"));
        GameObject go = new GameObject("PartyBus");
        // The bus object stays inactive while its materials, wheel changer and controller are
        // attached, and is switched on only afterwards, so its scripts first run with every field
        // already set.
        go.SetActive(false);
        bus = go.AddComponent<PartyBus>();
        bus.body = new Material(Shader.Find("Standard"));
        bus.wheel = new Material(Shader.Find("Standard"));
        changer = Child<PartyBusWheelChanger>(bus);
        oldWheel = new GameObject("wheel1");
        oldWheel.transform.SetParent(changer.transform);
        bus.wheelChangers = new[] { changer };
        go.AddComponent<RCCCarControllerV2>();
        go.SetActive(true);
        Garage garage = new GameObject("Garage").AddComponent<Garage>();
        garage.lists = new[] { paints = List(ItemListCtrl.ItemType.paint, ItemBuyButton.ItemType.paint),
            wheels = List(ItemListCtrl.ItemType.wheel, ItemBuyButton.ItemType.wheel) };
        Host.Frame();
    }

    /// <summary>
    /// Each list gets a Plane and a Row template carrying an ItemBuyButton whose paint colour,
    /// button, lock and price fields point at child objects.
    /// </summary>
    static ItemListCtrl List(ItemListCtrl.ItemType type, ItemBuyButton.ItemType rowType)
    {
        ItemListCtrl list = new GameObject("List").AddComponent<ItemListCtrl>();
        list.itemType = type;
        list.plane = new GameObject("Plane").AddComponent<Image>().rectTransform;
        list.copyobj = new GameObject("Row");
        list.copyobj.AddComponent<Image>();
        ItemBuyButton row = list.copyobj.AddComponent<ItemBuyButton>();
        row.type = rowType;
        row.paintColor = Child<Image>(row);
        row.button = Child<Image>(row);
        row.carlock = Child<Image>(row);
        row.needmoney = Child<Text>(row);
        return list;
    }

    static T Child<T>(Component parent) where T : Component
    {
        GameObject go = new GameObject();
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Returns the row whose data key matches, or null when the list has none.
    /// </summary>
    static ItemBuyButton Row(ItemListCtrl list, string key)
    {
        return list.itemlist.Find(b => b.data.Key == key);
    }

    static T Box<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static int Money()
    {
        return Main.Sington().GetUserData().money;
    }

    static bool Unlocked(string key)
    {
        return Main.Sington().GetAnyData<GDEItemData>("Item").Find(d => d.Key == key).isunlcok;
    }

    /// <summary>
    /// Worked: paint2 costs 1000, so buying it drops 5000 to 4000, unlocks it, hides its lock and
    /// puts its texture on the bus body. Clicking paint1 afterwards is expected to repaint the bus
    /// at once, with no unlock window and no charge.
    /// </summary>
    [Fact]
    public void BuyingALockedPaintPaysUnlocksAndPaintsTheBus()
    {
        Assert.Equal(3, paints.itemlist.Count);
        Assert.Equal(2, wheels.itemlist.Count);
        ItemBuyButton paint2 = Row(paints, "paint2");
        Assert.True(paint2.carlock.gameObject.activeSelf);
        Assert.Equal("1000", paint2.needmoney.text);
        Assert.Equal("2000", Row(wheels, "wheel2").needmoney.text);
        paint2.OnClick();
        Box<WatchAdToUnlockItem>("WatchAdToUnlockItem").OnBuy();
        Assert.Equal(4000, Money());
        Assert.True(Unlocked("paint2"));
        Assert.False(paint2.carlock.gameObject.activeSelf);
        Assert.Equal("paint2", bus.body.GetTexture("_MainTex").name);

        Row(paints, "paint1").OnClick();
        Assert.Null(GameObject.Find("WatchAdToUnlockItem"));
        Assert.Equal("paint1", bus.body.GetTexture("_MainTex").name);
        Assert.Equal(4000, Money());
    }

    /// <summary>
    /// The Shop scene is registered with an empty builder so that LoadScene has a target. A buy
    /// with too few coins charges and unlocks nothing and opens InfoWindows. No closes it, a second
    /// buy opens it again, and Yes is expected to reach Shop after more than 100 frames but within
    /// 200.
    /// </summary>
    [Fact]
    public void TooFewCoinsOpenTheMessageWhoseYesGoesToTheShop()
    {
        Host.RegisterScene("Shop", () => { });
        Row(paints, "paint3").OnClick();
        Box<WatchAdToUnlockItem>("WatchAdToUnlockItem").OnBuy();
        Assert.Equal(5000, Money());
        Assert.False(Unlocked("paint3"));
        Box<InfoWindowsCtrl>("InfoWindows").OnNo();
        Box<WatchAdToUnlockItem>("WatchAdToUnlockItem").OnBuy();
        Box<InfoWindowsCtrl>("InfoWindows").OnYes();
        Host.Frames(100);
        Assert.NotEqual("Shop", SceneManager.GetActiveScene().name);
        Host.Frames(100);
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AWatchedVideoUnlocksTheWheelAndRefitsTheBus()
    {
        RCCCarControllerV2 car = bus.GetComponent<RCCCarControllerV2>();
        // The controller values are zeroed first, so the 32 steer angle and 110 top speed checked
        // later can only come from fitting wheel2.
        car.steerAngle = car.maxspeed = 0;
        Row(wheels, "wheel2").OnClick();
        // SDKManager.ShowRewardedVideo invokes its callback immediately, so the watch reward lands
        // within this call: the wheel is unlocked with no coins spent.
        Box<WatchAdToUnlockItem>("WatchAdToUnlockItem").OnWatch();
        Assert.Equal(5000, Money());
        Assert.True(Unlocked("wheel2"));
        Assert.Equal("wheel2", bus.wheel.GetTexture("_MainTex").name);
        // This uses Unity's overloaded equality, which is true once the object has been destroyed.
        Assert.True(oldWheel == null);
        Assert.Equal("wheel2", changer.currentWheel.name);
        Assert.Equal(32f, car.steerAngle);
        Assert.Equal(110f, car.maxspeed);
    }
}
