/*
 * Binds CCOrderPriceView as a mediated view; registration subscribes nothing, so the view runs
 * only through its own members.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCOrderPriceView.
    /// </summary>
    public class CCOrderPriceMediator : Mediator
    {
        [Inject]
        public CCOrderPriceView ccOrderPriceView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
