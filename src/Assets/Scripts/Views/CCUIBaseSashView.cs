/*
 * Edits a sash's count, path way and open way. Refresh copies the sash's current values into the
 * inputs. Submit records them as PreData and the entered values as CurrentData, then dispatches a
 * UIBaseSashParameter of type Update_Sash. SetSash must run before either method.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a glass or screen sash: number of sashes, path way and open way.
    /// </summary>
    public class CCUIBaseSashView : CCUIPanelView
    {
        public Signal<UIBaseSashParameter> ClickSignal = new Signal<UIBaseSashParameter>();
        public InputField CountInput;
        public InputField PathWayInput;
        public InputField OpenWayInput;
        private BaseSash sash;

        public void SetSash(BaseSash sash)
        {
            this.sash = sash;
        }

        public void Refresh()
        {
            CountInput.text = sash.Count.ToString();
            PathWayInput.text = sash._pathWayType;
            OpenWayInput.text = sash._leafOpenWay.ToString();
        }

        protected override void Submit()
        {
            UIBaseSashParameter para = new UIBaseSashParameter { type = CommandType.Update_Sash, BaseSash = sash, TargetID = sash.OwnID };
            para.PreData.count = sash.Count;
            para.PreData.pathWayType = sash._pathWayType;
            // The join type has no input and is carried into CurrentData unchanged.
            para.PreData.frameJoinType = sash.BarJoinType;
            para.PreData.leafOpenWay = sash._leafOpenWay;
            // CurrentData is set from PreData before the edited fields are overwritten, so fields
            // without an input keep their current values.
            para.CurrentData = para.PreData;
            // The int cast drops any fraction, so an entry of 2.7 becomes 2.
            para.CurrentData.count = (int)Number(CountInput);
            para.CurrentData.pathWayType = PathWayInput.text;
            para.CurrentData.leafOpenWay = Pick<LeafOpenWay>(OpenWayInput);
            // The parameter carries both snapshots, with PreData holding the values from before
            // the edit.
            ClickSignal.Dispatch(para);
        }
    }
}
