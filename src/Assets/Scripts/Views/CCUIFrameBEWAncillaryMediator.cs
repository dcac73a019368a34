namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameBEWAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameBEWAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameBEWAncillaryView ccUIFrameBEWAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameBEWAncillaryView);
            ccUIFrameBEWAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
