using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimmed background behind the edit panels: a click on it closes the open panel, the return key submits it.
    /// </summary>
    public class CCUIBackgroundView : View
    {
        public Signal BackgroundClickSignal = new Signal();
        public Signal ReturnSignal = new Signal();

        internal void Init()
        {
            Button button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(BackgroundClickSignal.Dispatch);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Return))
                ReturnSignal.Dispatch();
        }
    }
}
