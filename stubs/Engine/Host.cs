// The engine's own part, which Unity would do and which the example and the tests drive instead (no
// Unity here): registered scenes and assets, the frame loop, input, and a reset between runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EngineStandIn
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<UnityEngine.Object, float>> pendingDestroys = new List<KeyValuePair<UnityEngine.Object, float>>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static HashSet<int> buttons = new HashSet<int>(), nextButtons = new HashSet<int>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static string sceneName = "", pendingScene;
        internal static bool inFrame;
        static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

        internal static event Action FrameUpdate;
        internal static event Action Resetting;

        public static bool QuitRequested;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterAsset(string path, UnityEngine.Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                foreach (GameObject part in go.Tree())
                {
                    part.isAsset = true;
                    objects.Remove(part);
                }
                go.SetActive(true);
            }
            assets[path] = asset;
        }

        public static void PressKey(KeyCode key)
        {
            nextKeys.Add(key);
        }

        public static void PressMouse(int button)
        {
            nextButtons.Add(button);
        }

        public static void SetAxis(string axis, float value)
        {
            axes[axis] = value;
        }

        public static void Frames(int count, float deltaTime = 1f / 60)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        public static void Frame(float deltaTime = 1f / 60)
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            inFrame = true;
            Time.unscaledDeltaTime = deltaTime;
            // Time.deltaTime is the given step times timeScale with no cap, whereas Unity also
            // clamps it to Time.maximumDeltaTime, so a long step advances time by the full amount
            // here.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            buttons = nextButtons;
            nextButtons = new HashSet<int>();

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                live.AddRange(go.GetComponents<MonoBehaviour>());
            }
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            Each(live, "Update");
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.due <= Time.time && invokes.Contains(invocation))
                {
                    if (invocation.rate < 0f || invocation.target.destroyed)
                    {
                        invokes.Remove(invocation);
                    }
                    else
                    {
                        invocation.due += Mathf.Max(invocation.rate, 0.0001f);
                    }
                    if (!invocation.target.destroyed)
                    {
                        Call(invocation.target, invocation.method);
                    }
                }
            }
            if (FrameUpdate != null)
            {
                FrameUpdate();
            }
            Each(live, "LateUpdate");
            inFrame = false;
            foreach (KeyValuePair<UnityEngine.Object, float> pair in pendingDestroys.ToArray())
            {
                if (pair.Value <= Time.time)
                {
                    pendingDestroys.Remove(pair);
                    UnityEngine.Object.DestroyImmediate(pair.Key);
                }
            }
        }

        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        internal static void LoadScene(string name)
        {
            // Called outside a frame, this stub swaps scenes at once, while Unity completes a
            // LoadScene in a later frame; code that reads the new scene right after the call
            // behaves differently.
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
            }
            sceneName = name;
            Action build;
            // An unregistered name still destroys the current roots and becomes the scene name
            // here, whereas Unity logs an error for a scene not in the build and keeps the current
            // scene.
            if (scenes.TryGetValue(name, out build))
            {
                build();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
            }
            objects.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            scenes.Clear();
            assets.Clear();
            Resources.cache.Clear();
            PlayerPrefs.DeleteAll();
            nextKeys.Clear();
            keys.Clear();
            nextButtons.Clear();
            buttons.Clear();
            axes.Clear();
            sceneName = "";
            pendingScene = null;
            inFrame = false;
            QuitRequested = false;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            if (Resetting != null)
            {
                Resetting();
            }
        }

        internal static bool Call(Component target, string name, object value = null, bool withValue = false)
        {
            string key = target.GetType().FullName + "." + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && m.GetBaseDefinition() == m)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                methods[key] = found;
            }
            MethodInfo chosen = null;
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (withValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    chosen = m;
                    break;
                }
                if (ps.Length == 0 && chosen == null)
                {
                    chosen = m;
                }
            }
            if (chosen == null)
            {
                return false;
            }
            try
            {
                chosen.Invoke(target, chosen.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }
}
