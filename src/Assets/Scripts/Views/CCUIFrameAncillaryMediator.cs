namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameAncillaryView ccUIFrameAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameAncillaryView);
            ccUIFrameAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
