/*
 * Opens the system browser at one of two URLs stored in VirtualCCHelper, with one method for each
 * link.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
public class WebMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void OpenZC()
    {
        Application.OpenURL(VirtualCCHelper.WebZC);
    }

    public void OpenFX()
    {
        Application.OpenURL(VirtualCCHelper.WebFX);
    }
}
