using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCOrderPriceView.
    /// </summary>
    public class CCOrderPriceMediator : Mediator
    {
        [Inject]
        public CCOrderPriceView cCOrderPriceView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
