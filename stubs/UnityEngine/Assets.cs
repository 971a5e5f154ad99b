// Stand-in for Unity: Resources, asset bundles (zip archives), the prefab text format, Texture2D, Sprite, RenderTexture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)))
            {
                if (!loaded.TryGetValue(file, out Object asset) || !asset)
                {
                    asset = Assets.Read(Path.GetFileName(full), Path.GetExtension(file), File.ReadAllBytes(file), typeof(T));
                    loaded[file] = asset;
                }
                if (asset is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Any object is marked destroyed here, whereas Unity only unloads individual assets and
        /// refuses GameObjects, components and asset bundles.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) => assetToUnload.destroyed = true;

        // Drops the cache; assets still referenced stay alive and the rest go to the collector.
        public static void UnloadUnusedAssets()
        {
            Debug.Log("Unloading unused Assets to reduce memory usage.");
            loaded.Clear();
        }
    }

    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> bundles = new List<AssetBundle>();
        private readonly string path;
        private Object[] assets;

        private AssetBundle(string path)
        {
            this.path = path;
            this.name = Path.GetFileName(path);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            // Loading the same file twice gives a second bundle in this stub. Unity refuses while
            // a bundle with the same files is loaded, logging an error and returning null.
            AssetBundle bundle = new AssetBundle(path);
            bundles.Add(bundle);
            return bundle;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle bundle in bundles.ToArray())
            {
                bundle.Unload(unloadAllObjects);
            }
        }

        public Object[] LoadAllAssets()
        {
            if (this.assets == null)
            {
                using (ZipArchive zip = new ZipArchive(File.OpenRead(this.path)))
                {
                    this.assets = zip.Entries.Where(e => e.Name.Length > 0).Select(Read).Where(a => a != null).ToArray();
                }
            }
            return this.assets.ToArray();
        }

        private static Object Read(ZipArchiveEntry entry)
        {
            using (Stream stream = entry.Open())
            {
                MemoryStream data = new MemoryStream();
                stream.CopyTo(data);
                return Assets.Read(Path.GetFileNameWithoutExtension(entry.Name), Path.GetExtension(entry.Name), data.ToArray(), null);
            }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && this.assets != null)
            {
                Array.ForEach(this.assets, asset => asset.destroyed = true);
            }
            bundles.RemoveAll(b => ReferenceEquals(b, this));
            this.destroyed = true;
        }
    }

    /// <summary>
    /// Empty in this stub, whereas Unity's manifest also lists the bundles, their dependencies and
    /// their hashes.
    /// </summary>
    public class AssetBundleManifest : Object
    {
    }

    internal static class Assets
    {
        // Other files become the asked-for type, when it has a parameterless constructor.
        internal static Object Read(string name, string extension, byte[] data, Type type)
        {
            Object asset;
            switch (extension)
            {
                case ".prefab":
                    asset = ReadPrefab(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'), name);
                    break;
                case ".wav":
                    asset = AudioClip.FromWav(data);
                    break;
                case ".png":
                    asset = Texture2D.FromPng(data) ?? throw new InvalidDataException(name + " is not a PNG image");
                    break;
                default:
                    ConstructorInfo constructor = type?.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    asset = (Object)constructor?.Invoke(null);
                    break;
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }

        // One GameObject a line, two spaces a level: "Name" or "Name: Full.Type, Full.Type";
        // "Name (x, y)" gives a RectTransform its anchored position.
        private static GameObject ReadPrefab(string text, string name)
        {
            List<GameObject> path = new List<GameObject>();
            foreach (string line in text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                string[] parts = line.Trim().Split(new[] { ':' }, 2);
                string[] components = parts.Length < 2 ? new string[0] : parts[1].Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToArray();
                string[] position = parts[0].Split('(', ',', ')');
                GameObject go = new GameObject(position[0].Trim(), components.Contains("UnityEngine.RectTransform"), true);
                if (go.transform is RectTransform rect && position.Length > 2)
                {
                    rect.anchoredPosition3D = new Vector3(float.Parse(position[1], CultureInfo.InvariantCulture), float.Parse(position[2], CultureInfo.InvariantCulture), 0);
                }
                if (depth > 0)
                {
                    go.transform.SetParentOnly(path[depth - 1].transform);
                }
                path.RemoveRange(depth, path.Count - depth);
                path.Add(go);
                foreach (string typeName in components.Where(t => t != "UnityEngine.RectTransform"))
                {
                    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                    if (type == null)
                    {
                        Debug.LogWarning($"The component {typeName} in prefab {name} is missing.");
                        continue;
                    }
                    go.Attach(type);
                }
            }
            return path[0];
        }
    }

    public class Texture2D : Object
    {
        private byte[] png;

        public int width { get; private set; }

        public int height { get; private set; }

        // Size from the IHDR chunk, big-endian at bytes 16 and 20; null when the bytes are no PNG.
        internal static Texture2D FromPng(byte[] png)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (png == null || png.Length < 24 || !png.Take(8).SequenceEqual(signature))
            {
                return null;
            }
            return new Texture2D { png = png, width = BigEndian(png, 16), height = BigEndian(png, 20) };
        }

        private static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];

        // As in Unity, only the main thread, the one that runs the frames, may encode.
        public byte[] EncodeToPNG()
        {
            if (Thread.CurrentThread != Engine.mainThread)
            {
                throw new InvalidOperationException("EncodeToPNG can only be called from the main thread.");
            }
            return (byte[])this.png?.Clone();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// rect and pivot are ignored here, whereas Unity's sprite keeps them as its rect and
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class RenderTexture : Object
    {
        public void Release()
        {
            // No GPU here: the texture holds no pixels to free.
        }
    }
}
