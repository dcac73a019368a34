/*
 * Applies the language held in VirtualCCHelper.LocalLanguage to I2 Localization on Awake, but only
 * when that language exists; otherwise the current language stays.
 */
using UnityEngine;
using I2.Loc;
using Assets.Scripts.Comm;

public class DefaultLanguage : MonoBehaviour {

	// Use this for initialization
	void Awake(){
        if (LocalizationManager.HasLanguage(VirtualCCHelper.LocalLanguage))
        {
            LocalizationManager.CurrentLanguage = VirtualCCHelper.LocalLanguage;
        }

    }
	// Update is called once per frame
	void Update () {
		
	}
}
