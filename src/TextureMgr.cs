/*
 * When the Button on the same GameObject is clicked, assigns texture2D as the main texture of the
 * three shared materials in VirtualCCHelper.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

// 注册点击事件，获取贴图信息，替换掉现有的2d ，3d 贴图信息
public class TextureMgr : MonoBehaviour {

    public Texture2D texture2D;
	// Use this for initialization
	void Start () {
		
        Button btn = this.GetComponent<Button>();
        // Without a Button component, no listener is added and the texture is never applied.
        if (btn != null)
        {
            btn.onClick.AddListener(delegate
            {
                DoClickBtn();
            });
        }
    }

    void DoClickBtn()
    {
        VirtualCCHelper.ProfileMat.mainTexture = texture2D;
        VirtualCCHelper.TwoDMat.mainTexture = texture2D;
        VirtualCCHelper.ThreeDMat.mainTexture = texture2D;
    }

}
