namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIBarView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIBarMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIBarView ccUIBarView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIBarView);
            ccUIBarView.ClickSignal.AddListener(DoClick);
        }
    }
}
