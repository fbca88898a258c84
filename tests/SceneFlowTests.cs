/*
 * Runs the game's scene flow under the host. The constructor resets the host and registers a
 * builder for each scene name that creates just the objects that scene needs. Tests then load
 * scenes, advance frames and check the active scene, tween states, audio settings and user data.
 * Static helpers create and find objects and turn a delay in seconds into a frame count. User data
 * and counters carry across scene loads within one test, and later steps rely on that.
 */
using System.Collections;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests
{
    public SceneFlowTests()
    {
        Host.Reset();
        Host.RegisterScene("ingame", () => { });
        Host.RegisterScene("Loading", () => New<Loading>("Loading"));
        Host.RegisterScene("Garage", () => New<Coins>("Coins").text = New<Text>("Money"));
        Host.RegisterScene("Shop", () => New<Shop>("Shop"));
        Host.RegisterScene("Help", () => { Tween("Help"); New<HelpCtrl>("HelpCtrl"); });
        Host.RegisterScene("Cover", () =>
        {
            Tween("Cover");
            Tween("Setting").transform.localScale = Vector3.zero;
            var c = New<Cover>("Title");
            c.music = New<Toggle>("Music");
            c.sound = New<Toggle>("Sound");
        });
        // The icon template is wired with its child text and images before the list maker copies
        // it under List.
        Host.RegisterScene("SceneSelect", () =>
        {
            var icon = new GameObject("Icon");
            var li = icon.AddComponent<LevelIcon>();
            li.levelText = Child<Text>(icon);
            li.lockimage = Child<Image>(icon);
            li.star = Child<Image>(icon);
            li.stars = new[] { Child<Image>(icon), Child<Image>(icon), Child<Image>(icon) };
            var ls = New<LevelSelect>("LevelSelect");
            ls.pageSelect = ls.gameObject.AddComponent<SelectType1>();
            ls.maker = ls.gameObject.AddComponent<LevelListMaker>();
            ls.maker.copyobj = icon;
            ls.maker.parent = New<Image>("List").transform;
            ls.maker.offset = new Vector2(200, 0);
        });
    }

    /// <summary>
    /// The notification center calls the private Ping by name. Each call is counted and keeps the
    /// last notification for the asserts.
    /// </summary>
    public class Listener : MonoBehaviour
    {
        public int calls;
        public Notification got;
        void Ping(Notification n) { calls++; got = n; }
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static T New<T>(string name = "go") where T : Component => new GameObject(name).AddComponent<T>();
    static T Child<T>(GameObject p) where T : Component { var c = New<T>(); c.transform.SetParent(p.transform); return c; }
    static UITween Tween(string n) { var t = New<UITween>(n); t.tweenName = n; return t; }
    static bool Shown(string n) => GameObject.Find(n).GetComponent<UITween>().isTweening;
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static void Load(string s) => SceneManager.LoadScene(s);
    /// <summary>
    /// Counts 60 frames per second of delay plus 3 spare frames, so Wait(2) runs 123 frames.
    /// </summary>
    static void Wait(float s) => Host.Frames((int)(s * 60) + 3);
    static int Money => Main.Sington().GetUserData().money;

    [Fact]
    public void EscapeOpensOneExitGameButNotInLoadingOrIngame()
    {
        var prefab = new GameObject("ExitGame");
        prefab.AddComponent<ExitGame>();
        Host.RegisterAsset("ExitGame", prefab);
        Load("Cover");
        Host.Frame();
        // Escape is pressed twice. The single ExitGame asserted below shows that a second press
        // adds no second dialog, and its name matches the registered asset exactly.
        for (int i = 0; i < 2; i++) { Host.PressKey(KeyCode.Escape); Host.Frame(); }
        Assert.Equal("ExitGame", Assert.Single(Object.FindObjectsOfType<ExitGame>()).name);
        Assert.Equal(1, SDKManager.Instance().interstitialShown);
        Loading.LoadScene("ingame", "Loading");
        // In the ingame scene, reached through Loading, Escape opens nothing and no further
        // interstitial is counted.
        for (int i = 0; i < 2; i++) { Host.PressKey(KeyCode.Escape); Host.Frame(); }
        Assert.Equal("ingame", Scene);
        Assert.Empty(Object.FindObjectsOfType<ExitGame>());
        Assert.Equal(1, SDKManager.Instance().interstitialShown);
    }

    [Fact]
    public void ExitGameYesQuitsNoClosesMoreGamesOpens()
    {
        var exit = New<ExitGame>("ExitGame");
        exit.Yes();
        Assert.True(Host.QuitRequested);
        exit.No();
        // No destroys the dialog straight away, without a frame, so the engine's null comparison
        // already holds.
        Assert.True(exit == null);
        exit = New<ExitGame>("ExitGame");
        exit.ShowMoreGame();
        Assert.Equal(1, MoreGameButton.opens);
        Assert.True(exit == null);
    }

    [Fact]
    public void CoverShowsTogglesSettingsHelpAndPlays()
    {
        // Music volume is zeroed before loading, so Cover must start with its music toggle off and
        // its sound toggle on.
        PersistentAudioSettings.MusicVolume = 0;
        Load("Cover");
        Host.Frame();
        var c = Find<Cover>();
        Assert.True(Shown("Cover"));
        Assert.True(c.sound.isOn);
        Assert.False(c.music.isOn);
        c.OnSound(false);
        c.OnMusic(true);
        Assert.Equal(0f, PersistentAudioSettings.MixerVolume);
        Assert.Equal(1f, PersistentAudioSettings.MusicVolume);
        // OnSetting toggles the settings panel. After an explicit close, the next call opens it
        // and the one after closes it again, while the cover panel stays shown.
        c.OnSetting();
        c.OnCloseSetting();
        Assert.False(Shown("Setting"));
        c.OnSetting();
        Assert.True(Shown("Setting"));
        c.OnSetting();
        Assert.False(Shown("Setting"));
        Assert.True(Shown("Cover"));
        c.OnHelp();
        Wait(2);
        Assert.Equal("Help", Scene);
        // The same OnPlayer call leads to ingame on the first pass and to Garage on the second.
        // Each time it goes through the Loading scene and arrives within two frames.
        foreach (string next in new[] { "ingame", "Garage" })
        {
            Load("Cover");
            Find<Cover>().OnPlayer();
            Assert.Equal("Loading", Scene);
            Host.Frames(2);
            Assert.Equal(next, Scene);
        }
    }

    [Fact]
    public void SoundSettingTogglesFollowAndSave()
    {
        PersistentAudioSettings.MixerVolume = 0;
        var s = New<SoundSetting>();
        s.music = New<Toggle>();
        s.sound = New<Toggle>();
        // One frame lets the component read the saved volumes into its toggles: mixer 0 turns
        // sound off while music stays on.
        Host.Frame();
        Assert.False(s.sound.isOn);
        Assert.True(s.music.isOn);
        s.OnSound(true);
        s.OnMusic(false);
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume);
        Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
    }

    [Fact]
    public void HelpShowsTweenBackToCoverPlayToSceneSelect()
    {
        Load("Help");
        Assert.True(Shown("Help"));
        Find<HelpCtrl>().OnPlay();
        // After 110 frames the scene has not changed yet, and a 0.3 s wait then reaches
        // SceneSelect, so the switch lands in that window.
        Host.Frames(110);
        Assert.Equal("Help", Scene);
        Wait(0.3f);
        Assert.Equal("SceneSelect", Scene);
        Load("Help");
        Find<HelpCtrl>().OnBack();
        Wait(2);
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void LevelSelectListsLevelsAndOpensUnlockedOnes()
    {
        Load("SceneSelect");
        Host.Frame();
        var icons = Object.FindObjectsOfType<LevelIcon>().OrderBy(i => i.level).ToArray();
        // Four levels are listed. Levels 3 and 4 are locked, and level 2 shows one star, marked by
        // white.
        Assert.Equal(new[] { 1, 2, 3, 4 }, icons.Select(i => i.level));
        Assert.Equal(new[] { false, false, true, true }, icons.Select(i => i.islock));
        Assert.Equal(4, GameObject.Find("List").transform.childCount);
        Assert.Equal("2", icons[1].levelText.text);
        Assert.Equal(new[] { true, false, false }, icons[1].stars.Select(s => s.color == Color.white));
        Assert.True(icons[2].lockimage.enabled);
        icons[1].OnClick();
        // Clicking an unlocked icon stores its level as the current one before the scene switch.
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        Host.Frames(2);
        Assert.Equal("ingame", Scene);
    }

    [Fact]
    public void LockedLevelDoesNothingAndBackGoesToGarage()
    {
        Load("SceneSelect");
        Host.Frame();
        Object.FindObjectsOfType<LevelIcon>().First(i => i.level == 3).OnClick();
        Host.Frames(2);
        Assert.Equal("SceneSelect", Scene);
        // A locked icon neither switches the scene nor changes the current level.
        Assert.NotEqual(3, Main.Sington().GetUserData().nowlevel);
        Find<LevelSelect>().Back();
        Assert.Equal("Loading", Scene);
        Host.Frames(2);
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void CoinsShowMoneyRefreshedAndOpenShop()
    {
        Load("Garage");
        Host.Frames(2);
        var coins = Find<Coins>();
        // The starting balance of 5000 shows after two frames, and a changed balance is picked up
        // within half a second.
        Assert.Equal("5000", coins.text.text);
        Main.Sington().GetUserData().money = 300;
        Wait(0.5f);
        Assert.Equal("300", coins.text.text);
        coins.OnShop();
        Wait(2);
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void ShopBackReturnsToGarageAndVideoRewards()
    {
        Load("Garage");
        Find<Coins>().OnShop();
        Wait(2);
        var shop = Find<Shop>();
        shop.GetVideoRew();
        // A video reward adds 10000 to the starting 5000.
        Assert.Equal(15000, Money);
        shop.Back();
        Assert.Equal("Loading", Scene);
        Wait(3);
        Assert.Equal("Garage", Scene);
        // Arriving from Garage, Back goes through Loading to Garage, and lastSceneName still
        // records Garage.
        Assert.Equal("Garage", ChangeScene.lastSceneName);
    }

    [Fact]
    public void ShopBackElsewhereChangesSceneAfterDelay()
    {
        Load("ingame");
        // Entering Shop through ChangeScene from ingame records ingame as the scene to return to.
        ChangeScene.StartChange("Shop", 2);
        Wait(2);
        Assert.Equal("ingame", ChangeScene.lastSceneName);
        Find<Shop>().Back();
        // From there Back skips Loading: the scene is still Shop after 110 frames and becomes
        // ingame after a further 0.3 s wait.
        Host.Frames(110);
        Assert.Equal("Shop", Scene);
        Wait(0.3f);
        Assert.Equal("ingame", Scene);
    }

    [Fact]
    public void NotificationsReachLiveObserversOfThatName()
    {
        var a = New<Listener>();
        var gone = New<Listener>();
        var other = New<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(a, "Ping");
        NotificationCenter.DefaultCenter.AddObserver(gone, "Ping");
        NotificationCenter.DefaultCenter.AddObserver(other, "Pong");
        // The destroyed observer and the one registered under Pong must both be skipped.
        Object.Destroy(gone.gameObject);
        var data = new Hashtable { { "k", 1 } };
        NotificationCenter.DefaultCenter.PostNotification(other, "Ping", data);
        Assert.Equal(1, a.calls);
        Assert.Equal(other, a.got.sender);
        // The observer receives the sender passed to PostNotification and the very same Hashtable
        // instance.
        Assert.Same(data, a.got.data);
        Assert.Equal(0, gone.calls + other.calls);
    }
}
