using System.Collections.Generic;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Tool button: undo, redo and delete are sent on the click; any other type is armed on the click and
    /// sent when the mouse is released inside a frame, as a wall here and as its own part in the tools
    /// that derive from this one.
    /// </summary>
    public class CCOpeEleView : View
    {
        public CommandType type;
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();

        internal void Init()
        {
            Button button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(OnButtonClick);
        }

        void OnButtonClick()
        {
            if (type == CommandType.Undo || type == CommandType.Redo || type == CommandType.Delete)
                ClickSignal.Dispatch(new BaseParameter(type));
            else
                VirtualCCHelper.CmdType = type;
        }

        public void LateUpdate()
        {
            int ownID;
            Frame frame;
            Vector3 worldPos;
            if (type != CommandType.Undo && type != CommandType.Redo && type != CommandType.Delete &&
                FrameClicked(type, out ownID, out frame, out worldPos))
                ClickSignal.Dispatch(CellParameter(ownID, frame, worldPos));
        }

        /// <summary>
        /// The request of a release inside a frame.
        /// </summary>
        protected virtual BaseParameter CellParameter(int ownID, Frame frame, Vector3 worldPos)
        {
            return new WallParameter(type, ownID, frame, Input.mousePosition, worldPos);
        }

        /// <summary>
        /// The mouse was released over a frame while the tool of this type is armed and no UI is under it:
        /// the last frame of ReleationMap that holds the point wins, and worldPos lies on its plane.
        /// </summary>
        internal static bool FrameClicked(CommandType type, out int ownID, out Frame frame, out Vector3 worldPos)
        {
            ownID = -1;
            frame = null;
            worldPos = Vector3.zero;
            if (type != VirtualCCHelper.CmdType || VirtualCCHelper.ReleationMap.Count == 0 || !Input.GetMouseButtonUp(0))
                return false;
            if (OverUI())
                return false;
            foreach (KeyValuePair<int, CCBase> kvp in VirtualCCHelper.ReleationMap)
            {
                Frame tmpFrame = kvp.Value as Frame;
                if (tmpFrame != null && tmpFrame.CheckIn(Input.mousePosition))
                {
                    ownID = kvp.Key;
                    frame = tmpFrame;
                }
            }
            if (frame == null)
                return false;
            worldPos = PlanePoint(frame.AttachObject.transform.position.z);
            return true;
        }

        internal static bool OverUI()
        {
            PointerEventData eventData = new PointerEventData(VirtualCCHelper.EventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;
            List<RaycastResult> list = new List<RaycastResult>();
            VirtualCCHelper.GraphicRaycaster.Raycast(eventData, list);
            return list.Count > 0 || VirtualCCHelper.IsOnUGUI();
        }

        /// <summary>
        /// The world point under the mouse on the plane z = planeZ.
        /// </summary>
        internal static Vector3 PlanePoint(float planeZ)
        {
            Vector3 tmpPos = Input.mousePosition;
            tmpPos.z = System.Math.Abs(planeZ - Camera.main.gameObject.transform.position.z);
            return Camera.main.ScreenToWorldPoint(tmpPos);
        }
    }
}
