/*
 * Mediator for the total order view. OnRegister subscribes to nothing, so it only holds the
 * injected view.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCUITotalOrderView.
    /// </summary>
    public class CCUITotalOrderMediator : Mediator
    {
        [Inject]
        public CCUITotalOrderView ccUITotalOrderView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
