/*
 * Lets a toolbar button arm a bar-creation mode, then turns a left-mouse release over a frame into
 * a BarParameter. Clicking the button writes this view's CommandType into the shared
 * VirtualCCHelper.CmdType. LateUpdate acts only while that shared value equals this view's type,
 * so only the armed button's view handles scene clicks. A release that lands off the GUI and
 * inside a Frame from ReleationMap fills the parameter and raises ClickSignal, which the mediator
 * forwards to MS_CommandCtr. Init must run first to hook the button.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Views
{
    public class CCOpeEleBarView : View
    {
        internal void Init()
        {
            _barPrefab = Resources.Load("Prefab/Bar", typeof(GameObject));
            _hInfoLabelPrefab = Resources.Load("Prefab/HInfo", typeof(GameObject));
            _vInfoLabelPrefab = Resources.Load("Prefab/VInfo", typeof(GameObject));

            button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(OnButtonClick);
        }

        /// <summary>
        /// Command this button arms; the same value is copied into each dispatched parameter.
        /// </summary>
        public CommandType type;
        public Signal<BarParameter> ClickSignal = new Signal<BarParameter>();
        UnityEngine.Object _barPrefab;
        UnityEngine.Object _hInfoLabelPrefab;
        UnityEngine.Object _vInfoLabelPrefab;
        Button button;

        void OnButtonClick()
        {
            VirtualCCHelper.CmdType = type;

        }

        /// <summary>
        /// True when the UI graphic raycaster reports any element under the mouse, which stops
        /// placement through overlaid UI.
        /// </summary>
        bool CheckGuiRaycastObjects()
        {
            PointerEventData eventData = new PointerEventData(VirtualCCHelper.EventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualCCHelper.GraphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }

        public void LateUpdate()
        {
            if (this.type != VirtualCCHelper.CmdType)
                return;
            // With no registered parts nothing can be hit, so the frame is skipped before any hit
            // testing.
            if (VirtualCCHelper.ReleationMap.Count == 0)
                return;
            if (VirtualCCHelper.CmdType == CommandType.Create_HBar || VirtualCCHelper.CmdType == CommandType.Create_VBar)
            {
                if (CheckGuiRaycastObjects())
                {
                    return;
                }
                if (VirtualCCHelper.IsOnUGUI())
                {
                    return;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        bool hitted = false;
                        BarParameter tmpParameter = new BarParameter();
                        // Every part is tested, not just the first hit; if several frames contain
                        // the mouse, the one enumerated last overwrites the parameter fields and
                        // wins.
                        foreach (KeyValuePair<int, CCBase> kvp in VirtualCCHelper.ReleationMap)
                        {
                            if (kvp.Value.CheckIn(Input.mousePosition))
                            {
                                Frame tmpFrame = kvp.Value as Frame;
                                if (tmpFrame != null)
                                {
                                    hitted = true;
                                    tmpParameter.type = this.type;
                                    tmpParameter.OwnID = kvp.Key;
                                    tmpParameter.OwnFrame = tmpFrame;
                                    tmpParameter.MousePos = Input.mousePosition;

                                    // Horizontal is the default; the branch below picks Vertical
                                    // only for Create_VBar.
                                    tmpParameter.BarPosition = BarPosition.Horizental;
                                    if (VirtualCCHelper.CmdType == CommandType.Create_HBar)
                                        tmpParameter.BarPosition = BarPosition.Horizental;
                                    else if (VirtualCCHelper.CmdType == CommandType.Create_VBar)
                                        tmpParameter.BarPosition = BarPosition.Vertical;

                                    Vector3 tmpPos = Input.mousePosition;
                                    // Depth is the z distance between camera and frame, e.g.
                                    // camera at z -10 and frame at z 0 give 10, so
                                    // ScreenToWorldPoint lands at the frame's depth rather than at
                                    // the camera.
                                    tmpPos.z = System.Math.Abs(tmpFrame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                    tmpParameter.WorldPos = Camera.main.ScreenToWorldPoint(tmpPos);
                                }
                            }
                        }
                        // A release outside every frame dispatches nothing and leaves the armed
                        // mode as it is.
                        if (hitted)
                        {
                            ClickSignal.Dispatch(tmpParameter);
                        }
                    }
                }
            }
        }
    }
}
