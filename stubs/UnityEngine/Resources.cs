// Stand-in for UnityEngine.Resources and TextAsset (Unity is not rebuilt): assets are blank placeholders (DESIGN.md rule 3).
using System;
using System.Collections.Generic;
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
            Type type = path.StartsWith("Materials/") ? Type.GetType("UnityEngine.Material") : null;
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
            if (!Loaded.TryGetValue(key, out asset) || asset == null)
            {
                int slash = path.LastIndexOf('/');
                Loaded[key] = asset = Placeholders.Asset(systemTypeInstance, path.Substring(slash + 1));
            }
            return asset;
        }

        public static Object[] LoadAll(string path)
        {
            return new Object[0];
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return new Object[0];
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[0];
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { asset = Load(path, type) };
            request.Finish();
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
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
