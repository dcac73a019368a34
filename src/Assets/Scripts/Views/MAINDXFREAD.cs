using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Holds the profile drawings shown in 3D mode under ProfileGroup; CloseProfile hides them.
    /// </summary>
    public class MAINDXFREAD : MonoBehaviour
    {
        public void CloseProfile()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
