/*
 * Edits an arch frame with inner bars, and shares its static Show and Build with the label panel.
 * SetFrame stores the frame. Refresh writes wall height, arc height, bar count and the two
 * distances into the inputs as text. Submit parses them back into an Update_FrameCAS parameter and
 * dispatches it on ClickSignal. Build records the frame's present values as PreData, including
 * P1MM, P2MM, join type and bar modes that no input touches, then replaces only the five edited
 * values in CurrentData.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of an arch frame with inner bars: wall height, arc height, bar count and distances.
    /// </summary>
    public class CCUIFrameCASView : CCUIPanelView
    {
        public Signal<UIFrameCASParameter> ClickSignal = new Signal<UIFrameCASParameter>();
        public InputField WallHeightInput;
        public InputField ArcHeightInput;
        public InputField UniformCountInput;
        public InputField ArcInSDisInput;
        public InputField ArcInSFrameDisInput;
        /// <summary>
        /// Null until SetFrame runs; Refresh and Submit both dereference it.
        /// </summary>
        private FrameCAS frameCAS;

        public void SetFrame(FrameCAS frameCAS)
        {
            this.frameCAS = frameCAS;
        }

        public void Refresh()
        {
            Show(frameCAS, WallHeightInput, ArcHeightInput, UniformCountInput, ArcInSDisInput, ArcInSFrameDisInput);
        }

        protected override void Submit()
        {
            ClickSignal.Dispatch(Build(frameCAS, WallHeightInput, ArcHeightInput, UniformCountInput, ArcInSDisInput, ArcInSFrameDisInput));
        }

        // Shared with CCUIFrameCASAncillaryView.
        internal static void Show(FrameCAS frame, InputField wallHeight, InputField arcHeight, InputField uniformCount, InputField arcInSDis, InputField arcInSFrameDis)
        {
            wallHeight.text = frame.WallHeightMM.ToString();
            arcHeight.text = frame.ArcHeightMM.ToString();
            uniformCount.text = frame.UniformCount.ToString();
            arcInSDis.text = frame.ArcInSDisMM.ToString();
            arcInSFrameDis.text = frame.ArcInSFrameDisMM.ToString();
        }

        /// <summary>
        /// Number throws when any input holds text float.Parse rejects, so no parameter is returned
        /// and nothing is dispatched. TargetID is taken from the frame's OwnID.
        /// </summary>
        internal static UIFrameCASParameter Build(FrameCAS frame, InputField wallHeight, InputField arcHeight, InputField uniformCount, InputField arcInSDis, InputField arcInSFrameDis)
        {
            UIFrameCASParameter para = new UIFrameCASParameter { type = CommandType.Update_FrameCAS, FrameCAS = frame, TargetID = frame.OwnID };
            para.PreData = new UIFrameCASParaDetile
            {
                WallHeightMM = frame.WallHeightMM, P1MM = frame.P1MM, P2MM = frame.P2MM, BarJonType = frame.FrameBarJoinType,
                ArcHeightMM = frame.ArcHeightMM, ArcInSDisMM = frame.ArcInSDisMM, ArcInSFrameDisMM = frame.ArcInSFrameDisMM,
                UniformCount = frame.UniformCount, hBarInfoModeEnum = frame.HBarInfoMode, vBarInfoModeEnum = frame.VBarInfoMode
            };
            // CurrentData starts from PreData, so fields without an input keep the frame's values;
            // the lines below replace only the edited ones.
            para.CurrentData = para.PreData;
            para.CurrentData.WallHeightMM = Number(wallHeight);
            para.CurrentData.ArcHeightMM = Number(arcHeight);
            // The cast truncates toward zero: "3.9" gives 3 bars and "-2.5" gives -2.
            para.CurrentData.UniformCount = (int)Number(uniformCount);
            para.CurrentData.ArcInSDisMM = Number(arcInSDis);
            para.CurrentData.ArcInSFrameDisMM = Number(arcInSFrameDis);
            return para;
        }
    }
}
