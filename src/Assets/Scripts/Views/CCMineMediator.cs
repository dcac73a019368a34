/*
 * When registered, the mediator calls Init on its injected CCMineView.
 */
namespace Assets.Scripts.Views
{
    public class CCMineMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCMineView ccMineView { get; set; }

        public override void OnRegister()
        {

            ccMineView.Init();
        }


    }
}
