namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameCASAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameCASAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameCASAncillaryView ccUIFrameCASAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameCASAncillaryView);
            ccUIFrameCASAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
