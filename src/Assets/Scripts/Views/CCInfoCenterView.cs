using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;


namespace Assets.Scripts.Views
{
    /// <summary>
    /// Info popup: hidden at start, shown with the latest message, closed by its button.
    /// </summary>
    public class CCInfoCenterView : View
    {
        public Text contents;
        public CCInfoCenterView() { }

        /// <summary>
        /// Assumes one Button in the children; the first found, inactive ones included since the
        /// popup is hidden first, is wired to close.
        /// </summary>
        internal void Init()
        {
            this.gameObject.SetActive(false);

            Button btn = GetComponentInChildren<Button>(true);

            btn.onClick.AddListener(DoClose);
        }

        internal void DoInfo(string message)
        {
            this.gameObject.SetActive(true);

            contents.text = message;
        }

        public void DoClose()
        {
            this.gameObject.SetActive(false);
        }


    }
}
