namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameUCView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameUCMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameUCView ccUIFrameUCView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameUCView);
            ccUIFrameUCView.ClickSignal.AddListener(DoClick);
        }
    }
}
