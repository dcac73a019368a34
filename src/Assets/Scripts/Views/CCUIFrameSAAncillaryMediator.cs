namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameSAAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameSAAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameSAAncillaryView ccUIFrameSAAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameSAAncillaryView);
            ccUIFrameSAAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
