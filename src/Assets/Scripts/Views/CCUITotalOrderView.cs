using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Total order panel of the main scene.
    /// </summary>
    public class CCUITotalOrderView : View
    {
    }
}
