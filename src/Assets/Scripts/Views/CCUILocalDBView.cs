using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Local design list of the draw scene.
    /// </summary>
    public class CCUILocalDBView : View
    {
    }
}
