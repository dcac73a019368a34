// Stand-in for UnityEngine.Resources and TextAsset (Unity is not rebuilt): assets are blank placeholders (DESIGN.md rule 3).
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        internal static void Forget()
        {
            Loaded.Clear();
        }

        public static Object Load(string path)
        {
            // The asset's type is unknown here: the top folder tells it, as the project's folders are laid out.
            Type type = path.StartsWith("Materials/") ? typeof(Material) : path.StartsWith("Textures/") ? typeof(Texture2D) : null;
            return Load(path, type ?? typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // The same asset for the same path and type, as Unity answers.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            // A path with no asset gets a placeholder made for it here, where Unity's Load returns
            // null.
            if (!Loaded.TryGetValue(key, out asset) || asset == null)
            {
                int slash = path.LastIndexOf('/');
                Loaded[key] = asset = Placeholders.Asset(systemTypeInstance, path.Substring(slash + 1));
                Action<GameObject> fill;
                if (asset is GameObject prefab && Engine.Prefabs.TryGetValue(path, out fill) && fill != null)
                {
                    prefab.placeholder = false;
                    fill(prefab);
                }
            }
            return asset;
        }

        // The assets of the prefab table in the folder.
        public static Object[] LoadAll(string path)
        {
            return Engine.Prefabs.Keys.Where(p => p.StartsWith(path.TrimEnd('/') + "/")).Select(p => Load(p)).ToArray();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return LoadAll(path).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path).OfType<T>().ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { asset = Load(path, type) };
            // The request is finished before it is returned, where Unity completes it on a later
            // frame.
            request.Finish();
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            // Loaded is left as it is, and the operation is finished before it is returned.
            op.Finish();
            return op;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }

        public byte[] bytes
        {
            get { return System.Text.Encoding.UTF8.GetBytes(text); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
