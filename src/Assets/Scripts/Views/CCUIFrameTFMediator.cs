namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameTFView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameTFMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameTFView ccUIFrameTFView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameTFView);
            ccUIFrameTFView.ClickSignal.AddListener(DoClick);
        }
    }
}
