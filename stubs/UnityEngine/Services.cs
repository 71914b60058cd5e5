// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a file, Resources read from the
// Resources/ folder beside the program (or built by a registered prefab builder), WWW over HTTP,
// an immediate-mode GUI that draws nothing and takes the host's clicks (GUI.Click), and the plain
// parts with nothing to compute here: screen, input, camera, renderer, particles, sound, textures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Kept in the file PlayerPrefs.txt under persistentDataPath, one "key\tvalue" a line, escaped.</summary>
    public sealed class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key, null), out v) ? v : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            if (values == null) return;
            System.IO.File.WriteAllLines(File, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public sealed class Resources
    {
        /// <summary>The folder Resources beside the program.</summary>
        public static string Folder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); } }

        /// <summary>A registered prefab, else a file Resources/path.* as a TextAsset; null when absent, as in Unity.</summary>
        public static Object Load(string path)
        {
            Object prefab = Engine.LoadPrefab(path);
            if (prefab != null) return prefab;
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            if (file == null) return null;
            byte[] bytes = System.IO.File.ReadAllBytes(file);
            return new TextAsset { name = Path.GetFileName(path), bytes = bytes, text = Encoding.UTF8.GetString(bytes) };
        }

        /// <summary>Forgets the prefabs loaded so far; the next Load builds them anew.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            Engine.UnloadPrefabs();
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
    }

    public sealed class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public sealed class Input
    {
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    /// <summary>An orthographic camera: world units of orthographicSize map to half the screen height.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;
        public float depth { get; set; }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = Screen.height / 2f / orthographicSize;
            Vector3 local = position - transform.position;
            return new Vector3(Screen.width / 2f + local.x * unit, Screen.height / 2f + local.y * unit, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = Screen.height / 2f / orthographicSize;
            return transform.position + new Vector3((position.x - Screen.width / 2f) / unit, (position.y - Screen.height / 2f) / unit, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = ScreenToWorldPoint(position);
            return new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
        }
    }

    public class Material : Object
    {
        public int renderQueue { get; set; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; } = new Material();
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>The box the collider takes in the world; a point at its object's position here.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>The box in the world, under its object's position and scale (rotation left out).</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    /// <summary>No particles are drawn; the settings and the play state are kept. Played, it plays
    /// until stopped, or for duration seconds of game time when it does not loop.</summary>
    public sealed class ParticleSystem : Component
    {
        bool playing;
        float startedAt;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool isPlaying { get { return playing && (loop || Time.time - startedAt < duration); } }
        public float startSize { get; set; }
        public float startRotation { get; set; }
        public Color startColor { get; set; }
        public bool enableEmission { get; set; } = true;
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        public void Clear() { }
    }

    /// <summary>No sound is played; the source keeps its settings and whether it plays.</summary>
    public sealed class AudioSource : Behaviour
    {
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>A blank placeholder: nothing is drawn.</summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        byte[] data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; return true; }
        /// <summary>The bytes the texture was loaded from.</summary>
        public byte[] EncodeToPNG() { return data; }
    }

    /// <summary>Draws nothing; the host's click (GUI.Click) is taken by the control drawn under it
    /// in the next OnGUI pass: a button is pressed, a toggle flips, a toolbar picks the button
    /// there, a text field takes the text typed with the click.</summary>
    public sealed class GUI
    {
        static float clickX = -1, clickY = -1;
        static string typed;

        /// <summary>A click at (x, y), from the screen's top left, with text typed into a field there.</summary>
        public static void Click(float x, float y, string text) { clickX = x; clickY = y; typed = text; }

        internal static void EndFrame() { clickX = clickY = -1; typed = null; }

        static bool Hit(Rect r) { return clickX >= r.x && clickX < r.x + r.width && clickY >= r.y && clickY < r.y + r.height; }

        public static bool Button(Rect position, string text) { return Hit(position); }
        public static void Label(Rect position, string text) { }
        public static string TextField(Rect position, string text) { return Hit(position) && typed != null ? typed : text; }
        public static bool Toggle(Rect position, bool value, string text) { return Hit(position) ? !value : value; }
        public static int Toolbar(Rect position, int selected, string[] texts)
        {
            return Hit(position) ? (int)((clickX - position.x) * texts.Length / position.width) : selected;
        }
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value, Encoding e)
        {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    /// <summary>An HTTP request (or a file: URL's file) run on a background thread: GET, or POST when there is data.</summary>
    public sealed class WWW : IDisposable
    {
        volatile bool done;
        byte[] result;
        string failure;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, "application/x-www-form-urlencoded") { }
        public WWW(string url, byte[] postData) : this(url, postData, "application/octet-stream") { }

        WWW(string url, byte[] postData, string contentType)
        {
            this.url = url;
            new Thread(() => Run(postData, contentType)) { IsBackground = true }.Start();
        }

        void Run(byte[] postData, string contentType)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    // A file of this machine, as "file:///" + an absolute path names it.
                    result = System.IO.File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7)));
                    done = true;
                    return;
                }
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 30000;
                if (postData != null)
                {
                    request.Method = "POST";
                    request.ContentType = contentType;
                    using (Stream s = request.GetRequestStream()) s.Write(postData, 0, postData.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (MemoryStream ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    result = ms.ToArray();
                }
            }
            catch (Exception e) { failure = e.Message; result = new byte[0]; }
            done = true;
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done ? result : null; } }
        public string text { get { return done ? Encoding.UTF8.GetString(result) : null; } }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(0, 0);
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
    }
}
