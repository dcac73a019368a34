using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a leaf: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUILeafView : View
    {
        public Signal<UIGlassLeafParameter> ClickSignal = new Signal<UIGlassLeafParameter>();
        private Leaf leaf;

        public void SetLeaf(Leaf leaf)
        {
            this.leaf = leaf;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
