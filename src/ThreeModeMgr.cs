/*
 * In 3D mode, detects a double left click, raycasts from the 3D camera and tweens this root to the
 * hit point over half a second. GoHome stops any tween and restores the local position captured in
 * Start.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using DG.Tweening;
using DestMath;
using DestMath.Dbg;
using DestMath.Smpl;
using DestMath.SWrap;

// 挂载到模型组根节点上
public class ThreeModeMgr : MonoBehaviour {

    private Camera cameraTarget;
    private float lastClickTime;

    private float clickTime;
    // 场景放置的位置：三维双击把根节点移到点中处，二维时放回，部件、标注与工具取的点一致
    private Vector3 home;
    // Use this for initialization
    void Start () {
        this.cameraTarget = VirtualCCHelper.TDCameraObject.GetComponent<Camera>();
        this.home = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(VirtualCCHelper.MCCShowMode == ShowMode.ThreeDMode)
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.clickTime = Time.realtimeSinceStartup;
                // For example, presses at 3.00 s and 3.15 s are 0.15 apart, so the second press
                // triggers the move.
                if (clickTime - lastClickTime < 0.2f)
                {
                    var ray = this.cameraTarget.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    bool cast= Physics.Raycast(ray, out hit);
                    if (cast)
                    {
                        this.transform.DOMove(hit.point, 0.5f);
                    }
                }
                // Updated on every press in 3D mode, so a third quick press also counts as a
                // double click.
                lastClickTime = clickTime;
            }
        }
	}

    // 回到二维时（重建标注之前）放回场景放置的位置，正在进行的移动也停下
    public void GoHome()
    {
        this.transform.DOKill();
        this.transform.localPosition = this.home;
    }
}
