namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUILeafInLeafView: its edit as a command, background click and return.
    /// </summary>
    public class CCUILeafInLeafMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUILeafInLeafView ccUILeafInLeafView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUILeafInLeafView);
            ccUILeafInLeafView.ClickSignal.AddListener(DoClick);
        }
    }
}
