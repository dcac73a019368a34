/*
 * Shows and edits which of the four sides the selected wall is attached to. Refresh resolves the
 * current selection to a Wall, caches it and copies its four attach flags into the toggles. Submit
 * then packs the wall's stored flags as the previous state and the toggles as the new state into
 * one Update_Wall command and dispatches it. Submit relies on Refresh having cached a wall.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of the selected wall: which sides it is attached to.
    /// </summary>
    public class CCUIWallView : CCUIPanelView
    {
        /// <summary>
        /// Listeners get one parameter per Submit that had a cached wall.
        /// </summary>
        public Signal<UIWallParameter> ClickSignal = new Signal<UIWallParameter>();
        public Toggle UpToggle;
        public Toggle DownToggle;
        public Toggle LeftToggle;
        public Toggle RightToggle;
        /// <summary>
        /// Set only by Refresh; it becomes null when the selection is not a wall, and Submit then
        /// does nothing.
        /// </summary>
        private Wall wall;

        public void Refresh()
        {
            CCBase ccbase;
            VirtualCCHelper.ObjectScript.TryGetValue(VirtualCCHelper.CurrentGameObject, out ccbase);
            wall = ccbase as Wall;
            if (wall == null)
                return;
            UpToggle.isOn = wall.UpAttach;
            DownToggle.isOn = wall.DownAttach;
            LeftToggle.isOn = wall.LeftAttach;
            RightToggle.isOn = wall.RightAttach;
        }

        protected override void Submit()
        {
            if (wall == null)
                return;
            UIWallParameter para = new UIWallParameter { type = CommandType.Update_Wall, Wall = wall, TargetID = wall.OwnID };
            // Read from the wall itself rather than the toggles, so the command carries both old
            // and new flags.
            para.PreData = new UIWallParaDetile { _upAttach = wall.UpAttach, _downAttach = wall.DownAttach, _leftAttach = wall.LeftAttach, _rightAttach = wall.RightAttach };
            para.CurrentData = new UIWallParaDetile { _upAttach = UpToggle.isOn, _downAttach = DownToggle.isOn, _leftAttach = LeftToggle.isOn, _rightAttach = RightToggle.isOn };
            ClickSignal.Dispatch(para);
        }
    }
}
