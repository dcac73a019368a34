/*
 * Edits a glass by adding at most one round hole per submit. Refresh clears the inputs. Submit
 * dispatches an Update_Glass parameter carrying new lists of the glass's circle and rectangle
 * holes, with the typed hole appended when its radius is positive.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a glass: adds a round hole, its centre offset from the glass centre.
    /// </summary>
    public class CCUIGlassView : CCUIPanelView
    {
        public Signal<UIGlassParameter> ClickSignal = new Signal<UIGlassParameter>();
        public InputField HoleXInput;
        public InputField HoleYInput;
        public InputField HoleRadiusInput;
        private Glass glass;

        public void SetGlass(Glass glass)
        {
            this.glass = glass;
        }

        public void Refresh()
        {
            // The inputs always start at zero rather than showing an existing hole, so each submit
            // can only add a hole.
            HoleXInput.text = "0";
            HoleYInput.text = "0";
            HoleRadiusInput.text = "0";
        }

        protected override void Submit()
        {
            UIGlassParameter para = new UIGlassParameter { type = CommandType.Update_Glass, Glass = glass, TargetID = glass.OwnID };
            // Copying the lists lets the new hole travel in the parameter without adding it to the
            // glass's own list here; the hole objects themselves are shared, not copied.
            para.CircleHoleList = new System.Collections.Generic.List<CircleHole>(glass.CircleHoleList);
            para.RectHoleList = new System.Collections.Generic.List<RectangleHole>(glass.RectHoleList);
            // A radius of zero or less adds nothing, but the parameter is still dispatched with
            // the unchanged hole lists.
            if (Number(HoleRadiusInput) > 0)
            {
                para.CircleHoleList.Add(new CircleHole { AttachPt = 4, OffsetMM = new Vector2(Number(HoleXInput), Number(HoleYInput)), RadiusMM = Number(HoleRadiusInput) });
            }
            ClickSignal.Dispatch(para);
        }
    }
}
