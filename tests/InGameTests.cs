/*
 * Runs gameplay scripts against scenes built in code and checks what they do over time: parking,
 * triggers, riding, animation, road tiles, level building, skins, control choice, objects kept
 * across scene loads, and culling. Triggers are fired by SendMessage with OnTriggerEnter or
 * OnTriggerExit and a collider. Time passes through Host.Frame and Host.Frames, with a chosen
 * frame length where timing matters. Rec serves as the observer: NotificationCenter calls its
 * methods by notification name, and Rec stores what arrives.
 */
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InGameTests
{
    public InGameTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Each method is named after one notification and adds it to got, while ParkOK keeps the
    /// GameObject it is handed.
    /// </summary>
    public class Rec : MonoBehaviour
    {
        public List<Notification> got = new List<Notification>();
        public GameObject parked;
        void ParkOK(GameObject car) => parked = car;
        void ParkComplete(Notification n) => got.Add(n);
        void MissionComplete(Notification n) => got.Add(n);
        void GoodChange(Notification n) => got.Add(n);
        void RideCar(Notification n) => got.Add(n);
        void UnRideCar(Notification n) => got.Add(n);
    }

    /// <summary>
    /// Adds a Rec to go and registers it with the default NotificationCenter once for each name.
    /// </summary>
    static Rec Watch(GameObject go, params string[] names)
    {
        var r = go.AddComponent<Rec>();
        foreach (var n in names) NotificationCenter.DefaultCenter.AddObserver(r, n);
        return r;
    }

    static T New<T>(string name = "go") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Creates an inactive object named after its path and registers it with the Host as the asset
    /// at that path.
    /// </summary>
    static GameObject Asset(string path)
    {
        var go = new GameObject(path);
        go.SetActive(false);
        Host.RegisterAsset(path, go);
        return go;
    }

    ParkArea area;
    BoxCollider cube;
    Rec rec;

    /// <summary>
    /// Builds a parking spot: a ParkInfo asset whose bar is an Image, and a ParkArea needing 0.5 s
    /// with four side triggers and a centre trigger. It adds a Rec for ParkComplete on the area and
    /// a BoxCollider ParkCube under a Rigidbody Car, then the cube enters the centre trigger.
    /// </summary>
    void Park()
    {
        var info = Asset("ParkInfo");
        info.AddComponent<ParkInfo>().bar = info.AddComponent<Image>();
        area = New<ParkArea>("Park");
        area.completeTime = 0.5f;
        area.Sides = new[] { New<ParkTriger>(), New<ParkTriger>(), New<ParkTriger>(), New<ParkTriger>() };
        area.center = New<ParkTriger>();
        rec = Watch(area.gameObject, "ParkComplete");
        cube = New<BoxCollider>("ParkCube");
        cube.transform.parent = New<Rigidbody>("Car").transform;
        area.center.SendMessage("OnTriggerEnter", cube);
    }

    /// <summary>
    /// Worked timing with 0.1 s frames: after 0.3 s, short of completeTime 0.5, a progress bar is
    /// expected to be filling with parking not yet done. After 0.8 s in all it is done and the bar
    /// is gone. ParkOK has received the cube's object, and one ParkComplete came from the area.
    /// </summary>
    [Fact]
    public void CarStoppedInCentreParks()
    {
        Park();
        Host.Frames(3, 0.1f);
        Assert.True(area.bar != null && area.bar.bar.fillAmount > 0 && !area.succeed);
        Host.Frames(5, 0.1f);
        Assert.True(area.succeed && area.bar == null);
        Assert.Equal(cube.gameObject, rec.parked);
        Assert.Equal(area, Assert.Single(rec.got).sender);
    }

    /// <summary>
    /// With needDir set, a 90° turn is expected to keep the bar from showing for a full second
    /// while angle reads above 89; at 30°, progress grows again. Touching side 2, or giving the
    /// car's Rigidbody a velocity of 1, each resets progress to 0 within one frame, and progress
    /// resumes once the side is left. Leaving the centre removes the bar without success.
    /// </summary>
    [Fact]
    public void ParkingWantsFacingNoSideAndStop()
    {
        Park();
        area.needDir = true;
        cube.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frames(10, 0.1f);
        Assert.True(area.bar == null && area.angle > 89);
        cube.transform.eulerAngles = new Vector3(0, 30, 0);
        Host.Frames(3, 0.1f);
        Assert.True(area.progress > 0);
        area.Sides[2].SendMessage("OnTriggerEnter", cube);
        Host.Frame(0.1f);
        Assert.Equal(0f, area.progress);
        area.Sides[2].SendMessage("OnTriggerExit", cube);
        Host.Frames(3, 0.1f);
        Assert.True(area.progress > 0);
        cube.transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Host.Frame(0.1f);
        Assert.Equal(0f, area.progress);
        area.center.SendMessage("OnTriggerExit", cube);
        Host.Frame(0.1f);
        Assert.True(area.bar == null && !area.succeed);
    }

    /// <summary>
    /// An untagged collider entering is expected to send nothing; only one tagged Player sends a
    /// single MissionComplete with the trigger as sender.
    /// </summary>
    [Fact]
    public void PlayerAtEndCompletesMission()
    {
        var end = New<EndTriger>();
        var r = Watch(new GameObject(), "MissionComplete");
        end.SendMessage("OnTriggerEnter", New<BoxCollider>());
        Assert.Empty(r.got);
        var bus = New<BoxCollider>("Bus");
        bus.gameObject.tag = "Player";
        end.SendMessage("OnTriggerEnter", bus);
        Assert.Equal(end, Assert.Single(r.got).sender);
    }

    /// <summary>
    /// Worked: after one frame the good is expected to be detached from the bus. Entering adds it
    /// to totleGoods (1), the unlisted box is ignored, and leaving takes the count back to 0. The
    /// two real changes give two GoodChange notifications.
    /// </summary>
    [Fact]
    public void GoodsInAndOutAreCounted()
    {
        var bus = new GameObject("Bus").transform;
        var gt = New<GoodTriger>();
        var good = New<BoxCollider>("good");
        gt.transform.parent = good.transform.parent = bus;
        gt.goods = new[] { good.transform };
        var r = Watch(new GameObject(), "GoodChange");
        Host.Frame();
        Assert.Null(good.transform.parent);
        gt.SendMessage("OnTriggerEnter", good);
        gt.SendMessage("OnTriggerEnter", New<BoxCollider>("box"));
        Assert.Equal(1, gt.totleGoods);
        gt.SendMessage("OnTriggerExit", good);
        Assert.Equal(0, gt.totleGoods);
        Assert.Equal(2, r.got.Count);
    }

    /// <summary>
    /// Two ride triggers and two go-up triggers share one car, with people on the first of each. V
    /// followed by 90 frames is expected to make the car usable, and C followed by 90 frames to
    /// make it unusable again. Four of the notifications carry their sender under the key RideCar,
    /// compared by reference through object, and the fourth one received is UnRideCar.
    /// </summary>
    [Fact]
    public void VRidesAndCLeavesAfterFade()
    {
        var r = Watch(new GameObject(), "RideCar", "UnRideCar");
        var car = New<VehicleController>();
        var a = New<RideTriger>();
        var b = New<GoUpTriger>();
        a.car = b.car = New<RideTriger>().car = New<GoUpTriger>().car = car.gameObject;
        a.havePeople = b.havePeople = true;
        Host.PressKey(KeyCode.V);
        Host.Frames(90);
        Assert.True(car.isCanUse);
        Host.PressKey(KeyCode.C);
        Host.Frames(90);
        Assert.False(car.isCanUse);
        Assert.Equal(4, r.got.Count(n => n.data["RideCar"] == (object)n.sender));
        Assert.Equal("UnRideCar", r.got[3].name);
    }

    /// <summary>
    /// Host.SetAxis sets the Horizontal value that input reads return. After 10 frames at each
    /// value the animator is expected in the matching state: 1 gives right, −1 gives left and 0
    /// gives idle.
    /// </summary>
    [Fact]
    public void DriverTurnsWithAxis()
    {
        var an = New<Animator>();
        an.gameObject.AddComponent<DriverMan>();
        foreach (var (axis, state) in new[] { (1f, "DriveTurnRight"), (-1f, "DriveTurnLeft"), (0f, "IdleDrive") })
        {
            Host.SetAxis("Horizontal", axis);
            Host.Frames(10);
            Assert.True(an.GetCurrentAnimatorStateInfo(0).IsName(state));
        }
    }

    /// <summary>
    /// Registers a road piece asset at RoadMapData/p with one entry: entrance (0,1), exits (x,y)
    /// and (−x,−y), with yaws r and r + 180. For "90Road" that gives (1,0) at 90° and (−1,0) at
    /// 270°.
    /// </summary>
    static void Road(string p, float x, float y, float r)
    {
        Asset("RoadMapData/" + p).AddComponent<Map>().mapDatas = new[] { new MapData { inMap = new Vector2(0, 1), outMap = new[] { new Vector2(x, y), new Vector2(-x, -y) }, outRotate = new[] { r, r + 180 } } };
    }

    /// <summary>
    /// With is90 set, forty random picks for entrance (0,1) are expected to give only the 90Road
    /// exits (1,0) and (−1,0), each at least once. IndexOf returns −1 for an exit not in the list,
    /// which makes outRotate[i] throw, so each pick also checks membership.
    /// </summary>
    [Fact]
    public void RoadExitIsListedForEntrance()
    {
        Road("0Road", 0, 1, 0);
        Road("90Road", 1, 0, 90);
        var tile = New<Map>();
        tile.is90 = true;
        var seen = new HashSet<Vector2>();
        for (int k = 0; k < 40; k++)
        {
            tile.ChooseRotateRandom(new Vector2(0, 1));
            var d = tile.mapDatas[0];
            int i = System.Array.IndexOf(d.outMap, tile.outMapVec);
            // Adding 360.001 before the modulo turns a negative gap positive, and a gap just under
            // 0 becomes about 0.001 instead of about 360, so any match lands near 0 at 2 decimals.
            Assert.Equal(0, (tile.transform.eulerAngles.y - d.outRotate[i] + 360.001) % 360, 2);
            seen.Add(tile.outMapVec);
        }
        Assert.Equal(new[] { new Vector2(-1, 0), new Vector2(1, 0) }, seen.OrderBy(v => v.x));
        // (9,9) is a marker: entrance (0,−1) is expected to find no match and to leave outMapVec
        // untouched. The closing frames then run the tile's per-frame code in 0.02 s steps.
        tile.outMapVec = new Vector2(9, 9);
        tile.ChooseRotateRandom(new Vector2(0, -1));
        Assert.Equal(new Vector2(9, 9), tile.outMapVec);
        Host.Frames(10, 0.02f);
    }

    /// <summary>
    /// Worked: missions 0..5 sit at x equal to their index. After CreartLevel, two of the six
    /// missions and two of the three finals are expected still listed, and all four destroyed, so 9
    /// − 4 = 5 objects remain. The start point is expected at y 2.5 and at the x of one listed
    /// mission, which equals that mission's index.
    /// </summary>
    [Fact]
    public void CreatLevelKeepsMissionsAndStart()
    {
        var ms = new List<GameObject>();
        for (int i = 0; i < 9; i++) ms.Add(new GameObject());
        for (int i = 0; i < 6; i++) ms[i].transform.position = new Vector3(i, 0, 0);
        var lc = New<LevelCreator>();
        lc.missionlist = ms.GetRange(0, 6);
        lc.finallist = ms.GetRange(6, 3);
        lc.startpoint = new GameObject().transform;
        lc.SendMessage("CreartLevel");
        Assert.Equal(2, lc.missionlist.Count);
        Assert.Equal(2, lc.finallist.Count);
        Assert.All(lc.missionlist.Concat(lc.finallist), g => Assert.True(g == null));
        Assert.Equal(5, ms.Count(g => g != null));
        var p = lc.startpoint.position;
        Assert.Contains(lc.missionlist, g => ms.IndexOf(g) == p.x);
        Assert.Equal(2.5f, p.y);
    }

    /// <summary>
    /// One ItemSkin named Tree at (3,0,0) with scale 2, under a parent named Trees.
    /// </summary>
    static Transform Trees()
    {
        var trees = new GameObject("Trees").transform;
        var tree = New<ItemSkin>("Tree").transform;
        tree.parent = trees;
        tree.position = new Vector3(3, 0, 0);
        tree.localScale = new Vector3(2, 2, 2);
        return trees;
    }

    /// <summary>
    /// The Skin/Tree asset lists an empty member first and the Pine member second, and
    /// SceneChanger.index is 1. In the first scene the tree is expected to keep its name. Loading
    /// Garage rebuilds Trees through the registered builder, whose lambda also repoints trees at
    /// the new parent. There the tree is expected to be replaced by one Pine copy with the same
    /// scale 2. With density 0, the next Garage load leaves no child.
    /// </summary>
    [Fact]
    public void GarageItemTakesSkinByDensity()
    {
        SceneChanger.index = 1;
        var skin = new ItemSkinMember { skinList = new[] { Asset("Pine") } };
        Asset("Skin/Tree").AddComponent<ItemSkin>().skinList = new[] { new ItemSkinMember(), skin };
        var trees = Trees();
        Host.Frame();
        Assert.Equal("Tree", trees.GetChild(0).name);
        Host.RegisterScene("Garage", () => trees = Trees());
        SceneManager.LoadScene("Garage");
        Host.Frame();
        var c = Assert.Single(trees.Cast<Transform>());
        Assert.StartsWith("Pine", c.name);
        Assert.Equal(new Vector3(2, 2, 2), c.localScale);
        skin.density = 0;
        SceneManager.LoadScene("Garage");
        Host.Frame();
        Assert.Equal(0, trees.childCount);
    }

    /// <summary>
    /// A saved CtrlType of 2 is expected to light the third marker on the first frame. Choose2 then
    /// saves 1 and lights the second, so the saved value counts from 0.
    /// </summary>
    [Fact]
    public void CtrlChoiceSavedAndMarked()
    {
        PlayerPrefs.SetInt("CtrlType", 2);
        var yess = new[] { new GameObject(), new GameObject(), new GameObject() };
        var cc = New<CtrlChoose>();
        cc.yess = yess;
        Host.Frame();
        Assert.Equal(new[] { false, false, true }, yess.Select(y => y.activeSelf));
        cc.Choose2();
        Assert.Equal(1, PlayerPrefs.GetInt("CtrlType", 0));
        Assert.Equal(new[] { false, true, false }, yess.Select(y => y.activeSelf));
    }

    /// <summary>
    /// Dontde and ScreenSleepManager are expected to survive loading Next, while the second
    /// ScreenSleepManager created there is destroyed. Focus true is expected to set NeverSleep, and
    /// pause true to set SystemSetting.
    /// </summary>
    [Fact]
    public void KeptReplacedAndMergedObjects()
    {
        var keep = New<Dontde>();
        var ssm = New<ScreenSleepManager>();
        ScreenSleepManager second = null;
        Host.RegisterScene("Next", () => second = New<ScreenSleepManager>());
        Host.Frame();
        SceneManager.LoadScene("Next");
        Host.Frame();
        Assert.True(keep != null && ssm != null && second == null);
        ssm.SendMessage("OnApplicationFocus", true);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        ssm.SendMessage("OnApplicationPause", true);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        // Old is activated only after Replace and its replaceObj are attached, so Replace's first
        // run sees the New asset. Old is expected to be swapped for a New copy at (5,0,0) under
        // the same parent, and then destroyed.
        var parent = new GameObject().transform;
        var old = new GameObject("Old");
        old.SetActive(false);
        old.transform.parent = parent;
        old.transform.position = new Vector3(5, 0, 0);
        old.AddComponent<Replace>().replaceObj = Asset("New");
        old.SetActive(true);
        var c = Assert.Single(parent.Cast<Transform>());
        Assert.True(old == null);
        Assert.StartsWith("New", c.name);
        Assert.Equal(new Vector3(5, 0, 0), c.position);
        // When a is touched by b's collider, a is expected to take b.next as its own and b to be
        // gone at once; one frame later, a and end are expected to be gone as well.
        var a = New<RoadPoint>();
        var b = New<RoadPoint>();
        var end = b.next = New<RoadPoint>();
        a.SendMessage("OnTriggerEnter", b.gameObject.AddComponent<BoxCollider>());
        Assert.True(a.next == end && b == null);
        Host.Frame();
        Assert.True(a == null && end == null);
    }

    /// <summary>
    /// After one frame the follower is expected to match the target's position and facing, within
    /// 1e-4. The lamp's Projector starts disabled, turns on when the lamp becomes visible and turns
    /// off again when it becomes invisible.
    /// </summary>
    [Fact]
    public void FollowTargetAndLampCull()
    {
        var target = new GameObject().transform;
        target.position = new Vector3(1, 2, 3);
        target.eulerAngles = new Vector3(0, 90, 0);
        var fix = New<FixToTarget>();
        fix.target = target;
        var lamp = New<LampCull>();
        var p = lamp.light = lamp.gameObject.AddComponent<Projector>();
        Host.Frame();
        Assert.Equal(target.position, fix.transform.position);
        Assert.True((target.forward - fix.transform.forward).magnitude < 1e-4f);
        Assert.False(p.enabled);
        lamp.SendMessage("OnBecameVisible");
        Assert.True(p.enabled);
        lamp.SendMessage("OnBecameInvisible");
        Assert.False(p.enabled);
    }
}
