namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameSAView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameSAMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameSAView ccUIFrameSAView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameSAView);
            ccUIFrameSAView.ClickSignal.AddListener(DoClick);
        }
    }
}
