/*
 * Handles left clicks in the scene: it picks the object under the mouse with a physics ray,
 * highlights it, and reports double clicks and clicks on certain named value objects. Update
 * returns early while a UI graphic or UGUI area is under the pointer. Otherwise a hit updates
 * VirtualCCHelper.CurrentGameObject, turns every LineRenderer under the root black and the
 * selection red, and a miss clears all highlighting. Init must run before Update, since it caches
 * the root, EventSystem and GraphicRaycaster from VirtualCCHelper.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCRayCastView : View
    {
        internal void Init()
        {
            rootGameObject = VirtualCCHelper.RootGroupObject;
            eventObject = VirtualCCHelper.EventObject;
            uGUIObject = VirtualCCHelper.UGUIObject;
            eventSystem = eventObject.GetComponent<EventSystem>();
            graphicRaycaster = uGUIObject.GetComponent<GraphicRaycaster>();
        }

        public Signal<string> AudoModiSignal = new Signal<string>();

        public Signal DoubleSignal = new Signal();

        GameObject rootGameObject;

        GameObject eventObject;

        GameObject uGUIObject;

        EventSystem eventSystem;

        GraphicRaycaster graphicRaycaster;

        bool CheckGuiRaycastObjects()
        {
            PointerEventData eventData = new PointerEventData(this.eventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;

            List<RaycastResult> list = new List<RaycastResult>();
            graphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }

        /// <summary>
        /// Real time of the last single click that hit something; measures the double-click window.
        /// </summary>
        float lastClickTime;

        float clickTime;

        void Update()
        {
            if (CheckGuiRaycastObjects())
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                //是否在UI上面
                if (VirtualCCHelper.IsOnUGUI())
                {
                    return;
                }
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    clickTime = Time.realtimeSinceStartup;

                    // Two hits under 0.25 s apart count as a double click: clicks at 3.10 and 3.30
                    // differ by 0.20, whereas 3.40 would differ by 0.30 and start a new selection
                    // instead.
                    if (clickTime - lastClickTime < 0.25f)
                    {
                        GameObject clickedObject = hit.transform.gameObject;
                        // The hit may be a child part; its SelfManager names the owning object,
                        // which is what CurrentGameObject holds after a selection, so both sides
                        // of the comparison are resolved the same way.
                        SelfManager clickedSelfManager = clickedObject.GetComponent<SelfManager>();
                        if (clickedSelfManager != null)
                            clickedObject = clickedSelfManager.OwnGameObject;
                        if (VirtualCCHelper.CurrentGameObject == clickedObject)
                        {
                            DoubleSignal.Dispatch();
                            // Returning here leaves lastClickTime at the earlier click, so the
                            // 0.25 s window is still measured from it.
                            return;
                        }
                    }
                    lastClickTime = clickTime;

                    VirtualCCHelper.CurrentGameObject = hit.transform.gameObject;
                    // Everything under the root is un-highlighted first, so only the new selection
                    // ends up red.
                    ResetGameObject(rootGameObject);
                    GameObject selectedObject = hit.transform.gameObject;
                    SelfManager selfManager = VirtualCCHelper.CurrentGameObject.GetComponent<SelfManager>();
                    if (selfManager != null)
                    {
                        selectedObject = selfManager.OwnGameObject;
                        VirtualCCHelper.CurrentGameObject = selectedObject;
                    }
                    SetGameObject(selectedObject);
                    // The selection is already highlighted above when one of these names is hit;
                    // the name is then dispatched on AudoModiSignal.
                    if (hit.transform.gameObject.name == "FrameHDownValue" || hit.transform.gameObject.name == "FrameVRightValue" || hit.transform.gameObject.name == "FrameHUpValue"
                                    || hit.transform.gameObject.name == "FrameVLeftValue" || hit.transform.gameObject.name == "FrameTopHeightValue" || hit.transform.gameObject.name == "VLeftValue" || hit.transform.gameObject.name == "VRightValue" || hit.transform.gameObject.name == "HUpValue" || hit.transform.gameObject.name == "HDownValue"
                                    || hit.transform.gameObject.name == "ArcHUpValue")
                    {
                        AudoModiSignal.Dispatch(hit.transform.gameObject.name);
                        return;
                    }
                }
                //没有射线投射到任何物体
                else
                {
                    // A miss clears all highlighting but leaves CurrentGameObject unchanged.
                    ResetGameObject(rootGameObject);
                }
            }
        }

        /// <summary>
        /// Depth-first walk over the whole subtree, turning each LineRenderer black at sorting
        /// order 1.
        /// </summary>
        void ResetGameObject(GameObject parentGameObject)
        {
            LineRenderer lineR = parentGameObject.GetComponent<LineRenderer>();
            if (lineR != null)
            {
                Material mater = lineR.material;
                if (mater != null)
                {
                    mater.SetColor("_Color", Color.black);
                }
                lineR.sortingOrder = 1;
            }
            foreach (Transform childTransform in parentGameObject.transform)
            {
                ResetGameObject(childTransform.gameObject);
            }
        }

        void SetGameObject(GameObject targetObj)
        {
            LineRenderer lineR = targetObj.GetComponent<LineRenderer>();
            if (lineR != null)
            {
                Material mater = lineR.material;
                if (mater != null)
                {
                    mater.SetColor("_Color", Color.red);
                }
                // Order 10 draws selected lines above the reset ones left at order 1.
                lineR.sortingOrder = 10;
            }
            foreach (Transform tran in targetObj.transform)
            {

                // CornerGroup and JoinBar children, with everything beneath them, are not
                // highlighted.
                if (tran.gameObject.name == "CornerGroup" || tran.gameObject.name == "JoinBar")
                {
                    continue;
                }

                SetGameObject(tran.gameObject);
            }
        }
    }
}
