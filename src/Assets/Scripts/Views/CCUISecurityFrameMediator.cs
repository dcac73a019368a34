namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUISecurityFrameView: its edit as a command, background click and return.
    /// </summary>
    public class CCUISecurityFrameMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUISecurityFrameView ccUISecurityFrameView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUISecurityFrameView);
            ccUISecurityFrameView.ClickSignal.AddListener(DoClick);
        }
    }
}
