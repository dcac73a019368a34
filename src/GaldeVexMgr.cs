/*
 * Enables the Button on this GameObject at Start only on Android, iOS or the Windows editor, and
 * disables it on every other platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaldeVexMgr : MonoBehaviour
{

    void Start()
    {
        Button btn = GetComponent<Button>();
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            btn.interactable = true;
        }
        else
        {
            btn.interactable = false;
        }
    }

    void Update()
    {

    }
}
