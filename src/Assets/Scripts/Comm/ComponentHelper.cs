using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Small helpers on scene objects.
    /// </summary>
    public class ComponentHelper
    {
        private static ComponentHelper instance;

        public static ComponentHelper GetInstance()
        {
            if (instance == null)
            {
                instance = new ComponentHelper();
            }
            return instance;
        }

        /// <summary>
        /// Destroys every child of the given object.
        /// </summary>
        public void DestroyChild(GameObject parent)
        {
            for (int i = parent.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(parent.transform.GetChild(i).gameObject);
            }
        }
    }
}
