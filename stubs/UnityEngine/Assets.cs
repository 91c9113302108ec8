// Stand-in for UnityEngine's asset types and Resources: files under Resources/ beside the
// program become Sprites / Texture2Ds (PNG), AudioClips (WAV) and TextAssets (text); GameObject
// prefabs are the host's (Host.RegisterPrefab). PNG reading and writing is done by StbImageSharp
// and StbImageWriteSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly string content;

        internal TextAsset(string name, string content)
        {
            objectName = name;
            this.content = content;
        }

        public string text
        {
            get { return content; }
        }
    }

    public class AudioClip : Object
    {
        private readonly float clipLength;

        internal AudioClip(string name, float length)
        {
            objectName = name;
            clipLength = length;
        }

        /// <summary>Seconds, from the WAV header.</summary>
        public float length
        {
            get { return clipLength; }
        }
    }

    public class Texture : Object
    {
        internal int widthValue;
        internal int heightValue;

        public int width
        {
            get { return widthValue; }
        }

        public int height
        {
            get { return heightValue; }
        }
    }

    /// <summary>Pixels are kept row by row from the bottom row up, as Unity keeps them.</summary>
    public class Texture2D : Texture
    {
        internal Color32[] pixels;

        public Texture2D(int width, int height)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture2D size must not be negative");
            }
            widthValue = width;
            heightValue = height;
            pixels = new Color32[width * height];
        }

        internal void Replace(int width, int height, Color32[] newPixels)
        {
            widthValue = width;
            heightValue = height;
            pixels = newPixels;
        }
    }

    public class Sprite : Object
    {
        private Texture2D spriteTexture;
        private Rect spriteRect;
        private Vector2 spritePivot;
        /// <summary>
        /// Every sprite here, including those Resources makes from images, keeps this fixed 100
        /// pixels per unit. Unity instead gives a loaded sprite the value from its import settings,
        /// and its Sprite.Create can take another value.
        /// </summary>
        private float spritePixelsPerUnit = 100f;

        internal Sprite(string name, Texture2D texture, Rect rect, Vector2 pivot)
        {
            objectName = name;
            spriteTexture = texture;
            spriteRect = rect;
            spritePivot = pivot;
        }

        public Texture2D texture
        {
            get { return spriteTexture; }
        }

        public float pixelsPerUnit
        {
            get { return spritePixelsPerUnit; }
        }

        /// <summary>A sprite over part of a texture; a rect outside the texture gives null and an
        /// error, as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (Object.IsDead(texture))
            {
                Debug.LogError("Sprite.Create: the texture is null");
                return null;
            }
            if (rect.x < 0 || rect.y < 0 || rect.width <= 0 || rect.height <= 0
                || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.LogError("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height
                    + ") from a " + texture.width + "x" + texture.height + " texture.");
                return null;
            }
            return new Sprite("", texture, rect, pivot);
        }
    }

    public static class ImageConversion
    {
        /// <summary>Reads a PNG (or JPG) into the texture, which takes the image's size.</summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (Object.IsDead(tex) || data == null)
            {
                return false;
            }
            try
            {
                StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                int w = image.Width;
                int h = image.Height;
                Color32[] result = new Color32[w * h];
                for (int row = 0; row < h; row++)
                {
                    int sourceRow = h - 1 - row;
                    for (int col = 0; col < w; col++)
                    {
                        int s = (sourceRow * w + col) * 4;
                        result[row * w + col] = new Color32(image.Data[s], image.Data[s + 1], image.Data[s + 2], image.Data[s + 3]);
                    }
                }
                tex.Replace(w, h, result);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static byte[] EncodeToPNG(Texture2D tex)
        {
            int w = tex.width;
            int h = tex.height;
            byte[] data = new byte[w * h * 4];
            for (int row = 0; row < h; row++)
            {
                int sourceRow = h - 1 - row;
                for (int col = 0; col < w; col++)
                {
                    Color32 c = tex.pixels[sourceRow * w + col];
                    int d = (row * w + col) * 4;
                    data[d] = c.r;
                    data[d + 1] = c.g;
                    data[d + 2] = c.b;
                    data[d + 3] = c.a;
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(data, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>The asset at that path (no extension), or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>A folder's assets of that type, by ordinal file name; for a file path that one
        /// asset; for a missing path none.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string norm = Normalize(path);
            List<KeyValuePair<string, Object>> found = new List<KeyValuePair<string, Object>>();
            string folder = norm.Length == 0 ? Root : Path.Combine(Root, norm);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    if (IsIgnored(file))
                    {
                        continue;
                    }
                    Object asset = LoadFile(file, typeof(T));
                    if (!ReferenceEquals(asset, null))
                    {
                        found.Add(new KeyValuePair<string, Object>(Path.GetFileName(file), asset));
                    }
                }
                found.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
            }
            else
            {
                Object single = Load(path, typeof(T));
                if (!ReferenceEquals(single, null))
                {
                    found.Add(new KeyValuePair<string, Object>(norm, single));
                }
            }
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)found[i].Value;
            }
            return result;
        }

        internal static void RegisterPrefab(string path, GameObject prefab)
        {
            Prefabs[Normalize(path)] = prefab;
        }

        internal static void ResetPrefabs()
        {
            Prefabs.Clear();
        }

        private static Object Load(string path, Type type)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            string norm = Normalize(path);
            GameObject prefab;
            if (Prefabs.TryGetValue(norm, out prefab) && !Object.IsDead(prefab) && type.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            string folder = Path.Combine(Root, ParentOf(norm));
            string wanted = LastPart(norm);
            if (wanted.Length == 0 || !Directory.Exists(folder))
            {
                return null;
            }
            List<string> candidates = new List<string>();
            foreach (string file in Directory.GetFiles(folder))
            {
                if (!IsIgnored(file) && Path.GetFileNameWithoutExtension(file) == wanted)
                {
                    candidates.Add(file);
                }
            }
            candidates.Sort(string.CompareOrdinal);
            foreach (string file in candidates)
            {
                Object asset = LoadFile(file, type);
                if (!ReferenceEquals(asset, null))
                {
                    return asset;
                }
            }
            return null;
        }

        /// <summary>The file as an asset of the wanted type (cached), or null when it is not one.</summary>
        private static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                if (type == typeof(Texture2D) || type == typeof(Texture))
                {
                    return Cached("texture|" + file, () => ReadTexture(file, name));
                }
                // When no type is asked for, as with Load(path), which asks for Object, an image
                // comes back as a Sprite. Only an exact Texture2D or Texture request reaches the
                // branch above. Unity's untyped Load gives the image's Texture2D instead.
                if (type.IsAssignableFrom(typeof(Sprite)))
                {
                    return Cached("sprite|" + file, () =>
                    {
                        Texture2D texture = (Texture2D)Cached("texture|" + file, () => ReadTexture(file, name));
                        return new Sprite(name, texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    });
                }
                return null;
            }
            // Only WAV files become AudioClips in this stub; Unity also loads clips from formats
            // such as OGG and MP3.
            if (ext == ".wav")
            {
                return type.IsAssignableFrom(typeof(AudioClip)) ? Cached("audio|" + file, () => new AudioClip(name, WavLength(file))) : null;
            }
            if (ext == ".txt" || ext == ".json" || ext == ".bytes" || ext == ".csv" || ext == ".xml")
            {
                // A .bytes file is read as UTF-8 text like the other text types, and this
                // TextAsset exposes only text, while Unity's TextAsset also gives the file's raw
                // bytes.
                return type.IsAssignableFrom(typeof(TextAsset)) ? Cached("text|" + file, () => new TextAsset(name, File.ReadAllText(file, Encoding.UTF8))) : null;
            }
            return null;
        }

        private static Object Cached(string key, Func<Object> make)
        {
            Object asset;
            if (!Cache.TryGetValue(key, out asset))
            {
                asset = make();
                Cache[key] = asset;
            }
            return asset;
        }

        private static Texture2D ReadTexture(string file, string name)
        {
            Texture2D texture = new Texture2D(1, 1);
            if (!ImageConversion.LoadImage(texture, File.ReadAllBytes(file)))
            {
                Debug.LogWarning("Resources: " + file + " is not a readable image; a 1x1 texture stands in.");
            }
            texture.objectName = name;
            return texture;
        }

        /// <summary>Seconds of sound: the data chunk's size over the format's bytes per second.</summary>
        private static float WavLength(string file)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(file);
                if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
                {
                    Debug.LogWarning("Resources: " + file + " is not a WAV file; its length is taken as 0.");
                    return 0f;
                }
                int byteRate = 0;
                long dataSize = -1;
                long pos = 12;
                while (pos + 8 <= bytes.Length)
                {
                    string id = Encoding.ASCII.GetString(bytes, (int)pos, 4);
                    long size = BitConverter.ToUInt32(bytes, (int)pos + 4);
                    if (id == "fmt " && pos + 20 <= bytes.Length)
                    {
                        byteRate = BitConverter.ToInt32(bytes, (int)pos + 16);
                    }
                    else if (id == "data")
                    {
                        dataSize = Math.Min(size, bytes.Length - pos - 8);
                    }
                    pos += 8 + size + (size & 1);
                }
                if (byteRate <= 0 || dataSize < 0)
                {
                    return 0f;
                }
                return (float)((double)dataSize / byteRate);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Resources: could not read " + file + ": " + e.Message);
                return 0f;
            }
        }

        private static bool IsIgnored(string file)
        {
            string fileName = Path.GetFileName(file);
            return fileName.StartsWith(".") || fileName.EndsWith(".meta", StringComparison.OrdinalIgnoreCase);
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        private static string ParentOf(string norm)
        {
            int slash = norm.LastIndexOf('/');
            return slash < 0 ? "" : norm.Substring(0, slash);
        }

        private static string LastPart(string norm)
        {
            int slash = norm.LastIndexOf('/');
            return slash < 0 ? norm : norm.Substring(slash + 1);
        }
    }
}
