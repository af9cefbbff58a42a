// Stand-in for the game engine's services: time, input, screen, application, prefs, resources,
// web requests, logging, audio, textures, fonts and the Android bridge. Called members only.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// realtimeSinceStartup returns the simulated game time in this stub, unlike Unity, where
        /// it counts real seconds since startup and keeps running when game time is paused or
        /// scaled.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public enum KeyCode { None, Escape }
    public enum Space { World, Self }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
    }

    /// <summary>The device's screen, set by the host.</summary>
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static float dpi = 320;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>A folder the host chooses.</summary>
        public static string persistentDataPath;
        public static string streamingAssetsPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Reachability is fixed at local network here, whereas Unity reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Kept in a file in the persistent folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "\t" + v.Value).ToArray());
        }

        public static int GetInt(string key) { string v; int i; return values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : string.Empty; }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
    }

    /// <summary>Missing art: every asset is a blank placeholder of the type asked for, named by its path.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object asset = Engine.assets.FirstOrDefault(a => a && a.name == path && type.IsInstanceOfType(a));
            if (asset != null) return asset;
            asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path;
            Engine.assets.Add(asset);
            return asset;
        }

        public static void UnloadUnusedAssets() { }
    }

    public class WWWForm
    {
        internal readonly NameValueCollection fields = new NameValueCollection();
        internal readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        /// <summary>
        /// The file name is ignored and the bytes are never sent, since WWW uploads only the text
        /// fields; Unity sends such data as a file part of a multipart form.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { files[fieldName] = contents; }
    }

    /// <summary>
    /// Reads a plain path or file:// URL from disk; sends http through the framework's WebClient,
    /// honouring the standard http_proxy setting. Done when constructed.
    /// </summary>
    public class WWW
    {
        public readonly string url;
        public byte[] bytes;
        public string error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (!url.StartsWith("http"))
                    bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
                else
                    using (var client = new WebClient())
                    {
                        string proxy = Environment.GetEnvironmentVariable("http_proxy");
                        if (!string.IsNullOrEmpty(proxy)) client.Proxy = new WebProxy(proxy);
                        bytes = form == null ? client.DownloadData(url) : client.UploadValues(url, form.fields);
                    }
            }
            catch (Exception e)
            {
                error = e.Message;
                bytes = new byte[0];
            }
        }

        public bool isDone { get { return true; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Each read makes a new 1x1 texture named after the URL instead of decoding the downloaded
        /// bytes, as Unity does.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }
    }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Plays by printing the clip's name, unless the listener is paused.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause && clip) Console.WriteLine("(sound: " + clip.name + ")");
        }
    }

    public class Texture : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; RegisterAsset(); }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// ReadPixels and Apply do nothing in this stub, so no screen pixels reach the texture;
        /// Unity copies pixels from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A blank PNG of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            using (var bitmap = new System.Drawing.Bitmap(Math.Max(1, width), Math.Max(1, height)))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }

    public class Font : Object { }
    public class Material : Object { }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>The Android bridge; this platform is not Android, so nothing reaches it.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException(className); }
        public T Call<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException(methodName); }
        public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException(methodName); }
        public T Get<T>(string fieldName) { throw new PlatformNotSupportedException(fieldName); }
        public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
