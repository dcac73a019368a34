using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Dimmed background behind the edit panels: a click on it or the return key closes the open panel.
    /// </summary>
    public class CCUIBackgroundView : View
    {
        public Signal BackgroundClickSignal = new Signal();
        public Signal ReturnSignal = new Signal();
    }
}
