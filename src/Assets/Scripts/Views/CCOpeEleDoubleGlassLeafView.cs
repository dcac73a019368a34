/*
 * Arms the double glass-leaf placement command from a button and reports left-mouse releases over
 * frames as DoubleLeafParameter objects. The button click stores this view's CommandType in
 * VirtualCCHelper.CmdType, and LateUpdate runs its hit test only while that shared type matches,
 * skipping when UI lies under the pointer. A hit on a Frame from ReleationMap fills the parameter
 * with owner id, frame, mouse position and a world point at the frame's depth, and ClickSignal
 * carries it to the mediator.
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
    public class CCOpeEleDoubleGlassLeafView : View
    {
        internal void Init()
        {
            button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(OnButtonClick);
        }

        public CommandType type;
        public Signal<DoubleLeafParameter> ClickSignal = new Signal<DoubleLeafParameter>();
        Button button;

        void OnButtonClick()
        {
            VirtualCCHelper.CmdType = type;
        }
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

            if (VirtualCCHelper.ObjectScript.Count == 0)
                return;
            if (VirtualCCHelper.CmdType == this.type)
            {
                // A UI element under the pointer, found by the shared graphic raycaster, cancels
                // the click so placement never goes through a panel.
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
                    bool hitted = false;
                    DoubleLeafParameter tmpParameter = new DoubleLeafParameter();
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // If more than one frame contains the mouse, the one enumerated last fills the
                    // parameter.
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

                                Vector3 tmpPos = Input.mousePosition;
                                // With the camera at z -10 and the frame at z 0 the depth is 10,
                                // placing WorldPos at the frame's z.
                                tmpPos.z = Math.Abs(tmpFrame.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);
                                tmpParameter.WorldPos = Camera.main.ScreenToWorldPoint(tmpPos);
                            }
                        }
                    }
                    // Unlike the bar view, no bar orientation is set; a release that misses every
                    // frame sends nothing.
                    if (hitted)
                    {
                        ClickSignal.Dispatch(tmpParameter);
                    }
                }
            }
        }
    }
}
