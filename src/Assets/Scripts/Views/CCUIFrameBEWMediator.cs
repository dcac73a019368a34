namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameBEWView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameBEWMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameBEWView ccUIFrameBEWView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameBEWView);
            ccUIFrameBEWView.ClickSignal.AddListener(DoClick);
        }
    }
}
