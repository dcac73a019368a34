using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Edit panel of a fold leaf: shows the part's values and sends the edit on submit.
    /// </summary>
    public class CCUIFoldLeafView : View
    {
        public Signal<UIFoldLeafParameter> ClickSignal = new Signal<UIFoldLeafParameter>();
        private FoldLeaf foldLeaf;

        public void SetFoldLeaf(FoldLeaf foldLeaf)
        {
            this.foldLeaf = foldLeaf;
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
