namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameAView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameAMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameAView ccUIFrameAView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameAView);
            ccUIFrameAView.ClickSignal.AddListener(DoClick);
        }
    }
}
