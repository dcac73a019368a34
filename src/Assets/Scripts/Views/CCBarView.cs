using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Bar tool of the draw scene.
    /// </summary>
    public class CCBarView : View
    {
    }
}
