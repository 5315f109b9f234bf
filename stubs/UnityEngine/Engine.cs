// Stand-in for the Unity engine: time, screen, input, settings, scenes, resources, sound and animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// deltaTime is a writable field starting at 0.02 in this stub, unlike Unity, where it is a
        /// read-only property.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width => Host.ScreenWidth;
        public static int height => Host.ScreenHeight;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString() ?? "Null");
    }

    /// <summary>
    /// Only these two key codes exist in this stub, unlike Unity's full KeyCode list.
    /// </summary>
    public enum KeyCode { None, Escape }
    /// <summary>
    /// TouchPhase has no Canceled value in this stub, unlike Unity.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool button, buttonDown, buttonUp;
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // While a finger is down, touch 0 drives the mouse.
        public static Vector3 mousePosition => touches.Count > 0 ? (Vector3)touches[0].position : mouse;
        /// <summary>
        /// Only button 0 is ever held, pressed or released in this stub; Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && (button || touches.Count > 0);
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        internal static void SetButton(bool held)
        {
            if (held && !button) buttonDown = true;
            if (!held && button) buttonUp = true;
            button = held;
        }

        internal static void SetTouches(Vector2[] points)
        {
            bool wasDown = touches.Any(t => t.phase != TouchPhase.Ended);
            var next = new List<Touch>();
            for (int i = 0; i < Math.Max(points.Length, touches.Count); i++)
            {
                if (i >= points.Length) { next.Add(new Touch { fingerId = i, position = touches[i].position, phase = TouchPhase.Ended }); continue; }
                bool known = i < touches.Count && touches[i].phase != TouchPhase.Ended;
                TouchPhase phase = !known ? TouchPhase.Began : touches[i].phase == TouchPhase.Began ? TouchPhase.Began
                    : touches[i].position == points[i] ? TouchPhase.Stationary : TouchPhase.Moved;
                next.Add(new Touch { fingerId = i, position = points[i], phase = phase });
            }
            touches.Clear();
            touches.AddRange(next);
            if (!wasDown && points.Length > 0) buttonDown = true;
            if (wasDown && points.Length == 0) { buttonUp = true; mouse = next[0].position; }
        }

        internal static void SetKey(KeyCode key, bool held)
        {
            if (held && keys.Add(key)) keysDown.Add(key);
            if (!held) keys.Remove(key);
        }

        // The frame's down and up flags are cleared; lifted fingers go, the others stand still.
        internal static void EndFrame()
        {
            buttonDown = buttonUp = false;
            keysDown.Clear();
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { fingerId = i, position = touches[i].position, phase = TouchPhase.Stationary };
        }

        internal static void Clear()
        {
            mouse = default;
            button = buttonDown = buttonUp = false;
            touches.Clear();
            keys.Clear();
            keysDown.Clear();
            axes.Clear();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are not written to disk, unlike Unity, which
        /// keeps PlayerPrefs between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    /// <summary>
    /// NetworkReachability has no ReachableViaCarrierDataNetwork value in this stub, unlike Unity.
    /// </summary>
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }

        // Progress rises to 0.9 over a few frames; then the scene is replaced.
        internal void Advance()
        {
            if (progress < 0.9f - 1e-4f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
            Host.asyncLoads.Remove(this);
            Host.LoadScene(scene);
            progress = 1;
            isDone = true;
        }
    }

    public static class Application
    {
        static string screenshot;
        public static bool isPlaying => true;
        public static string persistentDataPath => Host.PersistentDataPath;
        public static NetworkReachability internetReachability =>
            Host.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void LoadLevel(string name) => Host.RequestLoad(name);
        public static void LoadLevel(int index) => Host.RequestLoad(Host.SceneAt(index) ?? "#" + index);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            if (Host.HasScene(name)) Host.asyncLoads.Add(op);
            else Host.Log("error: scene '" + name + "' is not in the build");
            return op;
        }

        /// <summary>
        /// The URL is only logged in this stub, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Host.Log("open URL " + url);
        /// <summary>
        /// Quitting only logs and sets Host.Quitted, which ends Host.Run, unlike Unity's player,
        /// which closes.
        /// </summary>
        public static void Quit()
        {
            Host.Log("quit");
            Host.Quitted = true;
        }

        // A blank PNG of the screen's size, written to persistentDataPath at the end of the frame.
        public static void CaptureScreenshot(string filename) => screenshot = filename;
        internal static void TakeScreenshot()
        {
            if (screenshot == null) return;
            string path = Path.Combine(persistentDataPath, screenshot);
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
            Host.Log("screenshot written " + path);
            screenshot = null;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static string Clean(string path) => path.Replace("//", "/").Trim('/');

        public static T Load<T>(string path) where T : Object => (T)LoadFile(Clean(path), typeof(T));
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, Clean(path));
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.png").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => (T)LoadFile(Clean(path) + "/" + Path.GetFileNameWithoutExtension(f), typeof(T))).ToArray();
        }

        /// <summary>
        /// Only PNG files are read, and any type but Sprite gets a Texture2D, unlike Unity, which
        /// loads any asset of the asked type.
        /// </summary>
        static Object LoadFile(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found) && found) return found;
            string file = Path.Combine(Root, path + ".png");
            if (!File.Exists(file)) return null;
            Texture2D tex = Texture2D.Decode(File.ReadAllBytes(file));
            tex.name = Path.GetFileName(path);
            Object asset = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
            asset.name = tex.name;
            return cache[key] = asset;
        }

        public static void UnloadAsset(Object assetToUnload) => assetToUnload.DestroyNow();
        /// <summary>
        /// Nothing is unloaded and the operation is already done, unlike Unity, which frees
        /// unreferenced assets over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1, isDone = true };
    }

    public class Texture2D : Object
    {
        internal Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Rows from the bottom, as in Unity; PNG rows run from the top.
        internal static Texture2D Decode(byte[] png)
        {
            ImageResult img = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
            var tex = new Texture2D(img.Width, img.Height);
            for (int y = 0; y < img.Height; y++)
                for (int x = 0; x < img.Width; x++)
                {
                    int i = ((img.Height - 1 - y) * img.Width + x) * 4;
                    tex.pixels[y * img.Width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
                }
            return tex;
        }

        internal byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = (byte)(Mathf.Clamp01(c.r) * 255); data[i + 1] = (byte)(Mathf.Clamp01(c.g) * 255);
                    data[i + 2] = (byte)(Mathf.Clamp01(c.b) * 255); data[i + 3] = (byte)(Mathf.Clamp01(c.a) * 255);
                }
            using var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100);
        /// <summary>
        /// The rect, pivot and pixelsPerUnit are ignored in this stub; Unity uses them to shape the
        /// sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, name = texture.name };
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>
        /// The clip holds no sample data and ignores channels and stream in this stub; only its
        /// name and length are kept, unlike Unity's clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Sound output is not here: a clip is only timed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        float playedAt = -1;

        public bool isPlaying => clip != null && playedAt >= 0 && (loop || Time.time < playedAt + clip.length);
        public void Play() => playedAt = Time.time;
        public void Stop() => playedAt = -1;
        internal override void OnEngineAwake() { if (playOnAwake && clip != null) Play(); }
    }

    // Plays no clips: it keeps the parameters; an animation event is the host's part.
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public IReadOnlyDictionary<string, object> Parameters => parameters;
        internal override void ResetEngineState() { base.ResetEngineState(); parameters = new Dictionary<string, object>(parameters); }
    }

    public class Material { public Color color = Color.white; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override void ResetEngineState() { base.ResetEngineState(); material = new Material { color = material.color }; }
    }

    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleSystem : Component { }
}

// src/ only names these namespaces in a using line.
namespace UnityEngine.Networking { internal static class Namespace { } }
namespace UnityEngine.SceneManagement { internal static class Namespace { } }
