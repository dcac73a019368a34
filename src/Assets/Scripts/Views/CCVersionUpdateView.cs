using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Version check of the draw scene.
    /// </summary>
    public class CCVersionUpdateView : View
    {
    }
}
