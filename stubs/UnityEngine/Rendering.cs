// Stand-in for Unity's rendering data (Mesh, MeshFilter, Renderer, LineRenderer, TextMesh, Material,
// RenderSettings, AnimationCurve): they hold what is set; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// mesh returns the shared mesh itself. Unity's first read of mesh gives the filter its own
        /// copy, so edits made through mesh here reach every filter that shares the mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        Material _shared;
        bool _instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public bool receiveShadows { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public Material sharedMaterial
        {
            get { return _shared; }
            set { _shared = value; _instanced = false; }
        }

        /// <summary>As in Unity, the first read makes this renderer's own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!_instanced && _shared != null)
                {
                    _shared = new Material(_shared) { name = _shared.name + " (Instance)" };
                    _instanced = true;
                }
                return _shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[0];

        public bool loop { get; set; }
        public bool useWorldSpace { get; set; } = true;
        public int numCornerVertices { get; set; }
        public float widthMultiplier { get; set; } = 1;
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve();

        public int positionCount
        {
            get { return _positions.Length; }
            set
            {
                Vector3[] positions = new Vector3[value];
                System.Array.Copy(_positions, positions, System.Math.Min(value, _positions.Length));
                _positions = positions;
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            // This takes the whole array and so sets positionCount to its length. Unity copies
            // into the existing positions and leaves positionCount unchanged.
            _positions = (Vector3[])positions.Clone();
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float characterSize { get; set; } = 1;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Texture mainTexture { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : Color.white;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static float reflectionIntensity { get; set; } = 1;
    }

    public class AnimationCurve
    {
        readonly List<KeyValuePair<float, float>> keys = new List<KeyValuePair<float, float>>();

        public int AddKey(float time, float value)
        {
            // A key at a time that is already present is added again. Unity refuses such a key and
            // returns -1.
            keys.Add(new KeyValuePair<float, float>(time, value));
            keys.Sort((a, b) => a.Key.CompareTo(b.Key));
            return keys.FindIndex(k => k.Key == time);
        }
    }
}
