using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a leaf in a leaf: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUILeafInLeafView : View
    {
        public Signal<UILeafInLeafParameter> ClickSignal = new Signal<UILeafInLeafParameter>();
        private Assets.Scripts.Comm.LeafInLeaf leafInLeaf;

        public void SetLeaf(Assets.Scripts.Comm.LeafInLeaf leafInLeaf)
        {
            this.leafInLeaf = leafInLeaf;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
