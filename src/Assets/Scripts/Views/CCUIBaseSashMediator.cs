/*
 * On registration, passes the injected sash view to the inherited Relay and routes the view's
 * click signal to DoClick.
 */
namespace Assets.Scripts.Views
{
    public class CCUIBaseSashMediator : CCUIPanelMediator
    {

        [Inject]
        public CCUIBaseSashView ccUIBaseSashView { get; set; }

        public override void OnRegister()
        {
            Relay(this.ccUIBaseSashView);
            this.ccUIBaseSashView.ClickSignal.AddListener(DoClick);
        }

    }
}
