using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a double leaf: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIDoubleLeafView : View
    {
        public Signal<UIDoubleLeafParameter> ClickSignal = new Signal<UIDoubleLeafParameter>();
        private DoubleLeaf doubleLeaf;

        public void SetDoubleLeaf(DoubleLeaf doubleLeaf)
        {
            this.doubleLeaf = doubleLeaf;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
