/*
 * Mediator that receives the injected CCBarView; OnRegister is empty, so no view events are wired.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCBarView.
    /// </summary>
    public class CCBarMediator : Mediator
    {
        [Inject]
        public CCBarView ccBarView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
