// Stand-in for the Unity engine's player loop and scene loading: the host (the example program and the
// tests) registers scenes, starts a world and runs it frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
        internal static bool loading;
        internal static long frameCount;
        internal static int? pendingScene;

        /// <summary>Set by Application.Quit: the host's run ends.</summary>
        public static bool Quitting { get; internal set; }

        /// <summary>The exceptions the scripts threw during frames, which Unity's console would show.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The build index of the scene loaded last.</summary>
        public static int ActiveScene { get; private set; }

        /// <summary>A fresh, empty world: no objects or scenes, time from 0, PlayerPrefs read from its file.</summary>
        public static void NewWorld()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed) Remove(go);
            toDestroy.Clear();
            scenes.Clear();
            sceneIndex.Clear();
            pendingScene = null;
            frameCount = 0;
            Time.timeScale = 1;
            Time.scaledTime = 0;
            Time.deltaTime = 0;
            Input.held.Clear();
            Input.pressed.Clear();
            GUI.drawn.Clear();
            Physics.Reset();
            Errors.Clear();
            Quitting = false;
            PlayerPrefs.Load();
            DG.Tweening.Tween.KillAll();
            UnityEngine.Monetization.Monetization.Reset();
            GoogleMobileAds.Api.BannerView.Shown.Clear();
            Assets.SimpleAndroidNotifications.NotificationManager.Scheduled.Clear();
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = build;
            sceneIndex[name] = index;
        }

        internal static int IndexOf(string name) { return sceneIndex[name]; }

        /// <summary>Keeps the object as a prefab: out of the scene until Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, the fog is the
        /// scene's own (off), the scene is built, then its active scripts wake.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if ((object)go.transform.parentTransform == null && !go.keep)
                    Remove(go);
            RenderSettings.fog = false;
            RenderSettings.fogDensity = 0;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            ActiveScene = index;
            foreach (GameObject go in objects.ToArray())
                if ((object)go.transform.parentTransform == null) go.AwakeTree();
        }

        static void Remove(GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb)
                    {
                        mb.StopAllCoroutines();
                        mb.invokes.Clear();
                    }
                }
                objects.Remove(go);
            }
            if ((object)root.transform.parentTransform != null) root.transform.parentTransform.children.Remove(root.transform);
        }

        /// <summary>The objects in the scene and active in its hierarchy.</summary>
        public static List<GameObject> Live()
        {
            return objects.FindAll(go => go.InScene && go.activeInHierarchy);
        }

        /// <summary>The first active object of that name, else null.</summary>
        public static GameObject Find(string name)
        {
            return Live().Find(go => go.name == name);
        }

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static List<string> Drawn { get { return new List<string>(GUI.drawn); } }

        /// <summary>Runs the game for that long in frames of a fixed length.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            int frames = (int)Math.Round(seconds / frame);
            for (int i = 0; i < frames && !Quitting; i++) Frame(frame);
        }

        /// <summary>Holds a key (right, left, up) down while the game runs that long.</summary>
        public static void Hold(string key, float seconds, float frame = 0.02f)
        {
            Input.held.Add(key);
            Input.pressed.Add(key);
            Run(seconds, frame);
            Input.held.Remove(key);
        }

        /// <summary>The app gains or loses focus.</summary>
        public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in Scripts()) mb.Call(message, arg);
        }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
            return list;
        }

        static bool Running(MonoBehaviour mb)
        {
            return mb.enabled && !mb.destroyed && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;
        }

        static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            GUI.drawn.Clear();
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.RunRoutines();
                    mb.RunInvokes();
                }
            DG.Tweening.Tween.TickAll(Time.deltaTime);
            Each("LateUpdate");
            Each("OnGUI");
            Input.pressed.Clear();
            foreach (GameObject go in toDestroy.ToArray())
                if (!go.destroyed) Remove(go);
            toDestroy.Clear();
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                LoadScene(index);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb.started && Running(mb)) mb.Call(message);
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { EngineHost.pendingScene = sceneBuildIndex; }

        public static void LoadScene(string sceneName) { EngineHost.pendingScene = EngineHost.IndexOf(sceneName); }
    }
}
