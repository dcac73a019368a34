namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIJoinBarView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIJoinBarMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIJoinBarView ccUIJoinBarView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIJoinBarView);
            ccUIJoinBarView.ClickSignal.AddListener(DoClick);
        }
    }
}
