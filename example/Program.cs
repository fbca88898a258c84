// The start: the engine's part of a run (no Unity here). It builds in code the scenes that the run
// uses, as the Unity scenes hold them, loads the title scene, runs frames and presses Play.
using System;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.RegisterScene("Cover", BuildCover);
        Host.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
        Host.RegisterScene("ingame", () => new GameObject("Level"));
        Host.RegisterScene("Garage", () => new GameObject("Garage"));

        SceneManager.LoadScene("Cover");
        // Runs three frames, so the Cover components get Start and then Update.
        Host.Frames(3);
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        // global:: is needed because, inside Program, Main names this method rather than the Main
        // class.
        Console.WriteLine("Money: " + global::Main.Sington().GetUserData().money);
        Console.WriteLine("Current car: " + global::Main.Sington().GetUserData().nowcar + ", paint " + global::Main.Sington().GetNowCarData().nowpaint.Key);

        Console.WriteLine("Play pressed");
        // Find locates the root object by the name BuildCover gave it.
        GameObject.Find("Cover").GetComponent<Cover>().OnPlayer();
        string shown = Application.loadedLevelName;
        Console.WriteLine("Scene: " + shown);
        // Polls ten frames and prints the scene name each time it changes.
        for (int i = 0; i < 10; i++)
        {
            Host.Frame();
            if (Application.loadedLevelName != shown)
            {
                shown = Application.loadedLevelName;
                Console.WriteLine("Scene: " + shown);
            }
        }
    }

    static void BuildCover()
    {
        GameObject cover = new GameObject("Cover");
        // The object stays inactive while its components and fields are set, so Awake on Cover and
        // UITween runs only at SetActive(true), after music, sound and tweenName already hold
        // their values.
        cover.SetActive(false);
        Cover script = cover.AddComponent<Cover>();
        script.music = new GameObject("Music").AddComponent<Toggle>();
        script.sound = new GameObject("Sound").AddComponent<Toggle>();
        script.music.transform.SetParent(cover.transform);
        script.sound.transform.SetParent(cover.transform);
        cover.AddComponent<UITween>().tweenName = "Cover";
        cover.SetActive(true);
    }
}
