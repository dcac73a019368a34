/*
 * Mediator holding the injected CCMainRenameView; OnRegister is empty, so none of the view's
 * events are wired.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCMainRenameView.
    /// </summary>
    public class CCMainRenameMediator : Mediator
    {
        [Inject]
        public CCMainRenameView ccMainRenameView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
