using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Rename dialog of the main scene.
    /// </summary>
    public class CCMainRenameView : View
    {
    }
}
