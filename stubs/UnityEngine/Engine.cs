// Stand-in of the game engine: the frame loop, scenes, resources, time, input, screen and saved
// preferences. The host (the example, or a test) registers scenes and resources and steps frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct PendingInvoke { public MonoBehaviour target; public string method; public float due; }

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, Func<Object>> resourceBuilders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static bool buildingAsset;
        static bool loading;
        static int pendingScene = -1;
        static float fixedAccumulator;
        public const float fixedDeltaTime = 0.02f;

        /// <summary>The scene last loaded, -1 before the first.</summary>
        public static int sceneIndex { get; private set; } = -1;
        /// <summary>How many scenes have loaded so far.</summary>
        public static int sceneLoads { get; private set; }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }
        public static void RegisterResource(string name, Func<Object> build) { resourceBuilders[name] = build; resources.Remove(name); }

        internal static Object LoadResource(string name)
        {
            if (!resources.TryGetValue(name, out Object asset) && resourceBuilders.TryGetValue(name, out Func<Object> build))
            {
                buildingAsset = true;
                try { asset = resources[name] = build(); }
                finally { buildingAsset = false; }
            }
            return asset;
        }

        /// <summary>Back to a world with nothing in it, as a new process starts (the game's own statics aside).</summary>
        public static void Reset()
        {
            ClearScene();
            destroyQueue.Clear(); scenes.Clear(); resourceBuilders.Clear(); resources.Clear();
            pendingScene = sceneIndex = -1;
            fixedAccumulator = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Input.keysUp.Clear();
        }

        /// <summary>Runs one frame of that many real seconds.</summary>
        public static void Step(float realSeconds)
        {
            RunStarts();
            fixedAccumulator += realSeconds * Time.timeScale;
            while (Time.timeScale > 0 && fixedAccumulator >= fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= fixedDeltaTime;
                // Time.time is not moved on per fixed step, so FixedUpdate reads the previous
                // frame's time here, where Unity's Time.time inside FixedUpdate gives the fixed
                // step's own time.
                Time.deltaTime = fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(fixedDeltaTime);
            }
            if (Time.timeScale == 0) fixedAccumulator = 0;
            Time.deltaTime = realSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (PendingInvoke call in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
                if (invokes.Remove(call) && call.target != null && call.target.gameObject.activeInHierarchy) call.target.Send(call.method);
            RunStarts();
            Broadcast("Update");
            Broadcast("LateUpdate");
            GameObject camera = GameObject.Find("Main Camera");
            if (camera != null)
            {
                RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24), destination = new RenderTexture(Screen.width, Screen.height, 24);
                // Every effect gets the same two blank textures made this frame, where Unity
                // passes each effect the rendered image or the output of the effect before it.
                foreach (MonoBehaviour effect in camera.components.OfType<MonoBehaviour>().ToList())
                    if (effect.live) effect.Send("OnRenderImage", source, destination);
            }
            Input.keysUp.Clear();
            EndOfFrame();
        }

        /// <summary>What the engine does at the end of a frame: destroys what was marked and loads the scene asked for.</summary>
        public static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            ClearScene();
            loading = true;
            // An index that was never registered throws KeyNotFoundException here, after the old
            // scene is already cleared, where Unity reports an error and keeps the current scene.
            try { scenes[index](); }
            finally { loading = false; }
            sceneIndex = index;
            sceneLoads++;
            foreach (GameObject g in sceneObjects.Where(g => g.transform.parent is null).ToList()) Refresh(g);
        }

        internal static void LoadScene(int index) { pendingScene = index; }

        /// <summary>Destroys every object of the scene, with the invokes and contacts it had.</summary>
        static void ClearScene()
        {
            foreach (GameObject g in sceneObjects.ToList()) if (g.transform.parent is null) DestroyNow(g);
            invokes.Clear();
            Physics.contacts.Clear();
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return sceneObjects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.live).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in Live())
                if (m.live) m.Send(message);
        }

        static void RunStarts()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Live().Where(m => !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour m in waiting)
                    if (m.live && !m.started) { m.started = true; m.Send("Start"); }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable where a hierarchy's state has changed.</summary>
        internal static void Refresh(GameObject root)
        {
            if (loading) return;
            foreach (GameObject g in Tree(root).ToList())
            {
                if (!g.inScene) continue;
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (m.destroyed) continue;
                    if (g.activeInHierarchy && !m.awoken) { m.awoken = true; m.Send("Awake"); }
                    bool live = g.activeInHierarchy && m.enabled && !m.destroyed;
                    if (live && !m.live) { m.live = true; m.Send("OnEnable"); }
                    else if (!live && m.live) { m.live = false; m.Send("OnDisable"); }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject root)
            {
                foreach (GameObject g in Tree(root).ToList())
                {
                    foreach (Component c in g.components.ToList()) DestroyNow(c);
                    g.destroyed = true;
                    sceneObjects.Remove(g);
                }
                root.transform.SetParentLocal(null);
            }
            else if (obj is Component c)
            {
                // OnDisable is the last message a behaviour gets here: no OnDestroy is sent, where
                // Unity calls it after OnDisable.
                if (c is MonoBehaviour m && m.live) { m.live = false; m.Send("OnDisable"); }
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>A touch pressed on the named UI object: it reaches that object only when it is active and its Image takes raycasts.</summary>
        public static bool PointerDown(string objectName) { return Touch(objectName, true); }
        public static bool PointerUp(string objectName) { return Touch(objectName, false); }

        static bool Touch(string objectName, bool down)
        {
            GameObject target = GameObject.Find(objectName);
            UI.Image image = target == null ? null : target.GetComponent<UI.Image>();
            if (image == null || !image.raycastTarget) return false;
            var data = new EventSystems.PointerEventData();
            // Only handlers on this object itself are called, where Unity's event system lets a
            // nearer object take the touch and hands the event up to the first parent that handles
            // it.
            foreach (Component c in target.components.ToList())
            {
                if (c is Behaviour b && !b.enabled) continue;
                if (down && c is EventSystems.IPointerDownHandler d) d.OnPointerDown(data);
                if (!down && c is EventSystems.IPointerUpHandler u) u.OnPointerUp(data);
            }
            EndOfFrame();
            return true;
        }

        /// <summary>A key let go: Input.GetKeyUp sees it in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { Input.keysUp.Add(key); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
    }

    public enum KeyCode { None = 0, F = 102 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// fullscreen is ignored and the size changes at once, where Unity switches resolution when
        /// the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        /// <summary>No browser here: prints the address it would open.</summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    public static class QualitySettings
    {
        public static float shadowDistance;
    }

    /// <summary>Kept in a file that the host picks, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int cut = line.LastIndexOf('=');
                    if (cut > 0) values[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
                }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt rewrites the whole file at once, where Unity writes to disk on Save or
            // when the application quits.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>No renderer here: writes a blank PNG of the screen's size.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            int w = Screen.width, h = Screen.height;
            byte[] raw = new byte[(w * 3 + 1) * h];
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                Chunk(png, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
                using (var packed = new MemoryStream())
                {
                    using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
                    Chunk(png, "IDAT", packed.ToArray());
                }
                Chunk(png, "IEND", new byte[0]);
                // The file is written at once, where Unity writes it after the frame has rendered.
                File.WriteAllBytes(filename, png.ToArray());
            }
            Console.WriteLine("screenshot written: " + filename + " (" + w + "x" + h + ")");
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
    }
}
