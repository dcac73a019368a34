// Stand-in server's data folder: JSON tables and stored objects, seeded from the embedded seed/ files.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace StandInServer
{
    public class Store
    {
        public string Root { get; private set; }
        public readonly object Lock = new object();

        public Store(string root)
        {
            Root = Path.GetFullPath(root);
            Directory.CreateDirectory(Root);
            Seed();
        }

        /// <summary>Copies each seed file that the data folder does not hold yet; stored data is never overwritten.</summary>
        private void Seed()
        {
            var assembly = typeof(Store).Assembly;
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("seed/")))
            {
                string target = Path.Combine(Root, name.Substring("seed/".Length));
                if (File.Exists(target))
                {
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (var input = assembly.GetManifestResourceStream(name))
                using (var output = File.Create(target))
                {
                    input.CopyTo(output);
                }
            }
        }

        private string TablePath(string table)
        {
            return Path.Combine(Root, table + ".json");
        }

        public JsonArray Table(string table)
        {
            string path = TablePath(table);
            return File.Exists(path) ? (JsonArray)JsonNode.Parse(File.ReadAllText(path)) : new JsonArray();
        }

        public void Save(string table, JsonArray rows)
        {
            File.WriteAllText(TablePath(table), rows.ToJsonString(new System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = Reply.JsonOptions.Encoder
            }));
        }

        /// <summary>The next free value of an integer id field in a table.</summary>
        public static int NextId(JsonArray rows, string field)
        {
            return rows.Select(r => Int(r[field])).DefaultIfEmpty(0).Max() + 1;
        }

        public static int Int(JsonNode node)
        {
            if (node == null)
            {
                return 0;
            }
            int value;
            return int.TryParse(node.ToString(), out value) ? value : 0;
        }

        public static string Str(JsonNode node)
        {
            return node == null ? null : node.ToString();
        }

        // Objects: <root>/objects/<bucket>/<key>

        private string ObjectsRoot
        {
            get { return Path.Combine(Root, "objects"); }
        }

        private static bool Safe(string part)
        {
            return !string.IsNullOrEmpty(part) && !part.Split('/').Any(p => p == ".." || p == "." || p.Length == 0);
        }

        public string BucketPath(string bucket)
        {
            return Safe(bucket) && !bucket.Contains('/') ? Path.Combine(ObjectsRoot, bucket) : null;
        }

        public string ObjectPath(string bucket, string key)
        {
            string bucketPath = BucketPath(bucket);
            return bucketPath != null && Safe(key) ? Path.Combine(bucketPath, key) : null;
        }

        /// <summary>The file of the object whose key equals the path, in any bucket, or null.</summary>
        public string FindObject(string key)
        {
            if (!Safe(key) || !Directory.Exists(ObjectsRoot))
            {
                return null;
            }
            return Directory.GetDirectories(ObjectsRoot).Select(b => Path.Combine(b, key)).FirstOrDefault(File.Exists);
        }
    }
}
