namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameCASView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameCASMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameCASView ccUIFrameCASView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameCASView);
            ccUIFrameCASView.ClickSignal.AddListener(DoClick);
        }
    }
}
