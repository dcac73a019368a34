namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameView ccUIFrameView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameView);
            ccUIFrameView.ClickSignal.AddListener(DoClick);
        }
    }
}
