using System;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimension-label panel of a mullion: the bars around the label within their frame.
    /// </summary>
    public class CCUIBarAncillaryView : CCUIPanelView
    {
        public Signal<BaseParameter> ClickSignal = new Signal<BaseParameter>();
        private BarAncillaryGroup barGroup;
        private CCBase frame;

        public void SetBarGroup(BarAncillaryGroup barGroup, CCBase frame)
        {
            this.barGroup = barGroup;
            this.frame = frame;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }

        protected override void Submit()
        {
            throw new NotImplementedException();
        }
    }
}
