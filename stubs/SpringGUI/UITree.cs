// Stand-in for SpringGUI's UITree component: holds the tree data injected into it.
using UnityEngine;

namespace SpringGUI
{
    public class UITree : MonoBehaviour
    {
        public UITreeData RootData { get; private set; }

        public void Inject(UITreeData rootData)
        {
            RootData = rootData;
        }
    }
}
