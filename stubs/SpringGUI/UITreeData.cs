// Stand-in for SpringGUI's tree data: one node of the tree that a UITree shows.
using System.Collections.Generic;

namespace SpringGUI
{
    public class UITreeData
    {
        public string Name;
        public UITreeData ParentNode;
        public List<UITreeData> ChildNodes = new List<UITreeData>();

        public UITreeData(string name)
        {
            Name = name;
        }

        public void AddChild(UITreeData child)
        {
            child.ParentNode = this;
            ChildNodes.Add(child);
        }
    }
}
