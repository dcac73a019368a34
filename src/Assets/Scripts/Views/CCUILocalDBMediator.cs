/*
 * Mediator for the local database view. OnRegister subscribes to nothing, so it only holds the
 * injected view.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCUILocalDBView.
    /// </summary>
    public class CCUILocalDBMediator : Mediator
    {
        [Inject]
        public CCUILocalDBView ccUILocalDBView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
