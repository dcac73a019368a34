using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Arc bar tool of the draw scene.
    /// </summary>
    public class CCArcBarView : View
    {
    }
}
