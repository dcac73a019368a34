// The player's prefab table: the children and components that the code reads from the prefabs it loads from Resources.
using StandIn;
using UnityEngine;

namespace Player
{
    public static class Prefabs
    {
        public static void Fill()
        {
            // A design card opens its design when clicked.
            Engine.Prefabs["Prefab/UI/ProjectItem"] = go =>
            {
                go.AddComponent<CCProjectItemView>();
                go.AddComponent<MapMgr>();
            };
            // The gap labels of mullions: two end lines and the value, clickable by its own name.
            Engine.Prefabs["Prefab/HUpInfo"] = go => Label(go, "LLine", "RLine", "HUpValue");
            Engine.Prefabs["Prefab/VRightInfo"] = go => Label(go, "TLine", "BLine", "VRightValue");
            // Missing art is a blank placeholder: the textures of the capture's profile folder are one blank.
            Engine.Prefabs["Textures/Profile/Blank"] = null;
        }

        static void Label(GameObject go, string line1, string line2, string valueName)
        {
            Engine.Child(go, line1, typeof(LineRenderer));
            Engine.Child(go, line2, typeof(LineRenderer));
            GameObject center = Engine.Child(go, "CValue", typeof(TextMesh));
            Mesh quad = new Mesh();
            quad.vertices = new Vector3[] { new Vector3(-0.1f, -0.04f, 0), new Vector3(-0.1f, 0.04f, 0), new Vector3(0.1f, -0.04f, 0), new Vector3(0.1f, 0.04f, 0) };
            quad.triangles = new int[] { 0, 1, 2, 3, 2, 1 };
            Engine.Child(center, valueName, typeof(MeshCollider)).GetComponent<MeshCollider>().sharedMesh = quad;
        }
    }
}
